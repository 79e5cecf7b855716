// Stand-in for Unity Ads (UnityEngine.Advertisements), not the ad service: an ad is always ready.

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool IsReady() => true;
	}
}
