/*
 * Tracks the guardian party: a serialized list of guardian slots, one reference per colour, and
 * unlock counts worked out from checkpoint thresholds in the JSON game data. Each count is rebuilt
 * on every query by comparing a colour's threshold list with WorldModel's current checkpoint, so
 * it follows checkpoint changes without any reset step. GetGuardianToRescueOnCheckPoint finds the
 * guardian whose threshold equals the current checkpoint, and AddToActiveGuardiansList puts a
 * guardian into a free slot. Attack power and names come from game-data lists indexed by level or
 * by 1-based number. The save methods write keys built from an enum prefix plus a colour name into
 * the in-memory model store, with a second key set ending in "LastCheckpoint".
 */
using SmartLocalization;
using System.Collections.Generic;
using UnityEngine;

public class GuardiansModel : MVCElement
{
	/// <summary>
	/// Slot list. A slot whose colour is none counts as empty here, in the save loops and in
	/// GetActiveGuardianByColor.
	/// </summary>
	[SerializeField]
	private List<Guardian> guardians;

	[SerializeField]
	private bool isGuardiansAvailable;

	private List<GameObject> projectiles;

	/// <summary>
	/// The per-colour references are kept apart from the slot list. Attack power reads their
	/// progression level, and SaveGuardian reads their guardianNumber.
	/// </summary>
	public Guardian yellowGuardian;

	public Guardian blueGuardian;

	public Guardian greenGuardian;

	/// <summary>
	/// Overwritten on every call to GetGuardianToRescueOnCheckPoint, even when no threshold
	/// matched.
	/// </summary>
	public Guardian lastUnlockedGuardian;

	/// <summary>
	/// Increased each time AddToActiveGuardiansList fills a slot. Nothing in this class lowers it.
	/// </summary>
	private int currentActiveGuardians;

	/// <summary>
	/// These three totals are set to zero and recounted by the Check methods just before each read.
	/// </summary>
	private int unlockedBlueTotal;

	private int unlockedYellowTotal;

	private int unlockedGreenTotal;

	public string guardianToRescueName;

	public bool isUnlockingGuardian;

	public List<Guardian> Guardians
	{
		get
		{
			return this.guardians;
		}
		set
		{
			this.guardians = value;
		}
	}

	public bool IsGuardiansAvailable
	{
		get
		{
			return this.isGuardiansAvailable;
		}
		set
		{
			this.isGuardiansAvailable = value;
		}
	}

	public List<GameObject> Projectiles
	{
		get
		{
			return this.projectiles;
		}
		set
		{
			this.projectiles = value;
		}
	}

	public bool isYellowGuardianUnlocked()
	{
		return this.GetUnlockedYellowGuardiansNumber() > 0;
	}

	public bool isBlueGuardianUnlocked()
	{
		return this.GetUnlockedBlueGuardiansNumber() > 0;
	}

	public bool isGreenGuardianUnlocked()
	{
		return this.GetUnlockedGreenGuardiansNumber() > 0;
	}

	/// <summary>
	/// Counts the colours that have at least one unlocked guardian, so the result is 0 to 3.
	/// Example: at checkpoint 6, with yellow thresholds [2, 10], blue [5] and green [], yellow and
	/// blue count and green does not, giving 2.
	/// </summary>
	public int NumberOfUnlockedColors()
	{
		int unlockedColors = 0;
		if (this.isYellowGuardianUnlocked())
		{
			unlockedColors++;
		}
		if (this.isBlueGuardianUnlocked())
		{
			unlockedColors++;
		}
		if (this.isGreenGuardianUnlocked())
		{
			unlockedColors++;
		}
		return unlockedColors;
	}

	public int GetUnlockedBlueGuardiansNumber()
	{
		this.CheckBlueUnlocked();
		return this.unlockedBlueTotal;
	}

	public int GetUnlockedYellowGuardiansNumber()
	{
		this.CheckYellowUnlocked();
		return this.unlockedYellowTotal;
	}

	public int GetUnlockedGreenGuardiansNumber()
	{
		this.CheckGreenUnlocked();
		return this.unlockedGreenTotal;
	}

