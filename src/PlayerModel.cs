/*
 * Stores player combat stats, three progression tracks, wallet, movement state and the current
 * power-up, and saves and loads them through PlayerPrefsManager. Progression levels go to the
 * plain model file and coin funds to the encrypted file. A second set of "LastCheckpoint" keys
 * records a snapshot that also includes lastSkin.
 */
using UnityEngine;

public class PlayerModel : MVCElement
{
	[SerializeField]
	private ProgressionSystemData attackProgression;

	[SerializeField]
	private ProgressionSystemData guardiansProgression;

	[SerializeField]
	private ProgressionSystemData survivalProgression;

	[SerializeField]
	private float attackRate;

	[SerializeField]
	private float attackDamage;

	[SerializeField]
	private float hp;

	[SerializeField]
	private int turnIndex;

	[SerializeField]
	private Vector3 playerStandardPosition;

	[SerializeField]
	private float playerShootDamage;

	/// <summary>
	/// Default speed of 3, which the inspector can override.
	/// </summary>
	public float playerSpeed = 3f;

	public Wallet playerWallet;

	public Weapon currentPowerUp;

	public int walkDistancePerSpin;

	public DifficultyModel difficultyModel;

	public string lastSkin;

	public bool isLeft;

	public bool isWalking;

	public Transform playerTransform;

	public ProgressionSystemData AttackProgression
	{
		get
		{
			return this.attackProgression;
		}
		set
		{
			this.attackProgression = value;
		}
	}

	public ProgressionSystemData GuardiansProgression
	{
		get
		{
			return this.guardiansProgression;
		}
		set
		{
			this.guardiansProgression = value;
		}
	}

	public ProgressionSystemData SurvivalProgression
	{
		get
		{
			return this.survivalProgression;
		}
		set
		{
			this.survivalProgression = value;
		}
	}

	public float AttackRate
	{
		get
		{
			return this.attackRate;
		}
		set
		{
			this.attackRate = value;
		}
	}

	public float AttackDamage
	{
		get
		{
			return this.attackDamage;
		}
		set
		{
			this.attackDamage = value;
		}
	}

	public float HP
	{
		get
		{
			return this.hp;
		}
		set
		{
			this.hp = value;
		}
	}

	public int TurnIndex
	{
		get
		{
			return this.turnIndex;
		}
		set
		{
			this.turnIndex = value;
		}
	}

	public Weapon CurrentPowerUp
	{
		get
		{
			return this.currentPowerUp;
		}
		set
		{
			this.currentPowerUp = value;
		}
	}

	public Vector3 PlayerStandardPosition
	{
		get
		{
			return this.playerStandardPosition;
		}
		set
		{
			this.playerStandardPosition = value;
		}
	}

	public float PlayerShootDamage
	{
		get
		{
			return this.playerShootDamage;
		}
		set
		{
			this.playerShootDamage = value;
		}
	}

	/// <summary>
	/// Reads the Soft currency, whereas SaveData, SavePlayerLastCheckpointData and LoadData persist
	/// the Coin currency.
	/// </summary>
	public float GetCurrentCoins()
	{
		return this.playerWallet.GetCurrencyByEnum(CurrencyType.Soft).currencyFunds;
	}

	/// <summary>
	/// Coin funds are written to MVCModelData_Encrypted, and the three levels to the plain
	/// MVCModelData file.
	/// </summary>
	public void SaveData()
	{
		PlayerPrefsManager.StoreIntInMemory(PlayerModelSave.AttackProgressionLevel.ToString(), this.attackProgression.CurrentLevel, Files.MVCModelData);
		PlayerPrefsManager.StoreIntInMemory(PlayerModelSave.GuardiansProgressionLevel.ToString(), this.guardiansProgression.CurrentLevel, Files.MVCModelData);
		PlayerPrefsManager.StoreIntInMemory(PlayerModelSave.SurvivalProgressionLevel.ToString(), this.survivalProgression.CurrentLevel, Files.MVCModelData);
		PlayerPrefsManager.StoreFloatInMemory(PlayerModelSave.PlayerCurrentCoins.ToString(), this.playerWallet.GetCurrencyByEnum(CurrencyType.Coin).currencyFunds, Files.MVCModelData_Encrypted);
	}

	/// <summary>
	/// After writing the snapshot keys, it also calls the wallet's own SaveCurrencyData for Coin.
	/// </summary>
	public void SavePlayerLastCheckpointData()
	{
		PlayerPrefsManager.StoreIntInMemory("attackProgressionLastCheckpoint", this.attackProgression.CurrentLevel, Files.MVCModelData);
		PlayerPrefsManager.StoreIntInMemory("guardiansProgressionLastCheckpoint", this.guardiansProgression.CurrentLevel, Files.MVCModelData);
		PlayerPrefsManager.StoreIntInMemory("survivalProgressionLastCheckpoint", this.survivalProgression.CurrentLevel, Files.MVCModelData);
		PlayerPrefsManager.StoreStringInMemory("lastSkinLastCheckpoint", this.lastSkin, Files.MVCModelData);
		PlayerPrefsManager.StoreFloatInMemory("playerWalletLastCheckpoint", this.playerWallet.GetCurrencyByEnum(CurrencyType.Coin).currencyFunds, Files.MVCModelData_Encrypted);
		this.playerWallet.SaveCurrencyData(CurrencyType.Coin);
	}

	/// <summary>
	/// Reads without an Exists check, unlike InGamePlayModel.LoadData, so what absent keys give
	/// depends on PlayerPrefsManager.
	/// </summary>
	public void LoadData()
	{
		this.AttackProgression.CurrentLevel = PlayerPrefsManager.GetIntInMemory(PlayerModelSave.AttackProgressionLevel.ToString(), Files.MVCModelData);
		this.guardiansProgression.CurrentLevel = PlayerPrefsManager.GetIntInMemory(PlayerModelSave.GuardiansProgressionLevel.ToString(), Files.MVCModelData);
		this.survivalProgression.CurrentLevel = PlayerPrefsManager.GetIntInMemory(PlayerModelSave.SurvivalProgressionLevel.ToString(), Files.MVCModelData);
		this.playerWallet.GetCurrencyByEnum(CurrencyType.Coin).SetFunds(PlayerPrefsManager.GetFloatInMemory(PlayerModelSave.PlayerCurrentCoins.ToString(), Files.MVCModelData_Encrypted));
		// Runs after SetFunds, so any funds this call sets replace the value just loaded.
		this.playerWallet.LoadCurrencyData(CurrencyType.Coin);
	}
}
