// The application prefab that the Loading scene's PersistencesInstantiator instantiates: the MVC
// application with its model, view and controller objects, the scenes manager, the sound manager
// with its sound list and mixer, and the ads manager. It lives on across scenes.
using System.Collections.Generic;
using Spine.Unity;
using TalroDor.Ads;
using UnityEngine;
using UnityEngine.Audio;

static class ApplicationPrefab
{
	// Each sound the scripts play by name; one blank clip each, named after it.
	static readonly string[] SoundEffects = {
		"BattleOver", "BattleStart", "ButtonPressGeneric", "ButtonPressShop", "ButtonPressWallet",
		"CheckpointCard1Click", "CheckpointCard2Click", "CheckpointCard3Click", "CheckpointGuardianArrive",
		"CheckpointReceiveFruit", "EnemyEscape", "EnemyPop", "EnemyTakeHit", "EnemyTakeHitFromPlayer",
		"Guardian1Appear", "Guardian2Appear", "Guardian3Appear", "GuardianAttack", "GuardianAttackHit",
		"GuardianDisable", "GuardianGoToCheckpoint", "GuardianRelease", "LeaveCheckpoint", "MachinegunReload",
		"MinigunFire", "NotEnoughMoney", "PlayerArrive", "PlayerAttack", "PlayerAttackCheckpoint",
		"PlayerAttackHit", "PlayerGoToCheckpoint", "PlayerShoot", "PlayerStep", "PrepareForBattle",
		"RouletteGold1", "RouletteGold2", "RouletteGold3", "RouletteGold4", "RouletteGold5",
		"RouletteGuardian", "RouletteMoreSpins", "RouletteSpin", "RouletteSpinRelease", "RouletteUpgrade",
		"RouletteWish1", "RouletteWish2", "RouletteWish3", "TutorialBanner",
	};

	static readonly string[] Musics = { "BattleMusic", "CheckpointMusic", "CinematicMusic", "GameplayMusic" };

	// Player skins; index 0 is the skeleton's default, never picked at random.
	static readonly string[] PlayerSkins = { "default", "skin1", "skin2", "skin3" };

	/// <summary>
	/// Build sets this field and SoundManagerPrefab reads it, so Build must run first; otherwise
	/// the standalone sound manager gets a null sound list. Run in that order, both sound managers
	/// point at the same SFXData.
	/// </summary>
	static SFXData soundList;

