using UnityEngine;
using PathologicalGames;

/// <summary>
/// A dead player's revenge bomb. The prefab is tagged "bomb": the first wave that runs into it blows
/// up (WaveMovement spawns the explosion and records the bomb kill), and the bomb is used up. It goes
/// back to the "Game" pool then, when it leaves play, or at game over.
/// </summary>
public class TrollBomb : MonoBehaviour
{
	public PlayerClass playerClass;

	private Transform mainTrans;
	private bool exploded;

	public void SetMyPlayerClass(PlayerClass pc)
	{
		playerClass = pc;
	}

	void OnSpawned()
	{
		exploded = false;
		mainTrans = Control.Instance.transform;
	}

	void OnCollisionEnter(Collision col)
	{
		// Despawned on the next frame, so the wave still handles this same collision.
		if (col.collider.attachedRigidbody != null && col.collider.attachedRigidbody.GetComponent<WaveMovement>() != null)
			exploded = true;
	}

	void Update()
	{
		if (exploded || transform.position.y < -2f || Mathf.Abs(transform.position.x - mainTrans.position.x) > 60f)
			TriggerDespawn();
	}

	public void TriggerDespawn()
	{
		if (PoolManager.Pools["Game"].IsSpawned(transform))
			PoolManager.Pools["Game"].Despawn(transform);
	}
}
