// Stand-in for NGUI's UIPanel: the root a widget tree hangs under (it draws nothing).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
}
