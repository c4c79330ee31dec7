/*
 * Shows the time until the next roulette spin as mm:ss text and a slider while spins are below the
 * maximum, and shows MAX with a red fill once they are full. The timer coroutine starts when the
 * object is enabled, unless it is a new game or the timer is already running, and is stopped by
 * name when the object is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SpinTimerHUDManager : MVCElement
{

	public Text spinTimerText;

	public Slider spinTimerSlider;

	public Image fillImage;

	public Color originalColor;

	public GameObject watchAdButton;

	public GameObject arrowFX;

	public bool isRunning = false;

	void OnEnable ()
	{
		StartSpinTimer ();
	}

	void OnDisable ()
	{
		// Stopping by string works only because the coroutine was started by the same string name.
		StopCoroutine ( "SetSpinTimer" );
		isRunning = false;
	}

	public void StartSpinTimer ()
	{
		if ( !app.controller.InGameController.IsNewGame () && !isRunning )
		{
			StartCoroutine ( "SetSpinTimer" );
			SetupSpinTimerSlider ();
			fillImage.color = originalColor;
			isRunning = true;
		}
	}

	private void SetupSpinTimerSlider ()
	{
		// The slider's maximum is the time to fill one spin, so the reversed remaining time maps
		// onto it.
		spinTimerSlider.maxValue = app.model.rouletteModel.secondsToFillSpin;
	}

	private void UpdateSpinsTimer ( string text )
	{
		spinTimerText.text = text;
	}

	private void UpdateSpinsSlider ( float value )
	{
		spinTimerSlider.value = value;
	}

	private IEnumerator SetSpinTimer ()
	{
		while ( true )
		{
			if ( app.model.rouletteModel.spinsLeft < app.model.rouletteModel.rouletteMaxSpins )
			{
				//run for slider visible
				var timerToText = app.model.rouletteModel.GetTimeUntilSpinFill ();
				var timerToSlider = app.model.rouletteModel.GetTimeUntilSpinFillReversed ();
				var timeSpan = System.TimeSpan.FromSeconds ( timerToText );
				// Only minutes and seconds are shown; 125 seconds becomes "02:05".
				var timeText = string.Format ( "{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds );

				UpdateSpinsTimer ( timeText );
				UpdateSpinsSlider ( timerToSlider );
				yield return null;
			}
			else
			{
				//run for slider invisible
				UpdateSpinsTimer ( "MAX" );
				app.controller.rouletteController.SetSpinsLeftHUDText ();
				fillImage.color = Color.red;
				spinTimerSlider.value = spinTimerSlider.maxValue;
				// Clearing isRunning lets a later StartSpinTimer call pass its guard.
				isRunning = false;

				yield return false;
			}
		}
	}

	public void CallAd ()
	{
		app.InGamePlayNotify ( "call.ad" );
	}

}
