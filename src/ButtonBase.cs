using UnityEngine;
using UnityEngine.UI;

public class ButtonBase : MonoBehaviour {

	Button b;
	Text t;

	void OnEnable () {
		b = GetComponent<Button> ();
		b.onClick.AddListener (OnClicked);
		t = GetComponentInChildren<Text> ();
	}

	void OnDisable () {
		// Clearing all listeners keeps each re-enable from adding a second one.
		b.onClick.RemoveAllListeners ();
	}

	/// <summary>
	/// Overridden by each button; the base does nothing.
	/// </summary>
	public virtual void OnClicked () {

	}

	public void SetText (string s) {
		t.text = s;
	}
}
