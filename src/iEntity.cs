using UnityEngine;

/// <summary>
/// An object the StepSequencer calls on every step.
/// </summary>
public interface iEntity
{
	GameObject go { get; set; }

	void StepUpdate(float offset, int step);
}
