using System.Collections.Generic;

namespace Things.Models
{
    public class Thing
    {
        public string Uid;

        // The data files name things by uid.
        public static implicit operator Thing(string uid) => new Thing { Uid = uid };
    }

    public class Item
    {
        public Thing Uid;
        public string Icon;
    }

    /// <summary>An amount of one item; the data holds the uid, Items.Resolve sets Item.</summary>
    public class Ingredient
    {
        public Thing Thing;
        public Item Item;
        public int Amount;
    }

    /// <summary>A hand-craft recipe: the item Uid made of the ingredients.</summary>
    public class Recipe
    {
        public string Uid;
        public bool IsVisible;
        public int Order;
        public List<Ingredient> Ingredients;
    }
}
