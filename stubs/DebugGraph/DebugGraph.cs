// Stand-in for the DebugGraph on-screen graph (static class DebugGraph): logged values are printed.
using UnityEngine;

public static class DebugGraph
{
    public static void MultiLog(Color color, float value)
    {
        Debug.Log("DebugGraph: " + value + " (" + color + ")");
    }
}
