// Stand-in for Prime31 Play Game Services: the events the service raises with its answers.
using System;
using System.Collections.Generic;

public static class GPGManager
{
    public static event Action<string> authenticationSucceededEvent;
#pragma warning disable 0067 // never raised: the local player always signs in
    public static event Action<string> authenticationFailedEvent;
#pragma warning restore 0067
    public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
    public static event Action<string, string> submitScoreFailedEvent;

    /// <summary>
    /// These events fire only when these internal raisers are called; nothing here contacts Play
    /// Game Services.
    /// </summary>
    internal static void RaiseAuthenticationSucceeded(string playerId)
    {
        if (authenticationSucceededEvent != null) authenticationSucceededEvent(playerId);
    }

    internal static void RaiseSubmitScoreSucceeded(string leaderboardId, Dictionary<string, object> scoreReport)
    {
        if (submitScoreSucceededEvent != null) submitScoreSucceededEvent(leaderboardId, scoreReport);
    }

    internal static void RaiseSubmitScoreFailed(string leaderboardId, string error)
    {
        if (submitScoreFailedEvent != null) submitScoreFailedEvent(leaderboardId, error);
    }
}
