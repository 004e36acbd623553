/*
 * Decides how accurate a shot is from the shooter's position, role, release timing and nearest
 * defender, and can draw the shooting zones around each goal as debug lines. Get_ShootScopeIndex
 * maps a shot to a zone number that indexes the per-role ShootDataTable arrays.
 * Get_ShootUncertaintyVector shifts the release time by random, table-driven amounts. It returns a
 * zero offset when the result lands inside the zone's success window, and a short random
 * horizontal offset otherwise. The static methods read the tables through the instance stored in
 * Awake, so a ShootScope must be awake before any shot.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ShootDataTable {
    public float[] successTimeForScope;
    public float[] sucessAddTime;
    public int[] uncertaintyScope_Min;
    public int[] uncertaintyScope_Max;
    public float[] uncertaintyTime_Distance;
}

public class ShootScope : MonoBehaviour {

    public InPlayManager inManager;

    public bool enableLineRender;
    public LineRenderer south_LR;
    public LineRenderer north_LR;

    public ShootDataTable table_Center;
    public ShootDataTable table_Forward;
    public ShootDataTable table_Guard;


    static ShootScope Instance;
    /// <summary>
    /// Shared point buffer, cleared for each goal before that goal's line renderer is filled.
    /// </summary>
    List<Vector3> list_LinePoint = new List<Vector3>();
    
    
    void Awake() {
        Instance = this;
    }
    void Start() {

        if(enableLineRender) {
            AddPoint_LineRenderer();
        }

        // Visibility follows showDebugMode even when enableLineRender left the renderers without
        // points.
        if(inManager.showDebugMode) {
            south_LR.enabled = true;
            north_LR.enabled = true;
        }
        else {
            south_LR.enabled = false;
            north_LR.enabled = false;
        }
    }

    void AddPoint_LineRenderer() {
        AddPoint_Scope(inManager.southGoal.transform.position, 1f, south_LR);
        // dir flips the semicircles: the south goal draws toward +z and the north goal toward -z.
        AddPoint_Scope(inManager.northGoal.transform.position, -1f, north_LR);
    }

    void AddPoint_Scope(Vector3 startPos, float dir, LineRenderer lr) {

        list_LinePoint.Clear();
        startPos.y = 0f;

        // The radii match the distance bands in Get_ShootScopeIndex, and the two spokes match its
        // 60 and 120 degree angle limits, so the drawing shows the zones used for scoring.
        AddPoint_Circle(startPos, 7.3f, dir, lr);
        AddPoint_Circle(startPos, 6.75f, dir, lr);
        AddPoint_Circle(startPos, 5.3f, dir, lr);
        AddPoint_Circle(startPos, 3f, dir, lr);
        AddPoint_Circle(startPos, 1.25f, dir, lr);
        AddPoint_ScopeLine(startPos, 7.3f, dir, lr);
        
        // lineRenderer에 적용!!!!
        lr.SetVertexCount(list_LinePoint.Count);
        for(int i=0;i< list_LinePoint.Count;i++) {
            lr.SetPosition(i, list_LinePoint[i]);
        }
    }

    void AddPoint_Circle(Vector3 startPos, float dis, float dir, LineRenderer lr) {

        float angleStep = 3f;
        float radius = dis;
        
        // Each arc starts and ends at the centre, so all arcs and spokes form one continuous
        // polyline. Going from 0 to 180 degrees in 3-degree steps gives 61 arc points, 63 per
        // circle, and 319 vertices per goal with the four spoke points.
        list_LinePoint.Add(startPos);

        for(float i=0;i<=180f;i+=angleStep) {
            float cos = Mathf.Cos(i * Mathf.Deg2Rad);
            float sin = Mathf.Sin(i * Mathf.Deg2Rad);

            Vector3 temp = new Vector3(radius * cos * dir, 0f, radius * sin * dir);
            list_LinePoint.Add(startPos + temp);
        }

        list_LinePoint.Add(startPos);
    }

    void AddPoint_ScopeLine(Vector3 startPos, float dis, float dir, LineRenderer lr) {
        
        float cos1 = Mathf.Cos(60 * Mathf.Deg2Rad);
        float sin1 = Mathf.Sin(60 * Mathf.Deg2Rad);
        Vector3 temp1 = new Vector3(dis * cos1 * dir, 0f, dis * sin1 * dir);
        list_LinePoint.Add(startPos);
        list_LinePoint.Add(startPos + temp1);

        float cos2 = Mathf.Cos(120 * Mathf.Deg2Rad);
        float sin2 = Mathf.Sin(120 * Mathf.Deg2Rad);
        Vector3 temp2 = new Vector3(dis * cos2 * dir, 0f, dis * sin2 * dir);
        list_LinePoint.Add(startPos);
        list_LinePoint.Add(startPos + temp2);
    }
    
    public static bool Get_EnableShootPos(Vector3 shooterPos, Vector3 goalPos) {
        // The court is centred on z = 0, so a shooter is in front of the goal only when closer to
        // midcourt than the goal is; for example, z 10 against a goal at z 13.
        return Mathf.Abs(shooterPos.z) < Mathf.Abs(goalPos.z);
    }

    public static int Get_ShootScopeIndex(StateDictionary.TeamID shooterTeam, Vector3 shooterPos, Vector3 goalPos) {
        // Shots from behind the goal line get zone 1, and shots beyond 7.3 units get zone 7;
        // neither goes through the band and angle split.
        if(!Get_EnableShootPos(shooterPos, goalPos)) { return 1; }

        int  distanceIndex = -1;
        int contentIndex = -1;

        float cos60 = Mathf.Cos(60 * Mathf.Deg2Rad);
        float cos120 = Mathf.Cos(120 * Mathf.Deg2Rad);


        // Vector3 is a struct, so flattening y changes only these local copies.
        shooterPos.y = goalPos.y = 0f;
        Vector3 dir = (shooterPos - goalPos);

        float length = (shooterPos - goalPos).magnitude;

        // 거리
        if (length <= 1.25f)
        {
            distanceIndex = 0;
        }
        else if(length <= 3f)
        {
            distanceIndex = 1;
        }
        else if(length <= 5.3f)
        {
            distanceIndex = 2;
        }
        else if(length <= 6.75f)
        {
            distanceIndex = 3;
        }
        else if(length <= 7.3f)
        {
            distanceIndex = 4;
        }
        else
            return 7;

        // 각도
        float val = Vector3.Dot(dir.normalized, Vector3.right);
        // The dot product with world +x is the cosine of the angle from +x. A value of 0.5 or more
        // gives zones 13-17, between -0.5 and 0.5 gives 2-6, and below -0.5 gives 8-12. For
        // example, an offset of (4,0,-3) has length 5 (band 2) and a dot of 0.8, giving zone 15.
        if (val >= cos60)
        {
            contentIndex = 13;
        }
        else if (val >= cos120)
        {
            contentIndex = 2;
        }
        else
        {
            contentIndex = 8;
        }


        contentIndex += distanceIndex;

        return contentIndex;
    }

    public static Vector3 Get_Uncertainty() {

        float distance = 0f;
        Vector3 result = Vector3.zero;

        distance = Random.Range(0.3f, 0.4f);
        // Random horizontal direction scaled to 0.3-0.4 units; if both components come out zero,
        // Normalize leaves a zero vector.
        result.x = Random.Range(-1f, 1f);
        result.z = Random.Range(-1f, 1f);

        result.Normalize();
        return result * distance;
    }
    
    // Shoot의 Timing Value값을 넘겨서 성공유무를 체크함.
    // 0초 ~ 2초의 수치를 넘겨 받는다.
    public static Vector3 Get_ShootUncertaintyVector(float releseTime, PlayerInfo player) {
        
        StateDictionary.TeamID shooterTeam = player.teamID;
        Vector3 shooterPos = player.transform.position;
        Vector3 goalPos = player.team.enemyGoal.transform.position;
        StateDictionary.PlayerPosition position = player.playerPosition;

        ShootDataTable curPosTable = null;
        if(position == StateDictionary.PlayerPosition.CENTER) {
            curPosTable = Instance.table_Center;
        }
        else if(position == StateDictionary.PlayerPosition.FORWARD) {
            curPosTable = Instance.table_Forward;
        }
        else if(position == StateDictionary.PlayerPosition.GUARD) {
            curPosTable = Instance.table_Guard;
        }
        else  {
            // Players in any other position get zero deviation before any table lookup or random
            // draw.
            return Vector3.zero;
        }
        
        int scopeIndex = Get_ShootScopeIndex(shooterTeam, shooterPos, goalPos);
        // The success window is centred on a 1-second release; a table value of 0.1 gives a window
        // of 0.9 to 1.1.
        float conLeftTime = 1f - curPosTable.successTimeForScope[scopeIndex - 1];
        float conRightTime = 1f + curPosTable.successTimeForScope[scopeIndex - 1];

        releseTime = Mathf.Clamp(releseTime, 0f, 2f);
        // Quarter-second buckets offset by one: 0.6 s gives 1, anything under 0.5 s gives 0, and 2
        // s gives 7.
        int addTimeIndex = Mathf.Clamp((int)(releseTime / 0.25f) - 1, 0, curPosTable.sucessAddTime.Length);

        // The int overload of Random.Range excludes its upper bound, so the +1 makes the table
        // maximum reachable.
        float randomNumDouble = Random.Range(curPosTable.uncertaintyScope_Min[scopeIndex - 1], curPosTable.uncertaintyScope_Max[scopeIndex - 1] + 1);
        // This evaluates as -a + ((2a / 11) * r), so timeAdd runs from -a at r = 0 to +a at r = 11
        // in steps of 2a/11. For example, a = 0.11 and r = 8 gives +0.05.
        float timeAdd = (-curPosTable.sucessAddTime[addTimeIndex]) + (curPosTable.sucessAddTime[addTimeIndex] * 2f) / 11f
                        * randomNumDouble;
        
        releseTime += timeAdd;
        // Zone 7 (beyond 7.3 units) adds up to a full second of extra randomness in either
        // direction.
        if(scopeIndex == 7) {
            releseTime += Random.Range(-1f, 1f);
        }

        // 슛터가 수비수와 가까운 경우 슛성공률 하락.
        if(player.nearestEnemy != null) {

            int distanceIndex = -1;
            
            // 슛터와 가장 근접한 수비수의 거리.
            float distance = (shooterPos - player.nearestEnemy.transform.position).magnitude;

            // Defenders within 1.6 units fall into bands 0 to 3; farther ones add nothing.
            if(distance <= 0.7f) {
                distanceIndex = 0;
            }
            else if(distance <= 1f) {
                distanceIndex = 1;
            }
            else if(distance <= 1.3f) {
                distanceIndex = 2;
            }
            else if(distance <= 1.6f) {
                distanceIndex = 3;
            }

            if(distanceIndex != -1) {
                int rand = Random.Range(0, 100);
                // With a draw from 0 to 99, > 50 adds the penalty 49 times in 100 and subtracts it
                // otherwise; either direction can push the time out of the window.
                if(rand > 50) {
                    releseTime += curPosTable.uncertaintyTime_Distance[distanceIndex];
                }
                else {
                    releseTime -= curPosTable.uncertaintyTime_Distance[distanceIndex];
                }
            }
        }


        InPlayManager inplay = InPlayManager.Instnace;
        // Inside the window the shot gets no deviation; outside it gets Get_Uncertainty. Only a
        // release time past the right edge shows "Too Fast" to the user, and early misses show no
        // text.
        if(conLeftTime <= releseTime && releseTime <= conRightTime) {
            if(player.team.isUserTeam) {
                inplay.root_InGameUI.PlayerText_SetShootTiming("Good");
            }
            
            return Vector3.zero;
        }
        else {
            if(releseTime > conRightTime && player.team.isUserTeam) {
                inplay.root_InGameUI.PlayerText_SetShootTiming("Too Fast");
            }
            
            return Get_Uncertainty();
        }
    }
}
