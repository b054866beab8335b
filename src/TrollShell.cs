using UnityEngine;
using PathologicalGames;

/// <summary>
/// A dead player's revenge shell (and the basketball, which shares this script). The prefab's tag
/// says how it hits: a wave that runs into a "ramp" is launched, a "ball" scores in the hoop once
/// (wasCounted). It goes back to the "Game" pool when it leaves play or at game over.
/// </summary>
public class TrollShell : MonoBehaviour
{
	public PlayerClass playerClass;
	public bool wasCounted;

	private Transform mainTrans;

	public void SetMyPlayerClass(PlayerClass pc)
	{
		playerClass = pc;
		wasCounted = false;
	}

	void OnSpawned()
	{
		wasCounted = false;
		mainTrans = Control.Instance.transform;
	}

	void Update()
	{
		// Out of play once it falls below the lanes or is 60 units away from the rig on x.
		if (transform.position.y < -2f || Mathf.Abs(transform.position.x - mainTrans.position.x) > 60f)
			TriggerDespawn();
	}

	public void TriggerDespawn()
	{
		if (PoolManager.Pools["Game"].IsSpawned(transform))
			PoolManager.Pools["Game"].Despawn(transform);
	}
}
