/*
 * Zenject signals for crafting; the type parameters before the last carry each signal's payload,
 * such as a Recipe, a StationRecipe or nothing.
 */
using Survival.Models;
using Things.Models;
using Zenject;

namespace Survival.Signals
{
    /// <summary>Puts things in the inventory (item uid, amount).</summary>
    public class AddItem : Signal<string, int, AddItem> { }

    public class RecipeSelect : Signal<Recipe, RecipeSelect> { }

    public class StationRecipeSelect : Signal<StationRecipe, StationRecipeSelect> { }

    public class StationRecipeReset : Signal<StationRecipeReset> { }
}
