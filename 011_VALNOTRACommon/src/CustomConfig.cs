using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace VALNOTRA.Common
{
    /// <summary>
    /// The per-user settings of the VALNOTRA tools, kept as strings in an XML file under the user's local application data folder.
    /// </summary>
    public class CustomConfig : ICustomConfig
    {
        /// <summary>
        /// Lazy builds the shared instance and reads its file on first access to Instance.
        /// </summary>
        private static readonly Lazy<CustomConfig> instance = new Lazy<CustomConfig>(() => new CustomConfig(
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "VALNOTRA", "CustomConfig.xml")));

        private readonly object syncRoot = new object();
        private readonly string filePath;
        private Dictionary<string, string> values;

        /// <summary>
        /// Creates a configuration kept in the given file.
        /// </summary>
        public CustomConfig(string filePath)
        {
            this.filePath = filePath;
            // Loads from the file here, so values is never null after construction.
            Reload();
        }

        /// <summary>
        /// The configuration shared by the whole program.
        /// </summary>
        public static CustomConfig Instance
        {
            get { return instance.Value; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void Register<T>(string name, T defaultValue)
        {
            lock (syncRoot)
            {
                // Names read from the file count as registered, so registering a name already
                // saved in the file throws.
                if (values.ContainsKey(name))
                {
                    throw new InvalidOperationException(string.Format("The configuration '{0}' is already registered.", name));
                }
                values[name] = ToText(defaultValue);
            }
        }

        public bool Contains(string name)
        {
            lock (syncRoot)
            {
                return values.ContainsKey(name);
            }
        }

        public T Get<T>(string name, T defaultValue)
        {
            string text;
            lock (syncRoot)
            {
                if (!values.TryGetValue(name, out text))
                {
                    return defaultValue;
                }
            }
            // Converts outside the lock with the invariant culture, matching ToText. A missing
            // name gives defaultValue, but stored text that can't be converted throws.
            return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(text);
        }

        public void Set<T>(string name, T value)
        {
            lock (syncRoot)
            {
                values[name] = ToText(value);
            }
            // Raised after the lock is released, and raised even when the value is unchanged.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public void Reload()
        {
            Dictionary<string, string> loaded = new Dictionary<string, string>();
            if (File.Exists(filePath))
            {
                foreach (XElement item in XDocument.Load(filePath).Root.Elements("add"))
                {
                    // A later duplicate key overwrites an earlier one.
                    loaded[(string)item.Attribute("key")] = (string)item.Attribute("value");
                }
            }
            lock (syncRoot)
            {
                // The file is read into a new dictionary, which is then swapped in whole. Values
                // set since the last Save are discarded.
                values = loaded;
            }
        }

        public void Save()
        {
            XElement root;
            lock (syncRoot)
            {
                // Entries are copied under the lock and written outside it. A null value is saved
                // as an empty string.
                root = new XElement("settings", values.Select(p => new XElement("add", new XAttribute("key", p.Key), new XAttribute("value", p.Value ?? string.Empty))));
            }
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            new XDocument(root).Save(filePath);
        }

        public void Upgrade()
        {
            Reload();
        }

        private static string ToText<T>(T value)
        {
            if (value is DateTime)
            {
                // The round-trip format keeps the full precision and the Kind of the DateTime.
                return ((DateTime)(object)value).ToString("o", CultureInfo.InvariantCulture);
            }
            return TypeDescriptor.GetConverter(typeof(T)).ConvertToInvariantString(value);
        }
    }
}
