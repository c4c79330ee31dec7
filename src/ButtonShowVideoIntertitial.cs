/*
 * Test button labelled in Start that asks the shared AdsManager to show a video interstitial when
 * clicked.
 */
using TalroDor.Ads;
using UnityEngine;
using UnityEngine.UI;

public class ButtonShowVideoIntertitial : ButtonBase
{

	void Start ()
	{
		SetText ("Show Video Interstitial");
	}

	public override void OnClicked ()
	{
		AdsManager.instance.ShowVideoAds ();
	}
}
