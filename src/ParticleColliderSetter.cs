/*
 * Half a second after each enable, sets collision plane 0 of this object's particle system to the
 * ground collision transform, unless isZombie is set.
 */
using UnityEngine;

public class ParticleColliderSetter : MVCElement
{
    ParticleSystem ps;
    bool isReady;
    public bool isZombie;

    //sets the collision object for the character and particles
    void OnEnable()
    {
        this.ExecuteDelayed(SetCollider, 0.5f);
    }

    void SetCollider()
    {
        if (isZombie)
        {
        }
        else
        {
            SetPlaneCollider();
        }
    }

    void SetTriggerCollision()
    {
    }

    void SetPlaneCollider()
    {
        GetComponent<ParticleSystem>().collision.SetPlane(0, app.inGameObjectReferences.groundCollision.transform);
    }
}
