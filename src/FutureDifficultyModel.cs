/// <summary>
/// A plain class that repeats DifficultyModel's public fields without deriving from MVCElement, so
/// it can be created with new. FuturePlayer keeps one in its difficultyModel field.
/// </summary>
public class FutureDifficultyModel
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
