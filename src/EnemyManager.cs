using UnityEngine;

/// <summary>
/// Enemy Manager - responsible for enemy behaviour
/// </summary>
public class EnemyManager : MonoBehaviour 
{
    public Animator zombieClusterAnimator;
    public Animator grabFrontAnimator;
    public Animator grabBackAnimator;

    public FXManager zombieClusterFX;

    public Transform spine;


    private void ActivateZombieCluster()
    {
        this.gameObject.SetActive(true);
    }

    public void DeactivateZombieCluster(float delay = 0f)
    {
        // Invoke finds DeactivateNow by its string name, so renaming the method breaks this
        // without a compile error.
        Invoke("DeactivateNow", delay);
    }

    private void DeactivateNow()
    {
        // The spine is re-enabled on the way out, undoing StopZombiesSpine, so the next activation
        // starts with it visible.
        this.gameObject.SetActive(false);
        spine.gameObject.SetActive(true);
    }
	
    public void StopZombiesSpine()
    {
        this.Reatract();
        spine.gameObject.SetActive(false);
    }
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start() 
    {
	}

    /// <summary>
    /// Initiates the zombie cluster (Activates the gameObject, sets the animation trigger to idle, and makes sure that the zombies will be retracted)
    /// </summary>
    public void InitiateZombieCluster()
    {
        // Activation comes first so the animators are on an active object when the Idle and
        // Retract triggers are set.
        ActivateZombieCluster();
        this.SetAnimationByName("Idle");
        this.Reatract();
    }

    public void KillWave()
    {
        // Clears only the first configured effect. fxList needs at least one entry, already
        // instantiated by FXManager, before this is called.
        this.zombieClusterFX.KillAllParticles(this.zombieClusterFX.fxList[0]);
    }

    public void GrabPlayer()
    {
        this.grabFrontAnimator.SetTrigger("GrabFront");
        this.grabBackAnimator.SetTrigger("GrabBack");
    }

    public void Reatract()
    {
        this.grabFrontAnimator.SetTrigger("Retract");
        this.grabBackAnimator.SetTrigger("Retract");
    }

    public void SetAnimationByName(string animationTrigger)
    {
        this.zombieClusterAnimator.SetTrigger(animationTrigger);
    }

    public void PlayGunHitFx(string weaponName)
    {
        // weaponName must equal an FX.fxName. An unmatched name plays nothing.
        this.zombieClusterFX.PlayFX(weaponName);
    }

}
