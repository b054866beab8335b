/*
 * Holds the sprite renderers of one lane and has no behaviour of its own.
 */
using UnityEngine;

public class GlitchFieldSpriteLane : MonoBehaviour {

	public SpriteRenderer[] laneSprites;
}
