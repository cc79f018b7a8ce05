using UnityEngine;

public static class Filter
{
    /// <summary>
    /// One step of a first-order filter: keeps the share keep of current and moves the rest of the
    /// way to target, so repeated calls ease toward it.
    /// </summary>
    public static Vector3 FIR(Vector3 current, Vector3 target, float keep)
    {
        return current * keep + target * (1 - keep);
    }
}
