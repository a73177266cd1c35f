// Stand-in for the maker's market: the store items, from Resources/IAPs.json.
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Acme.Market
{
    public class IAPsDataBase
    {
        private readonly List<IAPItem> _items =
            JsonConvert.DeserializeObject<List<IAPItem>>(Resources.Load<TextAsset>("IAPs").text);

        public IEnumerable<IAPItem> GetAll() => _items;
    }
}