	/// <summary>
	/// The tutorial flag goes to the application and the areas become extra ambience sounds. The
	/// tutorial data list is copied into the in-game model, so its contents as of this call are
	/// what the model keeps.
	/// </summary>
	public static GameObject Build (bool tutorial, IEnumerable<string> areas, List<TutorialData> tutorialData)
	{
		// The copy leaves the static SoundEffects array untouched, so calling Build again does not
		// pile up area sounds. For example, areas { "A", "B" } add "ForestAmbientA" and
		// "ForestAmbientB" after the fixed names.
		List<string> sounds = new List<string> (SoundEffects);
		// The forest ambience of each stage area: "ForestAmbient" + the area.
		foreach (string area in areas)
			sounds.Add ("ForestAmbient" + area);
		// The sound list is built before and outside the BuildAsset lambda and kept in the static
		// field, so the prefab from SoundManagerPrefab can reuse the same SFXData.
		soundList = SoundList (sounds);

		return EngineHost.BuildAsset (() => {
			GameObject root = Kit.Obj ("Application");
			MVCApplication app = root.AddComponent<MVCApplication> ();
			app.Tutorial = tutorial;

			// ---- model ----
			MVCModel model = Kit.Add<MVCModel> ("Model", root.transform);
			Transform m = model.transform;

			InGamePlayModel inGameplayModel = Kit.Add<InGamePlayModel> ("InGamePlayModel", m);
			Kit.Set (inGameplayModel, "fightsIntervalForAd", 3);
			// ToArray copies the list, so later changes to the caller's list do not reach the
			// model.
			inGameplayModel.tutorialData = tutorialData.ToArray ();

			DifficultyModel difficulty = Kit.Add<DifficultyModel> ("DifficultyModel", m);
			difficulty.fightsToIncreaseZombiesInWave = 3;
			difficulty.fightsToIncreaseTimeBetweenInFight = 3;

			PlayerModel playerModel = Kit.Add<PlayerModel> ("PlayerModel", m);
			// Each NewProgression call returns a separate object, so attack, guardians and
			// survival level up independently, each from level 0 of 15.
			playerModel.AttackProgression = NewProgression ();
			playerModel.GuardiansProgression = NewProgression ();
			playerModel.SurvivalProgression = NewProgression ();
			playerModel.AttackRate = 1f;
			playerModel.AttackDamage = 10f;
			playerModel.HP = 100f;
			playerModel.TurnIndex = 0;
			playerModel.PlayerShootDamage = 1f;
			playerModel.playerSpeed = 3f;
			playerModel.walkDistancePerSpin = 1;
			playerModel.playerWallet = new Wallet ();
			// The power-up starts as a Weapon named "none" rather than null.
			playerModel.currentPowerUp = new Weapon { name = "none" };
			// This is the same DifficultyModel that the MVC model later exposes as ForecastModel.
			playerModel.difficultyModel = difficulty;

			BattleModel battleModel = Kit.Add<BattleModel> ("BattleModel", m);
			battleModel.BattleDurationInSeconds = 30;
			// Turn 0 is the player's, turns 1-3 the guardian slots'; a shot lands two turns on.
			battleModel.NumberOfTurns = 4;
			battleModel.DamageTurnIndex = 3;
			battleModel.TurnDuration = 1f;

			GuardiansModel guardiansModel = Kit.Add<GuardiansModel> ("GuardiansModel", m);
			List<Guardian> slots = new List<Guardian> ();
			// There is one colourless slot per turn, so the slot list has NumberOfTurns (4)
			// entries and the slot indices line up with the turn indices; changing NumberOfTurns
			// resizes it.
			for (int i = 0; i < battleModel.NumberOfTurns; i++)
				slots.Add (NewGuardian (GuardiansColors.none));
			guardiansModel.Guardians = slots;
			// The three coloured guardians are objects separate from the slots, each with its own
			// progression.
			guardiansModel.yellowGuardian = NewGuardian (GuardiansColors.yellow);
			guardiansModel.blueGuardian = NewGuardian (GuardiansColors.blue);
			guardiansModel.greenGuardian = NewGuardian (GuardiansColors.green);

			RouletteModel rouletteModel = Kit.Add<RouletteModel> ("RouletteModel", m);
			rouletteModel.rouletteMaxSpins = 50;
			// The roulette starts full: 50 spins left out of a maximum of 50.
			rouletteModel.SpinsLeft = 50;
			rouletteModel.secondsToFillSpin = 1200f;

			WorldModel worldModel = Kit.Add<WorldModel> ("WorldModel", m);
			// The clock (spin refills) starts only from a stopped state.
			worldModel.isClockStopped = true;
			// These lists start empty rather than null, so code that walks them before they are
			// filled sees no items.
			worldModel.checkPointBattlePositions = new List<int> ();
			worldModel.checkPointProgression = NewProgression ();
			worldModel.bgPositions = new List<Vector3> ();

			// The manager hangs under the model and gets the sound list built at the start of
			// Build.
			SoundManagerModel soundManager = SoundManager (m, soundList);

			// ---- view ----
			MVCView view = Kit.Add<MVCView> ("View", root.transform);
			Transform v = view.transform;
			// IngameplayView points at the View object itself.
			view.IngameplayView = view.gameObject;

			PlayerView playerView = Kit.Add<PlayerView> ("Player", v);
			playerView.playerTransform = playerView.transform;
			playerView.playerAnimator = Kit.SkeletonAnimator ("PlayerSpine", playerView.transform, true, PlayerSkins);
			// GetComponent gives null if no SkeletonAnimator sits on the animator's object, so
			// playerSkeleton depends on Kit.SkeletonAnimator putting both components on one
			// object.
			playerView.playerSkeleton = playerView.playerAnimator.GetComponent<SkeletonAnimator> ();
			playerView.weaponFX = Kit.Particles ("WeaponFX", playerView.transform);
			playerView.playerFX = Effects ("PlayerFX", playerView.transform, false, "run", "minigunFire");
			// The player's animation events (steps, reloads) call this handler.
			playerView.playerAnimator.gameObject.AddComponent<PlayerAnimEventHandler> ().playerFX = playerView.playerFX;
			// The model and the view track one transform, the Player object's.
			playerModel.playerTransform = playerView.transform;

			// The enemy: its view and its model on one object, hidden until a battle.
			GameObject enemy = Kit.Obj ("Enemy", v, false);
			EnemyView enemyView = enemy.AddComponent<EnemyView> ();
			EnemyModel enemyModel = enemy.AddComponent<EnemyModel> ();
			enemyModel.MaxHP = 100f;
			enemyModel.InitialPosition = new Vector3 (6f, 0f, 0f);
			enemyModel.StandardTimeToReachPlayer = 10;
			// The current time to reach the player starts equal to the standard one; both are 10.
			enemyModel.TimeToReachPlayer = 10;
			enemyView.enemySpine = Kit.SkeletonAnimator ("EnemySpine", enemy.transform, true, "default");
			enemyView.enemyRenderer = enemyView.enemySpine.GetComponent<SkeletonAnimator> ();
			enemyView.shootParticle = Kit.Particles ("ShootParticle", enemy.transform);
			enemyView.enemyPop = Kit.ParticlesObject ("EnemyPop", enemy.transform);
			// The array starts empty rather than null.
			enemyView.killZombies = new particlekiller[0];
			// Its effects sit outside the hidden enemy, so they are ready when it first shows.
			enemyView.enemyFXManager = Effects ("EnemyFX", v, false, "enemyPop", "enemyIdle");
			// The world model and the MVC model refer to this same EnemyModel instance.
			worldModel.currentEnemyModel = enemyModel;

			RouletteView rouletteView = Kit.Add<RouletteView> ("Roulette", v);
			// The view, the controller and the MVC model all share this one RouletteModel.
			rouletteView.rouletteModel = rouletteModel;
			rouletteView.sliceChangeEasing = Kit.Ease ();
			rouletteView.grayscaleMaterial = Kit.Material ("Grayscale");

			GuardiansView guardiansView = Kit.Add<GuardiansView> ("Guardians", v);
			// Each guardian gets the "default" skin plus five numbered skins; for example,
			// "Yellow" gives "Yellow1" through "Yellow5".
			guardiansView.yellowGuardianAnimator = GuardianSkeleton ("YellowGuardian", guardiansView.transform, "Yellow");
			guardiansView.blueGuardianAnimator = GuardianSkeleton ("BlueGuardian", guardiansView.transform, "Blue");
			guardiansView.greenGuardianAnimator = GuardianSkeleton ("GreenGuardian", guardiansView.transform, "Green");

			WorldView worldView = Kit.Add<WorldView> ("World", v);
			worldView.worldModel = worldModel;
			worldView.player = playerView.gameObject;
			worldView.bgBuildingScenePieces = new List<SpriteRenderer> ();
			worldView.battleFog = new List<GameObject> ();
			worldView.bgHolder = worldView.transform;
			// The view and the model both use the World object's transform as the background
			// holder.
			worldModel.bgHolder = worldView.transform;

			Kit.Add<KeyboardView> ("Keyboard", v).keyList = new List<string> ();

			// ---- controllers (registered in this order for notifications) ----
			MVCController controller = Kit.Add<MVCController> ("Controller", root.transform);
			Transform c = controller.transform;
			controller.InputController = Kit.Add<InputController> ("InputController", c);
			// The key bindings start empty rather than null.
			controller.InputController.keyBindings = new Dictionary<string, string> ();
			controller.InGameController = Kit.Add<InGamePlayController> ("InGamePlayController", c);
			controller.InGameController.inGamePlayModel = inGameplayModel;
			controller.rouletteController = Kit.Add<RouletteController> ("RouletteController", c);
			controller.rouletteController.rouletteView = rouletteView;
			controller.rouletteController.rouletteModel = rouletteModel;
			controller.worldController = Kit.Add<WorldController> ("WorldController", c);
			controller.worldController.worldModel = worldModel;
			controller.worldController.worldView = worldView;
			controller.playerController = Kit.Add<PlayerController> ("PlayerController", c);
			controller.playerController.playerModel = playerModel;
			// These four controllers get no field on MVCController; they exist only as components
			// under the Controller object.
			Kit.Add<GuardiansController> ("GuardiansController", c);
			Kit.Add<BattleController> ("BattleController", c);
			Kit.Add<EnemyController> ("EnemyController", c);
			Kit.Add<StoreController> ("StoreController", c);

			// The model fields are filled in after every child exists, so each reference points at
			// an object built above.
			model.InGameplayModel = inGameplayModel;
			model.SoundManager = soundManager;
			model.PlayerModel = playerModel;
			model.WorldModel = worldModel;
			model.ForecastModel = difficulty;
			model.BattleModel = battleModel;
			model.GuardiansModel = guardiansModel;
			model.rouletteModel = rouletteModel;
			model.enemyModel = enemyModel;

			view.playerView = playerView;
			view.enemyView = enemyView;
			view.rouletteView = rouletteView;
			view.guardiansView = guardiansView;
			view.worldView = worldView;

			app.model = model;
			app.view = view;
			app.controller = controller;
			app.scenesManager = Kit.Add<ScenesManager> ("ScenesManager", root.transform);

			AdsManager ads = Kit.Add<AdsManager> ("AdsManager", root.transform);
			// Interstitials go through Chartboost, while plain and rewarded videos go through
			// Unity Ads.
			ads.interstitialNetwork = InterstitialNetwork.Chartboost;
			ads.videoNetwork = VideoNetwork.UnityAds;
			ads.rewardedVideoNetwork = RewardedVideoNetwork.UnityAds;

			return root;
		});
	}

