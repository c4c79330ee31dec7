/*
 * Holds the player's progress through the run: checkpoint number, distances, battle positions and
 * battle flags. Lookups into the game data treat currentCheckPoint as 1-based and read index
 * currentCheckPoint - 1. Battle and tutorial checks scan lists for an exact distance match, and
 * the sprite helpers turn a sprite's local x and bounds width into edge positions. SaveData and
 * LoadData mirror each other through PlayerPrefsManager under Files.playerData, with keys taken
 * from WorldModelSave names and the battle list stored one entry per key plus a count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WorldModel:MVCElement,ResetableModel
{

    public int currentCheckPoint;
    public float playerCurrentPosition;
    public int playerTotalDistanceTravelled;
    public int playerDistanceTravelledInCheckpoint;
    public int playerBlocks;
    public int distanceUntilNextCheckpoint;
    public int secondsToLeaveCheckPoint;
    public int timeBetweenInFights;
    public int fightsToIncreaseTimeBetweenInFight;
    public bool battleEnded;
    public bool pauseBattle;
    public bool isClockStopped;
    public bool isClockInsideStopped;
    public bool isPostGameOver;
    public bool checkpointBattlesAlreadyPopulated;
    public ProgressionSystemData checkPointProgression;
    public EnemyModel currentEnemyModel;
    public DateTime timeFightStarted;
    public DateTime timeEnteredCheckPoint;
    public List<Vector3> bgPositions;
    public Transform bgHolder;
    public bool isOnCheckpoint;
    public float bgSpritesOverlapAmount=0.52f;
    public List<int> checkPointBattlePositions;
    public List<IEnumerator> stageMovementJobs;
    public Dictionary<int, int> notificationIds;
    public int currentNotificationIdsIndex;

    public int GetConvertedTotalTravelled()
    {
        // Scales the stored distance by 100, so 7 becomes 700.
        return playerTotalDistanceTravelled * 100;
    }

    public string GetCurrentGameArea()
    {
        // With currentCheckPoint at 1 this reads entry 0; at 0 the index is -1 and the lookup
        // throws. Only the first character is returned, so an entry of A2 yields A.
        string gameArea = app.model.InGameplayModel.jsonData.gameData.stageNumber[currentCheckPoint-1];
        gameArea = gameArea.Substring(0, 1);
        return gameArea;
    }

    public float GetLeftBorderFromSprite(SpriteRenderer sprite)
    {
        // Centre x minus half the bounds width: x = 2 with width 4 gives 0.
        float leftBorder = sprite.transform.localPosition.x-(sprite.bounds.size.x/2);
        return leftBorder;
    }
    public float GetRightBorderFromSprite(SpriteRenderer sprite)
    {
        // Centre x plus half the bounds width: x = 2 with width 4 gives 4.
        float rightBorder = sprite.transform.localPosition.x + (sprite.bounds.size.x / 2);
        return rightBorder;
    }

    public float GetSpriteRightBorder(SpriteRenderer sprite)
    {
        float newBorder = sprite.transform.localPosition.x - (sprite.bounds.size.x /2);
        return newBorder;
    }
    /// <summary>
    /// Leaves every field unchanged.
    /// </summary>
    public void ResetModel()
    {
    }

    public int GetCurrentCheckpointDistance()
    {
        // Uses the same 1-based checkpoint indexing as GetCurrentGameArea.
        return app.model.InGameplayModel.jsonData.gameData.spinsToPass[currentCheckPoint - 1];
    }

    public float GetZombieHUDDelay()
    {
        // Distance of the enemy from x = 0 divided by 6, so x = -12 gives 2.
        return Mathf.Abs(app.model.WorldModel.currentEnemyModel.transform.position.x) / 6;
    }

    public bool IsBattleSpot()
    {
        // Exact match against each stored position; an empty list gives false.
        int currentBattleSpotsIndexToCheck = checkPointBattlePositions.Count;
        for (int i = 0; i < currentBattleSpotsIndexToCheck; i++)
        {
            if (playerDistanceTravelledInCheckpoint == checkPointBattlePositions[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same scan as the overload above, for a given spot instead of the current distance.
    /// </summary>
    public bool IsBattleSpot(int spotToCheck)
    {
        int currentBattleSpotsIndexToCheck = checkPointBattlePositions.Count;
        for (int i = 0; i < currentBattleSpotsIndexToCheck; i++)
        {
            if (spotToCheck == checkPointBattlePositions[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Tutorial spots exist only on checkpoint 1 with the tutorial on; otherwise false whatever the
    /// spot.
    /// </summary>
    public bool IsTutorialSpot(int spotToCheck)
    {
        if (app.model.WorldModel.currentCheckPoint == 1 && app.Tutorial)
        {
            int currentTutorialIndexToCheck = app.model.InGameplayModel.tutorialData.Length;
            for (int i = 0; i < currentTutorialIndexToCheck; i++)
            {
                // Matches on each entry's tutorialIndex; the first hit returns true.
                if (spotToCheck == app.model.InGameplayModel.tutorialData[i].tutorialIndex)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void SaveData()
    {
        PlayerPrefsManager.StoreIntInMemory(WorldModelSave.currentCheckPoint.ToString(), currentCheckPoint, Files.playerData);
        PlayerPrefsManager.StoreFloatInMemory(WorldModelSave.playerCurrentPosition.ToString(), playerCurrentPosition, Files.playerData);
        PlayerPrefsManager.StoreIntInMemory(WorldModelSave.playerTotalDistanceTravelled.ToString(), playerTotalDistanceTravelled, Files.playerData);
        PlayerPrefsManager.StoreIntInMemory(WorldModelSave.distanceUntilNextCheckpoint.ToString(), distanceUntilNextCheckpoint, Files.playerData);
        // The battle positions and the in-checkpoint distance are saved by a separate method,
        // which can also be called on its own.
        SaveCheckpointAndPlayerPositionData();
    }

    public void SaveCheckpointAndPlayerPositionData()
    {
        PlayerPrefsManager.StoreIntInMemory(WorldModelSave.playerDistanceTravelledInCheckpoint.ToString(), playerDistanceTravelledInCheckpoint, Files.playerData);
        int i = 0;
        for (; i < checkPointBattlePositions.Count; i++)
        {
            // One key per entry, formed from the list key name with the index appended; three
            // positions give the suffixes 0 to 2.
            PlayerPrefsManager.StoreIntInMemory(WorldModelSave.checkpointBattlePositions.ToString() + i, checkPointBattlePositions[i], Files.playerData);
        }
        // After the loop, i equals the list count; LoadData reads this count to know how many
        // indexed keys to fetch.
        PlayerPrefsManager.StoreIntInMemory("numberOfBattles", i, Files.playerData);
    }
    public void SaveCheckpointLastCheckpointData()
    {
        // Stored under its own key, which LoadData does not read.
        PlayerPrefsManager.StoreIntInMemory("currentCheckPointLastCheckpoint", currentCheckPoint, Files.playerData);
    }

    public void LoadData()
    {
        currentCheckPoint = PlayerPrefsManager.GetIntInMemory(WorldModelSave.currentCheckPoint.ToString(), Files.playerData);
        playerCurrentPosition = PlayerPrefsManager.GetFloatInMemory(WorldModelSave.playerCurrentPosition.ToString(), Files.playerData);
        playerTotalDistanceTravelled = PlayerPrefsManager.GetIntInMemory(WorldModelSave.playerTotalDistanceTravelled.ToString(), Files.playerData);
        Debug.Log(PlayerPrefsManager.GetIntInMemory(WorldModelSave.distanceUntilNextCheckpoint.ToString(), Files.playerData));
        distanceUntilNextCheckpoint = PlayerPrefsManager.GetIntInMemory(WorldModelSave.distanceUntilNextCheckpoint.ToString(), Files.playerData);
        playerDistanceTravelledInCheckpoint = PlayerPrefsManager.GetIntInMemory(WorldModelSave.playerDistanceTravelledInCheckpoint.ToString(), Files.playerData);

        int numberOfBattles = PlayerPrefsManager.GetIntInMemory("numberOfBattles", Files.playerData);
        if (checkPointBattlePositions == null)
        {
            checkPointBattlePositions = new List<int>();
        }
        // Builds a fresh list and replaces the field, so earlier positions are discarded; a count
        // of 0 leaves an empty list.
        List<int> loadedBattlePositions = new List<int>();
        for (int i = 0; i < numberOfBattles; i++)
        {
            loadedBattlePositions.Add(PlayerPrefsManager.GetIntInMemory(WorldModelSave.checkpointBattlePositions.ToString() + i, Files.playerData));
        }
        this.checkPointBattlePositions = loadedBattlePositions;
    }

}
