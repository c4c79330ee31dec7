// The prefabs and art the game loads by path or instantiates: the stage areas' backgrounds and
// forests, the tutorial banners per language, the effects, projectiles and HUD pieces. Missing art
// is a blank placeholder.
using System.Collections.Generic;
using SmartLocalization;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

static class GameResources
{
	// One background piece is this wide (world units); a spin walks one piece, which at the
	// player's speed of 3 takes 3.3 s: still walking when the wheel stops (the wheel's checks
	// look at the spot ahead), arrived before the progress slider settles.
	public const float PieceWidth = 10f;

	static readonly Dictionary<string, GameObject> effects = new Dictionary<string, GameObject> ();
	static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();

	public static void Register (IEnumerable<string> areas)
	{
		effects.Clear ();
		prefabs.Clear ();
		foreach (string area in areas) {
			EngineHost.RegisterResource ("Background/Background_area" + area, Background (area));
			EngineHost.RegisterResource ("Background/Forest/Forest_Area_" + area, Forest (area));
		}

		// Six banners per language, in the order ImageStripeManager.ShowTutorial indexes them.
		foreach (SmartCultureInfo language in LanguageManager.Instance.GetSupportedLanguages ())
			for (int i = 0; i < 6; i++)
				EngineHost.RegisterResource ("Tutorial/" + language.languageCode + "/" + i, new Sprite { name = "tutorial " + language.languageCode + " " + i });
	}

	/// <summary>
	/// An effect prefab: an object with a particle system (enemy effects also follow a bone).
	/// Registered as Resources "FX/NAME".
	/// </summary>
	public static GameObject Effect (string name)
	{
		GameObject effect;
		if (effects.TryGetValue (name, out effect))
			return effect;
		effect = EngineHost.BuildAsset (() => {
			GameObject go = Kit.ParticlesObject (name, null);
			if (name.StartsWith ("enemy"))
				go.AddComponent<BoneFollower> ();
			return go;
		});
		effects [name] = effect;
		EngineHost.RegisterResource ("FX/" + name, effect);
		return effect;
	}

	/// <summary>
	/// The other prefabs (projectiles, their blasts, the upgrade effect, the HUD's battle marker),
	/// built once each.
	/// </summary>
	public static GameObject Prefab (string name)
	{
		GameObject prefab;
		if (prefabs.TryGetValue (name, out prefab))
			return prefab;
		prefab = EngineHost.BuildAsset (() => {
			GameObject go = Kit.Obj (name);
			if (name.EndsWith ("Projectile"))
				go.AddComponent<SpriteRenderer> ();
			else if (name == GameSetup.BattleMarkerName)
				go.AddComponent<Image> ();
			else
				Kit.Particles (name + "Particles", go.transform);
			return go;
		});
		prefabs [name] = prefab;
		return prefab;
	}

	// Five pieces tagged BGPosition side by side, the checkpoint (its tree's Animator and the
	// guardian to rescue), and the battle fog.
	static GameObject Background (string area)
	{
		return EngineHost.BuildAsset (() => {
			GameObject root = Kit.Obj ("Background_area" + area);
			for (int i = 0; i < 5; i++) {
				SpriteRenderer piece = Kit.Add<SpriteRenderer> ("Piece" + i, root.transform);
				piece.gameObject.tag = "BGPosition";
				piece.sprite = new Sprite { name = "background area " + area };
				piece.bounds = new Bounds (Vector3.zero, new Vector3 (PieceWidth, 10f, 0f));
				piece.transform.localPosition = new Vector3 ((i - 2) * PieceWidth, 0f, 0f);
			}
			GameObject checkpoint = Kit.Obj ("Checkpoint", root.transform);
			Kit.Animator ("Tree", checkpoint.transform);
			SkeletonAnimation guardian = Kit.Add<SkeletonAnimation> ("RescuedGuardian", checkpoint.transform);
			Kit.AddSkins (guardian.Skeleton, "default");
			foreach (string color in new[] { "Yellow", "Blue", "Green" })
				for (int n = 1; n <= 5; n++)
					Kit.AddSkins (guardian.Skeleton, color + n);
			for (int i = 0; i < 2; i++) {
				GameObject fog = Kit.Obj ("BattleFog" + i, root.transform);
				fog.tag = "Fog";
				Kit.Particles ("FogParticles" + i, fog.transform);
			}
			return root;
		});
	}

	static GameObject Forest (string area)
	{
		return EngineHost.BuildAsset (() => {
			SpriteRenderer trees = Kit.Add<SpriteRenderer> ("Forest_Area_" + area);
			trees.sprite = new Sprite { name = "forest area " + area };
			trees.bounds = new Bounds (Vector3.zero, new Vector3 (PieceWidth, 6f, 0f));
			trees.transform.position = new Vector3 (0f, -1f, 0f);
			return trees.gameObject;
		});
	}
}
