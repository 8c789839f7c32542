// Stand-in for A* Pathfinding's AIFollow: walks straight toward its target while following is on.
using UnityEngine;

public class AIFollow : MonoBehaviour
{
    public Transform target;
    public float speed = 3f;
    public bool FollowEnabled;

    void Update()
    {
        if (!FollowEnabled || target == null) return;
        transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
    }
}
