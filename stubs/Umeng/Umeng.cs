// Stand-in for the Umeng analytics service (not the real one): it can't be reached here, and it
// records nothing.
namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
        }
    }

    public static class GA
    {
        public static void StartLevel(string level)
        {
        }
    }
}
