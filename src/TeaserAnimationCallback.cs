/*
 * Relays a TeaserAnimationEnded call to the TeaserCycler singleton.
 */
using UnityEngine;

public class TeaserAnimationCallback : MonoBehaviour {

	public void TeaserAnimationEnded(){
		TeaserCycler.Instance.TeaserAnimationEnded();
	}

}
