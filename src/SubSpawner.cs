using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows the props and people placed under one parent each time their wave (or boss projectile)
/// spawns. ObjectsClass.InitPooling adds one to the object's parent and registers the object; on
/// every DoSubSpawnerSubPooling each object is put back in its placed spot and appears with its
/// chance of appearance, and people get their avatar group through People.SpawnAvatarChange.
/// ObjectWaveRemove takes them away again when the wave goes back to the pool.
/// </summary>
public class SubSpawner : MonoBehaviour
{
	/// <summary>
	/// The avatar group and sub number given to the people here; RegisterPeople takes them from the
	/// person's avatar as placed, and a UFO-like caller may change them before SpawnAvatarChange.
	/// </summary>
	public MaterialProvider.AVATARGROUPS peopleAvatarGroupMode;
	public int peopleSubNumber = -1;

	/// <summary>
	/// 0 never appears, 1 always; RegisterObject takes it from objectChanceOfAppearance and
	/// RegisterPeople from People.chanceOfAppearance.
	/// </summary>
	public float chanceOfAppearance = 1f;

	private List<ObjectsClass> objects = new List<ObjectsClass>();
	private List<Vector3> placedPositions = new List<Vector3>();
	private List<Quaternion> placedRotations = new List<Quaternion>();
	private List<Vector3> placedScales = new List<Vector3>();

	public void RegisterObject(ObjectsClass obj)
	{
		objects.Add(obj);
		placedPositions.Add(obj.transform.localPosition);
		placedRotations.Add(obj.transform.localRotation);
		placedScales.Add(obj.transform.localScale);
		chanceOfAppearance = obj.objectChanceOfAppearance;
	}

	public void RegisterPeople(People people)
	{
		peopleAvatarGroupMode = people.myAvatarGroupMode;
		peopleSubNumber = people.avatarSubNumber;
		chanceOfAppearance = people.chanceOfAppearance;
	}

	/// <summary>
	/// Rolls each object's appearance on the seeded random, so a run's spawns replay from its seed.
	/// </summary>
	public void DoSubSpawnerSubPooling()
	{
		// A SubSpawner placed in a prefab (e.g. on a boss projectile) has had nothing registered
		// through InitPooling; it takes the objects placed directly under it.
		if (objects.Count == 0)
		{
			for (int c = 0; c < transform.childCount; c++)
			{
				Transform child = transform.GetChild(c);
				ObjectsClass obj = child.GetComponent<ObjectsClass>();
				if (obj != null)
				{
					objects.Add(obj);
					placedPositions.Add(child.localPosition);
					placedRotations.Add(child.localRotation);
					placedScales.Add(child.localScale);
				}
			}
		}

		for (int i = 0; i < objects.Count; i++)
		{
			ObjectsClass obj = objects[i];
			PutBack(i);
			obj.subSpawner = this;
			obj.objectChanceOfAppearance = chanceOfAppearance;

			if (chanceOfAppearance < 1f && GRND.SeedRange(0f, 1f) >= chanceOfAppearance)
			{
				if (obj.isSpawned)
					obj.OnDespawned();
				obj.gameObject.SetActive(false);
				continue;
			}

			obj.OnSpawned();
			People people = obj as People;
			if (people != null)
			{
				people.SpawnAvatarChange(this);
			}
		}
	}

	/// <summary>
	/// Hides the objects and returns those a hit knocked away to their placed spot under this parent.
	/// </summary>
	public void ObjectWaveRemove()
	{
		for (int i = 0; i < objects.Count; i++)
		{
			ObjectsClass obj = objects[i];
			if (obj.isSpawned)
				obj.OnDespawned();
			PutBack(i);
			obj.gameObject.SetActive(false);
		}
	}

	private void PutBack(int i)
	{
		Transform t = objects[i].transform;
		t.parent = transform;
		t.localPosition = placedPositions[i];
		t.localRotation = placedRotations[i];
		t.localScale = placedScales[i];
		Rigidbody rb = objects[i].rb;
		if (rb != null)
		{
			rb.velocity = Vector3.zero;
			rb.angularVelocity = Vector3.zero;
			rb.isKinematic = true;
		}
	}
}
