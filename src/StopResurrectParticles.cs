/*
 * Returns a pooled revive effect to the Game pool, either when ReviveParticlesDone is called or
 * after the wait given to ReviveDoneAfter. The wait runs through the NewUpdateTimer, which stays
 * disabled otherwise, including on each reuse from the pool.
 */
using PathologicalGames;
using UnityEngine;

public class StopResurrectParticles : MonoBehaviour
{
	private ParticleSystem particles;
	private NewUpdateTimer updater;
	private void Awake()
	{
		particles = transform.GetChild(0).GetComponent<ParticleSystem>();
		updater = GetComponent<NewUpdateTimer>();
		updater.enabled = false;
	}

	private void OnSpawned()
	{
		updater.enabled = false;
	}

	public void ReviveDoneAfter(int wait)
	{
		updater.enabled = true;
		updater.SetNextFunction("RemoveFX", wait);
	}

	public void ReviveParticlesDone()
	{
		RemoveFX();
	}

	public void RemoveFX()
	{
		updater.enabled = false;
		if (PoolManager.Pools["Game"].IsSpawned(transform))
		{
			PoolManager.Pools["Game"].Despawn(transform);
		}
	}
}
