using UnityEngine;

/// <summary>
/// Random helper. SeedRange draws from UnityEngine.Random, which Control seeds with spawnSeed for each run,
/// so a run's spawns replay; Range draws from its own generator so cosmetic randomness does not disturb them.
/// </summary>
public static class GRND {

	// a fixed seed, so a run with the same input repeats
	static private System.Random generator = new System.Random(1);

	/// <summary>
	/// min inclusive, max exclusive; returns min when max is not above min.
	/// </summary>
	public static int Range(int min, int max){
		if(max <= min){
			return min;
		}
		return generator.Next(min, max);
	}

	/// <summary>
	/// A float between min and max.
	/// </summary>
	public static float Range(float min, float max){
		return min + (float)generator.NextDouble() * (max - min);
	}

	/// <summary>
	/// Like Range, from the seeded engine Random (spawn decisions).
	/// </summary>
	public static int SeedRange(int min, int max){
		return Random.Range(min, max);
	}

	public static float SeedRange(float min, float max){
		return Random.Range(min, max);
	}
}
