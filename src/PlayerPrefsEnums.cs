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
/// </summary>
public enum Files
{
    BasePlayerPref,
    CheckpointSave,
    File1,
    GameData,
    GameSave,
    MVCModelData,
    MVCModelData_Encrypted,
    Model,
    Player,
    SaveGame,
    SpinsInfo,
    inMemoryFile,
    playerData,
    playerPrefs
}

/// <summary>
/// Save keys, used through ToString(); members that differ only in case are separate keys.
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
    damageByTurn,
    guardianNumber,
    guardiansAmmo,
    guardiansAvailable,
    guardiansIndex,
    guardiansLevel,
    guardiansName,
    isEnabled
}

public enum WorldModelSave
{
    checkpointBattlePositions,
    currentCheckPoint,
    currentCheckpoint,
    currentStage,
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
    SurvivalProgressionLevel,
    playerModel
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
    NewGame,
    gameState
}
