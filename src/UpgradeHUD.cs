/*
 * Upgrade control for one guardian. A successful purchase through the store manager adds one to a
 * consumed count, stores it in memory under the colour name plus "Exp", animates the slider toward
 * it and plays fruit particles. When consumed reaches the slider maximum, the guardian counts as
 * leveled up. Saving to files is delayed by one second in SaveData, whose isSaveProcessStarted
 * flag stops overlapping saves. The upgrade button's interactable state follows the guardian
 * model's current and maximum level.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UpgradeHUD : MVCElement
{
	public GuardiansColors guardianColor;

	public Slider upgradeSlider;

	public Button upgradeButton;

	public Text attackValueText;

	public int consumed;

	public bool isSaveProcessStarted = false;

	public GameObject fruitFX;

	public GameObject upgradeFX;

	private GameObject upgradeFXreference;

	private void OnEnable ()
	{
		// A save stopped by deactivation runs again once the HUD is active.
		if ( isSaveProcessStarted )
			StartCoroutine ( SaveData () );
	}

	public void LoadSlotsData ()
	{
		this.LoadConsumed ();
	}

	public void SetSliderMaxValue ( int value )
	{
		upgradeSlider.maxValue = value;
	}

	public void SetSliderCurrentValue ()
	{		
		StartCoroutine ( SliderSmoothIncreaseRoutine () );
	}

	/// <summary>
	/// Lerps from the current value to consumed with t growing 4 per second, so the move takes
	/// about a quarter second; if the slider is already there, no frame runs.
	/// </summary>
	private IEnumerator SliderSmoothIncreaseRoutine ()
	{
		var _sliderValue = upgradeSlider.value;
		var _updatedValue = consumed;
		var _time = 0f;

		while ( upgradeSlider.value < _updatedValue )
		{
			upgradeSlider.value = Mathf.Lerp ( _sliderValue, _updatedValue, _time );
			_time += Time.deltaTime * 4f;
			yield return null;
		}
	}

	public void ResetSlider ()
	{
		StartCoroutine ( ResetSliderRoutine () );
	}

	/// <summary>
	/// t grows 10 per second, so the slider drains to zero in about a tenth of a second.
	/// </summary>
	private IEnumerator ResetSliderRoutine ()
	{
		var _sliderValue = upgradeSlider.value;
		var _time = 0f;

		while ( upgradeSlider.value > 0 )
		{
			upgradeSlider.value = Mathf.Lerp ( _sliderValue, 0, _time );
			_time += Time.deltaTime * 10f;
			yield return null;
		}
	}

	public void SetAttackValueText ( float attackValue )
	{
		attackValueText.text = attackValue.ToString ();
	}

	public void SetButtonValue ( int value )
	{
		// A locked guardian's button is hidden entirely instead of showing a value.
		if ( !this.IsGuardianUnlocked () )
		{
			upgradeButton.gameObject.SetActive ( false );
			return;
		}

		string text = value.ToString ();
		upgradeButton.SetButtonText ( text );
	}

	public void TryPurchase ()
	{		
		// The store call is evaluated first; consumed grows only when it returns true and the
		// level threshold hasn't been reached.
		if ( app.storeManager.BuyGuardianExpertise ( guardianColor ) && !HasLeveledUp () )
		{
			consumed++;
			// The yellow guardian's count is stored under "yellowExp". Only memory changes here;
			// SaveData writes the files later.
			PlayerPrefsManager.StoreIntInMemory ( guardianColor.ToString () + "Exp", consumed, Files.Model );
			if ( !isSaveProcessStarted )
			{
				StartCoroutine ( SaveData () );
			}
			SetSliderCurrentValue ();
			this.PurchaseSequence ();
		}
	}

	/// <summary>
	/// The button is disabled at once and re-enabling is queued with a 0.2 delay. When this
	/// purchase hits the threshold, no re-enable is queued, which leaves it to LevelUp. The fruit
	/// particles play right away, outside the sequence.
	/// </summary>
	private void PurchaseSequence ()
	{
		var _sequence = new MethodSequencer ();
		_sequence.AddToQueue ( DisableButton, 0f );
		Debug.LogWarning ( "fruit animation" );
		PlayAllParticles ( fruitFX );
		if ( !HasLeveledUp () )
		{
			_sequence.AddToQueue ( EnableButton, 0.2f );
		}
		_sequence.StartSequence ( this );
	}

	public void LevelUp ()
	{
		PlayUpgradeFX ();
		this.DisableButton ();
		// After 2.5 seconds, EnableButton checks again whether the guardian is maxed out.
		this.ExecuteDelayed ( EnableButton, 2.5f );
	}

	public void SaveLevelUp ()
	{
		PlayerPrefsManager.StoreIntInMemory ( guardianColor.ToString () + "Exp", consumed, Files.Model );
		app.model.GuardiansModel.SaveModelData ();
		if ( !isSaveProcessStarted )
		{
			StartCoroutine ( SaveData () );
		}
	}

	/// <summary>
	/// Uses the instance made by InitiateUpgradeFX, so that must run first.
	/// </summary>
	public void PlayUpgradeFX ()
	{
		PlayAllParticles ( upgradeFXreference );
	}

	private void EnableButton ()
	{
		// Re-enabling leaves the button off once the guardian is at its maximum level.
		upgradeButton.interactable = !IsMaxedOut ();
	}

	private void DisableButton ()
	{
		upgradeButton.interactable = false;
	}

	private void LoadConsumed ()
	{
		consumed = PlayerPrefsManager.GetIntInMemory ( guardianColor.ToString () + "Exp", Files.Model );
	}

	public bool HasLeveledUp ()
	{
		// The slider maximum is the level-up threshold; with a maximum of 5, a consumed count of 5
		// returns true.
		return consumed >= upgradeSlider.maxValue;
	}

	public void SetButtonMax ()
	{
		upgradeButton.SetButtonText ( "MAX" );
		upgradeButton.interactable = false;
	}

	/// <summary>
	/// Plays every ParticleSystem on the object and its active descendants.
	/// </summary>
	private void PlayAllParticles ( GameObject particleSystem )
	{
		int numOfAllParticlesChild = 0;
		ParticleSystem[] particleChildren;
		particleChildren = particleSystem.GetComponentsInChildren <ParticleSystem> ();
		if ( particleChildren != null )
		{
			numOfAllParticlesChild = particleChildren.Length;

			if ( numOfAllParticlesChild > 0 )
			{
				for ( int i = 0; i < numOfAllParticlesChild; i++ )
				{
					particleChildren [ i ].GetComponent <ParticleSystem> ().Play ();
				}
			}
		}
	}

	/// <summary>
	/// The flag goes up before the one-second wait, so purchases made meanwhile only update memory
	/// and are included in this save. Deactivation during the wait leaves the flag set, which
	/// OnEnable relies on.
	/// </summary>
	private IEnumerator SaveData ()
	{		
		isSaveProcessStarted = true;

		yield return new WaitForSeconds ( 1f );

		app.model.PlayerModel.SaveData ();
		PlayerPrefsManager.SaveAllInFiles ();

		isSaveProcessStarted = false;
	}

	public bool IsMaxedOut ()
	{
		int currentLevel, maxLevel;

		// Any colour other than yellow or blue reads the green guardian's progression.
		if ( guardianColor == GuardiansColors.yellow )
		{
			currentLevel = app.model.GuardiansModel.yellowGuardian.progression.CurrentLevel;
			maxLevel = app.model.GuardiansModel.yellowGuardian.progression.MaxLevel;
		}
		else if ( guardianColor == GuardiansColors.blue )
		{
			currentLevel = app.model.GuardiansModel.blueGuardian.progression.CurrentLevel;
			maxLevel = app.model.GuardiansModel.blueGuardian.progression.MaxLevel;
		}
		else
		{
			currentLevel = app.model.GuardiansModel.greenGuardian.progression.CurrentLevel;
			maxLevel = app.model.GuardiansModel.greenGuardian.progression.MaxLevel;
		}

		return currentLevel >= maxLevel;
	}

	/// <summary>
	/// Unlike IsMaxedOut, a colour that matches none of the three gives false here.
	/// </summary>
	private bool IsGuardianUnlocked ()
	{
		bool unlockedGuardian = false;

		if ( guardianColor == GuardiansColors.yellow )
		{
			unlockedGuardian = app.model.GuardiansModel.isYellowGuardianUnlocked ();
		}
		else if ( guardianColor == GuardiansColors.blue )
		{
			unlockedGuardian = app.model.GuardiansModel.isBlueGuardianUnlocked ();
		}
		else if ( guardianColor == GuardiansColors.green )
		{
			unlockedGuardian = app.model.GuardiansModel.isGreenGuardianUnlocked ();
		}

		return unlockedGuardian;
	}

	public void InitiateUpgradeFX ()
	{
		// The instance is parented under the upgrade button at the button's world position.
		upgradeFXreference = Instantiate ( upgradeFX );
		upgradeFXreference.transform.SetParent ( upgradeButton.transform );
		upgradeFXreference.transform.position = upgradeButton.transform.position;
	}
}
