/*
 * Pushes this physics object along x at 200 units per second with gravity acting on it. Once it
 * falls below y -2 or gets 60 units past the Control object in x, it goes back to the Game pool.
 */
using UnityEngine;
public class WaveGhost : MonoBehaviour {

	Transform trans;
	
	public Vector3 speed=new Vector3(20f,0f,0f);
	Transform mainTrans;
	Rigidbody rb;
	GameObject COM;
	Vector3 localSpeed;
	Vector3 worldSpeed;
	public void DoDespawn()
	{
		// Checks the pool first, so a call after the object is already despawned does nothing.
		if(PathologicalGames.PoolManager.Pools["Game"].IsSpawned(this.transform))
		{
			PathologicalGames.PoolManager.Pools["Game"].Despawn(this.transform);
		}
	}
	void Awake()
	{
		trans=transform;
		rb=GetComponent<Rigidbody>();
		rb.useGravity=true;
	}
	void FixedUpdate ()
	{
		// Replaces only the x velocity each physics step and keeps gravity's effect on y and z.
		localSpeed=new Vector3(200f,rb.velocity.y,rb.velocity.z);
		rb.velocity=localSpeed;
		if(Control.Instance!=null)
		{
			mainTrans=Control.Instance.transform;
		}
		if(trans.position.y<-2 || (mainTrans!=null && trans.position.x>(mainTrans.position.x+60f)))
		{
			DoDespawn();
		}
	}
}
