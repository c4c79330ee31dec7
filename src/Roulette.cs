using System.Collections;
using UnityEngine;

/// <summary>
/// The prize wheel. Its slices are its SliceComponent children, in order around the wheel. Spin
/// picks a slice by the slices' chances and turns the wheel until it stops on it.
/// </summary>
public class Roulette : MonoBehaviour
{
	public static event System.Action OnRouletteStartDeceleration;
	public static event System.Action OnRouletteStop;

	public bool isSpinning;
	public string currentSlice;
	public SliceComponent currentSliceComponent;

	SliceComponent[] slices;
	float angle;

	public void InitiateRoulette ()
	{
		slices = GetComponentsInChildren<SliceComponent> ();
		for (int i = 0; i < slices.Length; i++) {
			slices [i].sliceData.sliceName = slices [i].gameObject.name;
		}
	}

	public SliceComponent GetSliceByName (string sliceName)
	{
		return System.Array.Find (slices, slice => slice.GetSliceName () == sliceName);
	}

	public void ChangeSliceChance (string sliceName, int chance)
	{
		GetSliceByName (sliceName).sliceData.sliceChance = chance;
	}

	public void ChangeSliceValue (string sliceName, int value, int chance)
	{
		SliceComponent slice = GetSliceByName (sliceName);
		slice.sliceData.sliceIntValue = value;
		slice.sliceData.sliceChance = chance;
		slice.ChangeSliceStringValue (value.ToString ());
	}

	public void Spin ()
	{
		int totalChance = 0;
		foreach (SliceComponent slice in slices) {
			totalChance += slice.sliceData.sliceChance;
		}

		int pick = Random.Range (0, totalChance);
		int index = 0;
		while (pick >= slices [index].sliceData.sliceChance) {
			pick -= slices [index].sliceData.sliceChance;
			index++;
		}

		currentSliceComponent = slices [index];
		currentSlice = currentSliceComponent.GetSliceName ();
		StartCoroutine (SpinRoutine ());
	}

	public void GoToSlice (SliceComponent slice, System.Action action)
	{
		StartCoroutine (GoToSliceRoutine (slice, action));
	}

	IEnumerator SpinRoutine ()
	{
		isSpinning = true;
		// One second at full speed, then it slows down onto the chosen slice.
		for (float time = 0f; time < 1f; time += Time.deltaTime) {
			SetAngle (angle + 720f * Time.deltaTime);
			yield return null;
		}

		if (OnRouletteStartDeceleration != null)
			OnRouletteStartDeceleration ();

		yield return TurnTo (currentSliceComponent, 720f, 2f);

		isSpinning = false;
		Debug.Log ("Roulette stopped on " + currentSlice);
		if (OnRouletteStop != null)
			OnRouletteStop ();
	}

	IEnumerator GoToSliceRoutine (SliceComponent slice, System.Action action)
	{
		yield return TurnTo (slice, 360f, 1.5f);
		action ();
	}

	/// <summary>
	/// Turns forward by the extra angle plus what is left to the slice's middle, easing out.
	/// Slice i of n sits at (i + 0.5) * 360 / n, so the wheel stops at minus that angle.
	/// </summary>
	IEnumerator TurnTo (SliceComponent slice, float extraAngle, float duration)
	{
		float sliceAngle = -(System.Array.IndexOf (slices, slice) + 0.5f) * 360f / slices.Length;
		float startAngle = angle;
		float distance = extraAngle + ((sliceAngle - startAngle) % 360f + 360f) % 360f;

		for (float time = 0f; time < duration; time += Time.deltaTime) {
			float t = time / duration;
			SetAngle (startAngle + distance * (1f - (1f - t) * (1f - t)));
			yield return null;
		}

		SetAngle (startAngle + distance);
	}

	void SetAngle (float newAngle)
	{
		angle = newAngle % 360f;
		transform.rotation = Quaternion.Euler (0f, 0f, angle);
	}
}
