/*
 * Stores one enemy's combat and movement data: attack damage and rate, current, maximum and
 * initial hit points, time to reach the player, speed and a movement flag. The private fields are
 * serialized so they can be set in the Unity inspector. Each property passes reads and writes
 * straight through. The model holds no logic of its own, so spawning, movement and damage rules
 * live in the code that changes these values.
 */
using UnityEngine;

public class EnemyModel : MVCElement
{
    [SerializeField]
    float attackDamage;

    [SerializeField]
    float attackRate;

    [SerializeField]
    float hp;

    [SerializeField]
    float maxHp;

    [SerializeField]
    int timeToReachPlayer;

    [SerializeField]
    int turnIndex;

    [SerializeField]
    int standardTimeToReachPlayer;

    [SerializeField]
    int standardNumberOfZombies;

    [SerializeField]
    Vector3 initialPosition;

    [SerializeField]
    float initialHp;

    /// <summary>
    /// This field is private and not marked SerializeField, so Unity does not save it. It starts as
    /// Vector3.zero on each new instance and holds only runtime state.
    /// </summary>
    Vector3 positionWhenPaused;

    [SerializeField]
    float enemySpeed;

    [SerializeField]
    float enemyMovingRate;

    [SerializeField]
    float enemyHPDelta;

    [SerializeField]
    float enemyInitialHP;

    /// <summary>
    /// Exposed through CanMove. The model only stores the flag and attaches no behaviour to it.
    /// </summary>
    [SerializeField]
    bool canMove;

   /// <summary>
   /// A public Coroutine handle. Unity's StopCoroutine takes a handle like this to halt the routine
   /// it refers to.
   /// </summary>
   public Coroutine moveCoroutine;
    #region PROPERTIES

    public float AttackDamage
    {
        get
        {
            return attackDamage;
        }

        set
        {
            attackDamage = value;
        }
    }

    public float AttackRate
    {
        get
        {
            return attackRate;
        }

        set
        {
            attackRate = value;
        }
    }

    /// <summary>
    /// There is no check against zero or MaxHP, so HP can leave that range unless callers clamp it.
    /// </summary>
    public float HP
    {
        get
        {
            return hp;
        }

        set
        {
            hp = value;
        }
    }

    public float MaxHP
    {
        get
        {
            return maxHp;
        }

        set
        {
            maxHp = value;
        }
    }

    public int TimeToReachPlayer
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
    /// StoreController writes this value to player prefs under "standardTimeToReachPlayer" when
    /// survival expertise is bought.
    /// </summary>
    public int StandardTimeToReachPlayer
    {
        get
        {
            return standardTimeToReachPlayer;
        }

        set
        {
            standardTimeToReachPlayer = value;
        }
    }

    public int StandardNumberOfZombies
    {
        get
        {
            return standardNumberOfZombies;
        }

        set
        {
            standardNumberOfZombies = value;
        }
    }

    public Vector3 InitialPosition
    {
        get
        {
            return initialPosition;
        }

        set
        {
            initialPosition = value;
        }
    }   
   
   
    public float InitialHp
    {
        get
        {
            return initialHp;
        }

        set
        {
            initialHp = value;
        }
    }

    /// <summary>
    /// This property has no serialized backing field, so a value set here is lost when the object
    /// is reloaded.
    /// </summary>
    public Vector3 PositionWhenPaused
    {
        get
        {
            return positionWhenPaused;
        }

        set
        {
            positionWhenPaused = value;
        }
    }

    public float EnemySpeed
    {
        get
        {
            return enemySpeed;
        }

        set
        {
            enemySpeed = value;
        }
    }

    public float EnemyHPDelta
    {
        get
        {
            return enemyHPDelta;
        }

        set
        {
            enemyHPDelta = value;
        }
    }

    public float EnemyInitialHP
    {
        get
        {
            return enemyInitialHP;
        }

        set
        {
            enemyInitialHP = value;
        }
    }

    public bool CanMove
    {
        get
        {
            return canMove;
        }

        set
        {
            canMove = value;
        }
    }

    #endregion
}
