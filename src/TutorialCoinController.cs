/*
 * Counts how many Rigidbodies under the first child are no longer kinematic and stores that number
 * in coinsHit on every physics step. The array is fetched again when it is empty or an entry has
 * been destroyed, and counting waits until at least two bodies exist.
 */
using UnityEngine;

public class TutorialCoinController : MonoBehaviour
{
    public int coinsHit;
    private Transform myChild;
    public Rigidbody[] rbList = new Rigidbody[2];

    private void Awake()
    {
        myChild = transform.GetChild(0);
    }

    public void InitCoinTutorial()
    {
        rbList = new Rigidbody[2];
        rbList = myChild.GetComponentsInChildren<Rigidbody>() ;
    }

    private void FixedUpdate()
    {
        if(rbList.Length == 0)
        {
            InitCoinTutorial();
        }

        if(rbList.Length < 2)
        {
            return;
        }
        
        coinsHit = 0;

        foreach (Rigidbody rb in rbList)
        {
            if(rb == null)
            {
                InitCoinTutorial();
                return;
            }

            if (rb.isKinematic==false)
            {
                coinsHit++;
            }
        }
    }
}
