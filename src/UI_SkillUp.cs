/*
 * Shows one player's card with two rows of ability bars and starts an upgrade attempt for a chosen
 * ability. The caller must call Set_InitInfo before activating the object, since OnEnable draws
 * from cardIndex and ability. OnDisable hides that card and resets the index to -1. Each Try
 * button checks the base-level cap, opens the cost popup and passes the ability number (1 speed to
 * 6 agility) and levels to UI_SkillUpProgress. Confirming checks for 10000 coins before activating
 * the progress object.
 */
using UnityEngine;

public class UI_SkillUp : MonoBehaviour {

	public GameObject root_Myteam;
	public GameObject root_PopupCoinWill;
	public GameObject root_PopupCoinScarce;

	public UISprite[] sprite_CardArray;
	
	public UISprite sprite_Speed;
	public UISprite sprite_Block;
	public UISprite sprite_Steal;
	public UISprite sprite_Shoot;
	public UISprite sprite_Rebound;
	public UISprite sprite_Agility;

	public UISprite sprite_Speed2;
	public UISprite sprite_Block2;
	public UISprite sprite_Steal2;
	public UISprite sprite_Shoot2;
	public UISprite sprite_Rebound2;
	public UISprite sprite_Agility2;

	public UI_SkillUpProgress skillUpProgress;


	private Account_GameData data;
	private PlayerAbilityInfo ability;
	/// <summary>
	/// -1 means no card chosen; otherwise it indexes sprite_CardArray.
	/// </summary>
	int cardIndex = -1;
	
	void OnEnable()
	{
		data = Account_Manager.instance.gameData;

		Init_GageSprite();
	}

	public void Set_InitInfo( int cardIndex , PlayerAbilityInfo ability )
	{
		this.cardIndex = cardIndex;
		this.ability = ability;
	}

	void OnDisable()
	{
		data = null;
		ability = null;
		sprite_CardArray[ cardIndex ].enabled = false;
		cardIndex = -1;
	}

	#region Button



	public void ButtonDelegate_Back()
	{
		this.gameObject.SetActive( false );
		root_Myteam.SetActive( true );
	}

	public void Init_GageSprite()
	{
		sprite_CardArray[ cardIndex ].enabled = true;


		// The first row is 33 px per upgrade level, the second 33 px per base plus upgrade.
		// Example: blockLevel 1 with blockUiLevel 2 gives 66 px and 99 px.
		sprite_Speed.width = 33 * ability.speedUiLevel;
		sprite_Block.width = 33 * ability.blockUiLevel;
		sprite_Steal.width = 33 * ability.stealUiLevel;
		sprite_Shoot.width = 33 * ability.shootUiLevel;
		sprite_Rebound.width = 33 * ability.reboundUiLevel;
		sprite_Agility.width = 33 * ability.agilityUiLevel;

		sprite_Speed2.width = 33 * ( ability.speedLevel + ability.speedUiLevel );
		sprite_Block2.width = 33 * ( ability.blockLevel + ability.blockUiLevel );
		sprite_Steal2.width = 33 * ( ability.stealLevel + ability.stealUiLevel );
		sprite_Shoot2.width = 33 * ( ability.shootLevel + ability.shootUiLevel );
		sprite_Rebound2.width = 33 * ( ability.reboundLevel + ability.reboundUiLevel );
		sprite_Agility2.width = 33 * ( ability.agilityLevel + ability.agilityUiLevel );
	}

	public void ButtonDelegate_SpeedTry()
	{
		// The cap compares the base level only; this is the one Try button that logs.
		if( ability.speedLevel >= ability.speedMaxLevel )
		{
			Debug.Log("Max Level");
			return;
		}
		root_PopupCoinWill.SetActive( true );
		// Primes the progress object now, but it stays inactive until ButtonDelegate_PopupTry
		// confirms.
		skillUpProgress.Init_Ability( 1 , ability.speedUiLevel , ability.speedLevel , ability );
	}
	public void ButtonDelegate_BlockTry()
	{
		if( ability.blockLevel >= ability.blockMaxLevel )
		{
			return;
		}
		root_PopupCoinWill.SetActive( true );
		skillUpProgress.Init_Ability( 2 , ability.blockUiLevel , ability.blockLevel , ability );
	}
	public void ButtonDelegate_StealTry()
	{
		if( ability.stealLevel >= ability.stealMaxLevel )
		{
			return;
		}
		root_PopupCoinWill.SetActive( true );
		skillUpProgress.Init_Ability( 3 , ability.stealUiLevel , ability.stealLevel , ability );
	}
	
	public void ButtonDelegate_ShootTry()
	{
		if( ability.shootLevel >= ability.shootMaxLevel )
		{
			return;
		}
		root_PopupCoinWill.SetActive( true );
		skillUpProgress.Init_Ability( 4 , ability.shootUiLevel , ability.shootLevel , ability );
	}

	public void ButtonDelegate_ReboundTry()
	{
		if( ability.reboundLevel >= ability.reboundMaxLevel )
		{
			return;
		}
		root_PopupCoinWill.SetActive( true );
		skillUpProgress.Init_Ability( 5 , ability.reboundUiLevel , ability.reboundLevel , ability );
	}

	public void ButtonDelegate_AgilityTry()
	{
		if( ability.agilityLevel >= ability.agilityMaxLevel )
		{
			return;
		}
		root_PopupCoinWill.SetActive( true );
		skillUpProgress.Init_Ability( 6 , ability.agilityUiLevel , ability.agilityLevel , ability );
	}
	

	

	public void ButtonDelegate_PopupTry()
	{
		// Requires 10000 coins; no coins are deducted in this method.
		if( data.coin < 10000 )
		{
			root_PopupCoinWill.SetActive( false );
			root_PopupCoinScarce.SetActive( true );
		}
		else
		{
			root_PopupCoinWill.SetActive( false );
			// The card index is passed before activation so the progress object has it when
			// enabled.
			skillUpProgress.characterIndex = cardIndex;
			skillUpProgress.gameObject.SetActive( true );
		}
	}

	public void ButtonDelegate_PopupBack()
	{
		root_PopupCoinWill.SetActive( false );
	}

	public void ButtonDelegate_PopupCheck()
	{
		root_PopupCoinScarce.SetActive( false );
	}

	#endregion
}
