/*
 * Drives the top HUD around battles. It slides the bar out upward, swaps between the out-of-battle
 * and in-battle content, and fills the in-battle power texts from the player, guardian and enemy
 * models. SetBattleMode and SetNonBattleMode record the bar's position before the exit animation.
 * DisableNonBattleHUDS and BringUpperHUDAfterFight snap it back to that recorded position, so one
 * of the recording calls must come first. Each guardian's power label is shown only while that
 * guardian is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpperHUDManager : MVCElement
{
	public RectTransform upperHUDRect;

	public UIMovementAnimator uiMovement;

	public GameObject outOfBattleHUD;

	public GameObject inBattleHUD;

	public Vector3 upperHUDOriginalPosition;

	public Text luckyPowerText;

	public Text blueGuardianPowerText;

	public Text yellowGuardianPowerText;

	public Text greenGuardianPowerText;

	public Text enemyPowerText;

	public void InitializeHUDs ()
	{
	}

	public void UpdateHUD ()
	{
	}

	public void SetNonBattleMode ()
	{
		// The position is recorded before the exit animation moves the bar, so later calls can
		// restore it.
		upperHUDOriginalPosition = upperHUDRect.position;
		this.MoveUpperHUD ( UIAnimationType.ExitScreen );
	}

	public void BringUpperHUDAfterFight ()
	{
		inBattleHUD.SetActive ( false );
		outOfBattleHUD.SetActive ( true );
		// The bar snaps back to the recorded spot before the enter animation starts from there.
		upperHUDRect.transform.position = upperHUDOriginalPosition;
		MoveUpperHUD ( UIAnimationType.EnterScreen );
	}

	public void SetBattleMode ()
	{
		upperHUDOriginalPosition = upperHUDRect.position;
		this.MoveUpperHUD ( UIAnimationType.ExitScreen );
	}

	public void DisableNonBattleHUDS ()
	{
		outOfBattleHUD.SetActive ( false );
		inBattleHUD.SetActive ( true );
		// The bar is restored without animation and shows the in-battle content in its normal
		// place.
		upperHUDRect.transform.position = upperHUDOriginalPosition;
		SetBattlePowersText ();
		// Also switches the app-level HUD manager into battle mode.
		app.hudObjectReferences.SetHUDToBattleMode ();
	}

	public void SetBattlePowersText ()
	{
		luckyPowerText.text = app.model.PlayerModel.AttackDamage.ToString ();
		blueGuardianPowerText.text = app.model.GuardiansModel.GetGuardianAttackPower ( GuardiansColors.blue ).ToString ();
		yellowGuardianPowerText.text = app.model.GuardiansModel.GetGuardianAttackPower ( GuardiansColors.yellow ).ToString ();
		greenGuardianPowerText.text = app.model.GuardiansModel.GetGuardianAttackPower ( GuardiansColors.green ).ToString ();
		enemyPowerText.text = app.model.enemyModel.AttackDamage.ToString ();

		// The powers are written first, then the labels of disabled guardians are hidden.
		this.CheckForEnableGuardianPowerText ();
	}

	public void CheckForEnableGuardianPowerText ()
	{
		// The text's parent is toggled, so a guardian's label and value appear or disappear
		// together.
		if ( !app.model.GuardiansModel.blueGuardian.isEnabled )
		{
			blueGuardianPowerText.transform.parent.gameObject.SetActive ( false );
		}
		else
		{
			blueGuardianPowerText.transform.parent.gameObject.SetActive ( true );
		}

		if ( !app.model.GuardiansModel.yellowGuardian.isEnabled )
		{
			yellowGuardianPowerText.transform.parent.gameObject.SetActive ( false );
		}
		else
		{
			yellowGuardianPowerText.transform.parent.gameObject.SetActive ( true );
		}

		if ( !app.model.GuardiansModel.greenGuardian.isEnabled )
		{
			greenGuardianPowerText.transform.parent.gameObject.SetActive ( false );
		}
		else
		{
			greenGuardianPowerText.transform.parent.gameObject.SetActive ( true );
		}
	}

	public void MoveUpperHUD ( UIAnimationType animationType )
	{
		// The bar always moves upward; only the enter or exit type varies.
		this.MoveHUDS ( uiMovement, animationType, Direction.Up );
	}

	private void MoveHUDS ( UIMovementAnimator uiMovement, UIAnimationType animationType, Direction direction )
	{
		uiMovement.animationType = animationType;
		uiMovement.direction = direction;
		uiMovement.StartUIMovement ();
	}
}
