/*
 * Keeps a particle system animating while the game is paused, advancing it by real elapsed time
 * whenever Time.timeScale is zero.
 */
using UnityEngine;

public class DoParticle : MonoBehaviour {
    private ParticleSystem particle;
    float lasttime;

    private void Awake() {
        particle = GetComponent<ParticleSystem>();
    }

    private void OnEnable() {
        lasttime = (float)UnityEngine.Time.realtimeSinceStartup;
    }

    void Update() {
        if (Time.timeScale == 0) {
            float deltaTime = (float)Time.realtimeSinceStartup - lasttime;
            lasttime = Time.realtimeSinceStartup;
            particle.Simulate(deltaTime, true, false);
        } else {
            // Refreshing the timestamp while unpaused stops the first paused frame from simulating
            // the whole unpaused stretch at once.
            lasttime = Time.realtimeSinceStartup;
        }
    }
}
