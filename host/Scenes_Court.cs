// The court part of scene "2. Game" and the court scenes GameLogic loads: the match manager, both teams of three
// (AI state tree, model with animator, hands and bones), goals, ball, throw-in points, zone and camera.
using System;
using System.IO;
using UnityEngine;

public static partial class Scenes
{
	static readonly StateDictionary.PlayerPosition[] positions = { StateDictionary.PlayerPosition.GUARD, StateDictionary.PlayerPosition.FORWARD, StateDictionary.PlayerPosition.CENTER };
	static readonly string[] courts = { "2. Game_Village", "Court_village_Night", "2. Game_Downtown", "Court_Beach", "2. Game_Championship", "Court_City_Night" };
	/// <summary>
	/// Both goals stand this far along z, at +12.5 and -12.5. They lie inside the zone's z range of
	/// ±14, short of the throw-in points at ±13.5 and of the end walls at ±16.
	/// </summary>
	public const float GoalZ = 12.5f;
	static GameObject selectedEffectPrefab;

	// The ShootScope tables: 17 scopes (1 not in front of the goal, 7 too far, three angles of five distances).
	static ShootDataTable ShootTable(float near, float far)
	{
		// Indices 0 and 6 get a fixed 0.1. Every other scope maps to one of five distances: 1 to 5
		// give 0 to 4, 7 to 11 give 0 to 4, and 12 to 16 give 0 to 4. The time then runs from near
		// to far in quarter steps. For the guard table (0.35, 0.3), scopes 3, 9 and 14 all have
		// distance 2 and get 0.325.
		ShootDataTable table = new ShootDataTable();
		table.successTimeForScope = new float[17];
		// Only the maximum is filled in; the new int array leaves every minimum at 0.
		table.uncertaintyScope_Min = new int[17];
		table.uncertaintyScope_Max = new int[17];
		for (int i = 0; i < 17; i++)
		{
			int distance = i >= 12 ? i - 12 : i >= 7 ? i - 7 : i - 1;
			table.successTimeForScope[i] = i == 0 || i == 6 ? 0.1f : Mathf.Lerp(near, far, distance / 4f);
			table.uncertaintyScope_Max[i] = 11;
		}
		table.sucessAddTime = new float[] { 0.3f, 0.25f, 0.2f, 0.15f, 0.15f, 0.2f, 0.25f, 0.3f, 0.3f };
		table.uncertaintyTime_Distance = new float[] { 0.4f, 0.3f, 0.2f, 0.1f };
		return table;
	}

