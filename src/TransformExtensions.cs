using UnityEngine;

public static class TransformExtensions
{
    /// <summary>
    /// The first descendant at any depth with the given name, active or not; null when none has it.
    /// </summary>
    public static Transform FindChildByName(this Transform parent, string name)
    {
        foreach (Transform child in parent)
        {
            if (child.name == name)
            {
                return child;
            }
            Transform found = child.FindChildByName(name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
