// Stand-in for Unity Ads: the options of one ad, with the callback told how it ended.
namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public bool pause { get; set; }
        public System.Action<ShowResult> resultCallback { get; set; }
    }
}
