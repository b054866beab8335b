/*
 * Shows teasers in turn: each spawn instantiates animationRoot under attach at local x 1600 and
 * places the next subTeasers prefab inside it. TeaserAnimationEnded destroys the current root and
 * spawns the next, wrapping back to the first.
 */
using UnityEngine;



public class TeaserCycler : MonoBehaviour {
	public GameObject[] subTeasers;
	public GameObject animationRoot;

	public GameObject attach;

	GameObject subGo;
	GameObject go;

	/// <summary>
	/// Starting at 99 makes the first increment wrap to index 0 whenever there are at most 100
	/// teasers.
	/// </summary>
	int currentAniIndex = 99;

	private static TeaserCycler _instance;

	public static TeaserCycler Instance {
		get{
			if(_instance == null){
				_instance = (TeaserCycler) FindObjectOfType(typeof(TeaserCycler));
			}
			return _instance;
		}
	}

	void Start () {
		SpawnNewThingy();
	}
	
	void SpawnNewThingy(){
		currentAniIndex ++;
		if(currentAniIndex >= subTeasers.Length){
			currentAniIndex = 0;
		}
		
		go = Instantiate<GameObject>(animationRoot);
		go.transform.SetParent(attach.transform,false);
		go.transform.localPosition = Vector3.zero + new Vector3(1600,0,0);

		subGo = Instantiate<GameObject>(subTeasers[currentAniIndex]);
		subGo.transform.SetParent(go.transform, false);
		subGo.transform.localPosition = Vector3.zero;
		
	}

	public void TeaserAnimationEnded(){
		if(go!=null){
			Destroy(go);
		}
		SpawnNewThingy();
	}

}
