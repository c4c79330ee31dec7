// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): only the calls the game makes. Not a
// network: every placement is ready, and showing an ad logs it and finishes at once.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static void Initialize (string gameId, bool testMode = false)
		{
			Debug.Log ("UnityAds: initialized with game id " + gameId);
		}

		public static bool IsReady (string placementId)
		{
			return true;
		}

		public static void Show (string placementId, ShowOptions showOptions)
		{
			EngineHost.Emit ("Ad: Unity Ads " + placementId + " shown");
			Debug.Log ("UnityAds: " + placementId + " " + ShowResult.Finished);
			showOptions.resultCallback (ShowResult.Finished);
		}
	}
}