	static InPlayManager Court(UI_InGame inGameUI)
	{
		GameObject managerObj = Obj("InPlayManager", null);
		InPlayManager inPlay = managerObj.AddComponent<InPlayManager>();
		inPlay.root_InGameUI = inGameUI;
		inPlay.jumpBallLaunchVelocity = new Vector3(0f, 6f, 0f);
		inPlay.mat_SelectedPlayer = new Material();
		inPlay.standTransMat = new Material();
		inPlay.standNormalMat = new Material();
		inPlay.gameRule = managerObj.AddComponent<GameRule>();
		inPlay.gameRule.inPlay = inPlay;
		inPlay.gameLogic = managerObj.AddComponent<GameLogic>();
		inPlay.gameLogic.inPlay = inPlay;
		inPlay.difficultTable = managerObj.AddComponent<DifficultTable>();
		inPlay.difficultTable.csvTable = new TextAsset(File.ReadAllText(Path.Combine(DataFolder, "DifficultTable.csv")));
		Player_ModelResources models = managerObj.AddComponent<Player_ModelResources>();
		foreach (StateDictionary.PlayerModelType type in Enum.GetValues(typeof(StateDictionary.PlayerModelType)))
			models.list_PlayerModel.Add(new PlayerModelInfo { modelType = type, modelPrefab = ModelPrefab(type.ToString()) });
		// the career opponents' models, loaded by name
		foreach (string league in new[] { "Downtown/", "Champion/" })
			for (int round = 1; round <= 5; round++)
				foreach (StateDictionary.PlayerPosition position in positions)
				{
					// For example, "Downtown/3_team_guard". Two leagues, five rounds and three
					// positions register 30 models.
					string resource = league + round + "_team_" + position.ToString().ToLower();
					Resources.Register(resource, ModelPrefab(resource));
				}
		ShootScope scope = managerObj.AddComponent<ShootScope>();
		scope.inManager = inPlay;
		scope.enableLineRender = true;
		scope.south_LR = Add<LineRenderer>("south_LR", managerObj.transform);
		scope.north_LR = Add<LineRenderer>("north_LR", managerObj.transform);
		// Each position gets its own table. The centre's time falls the most across the distances
		// (0.4 to 0.15), the guard's the least (0.35 to 0.3).
		scope.table_Guard = ShootTable(0.35f, 0.3f);
		scope.table_Forward = ShootTable(0.35f, 0.25f);
		scope.table_Center = ShootTable(0.4f, 0.15f);

		// the lobby's court decoration, hidden when a match or the shot derby loads its own court
		GameObject court = Obj("root_Court", null);
		// The field's renderer is a child of root_Court, so it is hidden together with the rest of
		// the decoration.
		inPlay.fieldMat = Add<MeshRenderer>("Field", court.transform);
		inPlay.gameLogic.root_Court = court;
		foreach (string name in new[] { "deActive_North", "deActive_South", "fence_North", "fence_South", "root_Light" })
			typeof(InPlayManager).GetField(name).SetValue(inPlay, Obj(name, null));
		inPlay.backboard_North = Add<MeshRenderer>("backboard_North", null);
		inPlay.backboard_South = Add<MeshRenderer>("backboard_South", null);
		inPlay.pos_BackBoard = Obj("pos_BackBoard", null).transform;
		// the exit popup is a prefab: Escape makes a copy of it under the UI camera
		inPlay.root_ExitPopUp = Engine.BuildAsset(() => { GameObject popup = new GameObject("root_ExitPopUp"); Label("label_Exit", popup.transform, "EXIT?"); return popup; });

		ZoneSystem zone = Add<ZoneSystem>("ZoneSystem", null);
		zone.leftTop = Obj("leftTop", zone.transform).transform;
		// The zone spans 15 by 28: x from -7.5 to 7.5 and z from 14 down to -14. Both goals lie
		// inside it.
		zone.leftTop.position = new Vector3(-7.5f, 0f, 14f);
		zone.rightBottom = Obj("rightBottom", zone.transform).transform;
		zone.rightBottom.position = new Vector3(7.5f, 0f, -14f);
		inPlay.zoneSystem = zone;
		inPlay.northThrowIn = Obj("northThrowIn", null).transform;
		// The throw-in points sit on opposite sides in x, each one unit past its goal's z (13.5
		// against 12.5).
		inPlay.northThrowIn.position = new Vector3(3f, 0f, 13.5f);
		inPlay.southThrowIn = Obj("southThrowIn", null).transform;
		inPlay.southThrowIn.position = new Vector3(-3f, 0f, -13.5f);

		// ball
		GameObject ballObj = Obj("BasketBall", null);
		ballObj.transform.position = new Vector3(0f, 0.2583311f, 0f);
		ballObj.AddComponent<SphereCollider>().radius = 0.12f;
		// Gravity is off on the ball's body. It starts in the JUMP_BALL state, and
		// jumpBallLaunchVelocity (6 upward) is set on the manager.
		ballObj.AddComponent<Rigidbody>().useGravity = false;
		inPlay.ball = ballObj.AddComponent<BasketBall>();
		inPlay.ball.effect_Pass = Add<ParticleSystem>("effect_Pass", ballObj.transform);
		inPlay.ball.effect_Shoot = Add<ParticleSystem>("effect_Shoot", ballObj.transform);
		inPlay.ball.landingSprite = Obj("landingSprite", null, false);
		inPlay.ball.state = StateDictionary.BallState.JUMP_BALL;

		// goals: the north goal stands at +z, the south team attacks it
		inPlay.northGoal = Goal("NorthGoal", StateDictionary.TeamID.NORTH_TEAM, 1f);
		inPlay.southGoal = Goal("SouthGoal", StateDictionary.TeamID.SOUTH_TEAM, -1f);

		// teams
		inPlay.north = Add<Team>("North", null);
		inPlay.south = Add<Team>("South", null);
		// Each team's own goal is the one named after it, and its enemy goal is the other. So the
		// north team attacks the south goal at -z, and the south team attacks the north goal.
		inPlay.north.ourGoal = inPlay.northGoal.transform;
		inPlay.north.enemyGoal = inPlay.southGoal.transform;
		inPlay.south.ourGoal = inPlay.southGoal.transform;
		inPlay.south.enemyGoal = inPlay.northGoal.transform;
		// This prefab must exist before the Player calls below, because each one copies it into
		// its input controller.
		selectedEffectPrefab = Engine.BuildAsset(() => { GameObject go = new GameObject("SelectedEffect"); go.AddComponent<MeshRenderer>(); return go; });
		PlayerInfo[] players = new PlayerInfo[6];
		for (int i = 0; i < 6; i++)
		{
			bool north = i < 3;
			// The type name is built from the team colour and the capitalised position. For i = 4:
			// south, positions[1] = FORWARD, giving "PlayerModel_RedForward". Enum.Parse throws if
			// PlayerModelType has no member of that name.
			string model = (north ? "PlayerModel_Blue" : "PlayerModel_Red") + char.ToUpper(positions[i % 3].ToString()[0]) + positions[i % 3].ToString().Substring(1).ToLower();
			players[i] = Player(north ? StateDictionary.TeamID.NORTH_TEAM : StateDictionary.TeamID.SOUTH_TEAM, positions[i % 3], models._Get_PlayerModel((StateDictionary.PlayerModelType)Enum.Parse(typeof(StateDictionary.PlayerModelType), model)));
		}
		// The array order is indices 0 to 2 for north (guard, forward, centre) and 3 to 5 for
		// south, in the same order.
		inPlay.player = players;

		// camera behind the user's team
		GameObject cam = Obj("GameViewCamera", null, false);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.transform.position = new Vector3(0f, 8f, -10f);
		inPlay.gameViewCamera = cam.AddComponent<CameraControl>();
		inPlay.gameViewCamera.ball = ballObj.transform;
		inPlay.gameViewCamera.inPlay = inPlay;
		inPlay.gameViewCamera.distance = -10f;
		// Both views pitch down 25 degrees. The north view turns 180 degrees to look along the
		// court from the other end.
		inPlay.gameViewCamera.southAngle = new Vector3(25f, 0f, 0f);
		inPlay.gameViewCamera.northtAngle = new Vector3(25f, 180f, 0f);
		return inPlay;
	}

