using UnityEngine;

public class BasketBall_Shotderby : MonoBehaviour {

	public Player_ShotDerby player;

	public void ShootRelese(Vector3 velocity, bool isFever)
	{}

	public void Set_Special()
	{}
}
