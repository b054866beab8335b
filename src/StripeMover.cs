/*
 * Moves this object 0.5 units left per frame, then resets it to source's x, keeping its starting y
 * and z, once it reaches target's x.
 */
using UnityEngine;

public class StripeMover : MonoBehaviour {

	public Transform source;
	public Transform target;

	private Vector3 speed = new Vector3(-0.5f, 0, 0);

	Transform trans;
	Vector3 startPos;

	void Awake () {
		trans = transform;
		startPos = trans.position;
		startPos.x = source.position.x;
	}
	
	
	void Update () {
		trans.position += speed;

		if(trans.position.x <= target.position.x){
			trans.position = startPos;
		}
	}
}
