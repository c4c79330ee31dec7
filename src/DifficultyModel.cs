/*
 * Public fields hold difficulty tuning and progress counters, such as wave sizing, fight counts,
 * time increments and a difficulty value. Other code reads and writes them directly.
 */
using UnityEngine;

public class DifficultyModel : MVCElement
{
    public int fightsToIncreaseZombiesInWave;
    public int fightsToIncreaseTimeBetweenInFight;
    public int timeToIncrease;
    public int timeUntilNextFight;
    public int currentTimesToIncreaseIndex;
    public float difficultyReducer;
    public int waveBaseSize;
    public int waveIncrement;
    public float difficulty;
    public int currentWaveSize;
    public int numberOfFights;
    public int numberOfFightsWithoutTakingHit;
    public int timeIndexCap;


  
}
