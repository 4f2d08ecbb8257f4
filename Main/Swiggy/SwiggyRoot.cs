using System.Collections.Generic;

namespace Main.Swiggy
{
    /// <summary>
    /// A Swiggy menu export: data.menu.items_vo[].item. Lowercase names match the JSON keys.
    /// </summary>
    public class SwiggyRoot
    {
        public Data data { get; set; }
    }

    public class Data
    {
        public Menu menu { get; set; }
    }

    public class Menu
    {
        public List<ItemsVo> items_vo { get; set; }
    }

    public class ItemsVo
    {
        public Item item { get; set; }
    }

    public class Item
    {
        public string id { get; set; }
        public string name { get; set; }
    }
}
