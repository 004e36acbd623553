/*
 * Tests points on the court's ground plane against two corner transforms, the two goals and the
 * enemy team, giving a zone check, a near-the-goal check and an openness weight.
 */
using UnityEngine;

// 코트 영역 판단
public class ZoneSystem : MonoBehaviour
{
	public InPlayManager inPlay;
	public Transform leftTop;		// 코트 모서리
	public Transform rightBottom;	// 코트 반대 모서리
	public float underTheGoalRange = 1f;

	public bool IsOnField(Vector3 pos)
	{
		// Min and Max let the two corners sit in either order on each axis.
		float minX = Mathf.Min(leftTop.position.x, rightBottom.position.x);
		float maxX = Mathf.Max(leftTop.position.x, rightBottom.position.x);
		float minZ = Mathf.Min(leftTop.position.z, rightBottom.position.z);
		float maxZ = Mathf.Max(leftTop.position.z, rightBottom.position.z);
		return pos.x >= minX && pos.x <= maxX && pos.z >= minZ && pos.z <= maxZ;
	}

	// 골대 바로 밑인지
	public bool IsRightUnderTheGoal(Vector3 pos)
	{
		pos.y = 0f;
		Vector3 north = inPlay.northGoal.transform.position;	north.y = 0f;
		Vector3 south = inPlay.southGoal.transform.position;	south.y = 0f;
		return Vector3.Distance(pos, north) < underTheGoalRange || Vector3.Distance(pos, south) < underTheGoalRange;
	}

	// 빈 공간일수록 높은 값 (상대 선수와 멀고 코트 안일 때)
	public float GetOpenZoneWeight(Vector3 pos, PlayerInfo player)
	{
		if(!IsOnField(pos)) {
			return 0f;
		}
		// Starting at 10 keeps the weight at or below 10: enemies 3 and 12 away give 3, and an
		// off-court point gives 0.
		float nearest = 10f;
		Team enemy = player.team.enemyTeam;
		for(int i = 0; i < enemy.player.Length; i++) {
			Vector3 to = enemy.player[i].transform.position - pos;	to.y = 0f;
			nearest = Mathf.Min(nearest, to.magnitude);
		}
		return nearest;
	}
}
