// Stand-in for EasyTouch: an on-screen button that, when pressed, sends its function name to its receiver object.
using UnityEngine;

public class EasyButton : MonoBehaviour
{
    public GameObject receiverGameObject;
    public string receiverFunctionName;

    // The host presses the button by sending it the NGUI-style OnClick message.
    void OnClick()
    {
        if (!enabled || receiverGameObject == null || string.IsNullOrEmpty(receiverFunctionName)) return;
        receiverGameObject.SendMessage(receiverFunctionName);
    }
}
