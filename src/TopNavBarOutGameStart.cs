using UnityEngine;
using DG.Tweening;

public class TopNavBarOutGameStart : MonoBehaviour {

	/// <summary>
	/// Plays the DOTween animation with id "gameStart" on this object.
	/// </summary>
	public void GameStart(){
		GetComponent<DOTweenAnimation>().DOPlayById("gameStart");
	}
}
