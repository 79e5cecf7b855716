// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK), not the analytics service: an event is
// printed.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus
	{
		Start
	}

	public static class GameAnalytics
	{
		public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01) =>
			Debug.Log("GameAnalytics: " + progressionStatus + " " + progression01);
	}
}
