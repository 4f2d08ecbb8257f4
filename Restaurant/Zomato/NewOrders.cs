/*
 * Holds a count and an object-typed entity list for new orders.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Restaurant.Zomato
{
    //NEW ORDER
    public class NewOrders
    {
        public int count { get; set; }
        public List<object> entities { get; set; }
    }
}
