// Stand-in for Stan's Assets Ultimate Mobile sharing (UM_ShareUtility): prints what would be shared.
using UnityEngine;

public static class UM_ShareUtility
{
    public static void ShareMedia(string caption, string message, Texture2D texture)
    {
        Debug.Log("Share: " + caption + " | " + message + " | picture " + (texture == null ? "none" : texture.width + "x" + texture.height));
    }
}
