/*
 * Empty MonoBehaviour; it declares no fields, methods or Unity callbacks.
 */
using UnityEngine;

public class UI_WaitingRoom : MonoBehaviour {

}
