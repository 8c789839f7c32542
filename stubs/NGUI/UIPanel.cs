// Stand-in for NGUI: a panel, only a marker component here.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
}
