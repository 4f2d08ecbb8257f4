/*
 * Holds a count and an object-typed entity list for preparing orders.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Restaurant.Zomato
{
    public class PreparingOrders
    {
        public int count { get; set; }
        public List<object> entities { get; set; }
    }
}
