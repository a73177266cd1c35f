/*
 * The constructor loads every station from the Stations JSON text asset with Newtonsoft.Json, then
 * passes each station's recipe inputs and outputs and its upgrade ingredients to Items.Resolve.
 * Get returns the first station with a matching name and throws InvalidOperationException when
 * none matches.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Things.Models;
using UnityEngine;

namespace Survival.Models
{
    /// <summary>The world's stations, from Resources/Stations.json.</summary>
    public class Stations
    {
        public readonly List<StationInstance> All;

        public Stations(Items items)
        {
            All = JsonConvert.DeserializeObject<List<StationInstance>>(Resources.Load<TextAsset>("Stations").text);
            foreach (var s in All)
            {
                items.Resolve(s.Recipes.SelectMany(r => r.Consume.Concat(r.Result))
                    .Concat(s.Upgrades.SelectMany(u => u.Ingredients)));
            }
        }

        public StationInstance Get(string name)
        {
            return All.First(s => s.Name == name);
        }
    }
}
