/*
 * Drives the shot derby screens: start and tutorial panels, the in-game shot, time, fever and
 * versus gauges, combo and score displays, the single and multiplayer result panels, pause, and
 * the pre-game item shop. Game logic pushes state in through the public Init_ and Set_ methods,
 * reached through the static instance set in Awake. Button callbacks send choices back to
 * GameLogic_Shotderby, the tutorial logic, Account_Manager and InPlayManager. Short-lived sprites
 * are hidden again by one shared delay coroutine, and pause works by changing Time.timeScale.
 */
using UnityEngine;
using System.Collections;

public class UI_ShotDerbyIngame : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so whichever instance awoke last is the one that callers reach.
    /// </summary>
    public static UI_ShotDerbyIngame instance;

    #region // Canvas
    #region // StartUI
    public GameObject root_SingleMode;
    public GameObject root_MultiMode;
    public GameObject root_Sync;
    
    public UISprite sprite_Start;
    public GameObject root_Tutorial;
    public GameObject root_TutorialPopup;
    public UISprite sprite_TutorialText;
    public TweenPosition tween_Hand;

    public GameObject root_NetworkError;
    #endregion

    #region // InGameUI
    public UISprite sprite_Gage;
    public UISprite sprite_GageBack;
    public UISprite sprite_Arrow;
    public UISprite sprite_GoalType;
    public UISprite sprite_TimeGage;
    public UISprite sprite_FeverGage;
    public UISprite sprite_FeverText;
    public UISprite sprite_Combo;
    public UISprite sprite_MissItem;
    public UISprite sprite_ShootBonus;
    public UISprite sprite_ComboCount1;
    public UISprite sprite_ComboCount2;

    public UILabel label_BestScore;
    public UILabel label_CurScore;
    public UILabel label_Time;


    public GameObject root_Fever;
    public UISprite sprite_FeverTop;
    public UISprite sprite_FeverBottom;
    public UISprite sprite_FeverLeft;
    public UISprite sprite_FeverRight;
    public UISprite sprite_FeverGageBack;
    public UISprite sprite_FeverText2;

    public UISprite sprite_LeftPlayer;
    public UISprite sprite_RightPlayer;
    public UISprite sprite_GageLeft;
    public UISprite sprite_GageRight;
    public UISprite sprite_Ball;

    public UIButton button_Pause;

    /// <summary>
    /// Holds the running versus-gauge animation so that Set_MultiScore can stop it before starting
    /// a new one; only one runs at a time.
    /// </summary>
    IEnumerator coBallMove;
    #endregion

    #region // Result
    public GameObject root_Result;
    public GameObject root_SingleResult;
    public GameObject root_MultiResut;

    public UILabel label_YourScore;
    public UILabel label_YourCoin;
    public UISprite sprite_BestScore;

    public UISprite sprite_MultiResult;
    public UILabel label_YourScore2;
    public UILabel label_YourCoin2;
    public UILabel label_CurrentPoint;
    public UILabel label_WinningPoint;
    #endregion

    #region // Pause
    public GameObject root_Pause;
    #endregion

    #region// Item
    public UISprite sprite_Selected;

    public UILabel label_MyCoin;
    public UILabel label_ItemDesc;

    public GameObject root_SingleItem;
    public GameObject root_CoinWill;
    public GameObject root_CoinScarce;

    public GameObject button_Point;
    public UIButton button_ItemPoint;
    public UIButton button_ItemTime;
    public UIButton button_ItemMiss;
    public UIButton button_ItemClean;

    /// <summary>
    /// Item index in use: -1 means nothing selected, 0 point, 1 time, 2 miss, 3 clean, matching the
    /// values passed by the ButtonDelegate_Item methods.
    /// </summary>
    private int curSelectedItem = 0;
    #endregion

    #endregion

    void Awake()
    {
        instance = this;
        this.curSelectedItem = -1;
    }

    private void OnEnable()
    {
		// Runs on every enable, so the coin label and the default item selection are refreshed
		// each time the screen is shown.
		this.ItemInit ();

        Debug.Log("ShotDerByInGameOnEnable");

    }

    #region// StartUI
    public void Init_SingleMode()
    {
        this.root_SingleMode.SetActive(true);

        this.root_SingleItem.SetActive(true);

        // The best score comes from the saved account data, and the current score starts at "0".
        this.label_BestScore.text = Account_Manager.instance.gameData.shotderbySingleBestScore.ToString();
        this.label_CurScore.text = "0";
    }

    public void Init_TutorialMode()
    {
        this.root_SingleMode.SetActive(true);

        // The tutorial hides the item shop and shows zero for both the best score and the current
        // score.
        this.root_SingleItem.SetActive(false);

        this.label_BestScore.text = "0";
        this.label_CurScore.text = "0";
    }

    public void StartGame()
    {
        this.sprite_Start.gameObject.SetActive(true);
        // The start sprite stays visible for one second of scaled time and is then hidden.
        this.StartCoroutine(this.Co_DelayDeActive(this.sprite_Start.gameObject, 1f));
    }

    public void Init_TutorialPopUp(int step)
    {
        // Step 0 opens the tutorial panel itself; any other step opens the popup, and a step
        // outside 1 to 4 leaves the previous text sprite in place.
        if (step == 0)
        {
            this.root_Tutorial.SetActive(true);
        }
        else
        {
            this.root_TutorialPopup.SetActive(true);
            switch (step)
            {
                case 1:
                    this.sprite_TutorialText.spriteName = "txt_tryitagain";

                    break;
                case 2:
                    this.sprite_TutorialText.spriteName = "txt_popup_Congratulations";
                    break;
                case 3:
                    this.sprite_TutorialText.spriteName = "txt_needtosuccess";
                    break;
                case 4:
                    this.sprite_TutorialText.spriteName = "txt_ready_to_challenge";
                    break;

            }
            this.sprite_TutorialText.MakePixelPerfect();
        }
    }

    public void ButtonDelegate_TutorialPopUp()
    {
        this.root_TutorialPopup.SetActive(false);
        GameLogic_ShotderbyTutorial.instance.ButtonDelegate_TutorialPopUp();
    }

    public void FinishTween_Hand()
    {
        // Rewinds the hand tween and plays it again, so calling this whenever the tween finishes
        // makes the hand animation loop.
        this.tween_Hand.ResetToBeginning();
        this.tween_Hand.PlayForward();
    }


    void NetworkDelegate_LeftRoom()
    {
		// A destroyed Unity object compares equal to null, so a callback that arrives after this
		// screen is gone returns here without touching its fields.
		if (this == null)
			return;
        
		// When 10 seconds or fewer of play remain, the network error popup is not shown.
		if (GameLogic_Shotderby.instance != null && GameLogic_Shotderby.instance.remainTime <= 10f)
			return;

        Debug.Log("NetworkDelegate_LeftRoom");

        this.root_NetworkError.SetActive(true);
    } 

    public void ButtonDelegate_NetworkErrorCheck()
    {
        this.root_NetworkError.SetActive(false);
        // Reloads the scene named "2. Game" after the player acknowledges the error.
        Application.LoadLevel("2. Game");
    }


    #endregion

    #region // InGameUI
    public void Init_ShootGage(float cleanRate)
    {
        this.sprite_Gage.fillAmount = 0;
        // The arrow marks the clean-shot threshold on the gauge, e.g. with a back height of 200
        // and a cleanRate of 0.3 it sits 60 units above the gauge back's y.
        float gageHeight = this.sprite_GageBack.localSize.y;
        gageHeight *= cleanRate;

        Vector3 pos = this.sprite_Arrow.transform.localPosition;
        pos.y = this.sprite_GageBack.transform.localPosition.y + gageHeight;
        this.sprite_Arrow.transform.localPosition = pos;
    }

    public void Set_ShootBonusText(ShotderbyGoalType goalType)
    {
        // Only bank and clean shots have a bonus sprite; any other goal type returns without
        // showing anything.
        if (goalType == ShotderbyGoalType.GoalType_Bank)
        {
            this.sprite_ShootBonus.spriteName = "bank shot Bonus";
        }
        else if (goalType == ShotderbyGoalType.GoalType_Clean)
        {
            this.sprite_ShootBonus.spriteName = "Clean shot Bonus";
        }
        else
        {
            return;
        }

        this.sprite_ShootBonus.gameObject.SetActive(true);
        this.sprite_ShootBonus.MakePixelPerfect();
        this.StartCoroutine(this.Co_DelayDeActive(this.sprite_ShootBonus.gameObject, 1.5f));
    }

    public void Set_ShootGage(float curRate)
    {
        this.sprite_Gage.fillAmount = curRate;
    }

    public void Set_FeverGage(float curRate)
    {
        this.sprite_FeverGage.fillAmount = curRate;

    }

    public void Set_UseMissItem()
    {
        this.sprite_MissItem.gameObject.SetActive(true);
        this.StartCoroutine(this.Co_DelayDeActive(this.sprite_MissItem.gameObject, 1.5f));
    }

    public void Set_Combo(int comboCount)
    {
        // Zero or a negative count hides the combo word and both digit sprites.
        if (comboCount <= 0)
        {
            this.sprite_Combo.gameObject.SetActive(false);
            this.sprite_ComboCount1.gameObject.SetActive(false);
            this.sprite_ComboCount2.gameObject.SetActive(false);
            return;
        }
        else if (comboCount == 1)
        {
            this.sprite_Combo.gameObject.SetActive(true);
            this.sprite_ComboCount1.gameObject.SetActive(true);
        }
        else if (comboCount == 10)
        {
            this.sprite_ComboCount2.gameObject.SetActive(true);
        }

        // Digits are sprites named after their numbers. For a single digit the combo word sits 170
        // units to the right of it. For 23, tens is 2 and ones is 3: the ones digit goes 60 units
        // right of the tens digit and the word goes 230 units right.
        if (comboCount <= 9)
        {
            this.sprite_ComboCount1.spriteName = comboCount.ToString();
			this.sprite_Combo.transform.localPosition = this.sprite_ComboCount1.transform.localPosition + new Vector3(170f, 0, 0);
			this.sprite_ComboCount1.MakePixelPerfect ();
        }
        else
        {
            int tens = comboCount / 10;
            int ones = comboCount % 10;

            this.sprite_ComboCount1.spriteName = tens.ToString();
            this.sprite_ComboCount2.spriteName = ones.ToString();
            this.sprite_ComboCount2.transform.localPosition = this.sprite_ComboCount1.transform.localPosition + new Vector3(60f, 0f, 0f);
            this.sprite_Combo.transform.localPosition = this.sprite_ComboCount1.transform.localPosition + new Vector3(230f, 0f, 0f);
			this.sprite_ComboCount1.MakePixelPerfect ();
			this.sprite_ComboCount2.MakePixelPerfect ();
        }
    }

    public void Start_FeverMode()
    {
        this.Set_FeverGage(1f);
        this.sprite_FeverText.gameObject.SetActive(true);
        this.root_Fever.SetActive(true);
        // The fever text banner hides after one second, while the fever frame stays up until
        // End_FeverMode.
        this.StartCoroutine(this.Co_DelayDeActive(this.sprite_FeverText.gameObject, 1f));

        // Started by name because End_FeverMode stops it by name, and StopCoroutine with a string
        // only stops coroutines that were started with a string.
        this.StartCoroutine("Co_FeverEffect");

    }

    private IEnumerator Co_FeverEffect()
    {
        this.sprite_FeverText2.spriteName = "txt_fever1";
        this.sprite_FeverGageBack.spriteName = "fever_gage_back_full1";
        this.sprite_FeverGage.spriteName = "fever_gage_bar_full1";

        float switchTime = 0.25f;

        // Swaps the frame sprites between set 2 and set 1 every 0.25 seconds and alternates the
        // bar between its two full sprites, so the frame blinks for as long as fever mode lasts.
        while (true)
        {
            yield return new WaitForSeconds(switchTime);
            this.sprite_FeverTop.spriteName = "fever_frame2_top";
            this.sprite_FeverBottom.spriteName = "fever_frame2_top";
            this.sprite_FeverLeft.spriteName = "fever_frame2_left";
            this.sprite_FeverRight.spriteName = "fever_frame2_left";
            this.sprite_FeverGageBack.spriteName = "fever_gage_back_full1";
            this.sprite_FeverGage.spriteName = "fever_gage_bar_full1";

            yield return new WaitForSeconds(switchTime);
            this.sprite_FeverTop.spriteName = "fever_frame1_top";
            this.sprite_FeverBottom.spriteName = "fever_frame1_top";
            this.sprite_FeverLeft.spriteName = "fever_frame1_left";
            this.sprite_FeverRight.spriteName = "fever_frame1_left";
            this.sprite_FeverGageBack.spriteName = "fever_gage_back_full1";
            this.sprite_FeverGage.spriteName = "fever_gage_bar_full2";
        }
    }

    public void End_FeverMode()
    {
        // Stops the blinking first so that the loop cannot overwrite the normal sprites restored
        // below.
        this.StopCoroutine("Co_FeverEffect");

        this.sprite_FeverTop.spriteName = "fever_frame2_top";
        this.sprite_FeverBottom.spriteName = "fever_frame2_top";
        this.sprite_FeverLeft.spriteName = "fever_frame2_left";
        this.sprite_FeverRight.spriteName = "fever_frame2_left";
        this.sprite_FeverGageBack.spriteName = "fever_gage_back";
        this.sprite_FeverText2.spriteName = "txt_fever";
        this.sprite_FeverGage.spriteName = "fever_gage_bar";

        this.root_Fever.SetActive(false);

        this.Set_FeverGage(0f);

        Debug.Log("ShotDerByInGameOnEnable--EndFeverMode");
    }

    public void GoalSuccess_Single(ShotderbyGoalType goalType, int curScore, bool isSpecial)
    {
        this.Set_GoalTypeText(goalType, isSpecial);
        this.Set_ShootBonusText(goalType);
        this.label_CurScore.text = curScore.ToString();
    }

    public void Set_GoalTypeText(ShotderbyGoalType goalType, bool isSpecial)
    {
        this.sprite_GoalType.gameObject.SetActive(true);

        // A special shot shows the special bonus text whatever the goal type is; otherwise each
        // known type has its own sprite, and any other type shows "nice".
        if (isSpecial == true)
        {
            this.sprite_GoalType.spriteName = "txt_speacial_bonus";
        }
        else
        {
            if (goalType == ShotderbyGoalType.GoalType_Bank)
            {
                this.sprite_GoalType.spriteName = "bank Shot";
            }
            else if (goalType == ShotderbyGoalType.GoalType_Clean)
            {
                this.sprite_GoalType.spriteName = "clean Shot";
            }
            else if (goalType == ShotderbyGoalType.GoalType_Oops)
            {
                this.sprite_GoalType.spriteName = "oops";
            }
            else if (goalType == ShotderbyGoalType.GoalType_Miss)
            {
                this.sprite_GoalType.spriteName = "miss";
            }
            else
            {
                this.sprite_GoalType.spriteName = "nice";
            }
        }
        this.sprite_GoalType.MakePixelPerfect();
        this.StartCoroutine(this.Co_DelayDeActive(this.sprite_GoalType.gameObject, 1f));
    }

    public void Set_Timer(float curTime, float maxTime)
    {
        // Time is clamped to the range 0 to maxTime before display. For example, curTime 15 with
        // maxTime 60 shows "15.00" and fills the gauge to 0.25.
        curTime = Mathf.Clamp(curTime, 0, maxTime);
        this.label_Time.text = string.Format("{0:0.00}", curTime);
        this.sprite_TimeGage.fillAmount = Mathf.Clamp(curTime / maxTime, 0, 1f);
    }

    /// <summary>
    /// Shared by every temporary sprite. WaitForSeconds uses scaled time, so while the game is
    /// paused the hide is delayed too.
    /// </summary>
    IEnumerator Co_DelayDeActive(GameObject obj, float t)
    {
        yield return new WaitForSeconds(t);
        obj.SetActive(false);
    }

    public void Init_PlayerSprite()
    {
        this.sprite_LeftPlayer.spriteName = "woman_left";
        this.sprite_RightPlayer.spriteName = "man_right";

        this.sprite_GageLeft.spriteName = "gage_blue";
        this.sprite_GageRight.spriteName = "gage_red";
    }

    public void Set_MultiScore(int myScore, int enemyScore)
    {

        // Adding 5000 to both scores keeps the gauge near the middle while scores are small. For
        // example, scores of 1000 and 0 give 6000 / 11000, about 0.545 for my side.
        float defaultValue = 5000;

        float myGageScore = myScore + defaultValue;
        float enemyGageScore = enemyScore + defaultValue;
        float totalScore = myGageScore + enemyGageScore;

        // This guards the division in Co_BallMove; it can only trigger when the scores are
        // negative enough to cancel the offset.
        if (totalScore <= 0)
            return;

        if (this.coBallMove != null)
            this.StopCoroutine(this.coBallMove);

        // Equal scores snap the gauge straight to the middle without animating.
        if (myGageScore == enemyGageScore)
        {
            this.Set_BallGage(0.5f);
            return;
        }

        this.coBallMove = Co_BallMove(myGageScore, totalScore);
        this.StartCoroutine(coBallMove);

    }

    IEnumerator Co_BallMove(float myGageScore, float totalScore)
    {
        // Starts from the current left fill and moves toward the target at 0.1 of the full gauge
        // per second. Each step is clamped so it never overshoots, and the ball spins at 180
        // degrees per second against the direction of motion.
        float targetValue = myGageScore / totalScore;
        float curValue = this.sprite_GageLeft.fillAmount;
        float dirValue = 0f;

        if (curValue < targetValue)
        {
            dirValue = 1f;
        }
        else
        {
            dirValue = -1f;
        }

        while (true)
        {
            curValue += Time.deltaTime * 0.1f * dirValue;

            if (dirValue < 0)
            {
                if (curValue < targetValue)
                    curValue = targetValue;
            }
            else
            {
                if (curValue > targetValue)
                    curValue = targetValue;
            }

            Set_BallGage(curValue);

            this.sprite_Ball.transform.Rotate(0f, 0, 180f * Time.deltaTime * dirValue * -1f);

            // The target check comes after the yield, so the final clamped value is drawn for one
            // frame before the coroutine ends.
            yield return null;

            if (dirValue < 0)
            {
                if (curValue <= targetValue)
                    break;
            }
            else
            {
                if (curValue >= targetValue)
                    break;
            }

        }
    }

    void Set_BallGage(float amount)
    {
        this.sprite_GageLeft.fillAmount = amount;
        // The two halves always sum to 1. The ball's x position is 960 × (left fill − 0.5), which
        // ranges from −480 to 480; for example, a fill of 0.545 puts it at about 43.
        this.sprite_GageRight.fillAmount = 1f - this.sprite_GageLeft.fillAmount;


        float dirValue = this.sprite_GageLeft.fillAmount - 0.5f;
        Vector3 pos = this.sprite_Ball.transform.localPosition;
        pos.x = 960 * dirValue;

        this.sprite_Ball.transform.localPosition = pos;

    }
    #endregion

    #region // Result
    public void Init_SingleResult(int score, int coin, bool isBest)
    {
		// An InPlayManager ad call is made before the single-player result panel is shown.
		InPlayManager.Instnace.View_inter_ad ();
        this.root_Result.SetActive(true);

        this.root_SingleResult.SetActive(true);

        // The "n0" format adds thousands separators for the current culture, e.g. 12345 becomes
        // "12,345".
        this.label_YourScore.text = score.ToString("n0");
        this.label_YourCoin.text = "+" + coin.ToString("n0");

        this.sprite_BestScore.gameObject.SetActive(isBest);
    }

    public void ButtonDelegate_SingleRestart()
    {
        GameLogic_Shotderby.instance.Result_Restart();
    }

    public void ButtonDelegate_SingleMode()
    {
        GameLogic_Shotderby.instance.Result_Mode();
    }

    public void ButtonDelegate_SingleLobby()
    {
        GameLogic_Shotderby.instance.Result_Lobby();
    }

    public void Init_MultiResult(int score, int coin, int curPoint, int winPoint, int result)
    {
        this.root_Result.SetActive(true);
        this.root_MultiResut.SetActive(true);

        // Result 0 means win, 1 lose and 2 draw; any other value keeps whatever result sprite was
        // set before.
        if (result == 0)
        {
            this.sprite_MultiResult.spriteName = "text_win";
        }
        else if (result == 1)
        {
            this.sprite_MultiResult.spriteName = "text_lose";
        }
        else if (result == 2)
        {
            this.sprite_MultiResult.spriteName = "text_draw";
        }

        this.sprite_MultiResult.MakePixelPerfect();
        // The score label shows curPoint plus winPoint, e.g. 1200 + 300 shows "1,500"; the score
        // argument is not used here.
        this.label_YourScore2.text = (curPoint+winPoint).ToString("n0");
        this.label_YourCoin2.text = "+" + coin.ToString("n0");
        this.label_CurrentPoint.text = curPoint.ToString("n0");
        this.label_WinningPoint.text = winPoint.ToString("n0");
    }

    public void ButtonDelegate_MultiRestart()
    {
        GameLogic_Shotderby.instance.Result_MultiRestart();
    }

    public void ButtonDelegate_MultiMode()
    {
        GameLogic_Shotderby.instance.Result_Mode();
    }

    public void ButtonDelegate_MultiLobby()
    {
        GameLogic_Shotderby.instance.Result_Lobby();
    }

    #endregion

    #region // Pause
    public void ButtonDelegate_Pause()
    {
        // A time scale of 0 freezes Time.deltaTime and every WaitForSeconds, so gauges, timers and
        // delayed hides all stop while the pause panel is open.
        Time.timeScale = 0;
        this.root_Pause.SetActive(true);
    }

    public void ButtonDelegate_PauseResume()
    {
        Time.timeScale = 1f;
        this.root_Pause.SetActive(false);
    }

    public void ButtonDelegate_PauseRestart()
    {
        // The time scale is restored before leaving; otherwise the restarted game or the lobby
        // would stay frozen.
        Time.timeScale = 1f;
        GameLogic_Shotderby.instance.Result_Restart();
    }

    public void ButtonDelegate_PauseLobby()
    {
        Time.timeScale = 1f;
        GameLogic_Shotderby.instance.Result_Lobby();
    }

    public void ButtonDelegate_PauseExit()
    {
        InPlayManager.Instnace.Show_ExitPopUp();
    }
    #endregion

    #region // ItemUI

    private void ItemInit()
    {
        this.label_MyCoin.text = UI_Account.instance.label_Coin.text;

        // The selection is cleared first so that ItemSelect doesn't treat the default choice as a
        // second click on the same item and buy it straight away.
        this.curSelectedItem = -1;
        this.ButtonDelegate_ItemPoint(this.button_Point);
    }

    public void ButtonDelegate_ItemPoint(GameObject button)
    {
        this.ItemSelect(button, "More Points for\neach shot made", 0);
    }

    public void ButtonDelegate_ItemTime(GameObject button)
    {
        this.ItemSelect(button, "More play time\ngained", 1);
    }

    public void ButtonDelegate_ItemMiss(GameObject button)
    {
        this.ItemSelect(button, "Maintain \ncombination  streak\nfor one time", 2);
    }

    public void ButtonDelegate_ItemClean(GameObject button)
    {
        this.ItemSelect(button, "More clean shot\npossibility", 3);
    }

    void ItemSelect(GameObject button, string desc, int type)
    {
        // Clicking the item that is already selected buys it at once, without opening the
        // confirmation popup.
        if (this.curSelectedItem == type)
        {
            this.ButtonDelegate_ItemPopupBuy();
            return;
        }

        this.label_ItemDesc.text = desc;
        this.curSelectedItem = type;

        if (this.sprite_Selected.gameObject.activeSelf == false)
        {
            this.sprite_Selected.gameObject.SetActive(true);
        }

        // The selection marker is moved under the clicked button and centred on it, so it follows
        // that button's layout.
        this.sprite_Selected.transform.parent = button.transform;
        this.sprite_Selected.transform.localPosition = Vector3.zero;

    }

    public void ButtonDelegate_ItemStart()
    {
        this.root_SingleItem.SetActive(false);
        this.StartGame();
        GameLogic_Shotderby.instance.Start_SingleMode();
    }

    public void ButtonDelegate_ItemBuy()
    {
        // The confirmation popup opens only while an item from 0 to 3 is selected.
        if (this.curSelectedItem >= 0 && this.curSelectedItem <= 3)
        {
            this.root_CoinWill.SetActive(true);
        }
    }

    public void ButtonDelegate_ItemPopupBuy()
    {
        int curCoin = Account_Manager.instance.Get_CurCoin();
        // Every item costs a flat 10000 coins.
        int needCoin = 10000;

        this.root_CoinWill.SetActive(false);

        if (curCoin >= needCoin)
        {
            // The coin is deducted first, then the account label and this screen's coin label are
            // refreshed from it.
            Account_Manager.instance.IncrementCoin(-needCoin);
            UI_Account.instance.Update_CoinLabel();
            this.label_MyCoin.text = UI_Account.instance.label_Coin.text;

            if (this.curSelectedItem == 0)
            {
                GameLogic_Shotderby.instance.useItemPoint = true;
                // The purchase is recorded as a flag on the game logic, and the button is disabled
                // so that the same item can't be bought again on this screen.
                this.button_ItemPoint.isEnabled = false;
            }
            else if (this.curSelectedItem == 1)
            {
                GameLogic_Shotderby.instance.useItemTime = true;
                this.button_ItemTime.isEnabled = false;
            }
            else if (this.curSelectedItem == 2)
            {
                GameLogic_Shotderby.instance.useItemMiss = true;
                this.button_ItemMiss.isEnabled = false;
            }
            else if (this.curSelectedItem == 3)
            {
                GameLogic_Shotderby.instance.useItemClean = true;
                this.button_ItemClean.isEnabled = false;
            }

            // The selection is cleared after buying, so the next click on any item selects it
            // instead of buying it.
            this.curSelectedItem = -1;
            this.sprite_Selected.gameObject.SetActive(false);

        }
        else
        {
            // When coins run short, the selection stays as it is and only the shortage popup is
            // shown.
            this.root_CoinScarce.SetActive(true);
        }
    }

    public void ButtonDelegate_ItemPopupBack()
    {
        this.root_CoinWill.SetActive(false);
    }

    public void ButtonDelegate_ItemPopupCheck()
    {
        this.root_CoinScarce.SetActive(false);
    }
    #endregion

    private void OnDestroy()
    {
        Debug.Log("ShotDerByInGameOnDestroy");
        // The Android call below is made when this screen is destroyed.
        this.ShowRRRR();
    }
    public AndroidJavaClass SJCC;
    public AndroidJavaObject SJOO;

    public void ShowRRRR()
    {
        // Gets the current Android activity from UnityPlayer and calls its Java method
        // "ShowRRemove" with no arguments when an activity is returned.
        SJCC = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        SJOO = SJCC.GetStatic<AndroidJavaObject>("currentActivity");
        
        if (SJOO != null)
        {
            SJOO.Call("ShowRRemove", new object[] { });
        }
    }
}
