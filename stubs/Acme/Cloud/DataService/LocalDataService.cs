// Stand-in for the maker's cloud save: a JSON file under Application.persistentDataPath; a missing key is 0.
using System.Collections.Generic;
using System.IO;
using Acme.Cloud.DataService.Interfaces;
using Newtonsoft.Json;
using UnityEngine;

namespace Acme.Cloud.DataService
{
    public class LocalDataService : IDataService
    {
        private readonly string _path = Path.Combine(Application.persistentDataPath, "DataService.json");
        private readonly Dictionary<string, decimal> _values = new();

        public LocalDataService()
        {
            if (File.Exists(_path))
            {
                _values = JsonConvert.DeserializeObject<Dictionary<string, decimal>>(File.ReadAllText(_path));
            }
        }

        public float GetFloat(string key) => (float)_values.GetValueOrDefault(key);

        public void SetFloat(string key, float value) => Set(key, (decimal)value);

        public long GetLong(string key) => (long)_values.GetValueOrDefault(key);

        public void SetLong(string key, long value) => Set(key, value);

        private void Set(string key, decimal value)
        {
            _values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(_path, JsonConvert.SerializeObject(_values));
        }
    }
}
