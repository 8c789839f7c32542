/*
 * A corn stalk tips over on its first collision and loses its box collider, so it reacts only
 * once. CornFlyAway tweens a stalk upward and then destroys it.
 */
using UnityEngine;

public class CornCollider : MonoBehaviour
{
    void OnCollisionEnter(Collision col)
    {
        CornFlatten();
    }
    void CornFlatten()
    {
        transform.localEulerAngles = new Vector3(0, Random.Range(-90,90),-90);
        Destroy(GetComponent<BoxCollider>());
    }

    void CornFlyAway()
    {
        float growSeconds = 1.0f;
        float scaleSize = 30 + Random.Range(0,10);
        float offsetX = Random.Range(-10,10);
        float offsetZ = Random.Range(-10,10);
        Vector3 destination = new Vector3(transform.position.x + offsetX, transform.position.y + scaleSize, transform.position.z + offsetZ);
        // The duration is 1 to 1.5 times growSeconds. The same value schedules DestroyCorn, so the
        // stalk is removed when the move ends.
        float time = growSeconds + Random.Range(0.0f, 0.5f) * growSeconds;

        LeanTween.move(gameObject, destination, time);
        Invoke("DestroyCorn", time);
    }

    void DestroyCorn()
    {
        Destroy( gameObject );
    }
}
