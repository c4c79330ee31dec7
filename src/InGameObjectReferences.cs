/*
 * Holds scene references for gameplay objects, such as the camera manager, ground collider, and
 * per-color projectile and blow-particle prefabs, and publishes itself as
 * app.inGameObjectReferences.
 */
using UnityEngine;
[System.Serializable]
public class InGameObjectReferences : MVCElement
{
    public EnemyView zombiesWaveView;
    public CameraManager cameraManager;
    public Collider2D groundCollision;
    public GameObject deadBody;
    public Camera canvasCamera;
    public GameObject projectile;
    public GameObject projectileBlowParticles;
    public GameObject blueProjectile;
    public GameObject yellowProjectile;
    public GameObject greenProjectile;
    public GameObject blueProjectileBlowParticles;
    public GameObject yellowProjectileBlowParticles;
    public GameObject greenProjectileBlowParticles;

    void Awake()
    {
        // Invoke looks the method up by name after 0.1 seconds, so renaming
        // RegisterInGameObjectReferencesToApplication breaks the call without a compile error. Any
        // code reading app.inGameObjectReferences before then does not see this instance.
        Invoke("RegisterInGameObjectReferencesToApplication", 0.1f);
    }

    void RegisterInGameObjectReferencesToApplication()
    {
        app.inGameObjectReferences = this;
    }
}
