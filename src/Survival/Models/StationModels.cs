using System.Collections.Generic;
using Containers.Models;
using Things.Models;

namespace Survival.Models
{
    /// <summary>A named saved value of a station.</summary>
    public class LongEntry
    {
        public string Key;
        public long Value;
    }

    /// <summary>A station recipe: from Level on, Consume makes Result in Duration seconds.</summary>
    public class StationRecipe
    {
        public int Level;
        public int Duration;
        public List<Ingredient> Consume;
        public List<Ingredient> Result;
    }

    /// <summary>What leaving a level asks: ProcessCount cooks then Ingredients, or Dublons.</summary>
    public class StationUpgrade
    {
        public int Level;
        public int ProcessCount;
        public int Dublons;
        public List<Ingredient> Ingredients;
    }

    public class Manufacture
    {
        public StationRecipe Recipe;
    }

    /// <summary>
    /// A station in the world. Data keys: Cell1..4 (Cell.State), Timestamp1..4, Duration1..4 (ticks),
    /// Recipie (next slot), ProcessCount (cooked at this level), Level (from 0).
    /// </summary>
    public class StationInstance
    {
        public string Name;
        public List<LongEntry> Data;
        public StationUpgrade[] Upgrades;
        public List<StationRecipe> Recipes;
        public Storage StorageInput = new Storage();
        public Storage StorageOutput = new Storage();
        public Manufacture Manufacture = new Manufacture();
    }
}
