/*
 * Each time this panel is enabled it takes the coin cost, raises one ability level by one, saves,
 * and shows the card and two gauges. Init_Ability and characterIndex must be set before enabling,
 * and disabling clears them again.
 */
using UnityEngine;

// skill up try : shown by UI_SkillUp once the 10,000 coins are there
public class UI_SkillUpProgress : MonoBehaviour {

	public const int NEED_COIN = 10000;

	public UI_SkillUp root_SkillUp;

	public UISprite[] sprite_CardArray;
	public UISprite sprite_Gage;		// the base ( ui level )
	public UISprite sprite_Gage2;		// base and skill level

	[HideInInspector]
	public int characterIndex = -1;

	int abilityType = 0;				// 1 speed, 2 block, 3 steal, 4 shoot, 5 rebound, 6 agility
	int uiLevel = 0;
	int level = 0;
	PlayerAbilityInfo ability;

	public void Init_Ability( int type , int uiLevel , int level , PlayerAbilityInfo ability )
	{
		this.abilityType = type;
		this.uiLevel = uiLevel;
		this.level = level;
		this.ability = ability;
	}

	void OnEnable()
	{
		// pay
		Account_Manager.instance.gameData.coin -= NEED_COIN;

		// level up
		level++;
		switch( abilityType )
		{
		case 1: ability.speedLevel = level; break;
		case 2: ability.blockLevel = level; break;
		case 3: ability.stealLevel = level; break;
		case 4: ability.shootLevel = level; break;
		case 5: ability.reboundLevel = level; break;
		case 6: ability.agilityLevel = level; break;
		}

		Account_Manager.instance.SaveGameData();
		UI_Account.instance.Update_CoinLabel();

		// show
		sprite_CardArray[ characterIndex ].enabled = true;
		// Each level is 33 pixels wide: with uiLevel 2 and level 3 after the increment, the first
		// gauge is 66 wide and the second 165.
		sprite_Gage.width = 33 * uiLevel;
		sprite_Gage2.width = 33 * ( level + uiLevel );
	}

	void OnDisable()
	{
		// Skips the index -1 that marks a panel never given a character.
		if( characterIndex >= 0 )
		{
			sprite_CardArray[ characterIndex ].enabled = false;
		}
		characterIndex = -1;
		ability = null;
	}

	#region Button

	public void ButtonDelegate_Close()
	{
		this.gameObject.SetActive( false );
		root_SkillUp.Init_GageSprite();
	}

	#endregion
}
