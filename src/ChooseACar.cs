/*
 * Lets a spawned object show one random child. At Awake, children whose name contains "KEEP" go to
 * the end of a list, and the others are inserted at the front, in reverse order. On each
 * OnSpawned, one of the non-KEEP children is activated and the rest are deactivated. KEEP children
 * are never touched.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChooseACar : MonoBehaviour
{
    List<Transform> theChildren;
    List<Transform> theChildrenResetList;

    public bool execute = true;
    private int keeps;

    private void Awake()
    {
        if (!execute) return;

        CreateLists();
    }

    void OnSpawned()
    {
        DoChoseCar();
    }

    void CreateLists()
    {
        if (!execute) return;
        theChildren = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.name.Contains("KEEP"))
            {
                theChildren.Add(transform.GetChild(i));
                keeps++;
            }
            else theChildren.Insert(0, transform.GetChild(i));
        }
    }

    public void DoChoseCar()
    {
        if(theChildren == null) return;
        if (theChildren.Count <= 0) return;
        if (!execute) return;
        // Example: with five children, two of them KEEP, num falls in SeedRange(0, 3), and only
        // indices 0 to 2 are toggled.
        int num = GRND.SeedRange(0, theChildren.Count -keeps);
        for (int i = 0; i < theChildren.Count - keeps; i++)
        {
            if (i == num) theChildren[i].gameObject.SetActive(true);
            else theChildren[i].gameObject.SetActive(false);
        }
    }
}
