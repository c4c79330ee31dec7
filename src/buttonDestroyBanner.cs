/*
 * Test button labelled in Start that destroys the banner ad through AdsManager when clicked.
 */
using TalroDor.Ads;
using UnityEngine;
using UnityEngine.UI;

public class ButtonDestroyBanner : ButtonBase
{

	void Start ()
	{
		SetText ("Destroy Banner");
	}

	public override void OnClicked ()
	{
		AdsManager.instance.DestroyBanner ();
	}
}
