// Stand-in for SplineAnimator: moves its object through its points while enabled and reports reaching the end.
using UnityEngine;

public class SplineAnimator : MonoBehaviour
{
    public Transform[] points;
    public float speed = 1f;

    public event System.Action OnSplineCompleted;

    int next;
    bool completed;

    // Enabling it starts the path over from the first point.
    void OnEnable()
    {
        next = 0;
        completed = false;
    }

    void Update()
    {
        if (completed || points == null) return;

        float step = speed * Time.deltaTime;
        while (next < points.Length && step > 0f)
        {
            Transform point = points[next];
            if (point == null)
            {
                next++;
                continue;
            }
            float distance = Vector3.Distance(transform.position, point.position);
            if (distance <= step)
            {
                transform.position = point.position;
                step -= distance;
                next++;
            }
            else
            {
                transform.position = Vector3.MoveTowards(transform.position, point.position, step);
                step = 0f;
            }
        }

        if (next >= points.Length)
        {
            completed = true;
            if (OnSplineCompleted != null) OnSplineCompleted();
        }
    }
}