	/// <summary>
	/// The comparison is strict. A threshold equal to the current checkpoint is not counted yet;
	/// GetGuardianToRescueOnCheckPoint matches that case. Example: thresholds [3, 7, 12] at
	/// checkpoint 7 give a total of 1.
	/// </summary>
	private void CheckBlueUnlocked()
	{
		int currentCheckPoint = base.app.model.WorldModel.currentCheckPoint;
		this.unlockedBlueTotal = 0;
		List<int> guardian2Unlock = base.app.model.InGameplayModel.jsonData.gameData.guardian2Unlock;
		for (int i = 0; i < guardian2Unlock.Count; i++)
		{
			if (guardian2Unlock[i] < currentCheckPoint)
			{
				this.unlockedBlueTotal++;
			}
		}
	}

	/// <summary>
	/// Same counting as blue, using guardian1Unlock, which this class treats as the yellow list.
	/// </summary>
	private void CheckYellowUnlocked()
	{
		int currentCheckPoint = base.app.model.WorldModel.currentCheckPoint;
		this.unlockedYellowTotal = 0;
		List<int> guardian1Unlock = base.app.model.InGameplayModel.jsonData.gameData.guardian1Unlock;
		for (int i = 0; i < guardian1Unlock.Count; i++)
		{
			if (guardian1Unlock[i] < currentCheckPoint)
			{
				this.unlockedYellowTotal++;
			}
		}
	}

	/// <summary>
	/// Same counting, using guardian3Unlock, which this class treats as the green list.
	/// </summary>
	private void CheckGreenUnlocked()
	{
		int currentCheckPoint = base.app.model.WorldModel.currentCheckPoint;
		this.unlockedGreenTotal = 0;
		List<int> guardian3Unlock = base.app.model.InGameplayModel.jsonData.gameData.guardian3Unlock;
		for (int i = 0; i < guardian3Unlock.Count; i++)
		{
			if (guardian3Unlock[i] < currentCheckPoint)
			{
				this.unlockedGreenTotal++;
			}
		}
	}

	/// <summary>
	/// Scans green, then yellow, then blue, and each match overwrites the last. If a checkpoint
	/// appears in several lists, blue wins over yellow and yellow over green; within one list the
	/// last matching index wins. guardianNumber is that index plus 1. With no match, the new
	/// Guardian is returned with the defaults it was constructed with.
	/// </summary>
	public Guardian GetGuardianToRescueOnCheckPoint()
	{
		List<int> guardian3Unlock = base.app.model.InGameplayModel.jsonData.gameData.guardian3Unlock;
		List<int> guardian1Unlock = base.app.model.InGameplayModel.jsonData.gameData.guardian1Unlock;
		List<int> guardian2Unlock = base.app.model.InGameplayModel.jsonData.gameData.guardian2Unlock;
		int currentCheckPoint = base.app.model.WorldModel.currentCheckPoint;
		Guardian guardian = new Guardian();
		for (int i = 0; i < guardian3Unlock.Count; i++)
		{
			if (guardian3Unlock[i] == currentCheckPoint)
			{
				guardian.guardianColor = GuardiansColors.green;
				guardian.guardianNumber = i + 1;
			}
		}
		for (int j = 0; j < guardian1Unlock.Count; j++)
		{
			if (guardian1Unlock[j] == currentCheckPoint)
			{
				guardian.guardianColor = GuardiansColors.yellow;
				guardian.guardianNumber = j + 1;
			}
		}
		for (int k = 0; k < guardian2Unlock.Count; k++)
		{
			if (guardian2Unlock[k] == currentCheckPoint)
			{
				guardian.guardianColor = GuardiansColors.blue;
				guardian.guardianNumber = k + 1;
			}
		}
		this.lastUnlockedGuardian = guardian;
		return guardian;
	}

	/// <summary>
	/// Fills the first slot from currentIndex upward whose colour is none with the passed object
	/// itself, so the slot and the colour field stay one guardian. The search stops after
	/// index 3, so the list needs at least four entries. With the default index, slot 0 is never
	/// filled. If every slot is taken, nothing changes.
	/// </summary>
	public void AddToActiveGuardiansList(Guardian guardian, int currentIndex = 1)
	{
		if (this.Guardians[currentIndex].guardianColor == GuardiansColors.none)
		{
			this.currentActiveGuardians++;
			this.Guardians[currentIndex] = guardian;
			this.Guardians[currentIndex].ammo = guardian.ammo;
			this.Guardians[currentIndex].guardianColor = guardian.guardianColor;
			this.Guardians[currentIndex].GuardianNumber = guardian.GuardianNumber;
			// isEnabled is written to the save data by SaveGuardian.
			this.Guardians[currentIndex].isEnabled = true;
		}
		else if (currentIndex < 3)
		{
			this.AddToActiveGuardiansList(guardian, currentIndex + 1);
		}
	}