	/// <summary>
	/// The sound manager: the sound list, the holders it clones for each sound, the mixer.
	/// </summary>
	static SoundManagerModel SoundManager (Transform parent, SFXData sounds)
	{
		// Build passes the model's transform as the parent; SoundManagerPrefab passes null, which
		// gives a parentless object for its own prefab.
		SoundManagerModel soundManager = Kit.Add<SoundManagerModel> ("SoundManager", parent);
		soundManager.soundsScriptable = sounds;
		// Each call makes new holders, so the two sound managers do not share them.
		soundManager.sfxHolder = Holder ("SFXHolder");
		soundManager.musicHolder = Holder ("MusicHolder");
		soundManager.audioMixer = new AudioMixer ();
		soundManager.audioMixer.name = "Mixer";
		return soundManager;
	}

	/// <summary>
	/// The two prefabs PersistencesInstantiator holds besides the application and never
	/// instantiates: the preferences savers, and a sound manager.
	/// </summary>
	public static GameObject SaveAndLoad ()
	{
		return EngineHost.BuildAsset (() => {
			GameObject go = Kit.Obj ("SaveAndLoad");
			go.AddComponent<SaveAndLoadPreferences> ();
			go.AddComponent<MVCPlayerPrefsManager> ();
			return go;
		});
	}

