/*
 * Empty component; its Start method does nothing.
 */
using UnityEngine;

public class UnityAnalyticsIntegration : MonoBehaviour
{
    
    void Start()
    {
        
    }

}
