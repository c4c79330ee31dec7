/*
 * Animates a Text as a looping "Loading" indicator while its object is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.Ads
{
	public class TextLoading : MonoBehaviour
	{

		Text text;

		private void Awake ()
		{
			// Awake runs before the first OnEnable, so the Text is cached before the coroutine
			// uses it.
			text = GetComponent<Text> ();
		}

		private void OnEnable ()
		{
			// Started on every enable, so the animation that OnDisable stops starts again.
			StartCoroutine (ChangeText ());
		}

		private void OnDisable ()
		{
			StopAllCoroutines ();
		}

		/// <summary>
		/// count steps 0→1→2→3→0, giving "Loading." → "Loading.." → "Loading..." → "Loading", each
		/// shown for 0.3 s, so a full cycle takes 1.2 s.
		/// </summary>
		IEnumerator ChangeText ()
		{
			var count = 0;
			while (true) {
				if (count == 0) {
					text.text = "Loading.";
					count = 1;
				} else if (count == 1) {
					text.text = "Loading..";
					count = 2;
				} else if (count == 2) {
					text.text = "Loading...";
					count = 3;
				} else if (count == 3) {
					text.text = "Loading";
					count = 0;
				}
				yield return new WaitForSeconds (0.3f);
			}
		}
	}
}
