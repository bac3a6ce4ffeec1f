// Stand-in for the TalkingData analytics SDK plugin: sessions and events are accepted and not sent anywhere.
using System.Collections.Generic;

public static class TalkingDataPlugin
{
    public static void SetExceptionReportEnabled(bool enabled)
    {
    }

    public static void SessionStarted(string appId, string channelId)
    {
    }

    public static void TrackEventWithParameters(string eventId, string eventLabel, Dictionary<string, object> parameters)
    {
    }

    public static void SessionStoped()
    {
    }
}
