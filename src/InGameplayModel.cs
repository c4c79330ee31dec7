/*
 * Holds gameplay-wide state: the game-over flag, the parsed JSON game data that other models read,
 * a piggy-bank jackpot and the ad fight counters. Every piggy-bank change pushes the new value to
 * the HUD straight away. SaveData and LoadData persist the ad counter and the piggy bank, and
 * LoadData keeps the current field value when a key is absent.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGamePlayModel : MVCElement, ResetableModel
{
	public bool isGameOver;

	public JSONReader jsonData;

	public ObjectPool objectPool;

	/// <summary>
	/// Amounts added per event: 100 for a spin, 300 for a won battle, 200 for a battle timeout.
	/// Starting from 0, one spin and then one win gives 400.
	/// </summary>
	private float piggyBankBaseValue = 100f;

	private float piggyBankWinValue = 300f;

	private float piggyBankTimeOutValue = 200f;

	public float piggyBank;

	public TutorialData[] tutorialData;

	[SerializeField]
	private int fightsForNextAd;

	[SerializeField]
	private int fightsIntervalForAd;

	public int FightsForNextAd
	{
		get
		{
			return this.fightsForNextAd;
		}
		set
		{
			this.fightsForNextAd = value;
		}
	}

	public int FightsIntervalForAd
	{
		get
		{
			return this.fightsIntervalForAd;
		}
		set
		{
			this.fightsIntervalForAd = value;
		}
	}

	/// <summary>
	/// Only clears isGameOver; the piggy bank and the ad counters are not changed here.
	/// </summary>
	public void ResetModel()
	{
		this.isGameOver = false;
	}

	public void IncreasePiggyBankSpin()
	{
		this.piggyBank += this.piggyBankBaseValue;
		base.app.hudObjectReferences.UpdateJackpotvalue();
	}

	public void IncreasePiggyBankWinBattle()
	{
		this.piggyBank += this.piggyBankWinValue;
		base.app.hudObjectReferences.UpdateJackpotvalue();
	}

	public void IncreasePiggyBankBattleTimeOut()
	{
		this.piggyBank += this.piggyBankTimeOutValue;
		base.app.hudObjectReferences.UpdateJackpotvalue();
	}

	public void ResetPiggyBankValue()
	{
		this.piggyBank = 0f;
		base.app.hudObjectReferences.UpdateJackpotvalue();
	}

	public void SavePiggyBankData()
	{
		PlayerPrefsManager.StoreFloatInMemory(InGamePlayModelSave.PiggyBankValue.ToString(), this.piggyBank, Files.MVCModelData);
	}

	/// <summary>
	/// The checkpoint snapshot uses its own key, which LoadData does not read.
	/// </summary>
	public void SavePiggyBankLastCheckpointData()
	{
		PlayerPrefsManager.StoreFloatInMemory("piggyBankLastCheckpoint", this.piggyBank, Files.MVCModelData);
	}

	public void SaveData()
	{
		// fightsIntervalForAd is not written; it keeps its serialized value.
		PlayerPrefsManager.StoreIntInMemory(InGamePlayModelSave.FightsForNextAd.ToString(), this.fightsForNextAd, Files.MVCModelData);
		this.SavePiggyBankData();
	}

	public void LoadData()
	{
		if (PlayerPrefsManager.Exists(InGamePlayModelSave.FightsForNextAd.ToString(), Files.MVCModelData))
		{
			this.fightsForNextAd = PlayerPrefsManager.GetIntInMemory(InGamePlayModelSave.FightsForNextAd.ToString(), Files.MVCModelData);
		}
		if (PlayerPrefsManager.Exists(InGamePlayModelSave.PiggyBankValue.ToString(), Files.MVCModelData))
		{
			this.piggyBank = PlayerPrefsManager.GetFloatInMemory(InGamePlayModelSave.PiggyBankValue.ToString(), Files.MVCModelData);
		}
	}
}
