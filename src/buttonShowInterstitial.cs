/*
 * Test button labelled in Start that shows a standard interstitial ad through AdsManager when
 * clicked.
 */
using TalroDor.Ads;
using UnityEngine;
using UnityEngine.UI;

public class ButtonShowInterstitial : ButtonBase
{

	void Start ()
	{
		SetText ("Show Interstitial");
	}

	public override void OnClicked ()
	{
		AdsManager.instance.ShowInterstitial ();
	}
}
