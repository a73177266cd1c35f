// Stand-in for the maker's market: goods, their rewards, and store items.
using System.Collections.Generic;

namespace Acme.Market
{
    public class Goods
    {
        public string Uid;
        public List<Reward> Reward;
    }

    public class Reward
    {
        public Product Product;
        public int Amount;
    }

    public class Product
    {
        public string Uid;
    }

    public class IAPItem
    {
        public string Uid;
        public string Price;
    }
}
