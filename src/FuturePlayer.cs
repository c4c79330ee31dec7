/*
 * A plain, non-component snapshot of player values: progression data, wallet, hit points, pistol
 * reload and damage, power-up and armor counts, the current power-up weapon, walk distance per
 * spin, a FutureDifficultyModel and a timestamp. Some values are public fields; others are private
 * fields behind pass-through properties. Neither kind is validated. pistolExpertise,
 * walkDistancePerSpin and difficultyModel have no property and are read directly.
 */
using System;
using UnityEngine;

public class FuturePlayer
{
      private ProgressionSystemData  playerProgression;
      /// <summary>
      /// A public field with no wrapping property, so other code reaches the wallet object
      /// directly.
      /// </summary>
      public Wallet playerWallet;
      private int hp;
      private float pistolReloadTime;
      private float pistolDamage;
      private float currentDamageLeftForAmmo;
      public  int pistolExpertise;
      private int powerUpsExpertise;
      private int powerUpsAmmo;
      private int armorSlots ;
      private int armors ;
      /// <summary>
      /// A public field that is also wrapped by CurrentPowerUp, so it can be changed either way.
      /// </summary>
      public Weapon currentPowerUp;
      public int walkDistancePerSpin;
      public FutureDifficultyModel difficultyModel;

    [SerializeField]
    DateTime timeStamp;

    #region PROPERTIES


    public ProgressionSystemData PlayerProgression
    {
        get
        {
            return playerProgression;
        }

        set
        {
            playerProgression = value;
        }
    }

    public int HP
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

    public float PistolReloadTime
    {
        get
        {
            return pistolReloadTime;
        }

        set
        {
            pistolReloadTime = value;
        }
    }

    public float CurrentDamageLeftForAmmo
    {
        get
        {
            return currentDamageLeftForAmmo;
        }

        set
        {
            currentDamageLeftForAmmo = value;
        }
    }

    public float PistolDamage
    {
        get
        {
            return pistolDamage;
        }

        set
        {
            pistolDamage = value;
        }
    }

    public int PowerUpsExpertise
    {
        get
        {
            return powerUpsExpertise;
        }

        set
        {
            powerUpsExpertise = value;
        }
    }

    public int PowerUpsAmmo
    {
        get
        {
            return powerUpsAmmo;
        }

        set
        {
            powerUpsAmmo = value;
        }
    }

    public int ArmorSlots
    {
        get
        {
            return armorSlots;
        }

        set
        {
            armorSlots = value;
        }
    }

    public int Armors
    {
        get
        {
            return armors;
        }

        set
        {
            armors = value;
        }
    }

    /// <summary>
    /// Returns the same Weapon reference held in the public currentPowerUp field, so a write
    /// through either one is seen by both.
    /// </summary>
    public Weapon CurrentPowerUp
    {
        get
        {
            return currentPowerUp;
        }

        set
        {
            currentPowerUp = value;
        }
    }

    /// <summary>
    /// DateTime is a value type, so this holds DateTime.MinValue until a caller assigns a time.
    /// </summary>
    public DateTime TimeStamp
    {
        get
        {
            return timeStamp;
        }

        set
        {
            timeStamp = value;
        }
    }
    #endregion
}
