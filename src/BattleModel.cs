/*
 * Holds the serialized state of a battle: its length in seconds, seconds elapsed, turn counters,
 * turn length, and flags for whether a battle is running or paused. Each property reads or writes
 * its backing field directly, with no validation. Any range rule must therefore be kept by the
 * callers that set these values. The fields are serialized, so their values can be set and
 * inspected in the Unity inspector.
 */
using UnityEngine;

public class BattleModel : MVCElement, ResetableModel
{
    [SerializeField]
    int battleDurationInSeconds;

    [SerializeField]
    int damageTurnIndex;

    [SerializeField]
    bool isOnBattle;    

    [SerializeField]
    int numberOfTurns;

    [SerializeField]
    bool pauseBattle;

    [SerializeField]
    int secondsInBattle;

    [SerializeField]
    int turnIndex;

    [SerializeField]
    float turnDuration;


    #region PROPERTIES

    public int BattleDurationInSeconds
    {
        get
        {
            return battleDurationInSeconds;
        }

        set
        {
            battleDurationInSeconds = value;
        }
    }

    public bool IsOnBattle
    {
        get
        {
            return isOnBattle;
        }

        set
        {
            isOnBattle = value;
        }
    }

    public int DamageTurnIndex
    {
        get
        {
            return damageTurnIndex;
        }

        set
        {
            damageTurnIndex = value;
        }
    }

    public int NumberOfTurns
    {
        get
        {
            return numberOfTurns;
        }

        set
        {
            numberOfTurns = value;
        }
    }

    public bool PauseBattle
    {
        get
        {
            return pauseBattle;
        }

        set
        {
            pauseBattle = value;
        }
    }

   

    public int SecondsInBattle
    {
        get
        {
            return secondsInBattle;
        }

        set
        {
            secondsInBattle = value;
        }
    }

    

    

    public int TurnIndex
    {
        get
        {
            return turnIndex;
        }

        set
        {
            turnIndex = value;
        }
    }

    /// <summary>
    /// Stored as a float, unlike the whole-second counters above, so a turn can last a fraction of
    /// a second.
    /// </summary>
    public float TurnDuration
    {
        get
        {
            return turnDuration;
        }

        set
        {
            turnDuration = value;
        }
    }

    #endregion

    #region METHODS

    /// <summary>
    /// Fulfils the resettable model contract. As written, it assigns nothing, so every field keeps
    /// its value until a caller sets it.
    /// </summary>
    public void ResetModel()
    {
       
    }

    #endregion


}
