// Stand-in for the maker's frameworks: a key/value store kept as an XML file (UserData.xml) under the application-data folder.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Linq;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.UserDataManagement
{
    public class UserData
    {
        private readonly XElement _root;

        private UserData(string path)
        {
            _root = File.Exists(path) ? XElement.Load(path) : new XElement("userData");
        }

        // perUser: the user's profile rather than the machine's; roaming: the roaming profile; perVersion: one folder per version.
        public static UserData GetApplicationData(bool perUser, bool roaming, bool perVersion)
        {
            var folder = Environment.GetFolderPath(!perUser ? Environment.SpecialFolder.CommonApplicationData
                : roaming ? Environment.SpecialFolder.ApplicationData : Environment.SpecialFolder.LocalApplicationData);
            var name = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName();
            var path = Path.Combine(folder, "JaldeMex", name.Name);
            if (perVersion)
            {
                path = Path.Combine(path, name.Version.ToString());
            }

            return new UserData(Path.Combine(path, "UserData.xml"));
        }

        public bool ContainsKey(string key)
        {
            return Find(key) != null;
        }

        public T Retrieve<T>(string key)
        {
            var entry = Find(key);
            if (entry == null || !entry.HasElements)
            {
                return default(T);
            }

            using (var reader = entry.Elements().First().CreateReader())
            {
                return (T)new DataContractSerializer(typeof(T)).ReadObject(reader);
            }
        }

        private XElement Find(string key)
        {
            return _root.Elements("entry").FirstOrDefault(e => (string)e.Attribute("key") == key);
        }
    }
}
