using UnityEngine;

/// <summary>
/// The cage on an alien: People broadcasts RegisterCallCage to its children when it spawns as an
/// alien, and the army class's skill encages it through People.TryEncage.
/// </summary>
public class CageController : MonoBehaviour
{
	/// <summary>
	/// The cage model, shown only while the alien is caged.
	/// </summary>
	public GameObject cage;

	public bool encaged;

	public void RegisterCallCage(People people)
	{
		people.RegisterCage(this);
	}

	public void Encage()
	{
		encaged = true;
		cage.SetActive(true);
	}

	public void Decage()
	{
		encaged = false;
		cage.SetActive(false);
	}
}