	/// <summary>
	/// Looks up the colour's power list using that colour's progression CurrentLevel, so the level
	/// must be a valid index into the list. Any other colour, such as none, returns 0.
	/// </summary>
	public int GetGuardianAttackPower(GuardiansColors guardianColor)
	{
		if (guardianColor == GuardiansColors.blue)
		{
			return base.app.model.InGameplayModel.jsonData.gameData.guardian2Power[this.blueGuardian.progression.CurrentLevel];
		}
		if (guardianColor == GuardiansColors.yellow)
		{
			return base.app.model.InGameplayModel.jsonData.gameData.guardian1Power[this.yellowGuardian.progression.CurrentLevel];
		}
		if (guardianColor == GuardiansColors.green)
		{
			return base.app.model.InGameplayModel.jsonData.gameData.guardian3Power[this.greenGuardian.progression.CurrentLevel];
		}
		return 0;
	}

	/// <summary>
	/// Returns "Blue", "Yellow" or "Green", and an empty string for any other colour.
	/// </summary>
	public string GetGuardianSkinName(GuardiansColors guardianColor)
	{
		string skinName = string.Empty;
		if (guardianColor == GuardiansColors.blue)
		{
			skinName = "Blue";
		}
		else if (guardianColor == GuardiansColors.yellow)
		{
			skinName = "Yellow";
		}
		else if (guardianColor == GuardiansColors.green)
		{
			skinName = "Green";
		}
		return skinName;
	}

	/// <summary>
	/// guardianNumber is 1-based, as GetGuardianToRescueOnCheckPoint produces it, so number 1 reads
	/// index 0. Colour none returns an empty string.
	/// </summary>
	public string GetGuardianName(GuardiansColors guardianColor, int guardianNumber)
	{
		string guardianName = string.Empty;
		if (guardianColor == GuardiansColors.blue)
		{
			guardianName = base.app.model.InGameplayModel.jsonData.gameData.guardian2Name[guardianNumber - 1];
		}
		else if (guardianColor == GuardiansColors.yellow)
		{
			guardianName = base.app.model.InGameplayModel.jsonData.gameData.guardian1Name[guardianNumber - 1];
		}
		else if (guardianColor == GuardiansColors.green)
		{
			guardianName = base.app.model.InGameplayModel.jsonData.gameData.guardian3Name[guardianNumber - 1];
		}
		return guardianName;
	}

