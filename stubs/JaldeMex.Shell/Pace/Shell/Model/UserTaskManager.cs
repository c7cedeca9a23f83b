// Stand-in for the maker's frameworks: reads the tasks, views and objectives of the module configuration file.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Model
{
    public class UserTaskManager
    {
        private readonly List<IUserObjective> _objectives = new List<IUserObjective>();

        public List<IUserTask> Tasks { get; } = new List<IUserTask>();

        // <modules><task id name description><view id name description [type]/></task>
        // <objective id><taskRef id/></objective></modules>; names and descriptions are resource keys.
        public void Load(FileInfo file)
        {
            var root = XDocument.Load(file.FullName).Root;
            foreach (var taskElement in root.Elements("task"))
            {
                var task = new UserTask((string)taskElement.Attribute("id"))
                {
                    Name = (string)taskElement.Attribute("name"),
                    Description = (string)taskElement.Attribute("description")
                };
                foreach (var viewElement in taskElement.Elements("view"))
                {
                    task.AvailableViews.Add(new UserView(
                        (string)viewElement.Attribute("id"),
                        (string)viewElement.Attribute("name"),
                        (string)viewElement.Attribute("description"),
                        CreateModule((string)viewElement.Attribute("type"))));
                }

                Tasks.Add(task);
            }

            foreach (var objectiveElement in root.Elements("objective"))
            {
                var objective = new UserObjective((string)objectiveElement.Attribute("id"));
                foreach (var taskRef in objectiveElement.Elements("taskRef"))
                {
                    var task = GetTask((string)taskRef.Attribute("id"));
                    if (task != null)
                    {
                        objective.Tasks.Add(task);
                    }
                }

                _objectives.Add(objective);
            }
        }

        public IUserObjective GetObjective(string id)
        {
            return _objectives.FirstOrDefault(o => o.Id == id);
        }

        public IUserTask GetTask(string id)
        {
            return Tasks.FirstOrDefault(t => t.Id == id);
        }

        public bool ContainsTask(string id)
        {
            return GetTask(id) != null;
        }

        public IUserView GetView(string id)
        {
            return Tasks.SelectMany(t => t.AvailableViews).FirstOrDefault(v => v.Id == id);
        }

        private static FrameworkElement CreateModule(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
            {
                return null;
            }

            var type = Type.GetType(typeName);
            if (type == null)
            {
                Trace.TraceWarning("UserTaskManager: view type not found: {0}", typeName);
                return null;
            }

            try
            {
                return Activator.CreateInstance(type) as FrameworkElement;
            }
            catch (Exception ex)
            {
                Trace.TraceError("UserTaskManager: cannot create view {0}: {1}", typeName, ex);
                return null;
            }
        }
    }
}
