/*
 * Keeps the player's items in 12 cells that hold at most 20 each. Initialize subscribes OnAdd to
 * AddItem; OnAdd looks the uid up in Items and tops up that item's cells before it fills empty
 * ones. Count, IsEnoughSpace and Remove all read or change the same Cells array.
 */
using System;
using System.Linq;
using Containers.Models;
using Survival.Signals;
using Things.Models;
using Zenject;

namespace Containers.Controllers
{
    /// <summary>
    /// The player's inventory: a fixed number of stacks of at most StackSize each; AddItem puts things
    /// in (what finds no room is lost).
    /// </summary>
    public class StackContainer : IInitializable
    {
        public const int StackSize = 20;

        public readonly Cell[] Cells = Enumerable.Range(0, 12).Select(_ => new Cell()).ToArray();

        private readonly AddItem _addItem;
        private readonly Items _items;

        public StackContainer(AddItem addItem, Items items)
        {
            _addItem = addItem;
            _items = items;
        }

        public void Initialize()
        {
            _addItem.Listen(OnAdd);
        }

        public int Count(Thing thing)
        {
            return Cells.Where(c => Holds(c, thing)).Sum(c => c.Quantity);
        }

        public void Remove(Thing thing, int amount)
        {
            foreach (var cell in Cells.Where(c => Holds(c, thing)))
            {
                var n = Math.Min(amount, cell.Quantity);
                amount -= n;
                cell.Set(cell.Thing, cell.Quantity - n);
                // A cell that reaches zero is emptied so that it can take a different item.
                if (cell.Quantity == 0) cell.Reset();
            }
        }

        public bool IsEnoughSpace(Thing thing, int amount)
        {
            // Counts the free room in empty cells and in cells already holding the item; for
            // example, one cell holding 15 plus two empty cells gives 5 + 40 = 45.
            return Cells.Where(c => c.Thing == null || Holds(c, thing)).Sum(c => StackSize - c.Quantity) >= amount;
        }

        private void OnAdd(string uid, int amount)
        {
            var item = _items.Get(uid);
            // Its own stacks first, then empty ones.
            foreach (var cell in Cells.Where(c => Holds(c, item.Uid)).Concat(Cells.Where(c => c.Thing == null)).ToList())
            {
                // Adding 45 with one cell at 15 puts 5 there, then 20 and 20 into empty cells;
                // later cells get n = 0 and stay unchanged.
                var n = Math.Min(amount, StackSize - cell.Quantity);
                amount -= n;
                if (n > 0) cell.Set(item, cell.Quantity + n);
            }
        }

        private static bool Holds(Cell cell, Thing thing)
        {
            return cell.Thing != null && cell.Thing.Uid.Uid == thing.Uid;
        }
    }
}
