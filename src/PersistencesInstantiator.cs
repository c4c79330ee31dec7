/*
 * Creates the application prefab in Awake unless an active MVCApplication already exists, so
 * coming back to this scene doesn't add a second one.
 */
using UnityEngine;

public class PersistencesInstantiator : MonoBehaviour
{
    public GameObject saveAndLoad;
    public GameObject soundManager;
    public GameObject application;

    private void Awake()
    {
        CreateObject<MVCApplication>(application);
    }

    void CreateObject<T>(GameObject gameObjectToInstantiate) where T : Component
    {
        var existingObject = FindObjectOfType<T>();

        if (existingObject == null)
        {
            Instantiate(gameObjectToInstantiate);
        }
    }
}
