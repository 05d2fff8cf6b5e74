/*
 * Converts a viewport-fraction position into screen pixels, using the current screen size.
 */
using System;
using UnityEngine;

[Serializable]
public class ViewPositionHelper : MonoBehaviour
{
    public static Vector2 NormalViewPos(Vector2 pos)
    {
        return new Vector2(pos.x * Screen.width, pos.y * Screen.height);
    }
}
