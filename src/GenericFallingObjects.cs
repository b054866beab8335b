/*
 * While spawning is on, spawns a pooled copy of spawnObject every 0.18 seconds at a random x
 * between the left and right markers, and parents it under this object.
 */
using UnityEngine;

public class GenericFallingObjects : MonoBehaviour {

	
	public GameObject left;
	public GameObject right;
	public Transform spawnObject;
	float spawnWait=0.18f;
	float spawnCounter=-1f;
	Transform transGo;
	


		
	public void CoinSpawn()
	{
		spawnCounter=0f;
	}
	
	public void StopSpawning()
	{
		spawnCounter=-1f;
	}
	
	public void CoinDespawn()
	{
		StopSpawning();
	}

	void Update ()
	{
		// A negative counter means spawning is off. CoinSpawn sets it to 0 to start, and
		// StopSpawning sets it back to -1.
		if(spawnCounter<0){return;}
		
		spawnCounter+=Time.deltaTime;
		if(spawnCounter>=spawnWait)
		{
			
			spawnCounter=0f;
			
			transGo=PathologicalGames.PoolManager.Pools["Assets"].Spawn(spawnObject);
			Persistence.AddSpawn(transGo);
			
			transGo.position=GetSpawnArea();
			transGo.parent=transform;
		}
	}
	
	Vector3 GetSpawnArea()
	{
		Vector3 posTemp=left.transform.position;
		// Keeps the left marker's y and z and randomizes only x.
		posTemp.x=GRND.Range(left.transform.position.x,right.transform.position.x);
		return posTemp;
	}


}
