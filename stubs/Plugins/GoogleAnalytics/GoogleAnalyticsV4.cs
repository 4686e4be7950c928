// A stand-in for the Google Analytics plug-in: nothing is sent; the event hits logged are kept for the host to read.
using System.Collections.Generic;

public class GoogleAnalyticsV4
{
    public static readonly GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();

    // Host side: the hits logged so far, oldest first.
    public readonly List<EventHitBuilder> Events = new List<EventHitBuilder>();

    public void LogEvent(EventHitBuilder builder)
    {
        lock (Events) Events.Add(builder);
    }
}

public class EventHitBuilder
{
    public string EventCategory { get; private set; }
    public string EventAction { get; private set; }

    public EventHitBuilder SetEventCategory(string eventCategory) { EventCategory = eventCategory; return this; }

    public EventHitBuilder SetEventAction(string eventAction) { EventAction = eventAction; return this; }
}
