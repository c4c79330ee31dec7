/*
 * Test button that shows a rewarded video and logs the success flag that AdsManager passes to the
 * callback.
 */
using TalroDor.Ads;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonShowRewardedVideo : ButtonBase
{
	static System.Action<bool> wq;

	void Start ()
	{
		SetText ("Show Rewarded Video");
	}

	public override void OnClicked ()
	{
		AdsManager.instance.ShowRewardedVideo (delegate(bool success) {
			print ("rewarded video success ? ===> " + success);
		});
	}
}
