/*
 * Test button labelled in Start that hides the banner ad through AdsManager when clicked.
 */
using TalroDor.Ads;
using UnityEngine;
using UnityEngine.UI;

public class ButtonHideBanner : ButtonBase {

	void Start () {
		SetText ("Hide Banner");
	}

	public override void OnClicked()
	{
		AdsManager.instance.HideBanner ();
	}
}
