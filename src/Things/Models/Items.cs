/*
 * Loads every item and hand-craft recipe from the Items text resource into its own lists, then
 * links each recipe ingredient to the item named by its uid.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace Things.Models
{
    /// <summary>Every item and hand-craft recipe, from Resources/Items.json.</summary>
    public class Items
    {
        public List<Item> All;
        public List<Recipe> Recipes;

        public Items()
        {
            JsonConvert.PopulateObject(Resources.Load<TextAsset>("Items").text, this);
            Resolve(Recipes.SelectMany(r => r.Ingredients));
        }

        public Item Get(string uid)
        {
            return All.First(i => i.Uid.Uid == uid);
        }

        /// <summary>Points each ingredient at its item (and the item's Thing).</summary>
        public void Resolve(IEnumerable<Ingredient> ingredients)
        {
            foreach (var i in ingredients)
            {
                // First throws when no item has the uid. Afterwards Thing is the item's own
                // instance, so all ingredients of one item share it.
                i.Item = Get(i.Thing.Uid);
                i.Thing = i.Item.Uid;
            }
        }
    }
}
