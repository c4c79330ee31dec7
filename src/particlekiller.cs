/*
 * Instantly removes every live particle of the attached ParticleSystem.
 */
using UnityEngine;

public class particlekiller : MonoBehaviour {
 
	private ParticleSystem.Particle[] allParticles;
	private ParticleSystem ps;
	
	public void KillAll() {
        ps = GetComponent<ParticleSystem>();
        allParticles = new ParticleSystem.Particle[ps.maxParticles];
        // Copies the live particles into the buffer and returns how many were copied; only that
        // many entries are edited and written back.
        int numParticlesAlive = ps.GetParticles(allParticles);
        // Stopping first prevents new particles from being emitted after the kill.
        GetComponent<ParticleSystem>().Stop();
        for (int i = 0; i < numParticlesAlive; i++) {
            allParticles[i].remainingLifetime = 0f;
        }
        // Writing back particles with zero remaining lifetime makes the system remove them on its
        // next update.
        ps.SetParticles(allParticles, numParticlesAlive);
    }

}
