/*
 * A singleton that draws a target's collider outline with every child LineRenderer. Initialize
 * gathers the renderers and puts them in local space; SetTarget moves this object to the target's
 * x and y and fills the lines from a polygon or box collider. The polygon path centres its points
 * on their average and shifts this object by that average so the outline stays in place.
 */
using UnityEngine;

using CyleBex;

public class TargetGlowController : InitializableSingletonMB<TargetGlowController>
{
    private LineRenderer[] lineRenderers;

    public override void Initialize()
    {
        base.Initialize();

        InitializeRenderers();
    }

    private void InitializeRenderers()
    {
        lineRenderers = GetComponentsInChildren<LineRenderer>();

        for (int i = 0; i < lineRenderers.Length; i++)
        {
            // In local space the points are relative to each renderer's transform and move with it
            // when SetTarget repositions this object.
            lineRenderers[i].useWorldSpace = false;
        }
    }

    public void SetTarget(Transform target)
    {
        Collider2D collider = target.GetComponent<Collider2D>();

        // This only logs: a null collider matches neither type in SetRendererPoints, which logs
        // again and returns a zero offset.
        if (collider == null)
        {
            Debug.LogError("[TargetGlowController](SetTarget) Target must have a Collider2D attached!");
        }

        this.transform.position = new Vector3(target.position.x, target.position.y, this.transform.position.z);
        // The returned offset is added after the move to the target, so the centred outline lines
        // up with the collider again.
        this.transform.localPosition += SetRendererPoints(collider);
    }

    private Vector3 SetRendererPoints(Collider2D collider)
    {
        // Any other collider type falls through to the error and a zero offset.
        if (collider is PolygonCollider2D)
        {
            return SetPolyColliderPoints((PolygonCollider2D)collider);
        }
        else if (collider is BoxCollider2D)
        {
            return SetBoxColliderPoints((BoxCollider2D)collider);
        }

        Debug.LogError("[TargetGlowController](SetRendererPoints) Target has unexpected collider attached. Only Polygon2D and Box2D colliders are supported at this time. If you need something else, tell Alex why you hate them.", collider);
        return Vector3.zero;
    }

    private Vector3 SetPolyColliderPoints(PolygonCollider2D collider)
    {
        Vector3 offset = Vector3.zero;

        for (int i = 0; i < lineRenderers.Length; i++)
        {
            // The offset is reset for each renderer, so the value returned comes from the last
            // one.
            offset = Vector3.zero;

            lineRenderers[i].positionCount = collider.points.Length;

            // Use this loop to figure out the offset of the transform
            for (int j = 0; j < lineRenderers[i].positionCount; j++)
            {
                Vector3 worldPoint = collider.transform.TransformPoint(collider.points[j]);
                Vector3 localPoint = lineRenderers[i].transform.InverseTransformPoint(worldPoint);

                // We don't care about the z value
                localPoint.z = 0f;

                offset += localPoint;

                // Points are written in reverse, with j = 0 going to the last index, so the line
                // follows the collider's points in the opposite order.
                lineRenderers[i].SetPosition(lineRenderers[i].positionCount - 1 - j, localPoint);
            }

            // For points (0,0), (2,0), (2,2) and (0,2) the average is (1,1), and subtracting it
            // leaves the corners at ±1 around the origin.
            offset /= lineRenderers[i].positionCount;

            // Then, we set the points with an offset
            for (int j = 0; j < lineRenderers[i].positionCount; j++)
            {
                lineRenderers[i].SetPosition(j, lineRenderers[i].GetPosition(j) - offset);
            }
        }

        return offset;
    }

    private Vector3 SetBoxColliderPoints(BoxCollider2D collider)
    {
        for (int i = 0; i < lineRenderers.Length; i++)
        {
            lineRenderers[i].positionCount = 4;

            // The corners use the world-space half-size of the bounds, starting at the bottom-left
            // and going counter-clockwise, and no offset is returned.
            Vector2 extents = collider.bounds.extents;

            lineRenderers[i].SetPosition(0, new Vector3(-extents.x, -extents.y));
            lineRenderers[i].SetPosition(1, new Vector3(extents.x, -extents.y));
            lineRenderers[i].SetPosition(2, new Vector3(extents.x, extents.y));
            lineRenderers[i].SetPosition(3, new Vector3(-extents.x, extents.y));
        }

        return Vector3.zero;
    }
}
