/*
 * Contract for a roulette UI: signal that a reward is ready and toggle canvas visibility.
 */
using UnityEngine;

public interface IRouletteUIController
{

	void RewardReady();
	void SetCanvasVisibility(bool value);
}
