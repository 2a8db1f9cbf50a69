// Stand-in for the phone's app-private key/value storage behind Xamarin.Essentials' Preferences and
// SecureStorage: one small JSON file of string keys and values in the local application data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Xamarin.Essentials
{
    /// <summary>
    /// The file is read on every access and written on every change, so values survive a restart.
    /// A missing file or key reads as null.
    /// </summary>
    internal class KeyValueFile
    {
        private readonly string _path;
        private readonly object _lock = new object();

        public KeyValueFile(string fileName)
        {
            _path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), fileName);
        }

        public string Get(string key)
        {
            lock (_lock)
            {
                Read().TryGetValue(key, out var value);
                return value;
            }
        }

        public void Set(string key, string value)
        {
            lock (_lock)
            {
                var values = Read();
                values[key] = value;
                Write(values);
            }
        }

        public void Remove(string key)
        {
            lock (_lock)
            {
                var values = Read();
                if (values.Remove(key))
                {
                    Write(values);
                }
            }
        }

        private Dictionary<string, string> Read()
        {
            if (!File.Exists(_path))
            {
                return new Dictionary<string, string>();
            }

            return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(_path));
        }

        private void Write(Dictionary<string, string> values)
        {
            // The data folder may not exist yet on a fresh machine.
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            File.WriteAllText(_path, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
