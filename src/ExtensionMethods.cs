/*
 * Adds extension helpers for Unity UI and GameObjects: setting a button's or text's label directly
 * or through a SmartLocalization key lookup, resetting scale, toggling active state, and running
 * an action after a delay on a coroutine owned by a given MonoBehaviour.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SmartLocalization;

public static class ExtensionMethods 
{

    public static void SetButtonText(this Button button, string text)
    {
        // GetComponentInChildren searches the button and then its children, and returns the first
        // active Text. If there is none, txt is null and the assignment throws.
        Text txt = button.GetComponentInChildren<Text>();
        txt.text = text;
    }

    public static void SetButtonTextLocalizationKey(this Button button, string text)
    {
        string value = LanguageManager.Instance.GetTextValue(text);
        Text txt = button.GetComponentInChildren<Text>();
        txt.text = value;
    }

    /// <summary>
    /// This is not an extension method, since it has no this, so it must be called as
    /// ExtensionMethods.SetButtonTextLocalizationKeyWithButton(button, key).
    /// </summary>
    public static void SetButtonTextLocalizationKeyWithButton(Button button, string text)
    {
        string value = LanguageManager.Instance.GetTextValue(text);
        Text txt = button.GetComponentInChildren<Text>();
        txt.text = value;
    }

    public static void SetTextWithLocalizationKey(this Text textComponent, string text)
    {
        string value = LanguageManager.Instance.GetTextValue(text);
        textComponent.text = value;
    }

    /// <summary>
    /// Resets the scale of the transform object.
    /// </summary>
    /// <param name="transf">Transf.</param>
    public static void ResetScale(this Transform transf)
    {
        transf.localScale = Vector3.one;
    }

    /// <summary>
    /// Executes the action (method) delayed.
    /// </summary>
    /// <param name="mono">Mono.</param>
    /// <param name="method">Method.</param>
    /// <param name="delay">Delay.</param>
    public static void ExecuteDelayed(this MonoBehaviour mono, System.Action method, float delay)
    { 
        // The coroutine belongs to mono: deactivating or destroying its GameObject stops it before
        // method runs. WaitForSeconds uses scaled time, so a time scale of 0 postpones the call
        // indefinitely.
        mono.StartCoroutine(ExecuteDelayedCoroutine(method, delay));
    } 

    private static IEnumerator ExecuteDelayedCoroutine(System.Action method, float delay) 
    {
        yield return new WaitForSeconds(delay);
        method(); 
    }

    public static void Activate(this GameObject go)
    {
        go.SetActive(true);
    }

    public static void Deactivate(this GameObject go)
    {
        go.SetActive(false);
    }
}
