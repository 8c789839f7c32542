// Stand-in for Unity Ads: how an ad ended.
namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Finished,
        Skipped,
        Failed
    }
}
