using UnityEngine;

/// <summary>
/// Internal, so visible only within this assembly.
/// </summary>
internal enum PlayerPrefsEnums
{
    playerHP,
    playerXP,
    playerLevel
}

/// <summary>
/// The save files of PlayerPrefsManager; each is stored as its own file named after the value.
/// The models save to MVCModelData and are read back (guardians, wheel) under SaveGame and File1:
/// those three names are one file.
/// </summary>
public enum Files
{
    BasePlayerPref,
    CheckpointSave,
    GameData,
    GameSave,
    MVCModelData,
    MVCModelData_Encrypted,
    Model,
    Player,
    SpinsInfo,
    inMemoryFile,
    playerData,
    playerPrefs,
    File1 = MVCModelData,
    SaveGame = MVCModelData
}

/// <summary>
/// Save keys, used through ToString(). GuardiansModel saves under the first names and JSONReader
/// (and a guardian's removal) use the twins: a twin shares its value, so both name one key.
/// </summary>
public enum GuardiansModelSave
{
    ActiveGuardians,
    Ammo,
    GuardianAmmo,
    GuardianDamageTurn,
    GuardianIndex,
    GuardianIsEnabled,
    GuardianNumber,
    YellowGuardianLevel,
    guardiansAvailable,
    damageByTurn = GuardianDamageTurn,
    guardianNumber = GuardianNumber,
    guardiansAmmo = GuardianAmmo,
    guardiansIndex = GuardianIndex,
    guardiansLevel = YellowGuardianLevel,
    guardiansName = GuardianIsEnabled,
    isEnabled = GuardianIsEnabled
}

public enum WorldModelSave
{
    checkpointBattlePositions,
    currentCheckPoint,
    currentCheckpoint,
    distanceUntilNextCheckpoint,
    playerCurrentPosition,
    playerDistanceTravelledInCheckpoint,
    playerTotalDistanceTravelled
}

public enum PlayerModelSave
{
    AttackProgressionLevel,
    GuardiansProgressionLevel,
    PlayerCurrentCoins,
    PlayerWaletFunds,
    SurvivalProgressionLevel
}

public enum InGamePlayModelSave
{
    FightsForNextAd,
    PiggyBankValue
}

public enum NotificationsSave
{
    NotificationsIds
}

public enum Basics
{
    GameState,
    gameState
}
