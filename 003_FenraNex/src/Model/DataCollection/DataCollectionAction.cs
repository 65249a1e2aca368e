/*
 * Names the usage events that are recorded: how a pairing started, which kind of user, what was
 * shared, and sign-in, pairing and sharing timings.
 */
namespace RealPresenceContent.Model.DataCollection
{
    public enum DataCollectionAction
    {
        pairAuto,
        pairManual,
        pairRecent,
        pairLegacy,
        pairHendrix,
        loginUser,
        guestUser,
        shareCloud,
        shareLocalApplication,
        shareLocalMonitor,
        shareDuration,
        shareSuccessDuration,
        signInDuration,
        cloudPairDuration,
        cloudPairSuccessDuration,
        localPairDuration,
        localPairSuccessDuration,
    }
}
