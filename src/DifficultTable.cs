/*
 * Holds per-round difficulty data and per-position ability data, and writes them into PlayerInfo
 * objects. In Start, DifficultTable reads csvTable into one DifficultTableInfo per round.
 * Set_Difficult then picks a row by 1-based round and adjusts each enemy position player and the
 * user's player in the same position. Set_PlayerAbilitySet turns a PlayerAbilityInfoSet's base
 * values, levels and per-level amounts into stats for a team's guard, center and forward. Both
 * paths multiply into or add to the players' current values, so applying them twice compounds the
 * effect.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

[System.Serializable]
public class DifficultTableInfo{
	public float shootIgnoreProbability = 0.0f;
	public float passIgnoreProbability = 0.0f;
	public float followIgnoreProbability = 0.0f;
	public float followIgnoreTimeMin = 0.0f;
	public float followIgnoreTimeMax = 0.0f;
	public float reboundIgnoreProbability = 0.0f;
	public float reboundIgnoreTimeMin = 0.0f;
	public float reboundIgnoreTimeMax = 0.0f;
	public float blockProbability = 1.0f;
	public float stealInterval = 1.0f;
	public float stealSuccess = 1.0f;
	public float speed = 1.0f;
	public float shootSuccess = 1.0f;
	/// <summary>
	/// userStealSuccess, userStealAngle and userShootSuccess are not read by Load_CSVTable, so
	/// every loaded row keeps them at 1.
	/// </summary>
	public float userStealSuccess = 1.0f;
	public float userStealAngle = 1.0f;
	public float userShootSuccess = 1.0f;
	public float blockRange = 1.0f;
	public float shootIgnoreTime = 2.0f;
	public float passIgnoreTime = 2.0f;
}

[System.Serializable]
public class PlayerAbilityInfo{
	public float speed = 0.0f;
	public float blockRange = 1.0f;
	public float stealSuccess = 0.0f;
	public float shootSuccess = 0.0f;
	public float reboundRange = 1.0f;
	public float agility = 1.0f;

	public int speedLevel = 0;
	public int blockLevel = 0;
	public int stealLevel = 0;
	public int shootLevel = 0;
	public int reboundLevel = 0;
	public int agilityLevel = 0;

	public int speedMaxLevel = 0;
	public int blockMaxLevel = 0;
	public int stealMaxLevel = 0;
	public int shootMaxLevel = 0;
	public int reboundMaxLevel = 0;
	public int agilityMaxLevel = 0;

	public float speedAmount = 0f;
	public float blockAmount = 0f;
	public float stealAmount = 0f;
	public float shootAmount = 0f;
	public float reboundAmount = 0f;
	public float agilityAmount = 0f;

	// for UI ---------------------------
	public int speedUiLevel = 0;
	public int blockUiLevel = 0;
	public int stealUiLevel = 0;
	public int shootUiLevel = 0;
	public int reboundUiLevel = 0;
	public int agilityUiLevel = 0;

}

[System.Serializable]
public class PlayerAbilityInfoSet{
	public PlayerAbilityInfo guard = new PlayerAbilityInfo();
	public PlayerAbilityInfo center = new PlayerAbilityInfo();
	public PlayerAbilityInfo forward = new PlayerAbilityInfo();

	/// <summary>
	/// Sets the base value, per-level amount and max level for each position. At max level the
	/// speed bonus is about 2 for the guard (0.33333 × 6), 3 for the center (3/8 × 8) and 2.5 for
	/// the forward (5/14 × 7).
	/// </summary>
	public PlayerAbilityInfoSet(){
		guard.speedUiLevel = 4;
		guard.blockUiLevel = 2;
		guard.stealUiLevel = 4;
		guard.shootUiLevel = 4;
		guard.reboundUiLevel = 2;
		guard.agilityUiLevel = 3;

		guard.speed = 0;
		guard.blockRange = 1;
		// Negative steal and shoot bases are raised by levels. For example, guard stealSuccess at
		// level 3 is −18 + 6 × 3 = 0.
		guard.stealSuccess = -18;
		guard.shootSuccess = -0.04f;
		guard.reboundRange = 1;
		guard.agility = 0.775f;

		guard.speedMaxLevel = 6;
		guard.blockMaxLevel = 8;
		guard.stealMaxLevel = 6;
		guard.shootMaxLevel = 6;
		guard.reboundMaxLevel = 8;
		guard.agilityMaxLevel = 7;

		guard.speedAmount = 0.33333f;
		guard.blockAmount = 2f;
		guard.stealAmount = 6f;
		guard.shootAmount = 0.13f;
		guard.reboundAmount = 1.2f;
		guard.agilityAmount = 0.075f;

		center.speedUiLevel = 2;
		center.blockUiLevel = 4;
		center.stealUiLevel = 3;
		center.shootUiLevel = 2;
		center.reboundUiLevel = 4;
		center.agilityUiLevel = 2;

		center.speed = 0;
		center.blockRange = 5;
		center.stealSuccess = -24;
		center.shootSuccess = -0.30f;
		center.reboundRange = 3.4f;
		center.agility = 0.7f;

		center.speedMaxLevel = 8;
		center.blockMaxLevel = 6;
		center.stealMaxLevel = 7;
		center.shootMaxLevel = 8;
		center.reboundMaxLevel = 6;
		center.agilityMaxLevel = 8;

		center.speedAmount = 3f/8f;
		center.blockAmount = 2f;
		center.stealAmount = 6f;
		center.shootAmount = 0.13f;
		center.reboundAmount = 1.2f;
		center.agilityAmount = 0.075f;

		forward.speedUiLevel = 3;
		forward.blockUiLevel = 3;
		forward.stealUiLevel = 2;
		forward.shootUiLevel = 3;
		forward.reboundUiLevel = 3;
		forward.agilityUiLevel = 4;

		forward.speed = 0;
		forward.blockRange = 3;
		forward.stealSuccess = -30;
		forward.shootSuccess = 0.17f;
		forward.reboundRange = 2.2f;
		forward.agility = 0.85f;

		forward.speedMaxLevel = 7;
		forward.blockMaxLevel = 7;
		forward.stealMaxLevel = 8;
		forward.shootMaxLevel = 7;
		forward.reboundMaxLevel = 7;
		forward.agilityMaxLevel = 6;

		forward.speedAmount = 5f/14f;
		forward.blockAmount = 2f;
		forward.stealAmount = 6f;
		forward.shootAmount = 0.13f;
		forward.reboundAmount = 1.2f;
		forward.agilityAmount = 0.075f;
	}

	/// <summary>
	/// Sets forward.shootSuccess to 0.17, the value the constructor gives it; nothing else changes.
	/// </summary>
	public void Set_UpdateData() {
		forward.shootSuccess = 0.17f;
	}
}

public class DifficultTable : MonoBehaviour {
	public DifficultTableInfo[] roundArray;
	public TextAsset csvTable;

	void Start () {
		Load_CSVTable();
	}

	/// <summary>
	/// Expects at least 17 lines: a header row, then 16 rows of one parameter each. The header's
	/// column count minus 3 is the number of rounds, and round i is in column i + 3. A 13-column
	/// header gives 10 rounds, with round 1 read from column 3. Too few lines or columns throws
	/// IndexOutOfRangeException, and a non-number throws FormatException.
	/// </summary>
	private void Load_CSVTable(){                             // CSV를 불러오는 함수
		string[] tempStringArray = csvTable.text.Split ( '\n' );   // CSV 내용을 줄바꿈을 기준으로 파싱해서 한 줄단위로 배열에 넣음
		roundArray = new DifficultTableInfo[tempStringArray[0].Split(','). Length - 3];

		string[] data1 = tempStringArray[1].Split(',');
		string[] data2 = tempStringArray[2].Split(',');
		string[] data3 = tempStringArray[3].Split(',');
		string[] data4 = tempStringArray[4].Split(',');
		string[] data5 = tempStringArray[5].Split(',');
		string[] data6 = tempStringArray[6].Split(',');
		string[] data7 = tempStringArray[7].Split(',');
		string[] data8 = tempStringArray[8].Split(',');
		string[] data9 = tempStringArray[9].Split(',');
		string[] data10 = tempStringArray[10].Split(',');
		string[] data11 = tempStringArray[11].Split(',');
		string[] data12 = tempStringArray[12].Split(',');
		string[] data13 = tempStringArray[13].Split(',');
		string[] data14 = tempStringArray[14].Split(',');
		string[] data15 = tempStringArray[15].Split(',');
		string[] data16 = tempStringArray[16].Split(',');
		// Row-to-field mapping: 1 blockProbability, 2 stealInterval, 3 stealSuccess, 4 speed, 5
		// shootSuccess, 6 blockRange, 7–8 shoot ignore, 9–10 pass ignore, 11–13 follow ignore,
		// 14–16 rebound ignore.
		for(int i = 0;i < roundArray.Length; i++){
			int offset = i+3;
			DifficultTableInfo temp = roundArray[i] = new DifficultTableInfo();
			// InvariantCulture makes '.' the decimal separator whatever the device locale.
			temp.blockProbability = float.Parse(data1[offset], CultureInfo.InvariantCulture);
			temp.blockRange = float.Parse(data6[offset], CultureInfo.InvariantCulture);
			temp.stealInterval = float.Parse(data2[offset], CultureInfo.InvariantCulture);
			temp.stealSuccess = float.Parse(data3[offset], CultureInfo.InvariantCulture);
			temp.speed = float.Parse(data4[offset], CultureInfo.InvariantCulture);
			temp.shootSuccess = float.Parse(data5[offset], CultureInfo.InvariantCulture);
			temp.shootIgnoreProbability = float.Parse(data7[offset], CultureInfo.InvariantCulture);
			temp.shootIgnoreTime = float.Parse(data8[offset], CultureInfo.InvariantCulture);
			temp.passIgnoreProbability = float.Parse(data9[offset], CultureInfo.InvariantCulture);
			temp.passIgnoreTime = float.Parse(data10[offset], CultureInfo.InvariantCulture);
			temp.followIgnoreProbability = float.Parse(data11[offset], CultureInfo.InvariantCulture);
			temp.followIgnoreTimeMin = float.Parse(data12[offset], CultureInfo.InvariantCulture);
			temp.followIgnoreTimeMax = float.Parse(data13[offset], CultureInfo.InvariantCulture);
			temp.reboundIgnoreProbability = float.Parse(data14[offset], CultureInfo.InvariantCulture);
			temp.reboundIgnoreTimeMin = float.Parse(data15[offset], CultureInfo.InvariantCulture);
			temp.reboundIgnoreTimeMax = float.Parse(data16[offset], CultureInfo.InvariantCulture);
		}
	}

	public void Set_Difficult(Team enemyTeam,Team userTeam,int round){
		// round is 1-based, so round 1 reads roundArray[0]. A round of 0 or past the table's end
		// logs a warning and changes nothing.
		if(round - 1 < 0 || round - 1 >= roundArray.Length){
			Debug.LogWarning("Error RoundArray Index : " + round);
			return;
		}
		DifficultTableInfo set = roundArray[round - 1];
		if(set != null){
			// Each enemy player is paired with the user's player in the same position; the user
			// fields of the row go to that user player.
			Set_TableInfo(set,enemyTeam.guard,userTeam.guard);
			Set_TableInfo(set,enemyTeam.forward,userTeam.forward);
			Set_TableInfo(set,enemyTeam.center,userTeam.center);
		}else{
			Debug.LogWarning("set = null !!!!!");
		}
	}

	private void Set_TableInfo(DifficultTableInfo info,PlayerInfo enemyPlayer,PlayerInfo userPlayer){
		enemyPlayer.blockProbability *= info.blockProbability;
		// blockRange is assigned rather than multiplied. The same value also widens the colliders
		// below.
		enemyPlayer.blockRange = info.blockRange;
		// A stealInterval below 1 lengthens the time between steal tries. For example, 0.8
		// multiplies it by 1.2, 1 leaves it unchanged, and 1.5 halves it.
		enemyPlayer.stealTryIntervalTime *= (1 + (1 - info.stealInterval));
		enemyPlayer.stealSuccessProbability *= info.stealSuccess;
		enemyPlayer.movingControl.forwardSpeed *= info.speed;
		enemyPlayer.movingControl.dribbleSpeed *= info.speed;
		enemyPlayer.shootProbability *= info.shootSuccess;
		enemyPlayer.aiDifficultData.shootIgnoreProbability = info.shootIgnoreProbability;
		enemyPlayer.aiDifficultData.shootIgnoreTime = info.shootIgnoreTime;
		enemyPlayer.aiDifficultData.passIgnoreProbability = info.passIgnoreProbability;
		enemyPlayer.aiDifficultData.passIgnoreTime = info.passIgnoreTime;
		enemyPlayer.aiDifficultData.followIgnoreProbability = info.followIgnoreProbability;
		enemyPlayer.aiDifficultData.followIgnoreTimeMin = info.followIgnoreTimeMin;
		enemyPlayer.aiDifficultData.followIgnoreTimeMax = info.followIgnoreTimeMax;
		enemyPlayer.aiDifficultData.reboundIgnoreProbability = info.reboundIgnoreProbability;
		enemyPlayer.aiDifficultData.reboundIgnoreTimeMin = info.reboundIgnoreTimeMin;
		enemyPlayer.aiDifficultData.reboundIgnoreTimeMax = info.reboundIgnoreTimeMax;
		userPlayer.stealUserSuccessProbability *= info.userStealSuccess;
		// Assigned rather than multiplied, so the player gets the row's userShootSuccess (1 for
		// loaded rows) whatever value it had.
		userPlayer.shootUserProbability = info.userShootSuccess;

		// Every BoxCollider under the enemy is widened in x and z but not y. For example, size (2,
		// 1, 2) with blockRange 1.5 becomes (3, 1, 3), and a second call scales it again.
		BoxCollider[] blockColliderArray = enemyPlayer.gameObject.GetComponentsInChildren<BoxCollider>();
		if(blockColliderArray == null){
			Debug.LogWarning("BoxCollider = null!!!!");
			return;
		}
		for(int i = 0;i < blockColliderArray.Length; i++){
			Vector3 temp = blockColliderArray[i].size;
			temp.x *= info.blockRange;
			temp.z *= info.blockRange;
			blockColliderArray[i].size = temp;
		}
	}

	public void Set_PlayerAbilitySet(Team team,PlayerAbilityInfoSet set){                                 // 뽑기 적용시 실행
		// The coroutine does all its work before its only yield, so the stats are applied during
		// this call. StartCoroutine needs this object to be active.
		StartCoroutine(Co_SetAbility(team,set));
	}
	private IEnumerator Co_SetAbility(Team team,PlayerAbilityInfoSet set){                                 
		Set_PlayerAbilityInfo(team.guard,set.guard);
		Set_PlayerAbilityInfo(team.center,set.center);
		Set_PlayerAbilityInfo(team.forward,set.forward);
		yield break;
	}
	private void Set_PlayerAbilityInfo(PlayerInfo player,PlayerAbilityInfo info){

		// Each stat is base + amount × level. For example, guard speed at level 3 gives 0 +
		// 0.33333 × 3 ≈ 1.
		float speed = info.speed + (info.speedAmount * info.speedLevel);
		float stealSuccess = info.stealSuccess + (info.stealAmount * info.stealLevel);
		float shootSuccess = info.shootSuccess + (info.shootAmount * info.shootLevel);
		float reboundRange = info.reboundRange + (info.reboundAmount * info.reboundLevel);
		float blockRange = info.blockRange + (info.blockAmount * info.blockLevel);
		float agility = info.agility + (info.agilityAmount * info.agilityLevel);

		// Speed and steal success are added to the current values, while shoot, rebound and block
		// are replaced.
		player.movingControl.forwardSpeed += speed;
		player.movingControl.dribbleSpeed += speed;
		player.stealUserSuccessProbability += stealSuccess;
		player.shootUserAbility = shootSuccess;
		player.reboundUserRange = reboundRange;
		player.blockRange = blockRange;
		// Agility scales the current steal angle, and the result is kept within 0–179. With guard
		// agility at level 0 (0.775), 90° becomes 69.75°. At guard max level 7, agility is 0.775 +
		// 0.525 = 1.3, giving 117°.
		player.stealUserSuccessAngle = Mathf.Clamp((player.stealUserSuccessAngle * agility),0,179);
	}
}
