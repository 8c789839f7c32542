// Stand-in for Standard Assets' AutoCam: a camera rig that follows its target.
using UnityEngine;

public class AutoCam : MonoBehaviour
{
    public Transform m_Target;

    float m_MoveSpeed = 3f;

    public void SetTarget(Transform newTransform)
    {
        m_Target = newTransform;
    }

    void LateUpdate()
    {
        if (m_Target == null) return;
        transform.position = Vector3.Lerp(transform.position, m_Target.position, Time.deltaTime * m_MoveSpeed);
    }
}
