/*
 * On interaction, picks a random entry of MoveToPoints if the array has any, otherwise uses
 * MoveToPoint. The character faces the target and tweens to it at its own height. A trigger tagged
 * RunToPoint destroys the object when DestroyOnArrival is set.
 */
using UnityEngine;

public class MoveToPointBehavior : PeopleBehavior
{
    public GameObject MoveToPoint;
    public GameObject[] MoveToPoints;
    public float Speed = 10;
    public bool DestroyOnArrival = true;

    void Start()
    {

    }

    public override void HandleInteraction()
    {
        CountBehaviourInteraction();
        Debug.Log("MoveToPointBehavior HandleInteraction");
        if (MoveToPoints.Length > 0)
        {
            MoveToPoint = MoveToPoints[Random.Range(0, MoveToPoints.Length)];
        }

        transform.LookAt(MoveToPoint.transform);

        Vector3 destination = new Vector3(MoveToPoint.transform.position.x, transform.position.y, MoveToPoint.transform.position.z);
        // Speed is a duration in seconds: with Speed 10 the move takes 10 to 15 seconds.
        LeanTween.move(this.gameObject, destination, Speed + Random.Range(0, 0.5f) * Speed);

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "RunToPoint")
        {
            if (DestroyOnArrival)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
