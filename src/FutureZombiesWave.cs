/*
 * Holds one zombie wave's size and the time its zombies take to reach the player, both as floats.
 * They sit in private serialized fields exposed by pass-through properties without validation.
 */
using UnityEngine;

public class FutureZombiesWave
{
    [SerializeField]
    float numberOfZombies;

    [SerializeField]
    float timeToReachPlayer;

    #region PROPERTIES


    public float NumberOfZombies
    {
        get
        {
            return numberOfZombies;
        }

        set
        {
            numberOfZombies = value;
        }
    }

    public float TimeToReachPlayer
    {
        get
        {
            return timeToReachPlayer;
        }

        set
        {
            timeToReachPlayer = value;
        }
    }

    #endregion

}
