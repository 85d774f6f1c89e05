/*
 * Checks that the EventManager singleton delivers a dispatch to every listener in the order added,
 * that removing one leaves the other, and that RemoveAllEvent silences the event, as the collected
 * list shows.
 */
using System.Collections.Generic;
using Xunit;

public class EventTests : Harness
{
    [Fact]
    public void EventsReachEveryListenerUntilRemoved()
    {
        var got = new List<string>();
        Event_CallBack first = data => got.Add("first " + data);
        Event_CallBack second = data => got.Add("second " + data);
        EventManager.GetInstance.AddEventListener("BackMenu", first);
        EventManager.GetInstance.AddEventListener("BackMenu", second);
        EventManager.GetInstance.DispatchEvent("BackMenu", 1);
        EventManager.GetInstance.RemoveEventListener("BackMenu", first);
        EventManager.GetInstance.DispatchEvent("BackMenu", 2);
        EventManager.GetInstance.RemoveAllEvent();
        EventManager.GetInstance.DispatchEvent("BackMenu", 3);
        Assert.Equal(new[] { "first 1", "second 1", "second 2" }, got);
    }
}