	public static GameObject SoundManagerPrefab ()
	{
		// soundList is whatever the last Build call left there, and it is null if Build has not
		// run yet.
		return EngineHost.BuildAsset (() => SoundManager (null, soundList).gameObject);
	}

	static ProgressionSystemData NewProgression ()
	{
		// Every call returns a fresh object at level 0 with 0 experience and a maximum level of
		// 15.
		return new ProgressionSystemData { CurrentLevel = 0, CurrentExperience = 0, MaxLevel = 15 };
	}

	static Guardian NewGuardian (GuardiansColors color)
	{
		return new Guardian { guardianColor = color, progression = NewProgression () };
	}

	static Animator GuardianSkeleton (string name, Transform parent, string skin)
	{
		// Skins are passed in the order "default", then skin + "1" through skin + "5".
		return Kit.SkeletonAnimator (name, parent, false, "default", skin + "1", skin + "2", skin + "3", skin + "4", skin + "5");
	}

	/// <summary>
	/// An FXManager with one effect prefab per name (see GameResources.Effect).
	/// </summary>
	public static FXManager Effects (string name, Transform parent, bool isUI, params string[] names)
	{
		FXManager fx = Kit.Add<FXManager> (name, parent);
		fx.isUI = isUI;
		// The array has one entry per name, so an empty name list gives an FXManager with no
		// effects.
		fx.fxList = new FX[names.Length];
		for (int i = 0; i < names.Length; i++)
			fx.fxList [i] = new FX { fxName = names [i], particleObjPrefab = GameResources.Effect (names [i]) };
		return fx;
	}

	static SFXData SoundList (List<string> sounds)
	{
		// The SFXData is created in memory as a ScriptableObject instance.
		SFXData data = ScriptableObject.CreateInstance<SFXData> ();
		data.name = "SFXData";
		data.sfxList = new List<SoundEffect> ();
		foreach (string sound in sounds)
			data.sfxList.Add (new SoundEffect { name = sound, audioClip = Kit.List (Kit.Clip (sound)) });
		data.musicList = new List<SoundEffect> ();
		foreach (string music in Musics)
			data.musicList.Add (new SoundEffect { name = music, audioClip = Kit.List (Kit.Clip (music)), isLoop = true });
		return data;
	}

	// The sound manager clones these for each sound; they are their own prefabs (the manager
	// destroys all its children when it stops every sound), inactive until a clone is set up.
	static AudioSource Holder (string name)
	{
		return EngineHost.BuildAsset (() => Kit.Add<AudioSource> (name, null, false));
	}
}
