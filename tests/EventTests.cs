/*
 * Checks event dispatch through widgets: handlers run in the order their widgets were loaded, a
 * handler returning true consumes the event so later widgets never see it, and an unloaded widget
 * stops receiving events.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EventTests
{
    [Fact]
    public void ConsumedEventStopsAndUnloadedWidgetGetsNothing()
    {
        Host.Boot();
        var ui = UISystem.GetSingleton();
        var first = ui.LoadWidget<IUIWidget>("UI/UI_Hint", "first");
        var second = ui.LoadWidget<IUIWidget>("UI/UI_Hint", "second");
        var got = new List<string>();
        // first returns false for 900, so the event goes on to second, and second's true then ends
        // it.
        first.SubscribeEvent(900, e => { got.Add("first 900"); return false; });
        second.SubscribeEvent(900, e => { got.Add("second 900"); return true; });
        // For 901 first returns true, which is why the first assertion has no "second 901".
        first.SubscribeEvent(901, e => { got.Add("first 901"); return true; });
        second.SubscribeEvent(901, e => { got.Add("second 901"); return true; });

        GameEngine.GetSingleton().SendEvent(new IEvent(900));
        GameEngine.GetSingleton().SendEvent(new IEvent(901));
        Assert.Equal(new[] { "first 900", "second 900", "first 901" }, got);

        got.Clear();
        ui.UnloadWidget("first");
        // One frame runs between the unload and the send; only the second widget's handler is then
        // expected to run.
        EngineHost.Step();
        GameEngine.GetSingleton().SendEvent(new IEvent(901));
        Assert.Equal(new[] { "second 901" }, got);
    }
}
