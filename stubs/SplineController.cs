// Stand-in for the spline follower that EntryButterfly and SunboyCreditBehavior drive: FollowSpline
// moves the object through its points, evenly in time, and reaches the last at Duration seconds.
using System.Collections.Generic;
using UnityEngine;

public class SplineController : MonoBehaviour {
    public GameObject SplineRoot;
    public float Duration = 10;
    public Transform initPoint;
    public Transform endPoint;
    public bool AutoClose;

    List<Vector3> points;
    float startTime;

    /// <summary>Through initPoint when set, the children of SplineRoot in order, endPoint when set, and back to the first when AutoClose.</summary>
    public void FollowSpline() {
        points = new List<Vector3>();
        if (initPoint != null) points.Add(initPoint.position);
        if (SplineRoot != null)
            foreach (Transform t in SplineRoot.transform) points.Add(t.position);
        if (endPoint != null) points.Add(endPoint.position);
        if (AutoClose && points.Count > 0) points.Add(points[0]);
        startTime = Time.time;
    }

    void Update() {
        if (points == null || points.Count == 0) return;
        float t = Mathf.Clamp01((Time.time - startTime) / Duration) * (points.Count - 1);
        int i = System.Math.Min((int)t, points.Count - 2);
        transform.position = points.Count == 1 ? points[0] : Vector3.Lerp(points[i], points[i + 1], t - i);
        if (t >= points.Count - 1) points = null;
    }
}