	// The hoop: a small trigger at the ring's centre (a ball falling through it scores), the ring and the board
	// around it as colliders tagged Goal.
	static GoalHoop Goal(string name, StateDictionary.TeamID team, float side)
	{
		GameObject go = Obj(name, null);
		// The hoop's origin is at rim height 3.05. Goal passes Vector3.zero, so the scoring
		// trigger sits at the ring's own centre.
		go.transform.position = new Vector3(0f, 3.05f, GoalZ * side);
		GoalHoop goal = Hoop(go, Vector3.zero, 12, "Goal", side);
		goal.team = team;
		return goal;
	}

	// The hoop on the goal object: a small trigger at the ring's centre, the ring as small spheres tagged Goal, the
	// board behind it (on the side given), and the GoalHoop with its animations, nets and effects.
	static GoalHoop Hoop(GameObject go, Vector3 triggerCenter, int ringParts, string boardTag, float side)
	{
		SphereCollider trigger = go.AddComponent<SphereCollider>();
		// The trigger's radius of 0.1 is well inside the ring's 0.23, so a ball only touches it
		// when passing near the centre.
		trigger.radius = 0.1f;
		trigger.center = triggerCenter;
		trigger.isTrigger = true;
		for (int i = 0; i < ringParts; i++)
		{
			// The parts are spread evenly around a circle of radius 0.23. With 12 parts they sit
			// 30 degrees apart, about 0.119 between centres. Spheres of radius 0.02 leave gaps
			// near 0.08, narrower than the ball's 0.24 diameter.
			float a = i * 2f * Mathf.PI / ringParts;
			GameObject ring = Obj("ring", go.transform);
			ring.tag = "Goal";
			ring.transform.localPosition = new Vector3(Mathf.Cos(a) * 0.23f, 0f, Mathf.Sin(a) * 0.23f);
			ring.AddComponent<SphereCollider>().radius = 0.02f;
		}
		// When the board tag is "Goal" the object is named "backboard"; otherwise it takes the tag
		// as its name (for example "BackBoard").
		GameObject board = Obj(boardTag == "Goal" ? "backboard" : boardTag, go.transform);
		board.tag = boardTag;
		// The board is 0.3 above the ring and 0.4 beyond it along z times side. For the north goal
		// that puts it at z = 12.9, between the ring and the end wall.
		board.transform.localPosition = new Vector3(0f, 0.3f, 0.4f * side);
		board.AddComponent<BoxCollider>().size = new Vector3(1.8f, 1.05f, 0.05f);
		GoalHoop goal = go.AddComponent<GoalHoop>();
		goal.standAni = Add<Animation>("standAni", go.transform);
		goal.aNet = Add<Animation>("aNet", go.transform);
		goal.pNet = Obj("pNet", go.transform);
		// pNet starts active while rNet starts hidden. Each of the three effects also starts
		// hidden.
		goal.rNet = Obj("rNet", go.transform, false);
		goal.playerBone = Obj("playerBone", go.transform).transform;
		foreach (string effect in new[] { "effect_Goal", "effect_ComboGoal", "effect_ComboRing" })
			typeof(GoalHoop).GetField(effect).SetValue(goal, Obj(effect, go.transform, false));
		return goal;
	}

