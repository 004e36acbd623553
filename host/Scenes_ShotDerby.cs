// The shot derby's part: scene "3. ShotDerby" that GameLogic_Shotderby loads over a court scene (the goal, the
// shooting spots and the shooter with his animation table and ball), and in "2. Game" the shot-derby screens
// (the in-game screen with its item shop, tutorial, result and pause popups, and the waiting room).
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	public const float DerbyGoalZ = 10f;

	// the shooting spots in order, the goal at z = 10
	static readonly Vector3[] derbySpots = { new Vector3(0f, 0f, 8.2f), new Vector3(-2.5f, 0f, 8.5f), new Vector3(-3.5f, 0f, 6f),
		new Vector3(0f, 0f, 4.5f), new Vector3(3.5f, 0f, 6f), new Vector3(2.5f, 0f, 8.5f) };

	// where the shoot lifts the ball to by the time it is released
	static readonly Vector3 derbyShootBone = new Vector3(0f, 2.3f, 0.3f);

	// ---------- 3. ShotDerby ----------
	static void ShotDerbyScene()
	{
		GameObject root = Obj("Root_Court", null);
		root.tag = "Root_Court";
		GameObject floor = Obj("Floor", root.transform);
		floor.tag = "Floor";
		floor.transform.position = new Vector3(0f, -0.5f, 0f);
		floor.AddComponent<BoxCollider>().size = new Vector3(60f, 1f, 60f);
		DerbyGoal(root.transform);

		Transform spots = Obj("ShootPos", root.transform).transform;
		for (int i = 0; i < derbySpots.Length; i++) Obj("ShootPos" + i, spots).transform.localPosition = derbySpots[i];

		// the shooter: GameLogic_Shotderby switches him on when the game starts
		GameObject go = Obj("Player_ShotDerby", root.transform, false);
		go.transform.position = derbySpots[0];
		Animator animator = go.AddComponent<Animator>();
		animator.runtimeAnimatorController = DerbyAnimations();
		Player_ShotDerby player = go.AddComponent<Player_ShotDerby>();
		PlayerAnimation_ShotDerby ani = go.AddComponent<PlayerAnimation_ShotDerby>();
		player.isMe = true;
		player.ani = ani;
		player.ren = Add<SkinnedMeshRenderer>("Mesh_ShotDerby", go.transform);
		player.ballPrefab = DerbyBall();
		ani.animator = animator;
		ani.player = player;
		ani.ballAnimationBone = Obj("ballBone", go.transform).transform;
		ani.ballAnimationBone.localPosition = Animations.BallBone;
		ani.rightHand = Obj("RightHand", go.transform).transform;
		ani.rightHand.localPosition = Animations.RightHand;
	}

	// The hoop: the trigger under the ring's centre (a ball falling through it scores), the ring tagged Goal and
	// the backboard on the far side tagged BackBoard.
	static GoalHoop DerbyGoal(Transform root)
	{
		GameObject go = Obj("Goal", root);
		go.transform.position = new Vector3(0f, 3.05f, DerbyGoalZ);
		return Hoop(go, new Vector3(0f, -0.12f, 0f), 16, "BackBoard", 1f);
	}

	static BasketBall_Shotderby DerbyBall()
	{
		GameObject ball = Engine.BuildAsset(() =>
		{
			GameObject go = new GameObject("BasketBall_Shotderby");
			go.AddComponent<Rigidbody>().isKinematic = true;
			go.AddComponent<SphereCollider>().radius = 0.12f;
			go.AddComponent<BasketBall_Shotderby>();
			return go;
		});
		return ball.GetComponent<BasketBall_Shotderby>();
	}

	// The shooter's states: the shoots lift the ball bone over his head and release the ball at their event.
	static RuntimeAnimatorController DerbyAnimations()
	{
		AnimationClip shoot = new AnimationClip("Shoot", 1.2f, false, new AnimationEvent(0.5f, "AnimationEvent_EnableShoot"));
		shoot.bones.Add(new BoneMove("ballBone", Animations.BallBone, derbyShootBone, 0.4f));
		AnimationClip fever = new AnimationClip("Fever_Shoot", 0.8f, false, new AnimationEvent(0.3f, "AnimationEvent_EnableShoot"));
		fever.bones.Add(new BoneMove("ballBone", Animations.BallBone, derbyShootBone, 0.35f));
		return new RuntimeAnimatorController(
			new AnimationClip("Idle", 1.0f, true),
			new AnimationClip("Run", 0.6f, true, new AnimationEvent(0.3f, "AnimationEvent_PlayStepSound")),
			new AnimationClip("Dribble_Idle", 0.5f, true, new AnimationEvent(0.25f, "AnimationEvent_PlayDribbleSound")),
			shoot, fever);
	}

	// ---------- 2. Game: the shot-derby screens ----------
	static void ShotDerbyUI(Transform ui, UI_ShotDerby shotDerby)
	{
		foreach (string button in new[] { "btn_single_play", "btn_connect", "btn_tutorial", "btn_back" })
			Button(button, shotDerby.transform, button);
		shotDerby.root_WaitingRoom = Add<UI_WaitingRoom>("root_WaitingRoom", shotDerby.transform, false);
		Label("label_WaitingRoom", shotDerby.root_WaitingRoom.transform, "WAITING FOR AN OPPONENT...");

		UI_ShotDerbyIngame inGame = Add<UI_ShotDerbyIngame>("root_ShotDerbyIngame", ui, false);
		Transform t = inGame.transform;
		// the game's screen: gauges, score, time, combo and the goal texts that come and go
		Transform single = Part(inGame, "root_SingleMode", t);
		Widgets(inGame, single, true, "sprite_GageBack", "sprite_Gage", "sprite_Arrow", "sprite_TimeGage", "label_Time", "sprite_FeverGageBack",
			"sprite_FeverGage", "sprite_FeverText2", "label_BestScore", "label_CurScore", "button_Pause");
		Widgets(inGame, single, false, "sprite_Start", "sprite_GoalType", "sprite_ShootBonus", "sprite_MissItem", "sprite_FeverText",
			"sprite_Combo", "sprite_ComboCount1", "sprite_ComboCount2");
		Widgets(inGame, Part(inGame, "root_Fever", single), true, "sprite_FeverTop", "sprite_FeverBottom", "sprite_FeverLeft", "sprite_FeverRight");
		Widgets(inGame, Part(inGame, "root_MultiMode", t), true, "sprite_LeftPlayer", "sprite_RightPlayer", "sprite_GageLeft", "sprite_GageRight", "sprite_Ball");
		inGame.sprite_FeverText2.spriteName = "txt_fever";
		inGame.sprite_FeverGageBack.spriteName = "fever_gage_back";
		inGame.sprite_FeverGage.spriteName = "fever_gage_bar";
		inGame.sprite_FeverText.spriteName = "txt_fever_start";
		inGame.sprite_Start.spriteName = "txt_start";
		inGame.sprite_Combo.spriteName = "txt_combo";
		inGame.sprite_MissItem.spriteName = "txt_combo_kept";
		inGame.label_BestScore.text = inGame.label_CurScore.text = "0";
		inGame.label_Time.text = "60.00";
		inGame.sprite_Gage.fillAmount = inGame.sprite_FeverGage.fillAmount = 0f;
		// the pause button, 80 pixels at (240, 60), takes its touches
		PixelUnits(t);
		inGame.button_Pause.transform.localPosition = ScreenPixel(240f, 60f);
		inGame.button_Pause.GetComponent<UISprite>().width = inGame.button_Pause.GetComponent<UISprite>().height = 80;
		inGame.button_Pause.gameObject.AddComponent<BoxCollider>();

		// the item shop: four items, what the selected one does, the coins, the buy and not-enough-coins popups
		Transform shop = Part(inGame, "root_SingleItem", t);
		Label("label_ItemShop", shop, "ITEMS: 10,000 COINS EACH");
		Widgets(inGame, shop, true, "label_MyCoin", "label_ItemDesc", "button_ItemPoint", "button_ItemTime", "button_ItemMiss", "button_ItemClean");
		Widgets(inGame, shop, false, "sprite_Selected");
		inGame.sprite_Selected.spriteName = "item_selected";
		inGame.button_Point = inGame.button_ItemPoint.gameObject;
		foreach (UIButton item in new[] { inGame.button_ItemPoint, inGame.button_ItemTime, inGame.button_ItemMiss, inGame.button_ItemClean })
			item.disabledSprite = item.normalSprite + "_bought";
		Button("button_ItemBuy", shop, "btn_buy");
		Button("button_ItemStart", shop, "btn_start");
		Label("label_CoinWill", Part(inGame, "root_CoinWill", shop), "BUY THIS ITEM FOR 10,000 COINS?");
		Label("label_CoinScarce", Part(inGame, "root_CoinScarce", shop), "NOT ENOUGH COINS");

		// tutorial: the guide, the popup with its text and the hand that shows the swipe
		Label("label_Tutorial", Part(inGame, "root_Tutorial", t), "TUTORIAL: SWIPE UP IN THE LOWER SCREEN TO SHOOT");
		Widgets(inGame, Part(inGame, "root_TutorialPopup", t), true, "sprite_TutorialText");
		GameObject hand = Obj("tween_Hand", t, false);
		hand.AddComponent<UISprite>().spriteName = "tutorial_hand";
		inGame.tween_Hand = hand.AddComponent<TweenPosition>();
		inGame.tween_Hand.to = new Vector3(0f, 200f, 0f);

		// result, pause and network error
		Transform result = Part(inGame, "root_Result", t);
		Transform singleResult = Part(inGame, "root_SingleResult", result);
		Widgets(inGame, singleResult, true, "label_YourScore", "label_YourCoin");
		Widgets(inGame, singleResult, false, "sprite_BestScore");
		inGame.sprite_BestScore.spriteName = "txt_best_score";
		Widgets(inGame, Part(inGame, "root_MultiResut", result), true, "sprite_MultiResult", "label_YourScore2", "label_YourCoin2", "label_CurrentPoint", "label_WinningPoint");
		Label("label_Pause", Part(inGame, "root_Pause", t), "PAUSE");
		Label("label_NetworkError", Part(inGame, "root_NetworkError", t), "NETWORK ERROR");
		Wire(inGame);
	}

	// a hidden part of the screen, the script's GameObject field of that name
	static Transform Part(MonoBehaviour script, string name, Transform parent)
	{
		GameObject go = Obj(name, parent, false);
		script.GetType().GetField(name).SetValue(script, go);
		return go.transform;
	}

	// the script's widget fields of these names, each a child of the parent (a button with its sprite)
	static void Widgets(MonoBehaviour script, Transform parent, bool active, params string[] names)
	{
		foreach (string name in names)
		{
			FieldInfo f = script.GetType().GetField(name);
			Component c;
			if (f.FieldType == typeof(UIButton)) c = Button(name, parent, name.Replace("button_", "btn_").ToLower());
			else if (f.FieldType == typeof(UILabel)) c = Label(name, parent);
			else c = Sprite(name, parent, name.Replace("sprite_", "").ToLower());
			c.gameObject.SetActive(active);
			f.SetValue(script, c);
		}
	}
}
