/*
 * Test button labelled in Start that shows the banner ad through AdsManager when clicked.
 */
using TalroDor.Ads;
using UnityEngine;
using UnityEngine.UI;

public class ButtonShowBanner : ButtonBase
{
	void Start ()
	{
		SetText ("Show Banner");
	}

	public override void OnClicked ()
	{
		AdsManager.instance.ShowBanner ();
	}
}
