// Stand-in for the rest of the application: the project, kept in a plain XML file: <Project><Controller reference="..."/><Extension reference="..."/></Project>.
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Linq;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    public class Project : INotifyPropertyChanged
    {
        public const string DefaultReference = "TM221CE16R";

        private string _fullName = string.Empty;
        private bool _isDirty;

        public Project()
        {
            Close();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string FullName
        {
            get { return _fullName; }
            set
            {
                _fullName = value ?? string.Empty;
                OnPropertyChanged();
                OnPropertyChanged(nameof(Name));
            }
        }

        public string Name
        {
            get { return Path.GetFileName(_fullName); }
        }

        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                if (_isDirty != value)
                {
                    _isDirty = value;
                    OnPropertyChanged();
                }
            }
        }

        // True for the empty project shown at start and after a close; false once created or opened.
        public bool IsDefaultProject { get; private set; }

        public bool HasOnlineChange { get; set; }

        public HardwareConfiguration HardwareConfiguration { get; private set; }

        public void New(string reference)
        {
            Reset(reference, false);
            IsDirty = true;
        }

        public void Close()
        {
            Reset(DefaultReference, true);
        }

        // Detaches the project from its file: it then lives only in memory, unsaved.
        public void ReleaseProject()
        {
            FullName = string.Empty;
            IsDirty = true;
        }

        public OpenFileResult Open(string path)
        {
            string fullPath;
            try
            {
                fullPath = Path.GetFullPath(path);
            }
            catch (Exception e) when (e is ArgumentException || e is NotSupportedException || e is PathTooLongException)
            {
                return OpenFileResult.InvalidFilePathArgument;
            }

            if (string.Equals(fullPath, FullName, StringComparison.OrdinalIgnoreCase))
            {
                return OpenFileResult.ProjectAlreadyOpenned;
            }

            if (!File.Exists(fullPath))
            {
                return OpenFileResult.ProjectNotFound;
            }

            XElement root;
            try
            {
                using (var reader = XmlReader.Create(fullPath, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }))
                {
                    root = XDocument.Load(reader).Root;
                }
            }
            catch (Exception e) when (e is UnauthorizedAccessException || e is IOException)
            {
                return OpenFileResult.ProjectAccessDenied;
            }
            catch (XmlException)
            {
                return File.ReadAllText(fullPath).Contains("<!DOCTYPE") ? OpenFileResult.DtdForbidden : OpenFileResult.ProjectInvalid;
            }

            var reference = (string)root.Element("Controller")?.Attribute("reference");
            if (root.Name != "Project" || string.IsNullOrEmpty(reference))
            {
                return OpenFileResult.ProjectInvalid;
            }

            if (!CatalogHelper.IsController(new CatalogueService().GetCatalogueItem(reference)))
            {
                return OpenFileResult.M221TypeNotFound;
            }

            Reset(reference, false);
            Load(root);
            FullName = fullPath;
            return OpenFileResult.Successful;
        }

        // Takes the controller and extensions of a project's XML (as ToXml writes it).
        public void Load(XElement root)
        {
            HardwareConfiguration = new HardwareConfiguration((string)root.Element("Controller").Attribute("reference"));
            HardwareConfiguration.Plc.Extensions.AddRange(root.Elements("Extension").Select(e => new DeviceObject((string)e.Attribute("reference"))));
            OnPropertyChanged(nameof(HardwareConfiguration));
        }

        public XElement ToXml()
        {
            var plc = HardwareConfiguration.Plc;
            return new XElement(
                "Project",
                new XElement("Controller", new XAttribute("reference", plc.Cpu.Reference)),
                plc.Extensions.Select(e => new XElement("Extension", new XAttribute("reference", e.Reference))));
        }

        public SaveProjectResult Save(string path)
        {
            var result = SaveCopy(path);
            if (result == SaveProjectResult.Successful)
            {
                FullName = Path.GetFullPath(path);
                IsDefaultProject = false;
                IsDirty = false;
            }

            return result;
        }

        // Writes the project to a file without attaching it to that file (used for backups too).
        public SaveProjectResult SaveCopy(string path)
        {
            if (File.Exists(path) && (File.GetAttributes(path) & FileAttributes.ReadOnly) != 0)
            {
                return SaveProjectResult.ReadOnly;
            }

            try
            {
                new XDocument(ToXml()).Save(path);
            }
            catch (Exception e) when (e is UnauthorizedAccessException || e is IOException)
            {
                return SaveProjectResult.AccessDenied;
            }

            return SaveProjectResult.Successful;
        }

        private void Reset(string reference, bool isDefault)
        {
            HardwareConfiguration = new HardwareConfiguration(reference);
            HasOnlineChange = false;
            IsDefaultProject = isDefault;
            FullName = string.Empty;
            IsDirty = false;
            OnPropertyChanged(nameof(HardwareConfiguration));
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
