using System;

namespace TalroDor.Ads
{
	/// <summary>
	/// The ad networks' ids that AdsManager holds.
	/// </summary>
	[Serializable]
	public class ADIDS
	{
		public string unityAdsGameId;
		public string chartboostAppId;
		public string chartboostAppSignature;
	}
}