	// A player's model: animator with the animation table, IK, the booster's ghost effect, hands, head and ball bones.
	static GameObject ModelPrefab(string modelType)
	{
		// Each model type gets its own prefab with a fresh animation table from Animations.Player.
		return Engine.BuildAsset(() =>
		{
			GameObject go = new GameObject("Model");
			go.AddComponent<Animator>().runtimeAnimatorController = Animations.Player();
			PlayerAnimationControl control = go.AddComponent<PlayerAnimationControl>();
			RootMotion.FinalIK.BipedIK ik = go.AddComponent<RootMotion.FinalIK.BipedIK>();
			go.AddComponent<BoosterEffect>().enabled = false;
			// Only type names containing "Blue" get the blue colour. Everything else is red,
			// including the career models registered by resource name.
			control.modelColor = modelType.Contains("Blue") ? CharacterModelColor.ModelColor_Blue : CharacterModelColor.ModelColor_Red;
			Add<SkinnedMeshRenderer>("Mesh_" + modelType, go.transform);
			Obj("head", go.transform).transform.localPosition = new Vector3(0f, 1.9f, 0f);
			control.ballAnimationBone = Obj("ballBone", go.transform).transform;
			// The clips' BoneMove entries start from these same rest vectors. A bone placed
			// elsewhere here would not match where its clip's movement begins.
			control.ballAnimationBone.localPosition = Animations.BallBone;
			for (int i = 0; i < 2; i++)
			{
				Hand hand = Add<Hand>(i == 0 ? "LeftHand" : "RightHand", go.transform);
				hand.isLeftHand = i == 0;
				hand.transform.localPosition = i == 0 ? Animations.LeftHand : Animations.RightHand;
				// The IK's hand references point at the same Hand transforms, so IK moves the
				// hands the players hold the ball with.
				if (i == 0) ik.references.leftHand = hand.transform;
				else ik.references.rightHand = hand.transform;
			}
			return go;
		});
	}

	static PlayerInfo Player(StateDictionary.TeamID team, StateDictionary.PlayerPosition position, GameObject modelPrefab)
	{
		// The name comes from the enum member, for example "North_GUARD" or "South_CENTER".
		GameObject go = Obj((team == StateDictionary.TeamID.NORTH_TEAM ? "North_" : "South_") + position, null);
		PlayerInfo info = go.AddComponent<PlayerInfo>();
		info.teamID = team;
		info.playerPosition = position;
		info.aiSystem = go.AddComponent<AISystem>();
		info.aiSystem.player = info;
		info.movingControl = go.AddComponent<PlayerMovingControl>();
		info.movingControl.player = info;
		Player_InputController input = go.AddComponent<Player_InputController>();
		input.aiSystem = info.aiSystem;
		input.player = info;
		input.selectedEffectPrefab = selectedEffectPrefab;

		GameObject model = UnityEngine.Object.Instantiate(modelPrefab);
		model.name = "Model";
		// SetParent with false keeps the model's local placement from the prefab. It is then
		// renamed "Model", and its head and animation control are read from the copy.
		model.transform.SetParent(go.transform, false);
		info.model = model.transform;
		// Find looks for the "head" child that ModelPrefab places at a height of 1.9.
		info.headBone = model.transform.Find("head");
		info.animationControl = model.GetComponent<PlayerAnimationControl>();
		// the block collider over his head, on only while he jumps to block; the player's, so the swapped model keeps the round's size
		GameObject block = Obj("BlockCollider", go.transform);
		block.tag = "Player";
		block.transform.localPosition = new Vector3(0f, 2.5f, 0.3f);
		// The collider starts disabled, 2.5 up and 0.3 ahead of the player.
		block.AddComponent<BoxCollider>().enabled = false;

		// The AI is built last, since the state tree is handed to the aiSystem created above.
		AIStates(go, info.aiSystem);
		return info;
	}

