/*
 * Makes the lane's rigidbody kinematic on wake; each DoManualWavePooling destroys the previous
 * boss, then instantiates one here, initialised with the lane and parented to this object.
 */
using UnityEngine;
using PathologicalGames;

public class SpawnBoss : MonoBehaviour {
	GameObject go;
	WaveMovement lane;

	void Awake () {
		lane = GetComponent<WaveMovement>();
		lane.rb.isKinematic = true;
	}

	public void DoManualWavePooling(){
		if(go != null){
			Destroy(go);
		}

		go = Instantiate(MaterialProvider.Instance.robotBoss, transform.position,transform.rotation) as GameObject;
		
		go.GetComponent<BossController>().InitRobot(lane);
		go.transform.parent = this.transform;
	}	
}
