/*
 * Bundles the five order-stage groups, new through returned, into one object; any stage left unset
 * stays null.
 */
using Newtonsoft.Json;

namespace Restaurant.Zomato
{
    public class ZomatoCurrent
    {
        public NewOrders new_orders { get; set; }
        public PreparingOrders preparing_orders { get; set; }
        public ReadyOrders ready_orders { get; set; }
        public DispatchedOrders dispatched_orders { get; set; }
        public ReturnedOrders returned_orders { get; set; }
    }
}
