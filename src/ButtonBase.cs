/*
 * Base for buttons: each enable wires the Button's click to the virtual OnClicked, each disable
 * removes the listeners, and subclasses override OnClicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonBase : MonoBehaviour {

	Button button;
	Text label;

	void OnEnable () {
		button = GetComponent<Button> ();
		button.onClick.AddListener (OnClicked);
		label = GetComponentInChildren<Text> ();
	}

	void OnDisable () {
		button.onClick.RemoveAllListeners ();
	}

	public virtual void OnClicked () {

	}

	public void SetText (string s) {
		label.text = s;
	}
}
