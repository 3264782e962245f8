/*
 * Two transform helpers: a recursive search by name, and reparenting that keeps local position,
 * rotation and scale.
 */
using UnityEngine;

public class Utils
{
    /// <summary>
    /// 递归查找子节点
    /// </summary>
    public static Transform GetChild(Transform transform, string boneName)
    {
        // Direct children are checked first, then each subtree depth first in child order; the
        // first match wins, and the result is null if none matches.
        Transform child = transform.FindChild(boneName);
        if (child == null)
        {
            foreach (Transform t in transform)
            {
                child = GetChild(t, boneName);
                if (child != null)
                {
                    return child;
                }
            }
        }
        return child;
    }

    /// <summary>
    /// 挂到父节点下，保持本地位置、旋转和缩放不变
    /// </summary>
    public static void MountToSomeObjWithoutPosChange(Transform child, Transform parent)
    {
        Vector3 scale = child.localScale;
        Vector3 position = child.localPosition;
        Vector3 angles = child.localEulerAngles;
        // Setting parent keeps the world pose by changing the local values, so the saved local
        // values are written back.
        child.parent = parent;
        child.localScale = scale;
        child.localEulerAngles = angles;
        child.localPosition = position;
    }
}
