/*
 * On start, puts this particle renderer on the Particles sorting layer.
 */
using UnityEngine;

public class ParticlesOnTopGUI : MonoBehaviour {
    // Use this for initialization
    void Start() {
        ParticleSystem psys = GetComponent<ParticleSystem>();
        psys.GetComponent<Renderer>().sortingLayerName = "Particles";
    }
}