	// The AI state tree: each state checks its children in this order (the action states pass, steal, air grab,
	// dribble-damaged and grab leave on their own).
	static void AIStates(GameObject player, AISystem ai)
	{
		// Every state is a component on one "AI" child of the player.
		GameObject go = Obj("AI", player.transform);
		AIStateBackCourt backCourt = go.AddComponent<AIStateBackCourt>();
		AIStateBlcok block = go.AddComponent<AIStateBlcok>();
		AIStateChaseTheBall chase = go.AddComponent<AIStateChaseTheBall>();
		AIStateDribble dribble = go.AddComponent<AIStateDribble>();
		go.AddComponent<AIStateDribbleDamaged>();
		AIStateGrabTheBall grab = go.AddComponent<AIStateGrabTheBall>();
		AIStateManMarking marking = go.AddComponent<AIStateManMarking>();
		AIStateRoaming roaming = go.AddComponent<AIStateRoaming>();
		AIStateShoot shoot = go.AddComponent<AIStateShoot>();
		AIStateSteal steal = go.AddComponent<AIStateSteal>();
		AIStatePass pass = go.AddComponent<AIStatePass>();
		go.AddComponent<AIStateTryAirGrab>();
		// A grab hands over to the dribble state to start the offense.
		grab.startOffense = dribble;
		// Only these seven states get child lists; the order of each list is the order in which
		// the state checks them.
		chase.children = new AIState[] { grab, backCourt, marking, roaming };
		dribble.children = new AIState[] { backCourt, shoot, pass, chase, marking, roaming };
		marking.children = new AIState[] { block, steal, grab, chase, backCourt, roaming, dribble };
		roaming.children = new AIState[] { grab, chase, backCourt, marking, dribble };
		backCourt.children = new AIState[] { grab, chase, marking, roaming };
		block.children = new AIState[] { grab, chase, marking, backCourt, roaming };
		shoot.children = new AIState[] { grab, chase, backCourt, marking, roaming };
		// Every player starts the match in the chase state.
		ai.currentState = chase;
	}

	// A court scene: its floor and walls, and the CourtInfo that hands its two halves to InPlayManager.
	static void CourtScene(string name)
	{
		GameObject root = Obj(name, null);
		CourtInfo info = root.AddComponent<CourtInfo>();
		info.root_South = Obj("root_South", root.transform);
		info.root_North = Obj("root_North", root.transform);
		// The texture is named after the scene, for example "tex_Court_Beach".
		info.tex_Court = new Texture { name = "tex_" + name };
		info.courtColor = Color.white;
		GameObject floor = Obj("Floor", root.transform);
		floor.tag = "Floor";
		// The floor box is 1 thick and centred at -0.5, so its top is at y = 0 and covers 40 by
		// 40.
		floor.transform.position = new Vector3(0f, -0.5f, 0f);
		floor.AddComponent<BoxCollider>().size = new Vector3(40f, 1f, 40f);
		// The walls are 4 high, centred at y = 2, so each stands from the floor up to 4. The side
		// walls at x = ±9 run 34 along z. The end walls at z = ±16 span 18 in x, meeting the side
		// walls at their faces.
		Wall(root, new Vector3(-9f, 2f, 0f), new Vector3(1f, 4f, 34f));
		Wall(root, new Vector3(9f, 2f, 0f), new Vector3(1f, 4f, 34f));
		Wall(root, new Vector3(0f, 2f, 16f), new Vector3(18f, 4f, 1f));
		Wall(root, new Vector3(0f, 2f, -16f), new Vector3(18f, 4f, 1f));
	}

	static void Wall(GameObject root, Vector3 position, Vector3 size)
	{
		GameObject wall = Obj("Wall", root.transform);
		wall.tag = "Wall";
		wall.transform.position = position;
		wall.AddComponent<BoxCollider>().size = size;
	}
}
