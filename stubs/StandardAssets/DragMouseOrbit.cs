// Stand-in for the DragMouseOrbit camera script: nothing of it is used.
using UnityEngine;

public class DragMouseOrbit : MonoBehaviour
{
}
