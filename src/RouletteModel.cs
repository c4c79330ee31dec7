/*
 * Holds roulette state: spins left, the timer for refilling a spin, a cap on wishes and the list
 * of scheduled future spins. The save methods ask the Roulette component for each named slice and
 * store its integer value, in a normal key set and in a "LastCheckpoint" set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RouletteModel : MVCElement, ResetableModel
{
	/// <summary>
	/// Member names are turned into strings with ToString, both to look up slices by name and to
	/// build save keys, so renaming a member changes both.
	/// </summary>
	public enum SliceNames
	{
		Gold1,
		Gold2,
		Gold3,
		Gold4,
		Gold5,
		Wish,
		Guardians,
		MoreSpins
	}

	public int SpinsLeft;

	public int rouletteLevel;

	public float secondsToFillSpin;

	public Roulette rouletteReference;

	public Button spinRouletteButton;

	public Text spinsLeftText;

	public DateTime startedTime;

	public double secondsPassed;

	public List<DateTime> rouletteFutureSpins;

	public bool isRouletteAcelerating;

	public bool isBattleAproaching;

	/// <summary>
	/// Default of 5, which the inspector can override.
	/// </summary>
	public int rouletteMaxSpins = 5;

	public int currentWhishes;

	public int spinsPerSession;

	public float rouletteHeight;

	/// <summary>
	/// Fixed at 3 and not serialized; AreWishesFull compares against it.
	/// </summary>
	private int wishesCap = 3;

	/// <summary>
	/// The lowercase property and the uppercase field are the same value.
	/// </summary>
	public int spinsLeft
	{
		get
		{
			return this.SpinsLeft;
		}
		set
		{
			this.SpinsLeft = value;
		}
	}

	public List<DateTime> RouletteFutureSpins
	{
		get
		{
			return this.rouletteFutureSpins;
		}
		set
		{
			this.rouletteFutureSpins = value;
		}
	}

	public void ResetModel()
	{
		this.isBattleAproaching = false;
	}

	/// <summary>
	/// True once currentWhishes reaches 3 or more.
	/// </summary>
	public bool AreWishesFull()
	{
		return this.currentWhishes >= this.wishesCap;
	}

	/// <summary>
	/// Seconds left, with the fraction cut off: 60 - 12.7 = 47.3 gives 47. It turns negative once
	/// secondsPassed is larger than secondsToFillSpin.
	/// </summary>
	public int GetTimeUntilSpinFill()
	{
		return (int)(this.secondsToFillSpin - this.secondsPassed);
	}

	/// <summary>
	/// Algebraically equal to secondsPassed with the fraction cut off: 60 - (60 - 12.7) = 12.7
	/// gives 12.
	/// </summary>
	public int GetTimeUntilSpinFillReversed()
	{
		return (int)(this.secondsToFillSpin - (this.secondsToFillSpin - this.secondsPassed));
	}

	public void SaveRouletteData()
	{
		this.SaveSliceData(RouletteModel.SliceNames.Gold1);
		this.SaveSliceData(RouletteModel.SliceNames.Gold2);
		this.SaveSliceData(RouletteModel.SliceNames.Gold3);
		this.SaveSliceData(RouletteModel.SliceNames.Gold4);
		this.SaveSliceData(RouletteModel.SliceNames.Gold5);
		this.SaveSliceData(RouletteModel.SliceNames.Wish);
		this.SaveSliceData(RouletteModel.SliceNames.Guardians);
		this.SaveSliceData(RouletteModel.SliceNames.MoreSpins);
	}

	public void SaveSliceData(RouletteModel.SliceNames sliceName)
	{
		SliceComponent sliceByName = this.rouletteReference.GetSliceByName(sliceName.ToString());
		// The key is the slice name plus "Value", for example "Gold3Value".
		PlayerPrefsManager.StoreIntInMemory(sliceName.ToString() + "Value", sliceByName.GetSliceIntValue(), Files.MVCModelData);
	}

	public void SaveRouletteDataLastCheckpoint()
	{
		this.SaveSliceDataLastCheckpoint(RouletteModel.SliceNames.Gold1);
		this.SaveSliceDataLastCheckpoint(RouletteModel.SliceNames.Gold2);
		this.SaveSliceDataLastCheckpoint(RouletteModel.SliceNames.Gold3);
		this.SaveSliceDataLastCheckpoint(RouletteModel.SliceNames.Gold4);
		this.SaveSliceDataLastCheckpoint(RouletteModel.SliceNames.Gold5);
		this.SaveSliceDataLastCheckpoint(RouletteModel.SliceNames.Wish);
		this.SaveSliceDataLastCheckpoint(RouletteModel.SliceNames.Guardians);
		this.SaveSliceDataLastCheckpoint(RouletteModel.SliceNames.MoreSpins);
	}

	public void SaveSliceDataLastCheckpoint(RouletteModel.SliceNames sliceName)
	{
		SliceComponent sliceByName = this.rouletteReference.GetSliceByName(sliceName.ToString());
		// The key is the slice name plus "ValueLastCheckpoint", for example
		// "WishValueLastCheckpoint".
		PlayerPrefsManager.StoreIntInMemory(sliceName.ToString() + "ValueLastCheckpoint", sliceByName.GetSliceIntValue(), Files.MVCModelData);
	}
}
