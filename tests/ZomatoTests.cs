/*
 * Checks that Newtonsoft.Json fills ZomatoCurrent stage by stage. A stage present with entities
 * gets both its count and list, a stage with only a count keeps null entities, and stages missing
 * from the JSON stay null.
 */
using Newtonsoft.Json;
using Restaurant.Zomato;
using Xunit;

namespace Tests
{
    public class ZomatoTests
    {
        [Fact]
        public void CurrentOrdersDeserializeStageByStage()
        {
            var current = JsonConvert.DeserializeObject<ZomatoCurrent>(
                "{\"new_orders\":{\"count\":2,\"entities\":[{\"id\":1},{\"id\":2}]},\"ready_orders\":{\"count\":1,\"entities\":[{\"id\":3}]},\"returned_orders\":{\"count\":0}}");

            Assert.Equal(2, current.new_orders.count);
            Assert.Equal(2, current.new_orders.entities.Count);
            Assert.Equal(1, current.ready_orders.count);
            Assert.Single(current.ready_orders.entities);
            // A count of 0 with no entities key leaves the list null rather than empty, so code
            // reading it cannot rely on an empty list.
            Assert.Null(current.returned_orders.entities);
            Assert.Null(current.preparing_orders);
            Assert.Null(current.dispatched_orders);
        }
    }
}
