using UnityEngine;

public class UI_Account : MonoBehaviour {

	public static UI_Account instance = null;

	public UILabel label_Coin;

	public GameObject button_MoreCoin;			// shown in the lobby only
	public GameObject root_PopupMoreCoin;		// UI_MoreCoin, its ad button is UI_InGame.View_AD

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		Update_CoinLabel();
	}

	void OnEnable()
	{
		if( Account_Manager.instance != null )
		{
			Update_CoinLabel();
		}
	}

	public void Update_CoinLabel()
	{
		label_Coin.text = string.Format( "{0:N0}" , Account_Manager.instance.gameData.coin );
	}

	// false when a menu leaves the lobby (league select, shot derby), true when it comes back
	public void SetUI_LeagueSelect( bool isLobby )
	{
		button_MoreCoin.SetActive( isLobby );
		root_PopupMoreCoin.SetActive( false );
	}

	#region Button

	public void ButtonDelegate_MoreCoin()
	{
		root_PopupMoreCoin.SetActive( true );
	}

	public void ButtonDelegate_MoreCoinClose()
	{
		root_PopupMoreCoin.SetActive( false );
		// a finished ad has added its coins meanwhile
		Update_CoinLabel();
	}

	#endregion
}
