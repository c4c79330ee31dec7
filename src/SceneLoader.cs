/*
 * Switches to a chosen scene after a delay, either from the Button on the same object, wired in
 * Awake, or from SceneLoadCommand.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneLoader : MVCElement
{
    public Scenes sceneToLoad;
    public float loadDelay;
    Button button;
    bool hasPressed;

    public void SceneLoadCommand()
    {
        LoadScene(loadDelay);
        hasPressed = true;
    }

    void Awake()
    {
        button = GetComponent<Button>();
        AddListenerToButton();
    }

    void AddListenerToButton()
    {
        if (button != null)
        {
            button.onClick.AddListener(() => { LoadScene(loadDelay); });
        }
        else
        {
        }
    }

    public void LoadScene(float delay)
    {
        // Invoke finds DelayedLoadScene by name, so renaming that method breaks the call.
        Invoke("DelayedLoadScene", delay);
    }

    void DelayedLoadScene()
    {
        app.scenesManager.SetNextScene(sceneToLoad);
    }
}
