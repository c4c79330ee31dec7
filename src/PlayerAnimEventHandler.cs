/*
 * Turns player animation cues into sounds, effects and a gameplay notification. MinigunShoot plays
 * the muzzle effect and the fire sound, then posts "minigun.hit" so the hit lands in step with the
 * animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityCoroutine = System.Collections.IEnumerator;

public class PlayerAnimEventHandler : MVCElement
{
    public FXManager playerFX;

	public void MachinegunMagAttach()
	{
		SoundManagerModel.instance.PlaySoundEffect("MachinegunReload");
	}

	public void Step()
	{
		SoundManagerModel.instance.PlaySoundEffect("PlayerStep");
	}

	public void MinigunShoot()
	{
        playerFX.PlayFX("minigunFire");
		SoundManagerModel.instance.PlaySoundEffect("MinigunFire");
		app.InGamePlayNotify("minigun.hit");
	}

	/// <summary>
	/// GetComponentsInChildren also returns the system on the same GameObject, so the root system
	/// receives Play twice.
	/// </summary>
	void PlayAllParticles(ParticleSystem particleSystem){
		int numberOfChildrenParticles = 0;
		ParticleSystem[] allParticleSystems = particleSystem.GetComponentsInChildren<ParticleSystem>();
		numberOfChildrenParticles = allParticleSystems.Length;
		
		particleSystem.Play ();
		
		if(numberOfChildrenParticles > 0){
			
			for(int i = 0 ; i < numberOfChildrenParticles ; i++){
				
				
				allParticleSystems[i].Play();
				
				
			}
			
		}
	}
}