	/// <summary>
	/// Reads the list through app.model.GuardiansModel, not through this instance, and returns the
	/// first slot with the matching colour. Passing none returns the first empty slot; if nothing
	/// matches it returns null.
	/// </summary>
	public Guardian GetActiveGuardianByColor(GuardiansColors guardianColor)
	{
		int count = base.app.model.GuardiansModel.guardians.Count;
		for (int i = 0; i < count; i++)
		{
			if (guardianColor == base.app.model.GuardiansModel.guardians[i].guardianColor)
			{
				return base.app.model.GuardiansModel.guardians[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Writes the three colour levels, then every filled slot, then the count of filled slots. All
	/// three level keys use the YellowGuardianLevel prefix and differ only in the colour suffix.
	/// </summary>
	public void SaveModelData()
	{
		PlayerPrefsManager.StoreBoolInMemory("isGuardiansAvailable", this.isGuardiansAvailable, Files.MVCModelData);
		int activeGuardians = 0;
		PlayerPrefsManager.StoreIntInMemory(GuardiansModelSave.YellowGuardianLevel.ToString() + GuardiansColors.yellow.ToString(), this.yellowGuardian.progression.CurrentLevel, Files.MVCModelData);
		PlayerPrefsManager.StoreIntInMemory(GuardiansModelSave.YellowGuardianLevel.ToString() + GuardiansColors.blue.ToString(), this.blueGuardian.progression.CurrentLevel, Files.MVCModelData);
		PlayerPrefsManager.StoreIntInMemory(GuardiansModelSave.YellowGuardianLevel.ToString() + GuardiansColors.green.ToString(), this.greenGuardian.progression.CurrentLevel, Files.MVCModelData);
		// Slot keys are per colour, so if two slots had the same colour, the later slot's values
		// would overwrite the earlier one's.
		for (int i = 0; i < this.guardians.Count; i++)
		{
			if (this.guardians[i].guardianColor != GuardiansColors.none)
			{
				activeGuardians++;
				this.SaveGuardian(this.guardians[i].guardianColor, i);
			}
		}
		PlayerPrefsManager.StoreIntInMemory(GuardiansModelSave.ActiveGuardians.ToString(), activeGuardians, Files.MVCModelData);
	}

	/// <summary>
	/// Index, damageTurn, ammo and isEnabled are read from the slot at index, but guardianNumber is
	/// read from the per-colour reference. For colour none no number key is written.
	/// </summary>
	public void SaveGuardian(GuardiansColors guardianColor, int index)
	{
		PlayerPrefsManager.StoreIntInMemory(GuardiansModelSave.GuardianIndex.ToString() + guardianColor.ToString(), index, Files.MVCModelData);
		PlayerPrefsManager.StoreIntInMemory(GuardiansModelSave.GuardianDamageTurn.ToString() + guardianColor.ToString(), this.guardians[index].damageTurn, Files.MVCModelData);
		PlayerPrefsManager.StoreIntInMemory(GuardiansModelSave.GuardianAmmo.ToString() + guardianColor.ToString(), this.guardians[index].ammo, Files.MVCModelData);
		PlayerPrefsManager.StoreBoolInMemory(GuardiansModelSave.GuardianIsEnabled.ToString() + guardianColor.ToString(), this.guardians[index].isEnabled, Files.MVCModelData);
		if (guardianColor == GuardiansColors.blue)
		{
			PlayerPrefsManager.StoreIntInMemory(GuardiansModelSave.GuardianNumber.ToString() + guardianColor.ToString(), this.blueGuardian.guardianNumber, Files.MVCModelData);
		}
		else if (guardianColor == GuardiansColors.yellow)
		{
			PlayerPrefsManager.StoreIntInMemory(GuardiansModelSave.GuardianNumber.ToString() + guardianColor.ToString(), this.yellowGuardian.guardianNumber, Files.MVCModelData);
		}
		else if (guardianColor == GuardiansColors.green)
		{
			PlayerPrefsManager.StoreIntInMemory(GuardiansModelSave.GuardianNumber.ToString() + guardianColor.ToString(), this.greenGuardian.guardianNumber, Files.MVCModelData);
		}
	}

	/// <summary>
	/// Snapshot under keys ending in "LastCheckpoint". Unlike SaveModelData, it does not write the
	/// three per-colour levels separately.
	/// </summary>
	public void SaveModelDataLastCheckpoint()
	{
		PlayerPrefsManager.StoreBoolInMemory("isGuardiansAvailableLastGuardian", this.isGuardiansAvailable, Files.MVCModelData);
		int activeGuardians = 0;
		for (int i = 0; i < this.guardians.Count; i++)
		{
			if (this.guardians[i].guardianColor != GuardiansColors.none)
			{
				activeGuardians++;
				this.SaveGuardianLastCheckpoint(this.guardians[i].guardianColor, i);
			}
		}
		PlayerPrefsManager.StoreIntInMemory(GuardiansModelSave.ActiveGuardians.ToString() + "LastCheckpoint", activeGuardians, Files.MVCModelData);
	}

	/// <summary>
	/// Stores the slot guardian's own progression level in place of ammo and guardianNumber.
	/// Neither of those two is written in this key set.
	/// </summary>
	public void SaveGuardianLastCheckpoint(GuardiansColors guardianColor, int index)
	{
		PlayerPrefsManager.StoreIntInMemory(GuardiansModelSave.GuardianIndex.ToString() + guardianColor.ToString() + "LastCheckpoint", index, Files.MVCModelData);
		PlayerPrefsManager.StoreIntInMemory(GuardiansModelSave.GuardianDamageTurn.ToString() + guardianColor.ToString() + "LastCheckpoint", this.guardians[index].damageTurn, Files.MVCModelData);
		PlayerPrefsManager.StoreIntInMemory(GuardiansModelSave.YellowGuardianLevel.ToString() + guardianColor.ToString() + "LastCheckpoint", this.guardians[index].progression.CurrentLevel, Files.MVCModelData);
		PlayerPrefsManager.StoreBoolInMemory(GuardiansModelSave.GuardianIsEnabled.ToString() + guardianColor.ToString() + "LastCheckpoint", this.guardians[index].isEnabled, Files.MVCModelData);
	}
}
