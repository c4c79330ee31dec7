/*
 * Central holder through which elements reach each sub-model via app.model; GuardiansModel, for
 * example, reads WorldModel and InGameplayModel this way. The serialized fields are assigned in
 * the Unity inspector, while rouletteModel and enemyModel are plain public fields without wrapping
 * properties.
 */
using UnityEngine;

public class MVCModel : MVCElement
{
	[SerializeField]
	private InGamePlayModel inGameplayModel;

	[SerializeField]
	private SoundManagerModel soundManager;

	[SerializeField]
	private PlayerModel playerModel;

	[SerializeField]
	private WorldModel worldModel;

	/// <summary>
	/// The field is named forecastModel and exposed as ForecastModel, but its type is
	/// DifficultyModel.
	/// </summary>
	[SerializeField]
	private DifficultyModel forecastModel;

	[SerializeField]
	private BattleModel battleModel;

	[SerializeField]
	private GuardiansModel guardiansModel;

	public RouletteModel rouletteModel;

	public EnemyModel enemyModel;

	public InGamePlayModel InGameplayModel
	{
		get
		{
			return this.inGameplayModel;
		}
		set
		{
			this.inGameplayModel = value;
		}
	}

	public SoundManagerModel SoundManager
	{
		get
		{
			return this.soundManager;
		}
		set
		{
			this.soundManager = value;
		}
	}

	public PlayerModel PlayerModel
	{
		get
		{
			return this.playerModel;
		}
		set
		{
			this.playerModel = value;
		}
	}

	public WorldModel WorldModel
	{
		get
		{
			return this.worldModel;
		}
		set
		{
			this.worldModel = value;
		}
	}

	public DifficultyModel ForecastModel
	{
		get
		{
			return this.forecastModel;
		}
		set
		{
			this.forecastModel = value;
		}
	}

	public BattleModel BattleModel
	{
		get
		{
			return this.battleModel;
		}
		set
		{
			this.battleModel = value;
		}
	}

	public GuardiansModel GuardiansModel
	{
		get
		{
			return this.guardiansModel;
		}
		set
		{
			this.guardiansModel = value;
		}
	}
}
