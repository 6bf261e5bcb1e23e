/*
 * Pairs two transforms with the distance between them, which is measured once in the constructor
 * and does not follow later movement; an explicit cast to float returns that distance.
 */
using UnityEngine;

public struct TransformDistance
{
    public TransformDistance(Transform a, Transform b)
    {
        A = a;
        B = b;
        
        Distance = Vector3.Distance(a.position, b.position);
    }

    public static explicit operator float(TransformDistance transformDistance)
    {
        return transformDistance.Distance;
    }

    public Transform A { get; private set; }
    public Transform B { get; private set; }
    public float Distance { get; private set; }

    public bool HasTransform(Transform transform)
    {
        return A == transform || B == transform;
    }

    /// <summary>
    /// Returns the partner of the given transform, or null if it is neither; when A and B are the
    /// same transform, B is returned.
    /// </summary>
    public Transform GetOtherTransform(Transform transform)
    {
        if (A == transform)
        {
            return B;
        }
        else if (B == transform)
        {
            return A;
        }
        else
        {
            return null;
        }
    }
}
