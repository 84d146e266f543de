using UnityEngine;

/// <summary>
/// While inTrigger is set, which Laser copies in on spawn, accelerates each live particle against
/// the gravity vector by 10 units per second squared.
/// </summary>
public class ParticleGravity : MonoBehaviour {

    ParticleSystem.Particle[] particle;
    ParticleSystem system;

    public Vector3 gravity;
    public bool inTrigger;

    void Start() {
        system = this.gameObject.GetComponent<ParticleSystem>();
        // Only the first 1000 particles are read and adjusted.
        particle = new ParticleSystem.Particle[1000];
    }

    void Update() {
        
        int numParticles = system.GetParticles(particle);
        if (inTrigger){
            for (int i = 0; i < numParticles; i++){
                particle[i].velocity -= gravity * Time.deltaTime * 10f;
            }
            // Particles are written back only when their velocities were changed.
            system.SetParticles(particle, numParticles);
        }
    }
}
