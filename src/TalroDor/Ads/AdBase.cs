/*
 * Gives ad components the ad IDs held by an AdsManager.
 */
using UnityEngine;

namespace TalroDor.Ads
{
	public class AdBase : MonoBehaviour
	{

		public ADIDS adIds {
			get {
				// Searches the scene for an AdsManager on every read.
				return FindObjectOfType<AdsManager> ().adIds;
			}
		}


	}
}
