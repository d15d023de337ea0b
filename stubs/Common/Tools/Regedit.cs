// Replaces part of the maker's shared framework: a registry key's string values. This stand-in keeps
// them in a JSON file under the user's profile (one file per hive and key path), so it runs off Windows.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Common.Tools
{
    public class Regedit
    {
        private readonly string _filePath;

        public Regedit(Hive hive, string path)
        {
            var keyPath = path.Replace('\\', Path.DirectorySeparatorChar);
            _filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".registry", hive.ToString(), keyPath + ".json");
        }

        public bool ValueExists(string name)
        {
            return ReadValues().ContainsKey(name);
        }

        public string GetValue(string name)
        {
            return ReadValues().TryGetValue(name, out var value) ? value : null;
        }

        public void SetValue(string name, string value)
        {
            var values = ReadValues();
            values[name] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(_filePath));
            File.WriteAllText(_filePath, JsonConvert.SerializeObject(values));
        }

        private Dictionary<string, string> ReadValues()
        {
            return File.Exists(_filePath)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(_filePath))
                : new Dictionary<string, string>();
        }
    }
}
