// The lobby's menu screens of scene "2. Game": career team and round select, league select, My Team with its
// skill-up screens, the more-coins popup. Widgets the scripts only read are filled by Scenes.Wire.
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The order and spelling of these names build the field names sprite_&lt;ability&gt; and
	/// sprite_&lt;ability&gt;2, which must exist on UIInfo_MyTeamPlayer and UI_SkillUp.
	/// </summary>
	static readonly string[] abilities = { "Speed", "Block", "Steal", "Shoot", "Rebound", "Agility" };

	static UISprite[] Cards(Transform parent)
	{
		UISprite[] cards = new UISprite[6];
		for (int i = 0; i < 6; i++)
		{
			// Cards 0 to 2 are blue and 3 to 5 red, and i % 3 picks the same position for each
			// pair; for example, card4 is red with positions[1]. All start disabled.
			cards[i] = Sprite("card" + i, parent, (i < 3 ? "card_blue_" : "card_red_") + positions[i % 3].ToString().ToLower());
			cards[i].enabled = false;
		}
		return cards;
	}

	/// <summary>
	/// Game must have built root_LeagueSelect, root_MyTeam, root_PopupNeedSign and
	/// root_PopupCheckCareer first, since Find returns null for a missing name. The returned
	/// scripts are the ones made here, which Game wires after its own.
	/// </summary>
	static MonoBehaviour[] Menus(Transform ui, UI_Account account)
	{
		UI_MyTeamSelect myTeamSelect = Add<UI_MyTeamSelect>("root_MyTeamSelect", ui, false);
		Label("label_MyTeamSelect", myTeamSelect.transform, "CHOOSE YOUR CAREER TEAM: RED OR BLUE");
		UI_CareerTeamSelect careerSelect = Add<UI_CareerTeamSelect>("root_CareerTeamSelect", ui, false);

		UI_LeagueSelect league = Find("root_LeagueSelect").GetComponent<UI_LeagueSelect>();
		league.root_Myteam = Find("root_MyTeam");
		league.root_Unlock = Obj("root_Unlock", league.transform, false);
		Label("label_Unlock", league.root_Unlock.transform, "LOCKED");
		league.root_PopupCoin = Obj("root_PopupCoin", league.transform, false);
		Label("label_PopupCoin", league.root_PopupCoin.transform, "NOT ENOUGH COINS");
		league.sprite_League = Sprite("sprite_League", league.transform, "village_league");
		league.sprite_EntryCoin = Sprite("sprite_EntryCoin", league.transform, "");
		league.button_Enter = Button("button_Enter", league.transform, "btn_enter");
		league.arrow_Left = Sprite("arrow_Left", league.transform, "arrow_left").gameObject;
		league.arrow_Right = Sprite("arrow_Right", league.transform, "arrow_right").gameObject;

		// My Team: the three ability cards, in red and in blue
		UI_MyTeam myTeam = Find("root_MyTeam").GetComponent<UI_MyTeam>();
		myTeam.root_ResetPopup = Obj("root_ResetPopup", myTeam.transform, false);
		Label("label_Reset", myTeam.root_ResetPopup.transform, "RESET ALL DATA?");
		// These infos are created with new, not added to an object, and each holds the two colour
		// cards and the six gauges of one position.
		UIInfo_MyTeamPlayer[] cards = new UIInfo_MyTeamPlayer[3];
		for (int i = 0; i < 3; i++)
		{
			string position = positions[i].ToString().ToLower();
			Transform card = Obj("card_" + position, myTeam.transform).transform;
			cards[i] = new UIInfo_MyTeamPlayer();
			cards[i].sprite_Red = Sprite("card_red_" + position, card, "card_red_" + position);
			cards[i].sprite_Blue = Sprite("card_blue_" + position, card, "card_blue_" + position);
			foreach (string ability in abilities)
				typeof(UIInfo_MyTeamPlayer).GetField("sprite_" + ability).SetValue(cards[i], Sprite("gauge_" + ability, card, "gauge"));
		}
		myTeam.info_Guard = cards[0];
		myTeam.info_Forward = cards[1];
		myTeam.info_Center = cards[2];

		UI_SkillUp skillUp = Add<UI_SkillUp>("root_SkillUp", ui, false);
		// The link runs both ways, so each screen can return to the other.
		myTeam.root_SkillUp = skillUp;
		skillUp.root_Myteam = myTeam.gameObject;
		skillUp.sprite_CardArray = Cards(skillUp.transform);
		foreach (string ability in abilities)
		{
			typeof(UI_SkillUp).GetField("sprite_" + ability).SetValue(skillUp, Sprite("gauge_" + ability, skillUp.transform, "gauge"));
			// Each ability gets two gauges, sprite_<ability> on gauge and sprite_<ability>2 on
			// gauge2.
			typeof(UI_SkillUp).GetField("sprite_" + ability + "2").SetValue(skillUp, Sprite("gauge_" + ability + "2", skillUp.transform, "gauge2"));
		}
		skillUp.root_PopupCoinWill = Obj("root_PopupCoinWill", skillUp.transform, false);
		Label("label_CoinWill", skillUp.root_PopupCoinWill.transform, "SKILL UP FOR 10,000 COINS?");
		skillUp.root_PopupCoinScarce = Obj("root_PopupCoinScarce", skillUp.transform, false);
		Label("label_CoinScarce", skillUp.root_PopupCoinScarce.transform, "NOT ENOUGH COINS");
		UI_SkillUpProgress progress = Add<UI_SkillUpProgress>("root_SkillUpProgress", ui, false);
		skillUp.skillUpProgress = progress;
		progress.root_SkillUp = skillUp;
		progress.sprite_CardArray = Cards(progress.transform);
		progress.sprite_Gage = Sprite("sprite_Gage", progress.transform, "gauge");
		progress.sprite_Gage2 = Sprite("sprite_Gage2", progress.transform, "gauge2");

		// more coins: the lobby's button and its popup, whose ad button is UI_InGame.View_AD
		account.button_MoreCoin = Button("button_MoreCoin", account.transform, "btn_more_coin").gameObject;
		// The popup hangs from the UI root, not from the account object, so it does not follow the
		// account's visibility.
		account.root_PopupMoreCoin = Obj("root_PopupMoreCoin", ui, false);
		account.root_PopupMoreCoin.AddComponent<UI_MoreCoin>();
		Label("label_MoreCoin", account.root_PopupMoreCoin.transform, "WATCH AN AD FOR 3,000 COINS");

		Label("label_NeedSign", Find("root_PopupNeedSign").transform, "SIGN IN");
		Label("label_CheckCareer", Find("root_PopupCheckCareer").transform, "CHOOSE YOUR CAREER TEAM FIRST");
		return new MonoBehaviour[] { myTeamSelect, careerSelect, skillUp, progress };
	}
}
