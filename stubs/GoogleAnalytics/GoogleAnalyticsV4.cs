// Stand-in for the Google Analytics V4 Unity plugin (global namespace): hits are kept in an in-memory list, nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public class EventHitBuilder
{
    internal string category, action, label;
    internal long value;

    public EventHitBuilder SetEventCategory(string eventCategory) { category = eventCategory; return this; }
    public EventHitBuilder SetEventAction(string eventAction) { action = eventAction; return this; }
    public EventHitBuilder SetEventLabel(string eventLabel) { label = eventLabel; return this; }
    public EventHitBuilder SetEventValue(long eventValue) { value = eventValue; return this; }
    public EventHitBuilder SetCustomDimension(int dimensionNumber, string value) => this;
}

public class GoogleAnalyticsV4 : MonoBehaviour
{
    // Every hit as "screen:<name>", "event:<category>/<action>/<label>/<value>" or "exception:<text>:<fatal>".
    internal static readonly List<string> hits = new List<string>();

    public void LogScreen(string title) => hits.Add("screen:" + title);
    public void LogEvent(EventHitBuilder builder) => hits.Add("event:" + builder.category + "/" + builder.action + "/" + builder.label + "/" + builder.value);
    public void LogException(string exceptionDescription, bool isFatal) => hits.Add("exception:" + exceptionDescription + ":" + isFatal);
}
