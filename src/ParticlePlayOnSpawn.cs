/*
 * Plays this object's particle system, children included, whenever an OnSpawned message arrives.
 */
using UnityEngine;

public class ParticlePlayOnSpawn : MonoBehaviour {
    private ParticleSystem particles;

    public void OnSpawned() {
        particles.Play(true);
    }

    private void Awake() {
        particles = GetComponent<ParticleSystem>();
    }
}
