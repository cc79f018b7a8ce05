using UnityEngine;

public static class Util
{
    /// <summary>
    /// A scene picked in the inspector, loaded by its name.
    /// </summary>
    [System.Serializable]
    public class SceneField
    {
        public string name;
    }

    /// <summary>
    /// A random element of the array.
    /// </summary>
    public static T Pick<T>(this T[] items)
    {
        return items[Random.Range(0, items.Length)];
    }
}

namespace VossUtil
{
}
