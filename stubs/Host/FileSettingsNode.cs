// Stand-in for the broadcasting host's settings node: keeps the plug-in's values by path in a file.
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Dspot_Plugin;

namespace Host
{
    public class FileSettingsNode : IDSSettingsNode
    {
        private readonly string fileName;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public FileSettingsNode(string fileName)
        {
            this.fileName = fileName;
            if (File.Exists(fileName))
                using (FileStream stream = File.OpenRead(fileName))
                    values = (Dictionary<string, object>)new BinaryFormatter().Deserialize(stream);
        }

        public object GetValue(string path)
        {
            object value;
            return values.TryGetValue(path, out value) ? value : null;
        }

        public void SetValue(string path, object value)
        {
            values[path] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            using (FileStream stream = File.Create(fileName))
                new BinaryFormatter().Serialize(stream, values);
        }
    }
}
