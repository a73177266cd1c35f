using System;
using System.Collections.Generic;
using Things.Models;

namespace Containers.Models
{
    /// <summary>A stack of one item; a station slot's state is kept apart, in its Data.</summary>
    public class Cell
    {
        public enum State
        {
            EMPTY,
            PURCHASED,
            IN_PROGRESS,
            COMPLETED
        }

        public Item Thing { get; private set; }
        public int Quantity { get; private set; }

        public void Set(Item thing, int quantity)
        {
            Thing = thing;
            Quantity = quantity;
        }

        public void Reset()
        {
            Set(null, 0);
        }
    }

    /// <summary>Cells whose change Fire tells the listeners of Changed.</summary>
    public class Storage
    {
        public List<Cell> Cells = new List<Cell>();

        public event Action<Storage> Changed;

        public void Fire()
        {
            Changed?.Invoke(this);
        }
    }
}
