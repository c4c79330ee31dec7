/*
 * Collects string constants in nested structs: roulette slice names, Firebase event and property
 * names, system message keys and notification texts. The structs only group constants, so they
 * serve as namespaces, reached through paths such as ProjectConstant.SliceName.guardian.
 */
using UnityEngine;


public static class ProjectConstant
{
    public struct SliceName
    {
		/// <summary>
		/// Slice names are capitalized, unlike the lowercase roulette keys in FXName, so the two
		/// sets are distinct strings.
		/// </summary>
		public const string goldTier1 = "Gold1";
		public const string goldTier2 = "Gold2";
		public const string goldTier3 = "Gold3";
		public const string goldTier4 = "Gold4";
        public const string goldTier5 = "Gold5";
        public const string whish = "Wish";
        public const string guardian = "Guardian";
		public const string moreSpins = "MoreSpins";
    }

	public struct FirebaseEventsConst
	{
		public const string statsPerSession = "statsPerSession";
		public const string firstGameplay = "firstGameplay";
		public const string checkpoint = "checkpoint";
		public const string rewardedVideos = "rewardedVideos";
		public const string roulette = "roulette";
	}

	public struct FirebaseEventsPropertiesConst
	{
		public const string spins = "spins";
		public const string reachedCheckpoint = "reachedCheckpoint";
		public const string furthestReached = "furthestReached";

		public const string timesRewardedStardust = "timesRewardedStardust";
		/// <summary>
		/// The field name and the value differ in spelling, and code that compares keys sees only
		/// the value.
		/// </summary>
		public const string currentStardustAmmount = "currentStardustAmount";
		public const string timesRewardedSpins = "timesRewardedSpins";
		public const string outOfSpins = "outOfSpins";

	}

	/// <summary>
	/// Inside ProjectConstant this struct hides the System namespace, so code here needs
	/// global::System to reach that namespace.
	/// </summary>
	public struct System
    {
        public const string jsonDataReady = "jsonDataReady";
        public const string jsonDataReadyForCheckpoint = "jsonDataReadyForCheckpoint";
        public const string jsonDataFilled = "jsonDataFilled";
    }

    public struct NotificationMessages
    {
        public const string getBackMessageiOS = "hey, come back and play run lucky!";
        public const string getBackMessageAndroid = "hey, come back and play run lucky!";

		public const string spinsAreFulliOS = "Our Spins are full!  Lets get a move on!";           
    }

}
