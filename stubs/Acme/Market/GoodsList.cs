// Stand-in for the maker's market: every goods, from Resources/Goods.json.
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Acme.Market
{
    public class GoodsList
    {
        public IEnumerable<Goods> All { get; } =
            JsonConvert.DeserializeObject<List<Goods>>(Resources.Load<TextAsset>("Goods").text);
    }
}
