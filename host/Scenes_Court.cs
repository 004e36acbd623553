// The court part of scene "2. Game": the match manager, both teams of three, goals, ball, court and camera.
using System;
using System.IO;
using UnityEngine;

public static partial class Scenes
{
	static readonly StateDictionary.PlayerPosition[] positions = { StateDictionary.PlayerPosition.GUARD, StateDictionary.PlayerPosition.FORWARD, StateDictionary.PlayerPosition.CENTER };

	static InPlayManager Court(UI_InGame inGameUI)
	{
		GameObject managerObj = Obj("InPlayManager", null);
		InPlayManager inPlay = managerObj.AddComponent<InPlayManager>();
		inPlay.root_InGameUI = inGameUI;
		inPlay.gameRule = managerObj.AddComponent<GameRule>();
		inPlay.gameRule.inPlay = inPlay;
		inPlay.gameLogic = managerObj.AddComponent<GameLogic>();
		inPlay.gameLogic.inPlay = inPlay;
		inPlay.difficultTable = managerObj.AddComponent<DifficultTable>();
		inPlay.difficultTable.csvTable = new TextAsset(File.ReadAllText(Path.Combine(DataFolder, "DifficultTable.csv")));
		Player_ModelResources models = managerObj.AddComponent<Player_ModelResources>();
		ShootScope scope = managerObj.AddComponent<ShootScope>();
		scope.inManager = inPlay;
		scope.south_LR = Add<LineRenderer>("south_LR", managerObj.transform);
		scope.north_LR = Add<LineRenderer>("north_LR", managerObj.transform);

		// court
		GameObject court = Obj("root_Court", null);
		Obj("Floor", court.transform).tag = "Floor";
		BoxCollider floor = Find("Floor").AddComponent<BoxCollider>();
		floor.size = new Vector3(30f, 1f, 40f);
		floor.transform.position = new Vector3(0f, -0.5f, 0f);
		inPlay.fieldMat = Find("Floor").AddComponent<MeshRenderer>();
		ZoneSystem zone = Add<ZoneSystem>("ZoneSystem", court.transform);
		zone.leftTop = Obj("leftTop", zone.transform).transform;
		zone.leftTop.position = new Vector3(-7.5f, 0f, 14f);
		zone.rightBottom = Obj("rightBottom", zone.transform).transform;
		zone.rightBottom.position = new Vector3(7.5f, 0f, -14f);
		inPlay.zoneSystem = zone;
		inPlay.northThrowIn = Obj("northThrowIn", court.transform).transform;
		inPlay.northThrowIn.position = new Vector3(0f, 0f, 14f);
		inPlay.southThrowIn = Obj("southThrowIn", court.transform).transform;
		inPlay.southThrowIn.position = new Vector3(0f, 0f, -14f);
		foreach (string name in new[] { "deActive_North", "deActive_South", "fence_North", "fence_South", "root_Light" })
			typeof(InPlayManager).GetField(name).SetValue(inPlay, Obj(name, court.transform));
		inPlay.backboard_North = Add<MeshRenderer>("backboard_North", court.transform);
		inPlay.backboard_South = Add<MeshRenderer>("backboard_South", court.transform);
		inPlay.pos_BackBoard = Obj("pos_BackBoard", court.transform).transform;
		inPlay.root_ExitPopUp = Obj("root_ExitPopUp", court.transform, false);
		inPlay.gameLogic.root_Court = court;

		// ball
		GameObject ballObj = Obj("BasketBall", null);
		ballObj.transform.position = new Vector3(0f, 3f, 0f);
		ballObj.AddComponent<SphereCollider>().radius = 0.12f;
		ballObj.AddComponent<Rigidbody>();
		inPlay.ball = ballObj.AddComponent<BasketBall>();
		inPlay.ball.effect_Pass = Add<ParticleSystem>("effect_Pass", ballObj.transform);
		inPlay.ball.effect_Shoot = Add<ParticleSystem>("effect_Shoot", ballObj.transform);
		inPlay.ball.landingSprite = Obj("landingSprite", null, false);

		// goals: the north team attacks the south goal and the other way round
		inPlay.northGoal = Goal("NorthGoal", StateDictionary.TeamID.NORTH_TEAM, new Vector3(0f, 3.05f, 12.5f));
		inPlay.southGoal = Goal("SouthGoal", StateDictionary.TeamID.SOUTH_TEAM, new Vector3(0f, 3.05f, -12.5f));

		// teams
		inPlay.north = Add<Team>("North", null);
		inPlay.south = Add<Team>("South", null);
		inPlay.north.ourGoal = inPlay.northGoal.transform;
		inPlay.north.enemyGoal = inPlay.southGoal.transform;
		inPlay.south.ourGoal = inPlay.southGoal.transform;
		inPlay.south.enemyGoal = inPlay.northGoal.transform;
		PlayerInfo[] players = new PlayerInfo[6];
		for (int i = 0; i < 6; i++)
			players[i] = Player(i < 3 ? StateDictionary.TeamID.NORTH_TEAM : StateDictionary.TeamID.SOUTH_TEAM, positions[i % 3]);
		inPlay.player = players;

		// camera
		GameObject cam = Obj("GameViewCamera", null, false);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		inPlay.gameViewCamera = cam.AddComponent<CameraControl>();
		inPlay.gameViewCamera.ball = ballObj.transform;
		inPlay.gameViewCamera.inPlay = inPlay;
		inPlay.gameViewCamera.distance = 10f;
		cam.transform.position = new Vector3(0f, 8f, -10f);
		return inPlay;
	}

	static GoalHoop Goal(string name, StateDictionary.TeamID team, Vector3 position)
	{
		GameObject go = Obj(name, null);
		go.tag = "Goal";
		go.transform.position = position;
		GoalHoop goal = go.AddComponent<GoalHoop>();
		goal.team = team;
		goal.standAni = Add<Animation>("standAni", go.transform);
		goal.aNet = Add<Animation>("aNet", go.transform);
		goal.pNet = Obj("pNet", go.transform);
		goal.rNet = Obj("rNet", go.transform, false);
		goal.playerBone = Obj("playerBone", go.transform).transform;
		foreach (string effect in new[] { "effect_Goal", "effect_ComboGoal", "effect_ComboRing" })
			typeof(GoalHoop).GetField(effect).SetValue(goal, Obj(effect, go.transform, false));
		return goal;
	}

	static PlayerInfo Player(StateDictionary.TeamID team, StateDictionary.PlayerPosition position)
	{
		GameObject go = Obj((team == StateDictionary.TeamID.NORTH_TEAM ? "North_" : "South_") + position, null);
		go.tag = "Player";
		PlayerInfo info = go.AddComponent<PlayerInfo>();
		info.teamID = team;
		info.playerPosition = position;
		info.aiSystem = go.AddComponent<AISystem>();
		info.aiSystem.player = info;
		info.movingControl = go.AddComponent<PlayerMovingControl>();
		info.movingControl.player = info;
		info.headBone = Obj("head", go.transform).transform;
		info.headBone.localPosition = new Vector3(0f, 1.9f, 0f);
		return info;
	}
}
