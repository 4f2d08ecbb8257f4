/*
 * Holds a count and an object-typed entity list for ready orders.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Restaurant.Zomato
{
    public class ReadyOrders
    {
        public int count { get; set; }
        public List<object> entities { get; set; }
    }
}
