// Stand-in for the maker's localization: texts of each language from Resources/Localization.json.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace Acme.Localization.Controllers
{
    public class LocalizationManager
    {
        private readonly Dictionary<string, Dictionary<string, string>> _texts =
            JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(Resources.Load<TextAsset>("Localization").text);

        public LocalizationManager()
        {
            Languages = _texts.Keys.ToList();
            Language = Languages[0];
        }

        public List<string> Languages { get; }

        public string Language { get; set; }

        /// The text of the key in the current language, formatted with args if any; a missing key returns the key.
        public string Get(string key, params object[] args)
        {
            if (!_texts[Language].TryGetValue(key, out var text))
            {
                return key;
            }
            return args.Length == 0 ? text : string.Format(text, args);
        }
    }
}
