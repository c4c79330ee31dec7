/*
 * Settings panel that localizes its labels each time it opens and turns Toggle clicks into mute or
 * unmute calls on SoundManagerModel. Each mute action swaps the Toggle's sprite first, then
 * updates the sound model.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsHUDManager : MonoBehaviour
{

	public Sprite musicOnSprite;
	public Sprite musicOffSprite;
	public Sprite sfxOnSprite;
	public Sprite sfxOffSprite;
	public Toggle muteMusicButton;
	public Toggle muteSFXButton;
	public Text settingsText;
	public Text musicText;
	public Text sfxText;
	public Text backText;

	/// <summary>
	/// Runs on every enable, so the labels pick up a language change made while the panel was
	/// hidden.
	/// </summary>
	void OnEnable() {
		SetLanguage();
	}

	void SetLanguage () {
		settingsText.SetTextWithLocalizationKey("settings");
		musicText.SetTextWithLocalizationKey("music");
		sfxText.SetTextWithLocalizationKey("sfx");
		backText.SetTextWithLocalizationKey("back");
	}

	public void ClosePanel () {
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Plays the click sound, then branches on the Toggle: isOn false mutes the effects and swaps
	/// in the off sprite, isOn true unmutes them.
	/// </summary>
	public void OnMuteSfxClick () {
		SoundManagerModel.instance.PlaySoundEffect("ButtonPressGeneric");
		if (!muteSFXButton.isOn) {
			MuteSFX ();
		} else {
			UnMuteSFX ();
		}
	}

	public void UnMuteSFX () {
		muteSFXButton.image.sprite = sfxOnSprite;
		SoundManagerModel.instance.UnMuteSFX();
	}

	public void MuteSFX () {
		muteSFXButton.image.sprite = sfxOffSprite;
		SoundManagerModel.instance.MuteSFX();
	}

	/// <summary>
	/// Same branching as OnMuteSfxClick, applied to music and its sprites.
	/// </summary>
	public void OnMuteMusicClick () {
		SoundManagerModel.instance.PlaySoundEffect("ButtonPressGeneric");
		if (!muteMusicButton.isOn) {
			MuteMusic ();
		} else {
			UnMuteMusic ();
		}
	}

	public void UnMuteMusic () {
		muteMusicButton.image.sprite = musicOnSprite;
		SoundManagerModel.instance.UnMuteMusic();
	}

	public void MuteMusic () {
		muteMusicButton.image.sprite = musicOffSprite;
		SoundManagerModel.instance.MuteMusic();
	}

}
