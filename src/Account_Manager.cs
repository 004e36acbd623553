using UnityEngine;
using System;
using System.IO;
using System.Xml.Serialization;

public class Account_Manager : MonoBehaviour {

	public static Account_Manager instance = null;

	const string KEY_GAMEDATA = "GameData";

	[HideInInspector]
	public Account_GameData gameData = new Account_GameData();
	[HideInInspector]
	public AccountType loginedAccountType = AccountType.AccountType_None;
	[HideInInspector]
	public bool isShowingGPGSUI = false;

	void Awake()
	{
		// one manager for the whole run : a copy brought by a later scene load goes away
		if( instance != null && instance != this )
		{
			Destroy( this.gameObject );
			return;
		}
		instance = this;
		DontDestroyOnLoad( this.gameObject );

		LoadGameData();
	}

	void OnDestroy()
	{
		if( instance == this )
		{
			instance = null;
		}
	}

	#region GameData

	void LoadGameData()
	{
		gameData = new Account_GameData();
		if( PlayerPrefs.HasKey( KEY_GAMEDATA ) == false ) return;

		XmlSerializer serializer = new XmlSerializer( typeof( Account_GameData ) );
		using( StringReader reader = new StringReader( PlayerPrefs.GetString( KEY_GAMEDATA ) ) )
		{
			gameData = ( Account_GameData )serializer.Deserialize( reader );
		}
	}

	public void SaveGameData()
	{
		XmlSerializer serializer = new XmlSerializer( typeof( Account_GameData ) );
		using( StringWriter writer = new StringWriter() )
		{
			serializer.Serialize( writer , gameData );
			PlayerPrefs.SetString( KEY_GAMEDATA , writer.ToString() );
		}
		PlayerPrefs.Save();
	}

	#endregion

	#region Coin

	public int Get_CurCoin()
	{
		return gameData.coin;
	}

	// spend with a negative amount, saved at once
	public void IncrementCoin( int amount )
	{
		gameData.coin += amount;
		SaveGameData();
	}

	#endregion

	#region Mission and Achievement

	// counts today's progress, a new day starts again from zero (saved with the next SaveGameData)
	public void IncreamentDailyMission( MissionType type )
	{
		// the date is only the day key of the missions
		string today = DateTime.Today.ToString( "yyyy-MM-dd" );
		int missionCount = Enum.GetValues( typeof( MissionType ) ).Length;

		if( gameData.dailyMissionDay != today || gameData.dailyMissionCount == null || gameData.dailyMissionCount.Length != missionCount )
		{
			gameData.dailyMissionDay = today;
			gameData.dailyMissionCount = new int[ missionCount ];
		}
		gameData.dailyMissionCount[ ( int )type ]++;
	}

	public void IncrementAchievement( string id )
	{
		IncrementAchievement( id , 1 );
	}

	// counts the steps and sends the total to the platform (saved with the next SaveGameData)
	public void IncrementAchievement( string id , int steps )
	{
		int index = gameData.achievementIDList.IndexOf( id );
		if( index < 0 )
		{
			gameData.achievementIDList.Add( id );
			gameData.achievementStepList.Add( 0 );
			index = gameData.achievementIDList.Count - 1;
		}
		gameData.achievementStepList[ index ] += steps;

		Social.ReportProgress( id , gameData.achievementStepList[ index ] , null );
	}

	// leaderboard of the coins won by a match : only a won match counts
	public void ReportScore( int total , int myScore , int enemyScore , string board )
	{
		if( myScore <= enemyScore ) return;

		Social.ReportScore( total , board , null );
	}

	#endregion

	#region Login

	public void Login( AccountType type , Action<bool> callback )
	{
		if( type != AccountType.AccountType_GPGS )
		{
			if( callback != null ) callback( false );
			return;
		}

		Social.localUser.Authenticate( ( bool success )=>{
			if( success )
			{
				loginedAccountType = AccountType.AccountType_GPGS;
			}
			else
			{
				loginedAccountType = AccountType.AccountType_None;
			}

			if( callback != null ) callback( success );
		});
	}

	#endregion
}
