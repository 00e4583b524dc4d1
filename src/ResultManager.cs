/*
 * Drives the stage-result screen. On Start it plays the clear music, shows the result title,
 * restores the stamina gauge and recovery-item counts from PlayerPrefs, and may offer a reward
 * video. The gauge's fillAmount (0 to 1) is the working copy of the "Sutamina" key; every change
 * to it is rounded by setMarumeProccese and written back. Popups are built in two steps that must
 * run in order: setPopUp creates goPopUp and leaves its buttons in goTmp, goTmp2 and goTmp3, then
 * setPopUpBtnAddFunc binds those buttons to methods of this class by name. Starting the next stage
 * first advances AppManager's iChallengeStgNum, and resetPopUp puts back the value saved in Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using MyLib;
using MyLib.MyDT;
using UnityEngine.Analytics;

public class ResultManager : MonoBehaviour {

    public GameObject	goTopObj;

    public GameObject goBottomObj;

    public GameObject goMiddleObj;

    /// <summary>
    /// Turned on when a scene change begins, and turned off by touchAvailable together with
    /// goFadeIn.
    /// </summary>
    public GameObject	goAllNotActive;

    public GameObject	goMask;

    private GameObject	goSceneFadeOut;

    public GameObject goOverRay;

    public GameObject goBlackScreen;

    public GameObject goPopUpBack;

    public GameObject goFadeIn;

    public GameObject goFade;

    /// <summary>
    /// Shows the gauge as a number over 100, or "∞" when the unlimited purchase is "1".
    /// </summary>
    public GameObject	goPowerText;

    /// <summary>
    /// The popup currently shown. setPopUp does not remove an older one, so callers destroy and
    /// null this before building a new one.
    /// </summary>
    private GameObject	goPopUp;

    /// <summary>
    /// goTmp, goTmp2 and goTmp3 hold the button group and its two buttons found by setPopUp, for
    /// setPopUpBtnAddFunc to bind; tmpNull clears all three.
    /// </summary>
    private GameObject	goTmp;

    private GameObject	goTmp2;
	
    private GameObject	goTmp3;

    private GameObject  goHelp;

    /// <summary>
    /// Its fillAmount is the stamina value, where 1 means full.
    /// </summary>
    public GameObject	goPowerGauge;

    public GameObject	goResultTitle;

    public GameObject	goResultBlood;

    public GameObject	goParticle;

    public GameObject	goDangoNum;

    public GameObject	goSenbeiNum;

    /// <summary>
    /// Help page number, 0 while no page has been turned.
    /// </summary>
    private int         iHelpCounter;

    /// <summary>
    /// Stage number captured in Start. It is written back into AppManager whenever a start or
    /// recovery is cancelled, because startNextBtn advances the number before asking.
    /// </summary>
    private int         iBeforClearStgNum;

    public GameObject   goDango;

    public GameObject   goSenbei;

    public GameObject	goNendNetiveAd;

	/// <summary>
	/// showShopMenu fills these six labels with item prices in the order 1, 6, 2, 3, 4, 5.
	/// chkKakinPurchased pairs label N with goKakinBtnNLock.
	/// </summary>
	public GameObject	goPlaceLabel1;

	public GameObject	goPlaceLabel2;

	public GameObject	goPlaceLabel3;

	public GameObject	goPlaceLabel4;

	public GameObject	goPlaceLabel5;

	public GameObject	goPlaceLabel6;

    public GameObject   goKakinMenu;

    public GameObject   goGrayScreen;

    /// <summary>
    /// chkKakinPurchased and chkAllNonActiveBtn disable the BoxColliders on these objects for items
    /// already owned.
    /// </summary>
    public GameObject   goKakinBtn1Lock;
		
	public GameObject	goKakinBtn2Lock;

    public GameObject	goKakinBtn3Lock;

    public GameObject	goKakinBtn4Lock;

	public GameObject	goKakinBtn5Lock;

	public GameObject	goKakinBtn6Lock;

	public GameObject   goOnegai;

    public GameObject   goKojinDoui;

    void Start () {
        // Read before anything changes it, so later cancels can restore the stage number that was
        // just cleared.
        iBeforClearStgNum = AppManager.instance.iChallengeStgNum;

        // Each call registers a clip by name. Every _Play in this class uses one of these six
        // names.
        AudioManager.instance._SetData(
			"stageclear",
			enumSoundType.BGM,
			false,
			1.0f,
			false
		);

        AudioManager.instance._SetData(
			"cancel",
			enumSoundType.SE,
			false,
			1.0f,
			false
		);

        AudioManager.instance._SetData(
			"button",
			enumSoundType.SE,
			false,
			1.0f,
			false
		);

        AudioManager.instance._SetData(
			"pera",
			enumSoundType.SE,
			false,
			1.0f,
			false
		);

        AudioManager.instance._SetData(
			"start",
			enumSoundType.SE,
			false,
			1.0f,
			false
		);

        AudioManager.instance._SetData(
			"get",
			enumSoundType.SE,
			false,
			1.0f,
			false
		);

		AudioManager.instance._ALLSoundStop();
        AudioManager.instance._Play( "stageclear" );

        setStgResult(AppManager.instance.iChallengeStgNum);

        // Only the strings "0" and "1" are handled; any other value leaves the gauge, labels and
        // item icons as placed in the scene.
        if(PPManager.instance.getPPPurchase("yotumegami_mugen_odango") == "0") {
			AppManager.instance.iKaifukuTicketNum	= PlayerPrefs.GetInt("kaifuku_ticket_dango");
        	AppManager.instance.iKaifukuSenbeiTicketNum	= PlayerPrefs.GetInt("kaifuku_ticket_senbei");
        	goDangoNum.GetComponent<UILabel>().text = AppManager.instance.iKaifukuTicketNum.ToString();
        	goSenbeiNum.GetComponent<UILabel>().text = AppManager.instance.iKaifukuSenbeiTicketNum.ToString();

			// PlayerPrefs.GetFloat reads a missing key as 0, so a first run shows an empty gauge;
			// a stored 0.45 fills it to 0.45.
			float fPowerGauge = PlayerPrefs.GetFloat( "Sutamina" );

        	goPowerGauge.GetComponent<UISprite>().fillAmount = setMarumeProccese(fPowerGauge);

			float fPowerPercent = goPowerGauge.GetComponent<UISprite>().fillAmount;

			fPowerPercent *= 100f;

			goPowerText.GetComponent<UILabel>().text = fPowerPercent.ToString() + "/100";

		} else if(PPManager.instance.getPPPurchase("yotumegami_mugen_odango") == "1") {
			goPowerText.GetComponent<UILabel>().text = "∞";
			goPowerGauge.GetComponent<UISprite>().fillAmount = 1;
			goDango.SetActive(false);
			goSenbei.SetActive(false);
		}

		if(AppManager.instance.bkakinNoAd == false) {
			goNendNetiveAd.SetActive(true);
		}

        // The && short-circuits, so chkMovieShow, which writes the stored date and can show an
        // interstitial, runs only while ads are not removed.
        if(AppManager.instance.bkakinNoAd == false && chkMovieShow() == true) {
            if(AppManager.instance.bMugenDango == false) {
				StartCoroutine("scMovieStart");
			}
		}
	}

	/// <summary>
	/// Waits 3 seconds, then asks with a YesNo popup whose Yes leads to showMovie and whose No
	/// leads to resetPopUp.
	/// </summary>
	IEnumerator scMovieStart() {

		yield return new WaitForSeconds(3f);

		setPopUp("動画広告を見て\r\nおせんべいをゲットしますか？", "YesNo", string.Empty);
		setPopUpBtnAddFunc("Movie");
	}

	void showMovie() {
		Destroy(goPopUp);
		goPopUp = null;
		
		StartCoroutine("scMoviePR");
	}

	/// <summary>
	/// goOnegai is instantiated under goMiddleObj and left in place. Four seconds later the reward
	/// video is started through the component on the scene object found by that name.
	/// </summary>
	IEnumerator scMoviePR() {
		setMiddleObj("Common/onegai", ref goOnegai);

		yield return new WaitForSeconds(4f);

		GameObject.Find ("AdfurikunMovieRewardUtility").GetComponent<AdfurikunMovieRewardUtility>().playMovieReward();
	}
	
	/// <summary>
	/// Returns true when the saved date is behind today's, saving today's date, or else on a 1-in-4
	/// draw. Otherwise, with ads not removed, it shows an interstitial and returns false. Year,
	/// month and day are compared one by one: in the same year and month, stored day 20 against
	/// today's 21 takes the day branch. A key never saved reads as 0, so the first call returns
	/// true.
	/// </summary>
	public bool chkMovieShow() {
	
		if(AppManager.instance.iYear > PlayerPrefs.GetInt("BeforeYear")){
			PlayerPrefs.SetInt("BeforeYear", AppManager.instance.iYear);
			PlayerPrefs.SetInt("BeforeMonth", AppManager.instance.iMonth);	//月日保存
			PlayerPrefs.SetInt("BeforeDay", AppManager.instance.iDay);

			return true;

		} else if(AppManager.instance.iMonth > PlayerPrefs.GetInt("BeforeMonth")) {
			PlayerPrefs.SetInt("BeforeYear", AppManager.instance.iYear);
			PlayerPrefs.SetInt("BeforeMonth", AppManager.instance.iMonth);
			PlayerPrefs.SetInt("BeforeDay", AppManager.instance.iDay);
			
			return true;

		} else if(AppManager.instance.iDay > PlayerPrefs.GetInt("BeforeDay")) {
			PlayerPrefs.SetInt("BeforeYear", AppManager.instance.iYear);
			PlayerPrefs.SetInt("BeforeMonth", AppManager.instance.iMonth);
			PlayerPrefs.SetInt("BeforeDay", AppManager.instance.iDay);
			
			return true;

		} else if(setLotteryGimmik (4) == true) {
			return true;

		} else if(AppManager.instance.bkakinNoAd == false) {

			AdsManager.instance.ctrlShowInters(true, 9999f);
			return false;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Random.Range with int bounds excludes the upper one, so with 4 the draw is 0 to 3 and only 1
	/// wins, a 1-in-4 chance. An argument of 1 always draws 0 and never wins.
	/// </summary>
	protected bool setLotteryGimmik(int iLotteryNum) {
		int iLottery = Random.Range(0, iLotteryNum);
	
		if(iLottery == 1) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Blocks input and plays the button sound, then after 3.5 seconds goes through the Load scene
	/// to Title.
	/// </summary>
	public void moveTitleScene(){
        goAllNotActive.SetActive( true );

		AudioManager.instance._Play("button");

        StartCoroutine("scMoveTitleScene");
    }
	
	IEnumerator scMoveTitleScene() {
		yield return new WaitForSeconds(3.5f);
		AppManager.instance.strLoadScene = "Title";
		AppManager.instance.setMoveScene("Load");
	}

	public void touchAvailable() {
		goAllNotActive.SetActive(false);

		goFadeIn.SetActive(false);
	}

    /// <summary>
    /// Works like startGameStart's scene change but with no stamina cost: it rounds and stores the
    /// gauge, waits 4 seconds behind the fade, then loads the scene named by the first array
    /// element via Load. The array must not be empty.
    /// </summary>
    IEnumerator scGoToNextScene( string[] strNextSceneName ){
		AudioManager.instance._Play("button");

        goAllNotActive.SetActive( true );

        goFade.SetActive( true );

		float fUsePower = goPowerGauge.GetComponent<UISprite>().fillAmount;
	
		fUsePower = setMarumeProccese(fUsePower);

		PlayerPrefs.SetFloat( "Sutamina" , fUsePower );
		PlayerPrefs.Save();

        yield return new WaitForSeconds( 4.0f );

        AppManager.instance.strLoadScene = strNextSceneName[0];

        AppManager.instance.setMoveScene( "Load" );
    }

	/// <summary>
	/// startNextBtn has already advanced the stage number, so the cost checked here belongs to the
	/// stage about to be played.
	/// </summary>
	IEnumerator startGameStart() {
		AppManager.instance.bGameStartFlg = true;

		if(PPManager.instance.getPPPurchase("yotumegami_mugen_odango") == "0") {
			float fUsePower = goPowerGauge.GetComponent<UISprite>().fillAmount;

			fUsePower = setMarumeProccese(fUsePower);

			// With a gauge of 0.2 and stage 10 costing 0.3, the not-enough popup opens instead. A
			// stage outside 2 to 14 costs 0 and always passes.
			if(fUsePower < chkUsePower()) {
				AudioManager.instance._Play("button");

				Destroy(goPopUp);
				goPopUp = null;
				
				setPopUp("精神力が足りません\r\n今すぐ回復しますか？", "YesNo", "Red");
				setPopUpBtnAddFunc("NotEnoughPower");

				yield break;

			} else {
				// For example, 0.5 minus stage 6's 0.25 leaves 0.25, stored as 0.25 and shown as
				// 25/100.
				goPowerGauge.GetComponent<UISprite>().fillAmount -= chkUsePower();
				float fUsedPower = goPowerGauge.GetComponent<UISprite>().fillAmount;
			
				fUsedPower = setMarumeProccese(fUsedPower);
				
				PlayerPrefs.SetFloat( "Sutamina" , fUsedPower );
				PlayerPrefs.Save();
				
				fUsedPower = fUsedPower * 100;
				goPowerText.GetComponent<UILabel>().text = fUsedPower.ToString() + "/100";
			}
		}		

		AudioManager.instance._Play("start");

		goAllNotActive.SetActive(true);

		goFade.SetActive(true);
		
		yield return new WaitForSeconds( 4.0f );

        // The target is always "Start" via Load; bGameStartFlg is cleared only after the scene
        // change is requested.
        AppManager.instance.strLoadScene = "Start";

        AppManager.instance.setMoveScene( "Load" );

        AppManager.instance.bGameStartFlg = false;
	}

	/// <summary>
	/// Advances only while fewer than 14 stages are cleared. From 10, the "BunkiStg" string
	/// decides: "11" gives 11, "12" gives 12, and anything else gives 11 through the plus-one
	/// branch. From 9 the number becomes 10. With 14 or more cleared, the number stays the same.
	/// </summary>
	private void setStgNum() {
		if(PPManager.instance.iClearStgNum < 14){
			if(AppManager.instance.iChallengeStgNum == 10 && PlayerPrefs.GetString("BunkiStg") == "11") {
				AppManager.instance.iChallengeStgNum = 11;
			} else if(AppManager.instance.iChallengeStgNum == 10 && PlayerPrefs.GetString("BunkiStg") == "12") {
				AppManager.instance.iChallengeStgNum = 12;
			} else {
				AppManager.instance.iChallengeStgNum = AppManager.instance.iChallengeStgNum + 1;
			}
		}
	}

	/// <summary>
	/// Cost as a fraction of the full gauge. Stages 2 to 5 cost 0.2, stages 6 to 9 and 11 to 14
	/// cost 0.25, stage 10 costs 0.3, and any other number costs 0.
	/// </summary>
	private float chkUsePower() {

		float fUsePower = 0;

		switch (AppManager.instance.iChallengeStgNum) {
			case 2:// 手水舎
				fUsePower = 0.2f;
				break;
			case 3:// 楼門20
                fUsePower = 0.2f;
				break;
			
			case 4:// 東京20
                fUsePower = 0.2f;
				break;

			case 5:// 相良家20
				fUsePower = 0.2f;
				break;

			case 6:// 巻物30
				fUsePower = 0.25f;
				break;

			case 7:// 炭と筆30
				fUsePower = 0.25f;
				break;

			case 8:// 形代30
				fUsePower = 0.25f;
				break;

			case 9:// 此岸帰り30
                fUsePower = 0.25f;
				break;
			
			case 10:// 四ツ目神
				fUsePower = 0.3f;
				break;

			case 11:// 別れ
			case 12:// 相良家の過去
                fUsePower = 0.25f;
				break;

			case 13:// 悠真
				fUsePower = 0.25f;
				break;

			case 14:// タガタ
				fUsePower = 0.25f;
				break;

			default:
				break;
		}

		return fUsePower;
	}

	/// <summary>
	/// Returns the title shown in the cost popup for stages 2 to 14, or an empty string for any
	/// other number.
	/// </summary>
	private string makeStgTitleText() {

		string strStgTitle = string.Empty;
		
		switch (AppManager.instance.iChallengeStgNum) {
		case 2:// 手水舎
			strStgTitle = "手水舎";
			break;
		case 3:// 楼門20
			strStgTitle = "楼門";
			break;
			
		case 4:// 東京20
			strStgTitle = "東京";
			break;
			
		case 5:// 相良家20
			strStgTitle = "相良家";
			break;
			
		case 6:// 巻物30
			strStgTitle = "巻物";
			break;
			
		case 7:// 炭と筆30
			strStgTitle = "炭と筆";
			break;
			
		case 8:// 形代30
			strStgTitle = "形代";
			break;
			
		case 9:// 此岸帰り30
			strStgTitle = "此岸帰り";
			break;
			
		case 10:// 四ツ目神
			strStgTitle = "四ツ目神";
			break;

		case 11:// 別れ
			strStgTitle = "別れ";
			break;

		case 12:// 相良家の過去
			strStgTitle = "相良家の過去";
			break;

		case 13:// 悠真
			strStgTitle = "悠真";
			break;

		case 14:// タガタ
			strStgTitle = "タガタ";
			break;
			
		default:
			break;
		}
		
		return strStgTitle;
	}

    /// <summary>
    /// Instantiates the prefab through MyMethod, parents it under goMiddleObj, stores it in the
    /// field passed by ref and returns the same object.
    /// </summary>
    protected GameObject setMiddleObj(string strPrefabPath, ref GameObject goObj) {
        goObj = MyMethod.setInstantiate(strPrefabPath);

        MyMethod.setParrent(ref goObj, ref goMiddleObj);

        return goObj;
    }

	/// <summary>
	/// With any ticket and a gauge below full, the recovery popup opens; otherwise the shop opens
	/// if either count is 0. For example, 2 dango, 0 senbei and a full gauge opens the shop, while
	/// 2 and 3 with a full gauge only plays the sound.
	/// </summary>
	public void setRecovoryPower() {
		
		AudioManager.instance._Play("button");

		if(AppManager.instance.iKaifukuTicketNum != 0 || AppManager.instance.iKaifukuSenbeiTicketNum != 0){
			if(goPowerGauge.GetComponent<UISprite>().fillAmount != 1){

				setPopUp("アイテムを使って\r\n精神力を全回復しますか？", "Recovery", string.Empty);

				setPopUpBtnAddFunc("Recovory");
				return;
			}		
		}	

		if(AppManager.instance.iKaifukuTicketNum == 0 || AppManager.instance.iKaifukuSenbeiTicketNum == 0){

				showShopMenu();
		}
	}

	/// <summary>
	/// Logs a "Result_Relese" analytics event, removes any open popup, fills the price labels and
	/// opens the menu. The purchase checks run after the prices are written, so they can replace
	/// them with the purchased text.
	/// </summary>
	private void showShopMenu() {

        string strEventName = "Result_Relese";
        Dictionary<string, object> dicEventData = new Dictionary<string, object>();
        dicEventData.Add("showShopMenu","1");
        Analytics.CustomEvent(strEventName, dicEventData);

		AudioManager.instance._Play("button");
			
			if(goPopUp != null){

				Destroy(goPopUp);
				goPopUp = null;
			}

		goPlaceLabel1.GetComponent<UILabel>().text = AppManager.instance.strItem1Price;
		goPlaceLabel2.GetComponent<UILabel>().text = AppManager.instance.strItem6Price;
		goPlaceLabel3.GetComponent<UILabel>().text = AppManager.instance.strItem2Price;
		goPlaceLabel4.GetComponent<UILabel>().text = AppManager.instance.strItem3Price;
		goPlaceLabel5.GetComponent<UILabel>().text = AppManager.instance.strItem4Price;
		goPlaceLabel6.GetComponent<UILabel>().text = AppManager.instance.strItem5Price;

		goKakinMenu.SetActive(true);

        goGrayScreen.SetActive(true);

		chkKakinPurchased();

		chkAllNonActiveBtn();

        if(AppManager.instance.bkakinNoAd == false) {
			goNendNetiveAd.SetActive(false);
		}
    }

	/// <summary>
	/// Reverses showShopMenu: hides the menu and gray screen, shows the native ad again, and plays
	/// the cancel sound.
	/// </summary>
	private void closeShopMenu() {

		AudioManager.instance._Play("cancel");

		goKakinMenu.SetActive(false);
        
        goGrayScreen.SetActive(false);

		if(AppManager.instance.bkakinNoAd == false) {
			goNendNetiveAd.SetActive(true);
		}
	}

	/// <summary>
	/// Called by the recovery popup's buttons. "1.0" from Recovery100 spends a dango ticket and
	/// "0.2" from Recovery20 spends a senbei ticket; the same string is then added to the gauge.
	/// </summary>
	public void startRecovoryPower(string[] strArrArgs) {
		AudioManager.instance._Play( "get" );

		goParticle.SetActive(true);

		// This overload clears goTmp, goTmp2 and goTmp3, so setPopUp must come after it, or the OK
		// button it stores would be wiped.
		setMiddleObj("Effect/FlashOne");

		Destroy(goPopUp);
	    goPopUp = null;

		setPopUp("精神力を回復しました！", "OK", string.Empty);
		setPopUpBtnAddFunc("RecovoryAfter");

		if(strArrArgs[0] == "1.0"){
			AppManager.instance.iKaifukuTicketNum -= 1;
			PlayerPrefs.SetInt("kaifuku_ticket_dango",AppManager.instance.iKaifukuTicketNum);
			goDangoNum.GetComponent<UILabel>().text = AppManager.instance.iKaifukuTicketNum.ToString();

		} else if(strArrArgs[0] == "0.2"){
			AppManager.instance.iKaifukuSenbeiTicketNum -= 1;
			PlayerPrefs.SetInt("kaifuku_ticket_senbei",AppManager.instance.iKaifukuSenbeiTicketNum);
			goSenbeiNum.GetComponent<UILabel>().text = AppManager.instance.iKaifukuSenbeiTicketNum.ToString();

		}

		// InvariantCulture keeps "0.2" parsing as two tenths on devices whose locale uses a
		// decimal comma. For example, 0.45 plus 0.2 gives 0.65, shown as 65/100.
		goPowerGauge.GetComponent<UISprite>().fillAmount += float.Parse(strArrArgs[0], CultureInfo.InvariantCulture);

		float fPowerGauge = goPowerGauge.GetComponent<UISprite>().fillAmount;
	
		fPowerGauge = setMarumeProccese(fPowerGauge);

		fPowerGauge = fPowerGauge * 100;

		goPowerText.GetComponent<UILabel>().text = fPowerGauge.ToString() + "/100";

		// Dividing by 100 turns the shown percentage back into the 0-to-1 value stored in
		// "Sutamina".
		PlayerPrefs.SetFloat( "Sutamina" , fPowerGauge / 100);
		PlayerPrefs.Save();
	}

    /// <summary>
    /// Rounds to two decimals only when the value's default string is longer than three characters.
    /// So 0.123 becomes 0.12, while 0.2 and 1 are returned unchanged.
    /// </summary>
    private float setMarumeProccese(float fTargetNum) {

		if(fTargetNum.ToString().Length > 3) {
			return (float)System.Math.Round(fTargetNum, 2);
		} else {
			return fTargetNum;
		}

    }

	/// <summary>
	/// Stores the rounded gauge in "Sutamina"; called when the app quits and when it is paused.
	/// </summary>
	private void savePower() {

		float fSavePower = goPowerGauge.GetComponent<UISprite>().fillAmount;
	
		fSavePower = setMarumeProccese(fSavePower);

		PlayerPrefs.SetFloat( "Sutamina" , fSavePower );
		PlayerPrefs.Save();
	}

	void OnApplicationQuit() {

		savePower();

	}
	/// <summary>
	/// Only the pause direction saves; resuming does nothing.
	/// </summary>
	void OnApplicationPause(bool bStatus ) {
        if( bStatus ) {            
            savePower();
        } else {
			
        }

	}

	/// <summary>
	/// Erases every PlayerPrefs key, including stamina, ticket counts and the saved date used by
	/// chkMovieShow.
	/// </summary>
	public void All_delete() {
		
		AudioManager.instance._Play("button");

		PlayerPrefs.DeleteAll();
	}

	public void All_kaihou() {
				
		AudioManager.instance._Play("button");

		PlayerPrefs.SetString("ArchiveItem", "11111111111111");
		
		PPManager.instance.setPP("ClearStgNum", 14);
	}

	/// <summary>
	/// Instantiates the help prefab into goHelp; setNextHelp and closeHelpPopUpSetting expect it to
	/// exist.
	/// </summary>
	public void showHelpPopUp() {

		setMiddleObj("Common/Help", ref goHelp);
	}

	/// <summary>
	/// Closing here keeps iHelpCounter's value; only reaching page 5 in setNextHelp sets it back to
	/// 0.
	/// </summary>
	public void closeHelpPopUpSetting() {
		
		AudioManager.instance._Play("cancel");
		
		Destroy(goHelp);
		goHelp = null;
	}	

	public void setNextHelp() {
		// The counter starts at 0, so the first tap shows "help1". Reaching 5 closes the help, and
		// the counter then restarts at 0, so the next help starts at "help1" again.
		iHelpCounter += 1;

		goHelp.GetComponent<UISprite>().spriteName = "help"+iHelpCounter;

		AudioManager.instance._Play("pera");

		if(iHelpCounter == 5) {
			Destroy(goHelp);
			goHelp = null;
			Resources.UnloadUnusedAssets();
			iHelpCounter = 0;
		}
	}

	/// <summary>
	/// Builds a two-digit sprite name: stage 3 gives "start03" and stage 12 gives "start12".
	/// </summary>
	private void setStgResult(int iChallengeStgNum) {
		
		if(iChallengeStgNum < 10){

			goResultTitle.GetComponent<UISprite>().spriteName = "start0"+iChallengeStgNum;

		} else {

			goResultTitle.GetComponent<UISprite>().spriteName = "start"+iChallengeStgNum;
		}	
	}

	/// <summary>
	/// Only "YesNo" reaches the colour step at the end. "OK", "Kaifuku" and "Recovery" return early
	/// after filling goTmp, and for Recovery also goTmp2 and goTmp3.
	/// </summary>
	private void setPopUp(string strPopMessage, string strBtnType, string strYesBtnColor) {
		
		setMiddleObj("Common/PopUp", ref goPopUp);
		
		goPopUp.transform.FindChild("PopUpMessage").gameObject.GetComponent<UILabel>().text = strPopMessage;

		if(strBtnType == "YesNo") {
			
			goPopUp.transform.FindChild("YesNo").gameObject.SetActive(true);
			
			goTmp = goPopUp.transform.FindChild ("YesNo").gameObject;

			goTmp2 = goTmp.transform.FindChild ("Yes").gameObject;

			goTmp3 = goTmp.transform.FindChild ("No").gameObject;
		
		} else if(strBtnType == "OK") {

			goPopUp.transform.FindChild("OK").gameObject.SetActive(true);

			goTmp = goPopUp.transform.FindChild ("OK").gameObject;

			return;

		} else if(strBtnType == "Kaifuku") {
			
			goPopUp.transform.FindChild("Kaifuku").gameObject.SetActive(true);

			goTmp = goPopUp.transform.FindChild ("Kaifuku").gameObject;

			return;

		} else if(strBtnType == "Recovery") {

			goPopUp.transform.FindChild("Recovery").gameObject.SetActive(true);

			goTmp = goPopUp.transform.FindChild ("Recovery").gameObject;

			goTmp2 = goTmp.transform.FindChild ("Recovery100").gameObject;

			goTmp3 = goTmp.transform.FindChild ("Recovery20").gameObject;
			
			// Dims at most one button, to alpha 120 of 255 with its collider off. Dango is checked
			// first, and senbei only when dango is not 0. Both callers open this popup only when
			// at least one count is not 0.
			if(AppManager.instance.iKaifukuTicketNum == 0){
				goTmp2.GetComponent<UISprite>().color = new Color32(255,255,255,120);
				
				goTmp2.GetComponent<BoxCollider>().enabled = false;

			} else if(AppManager.instance.iKaifukuSenbeiTicketNum == 0) {
				goTmp3.GetComponent<UISprite>().color = new Color32(255,255,255,120);
				
				goTmp3.GetComponent<BoxCollider>().enabled = false;
			}
			
			return;
		}

		// "Red" keeps the prefab's own button sprites; any other value sets the sprite names
		// below.
		if(strYesBtnColor == "Red") {

		} else { 
			goTmp2.GetComponent<UISprite>().spriteName = "button_yes";
			goTmp3.GetComponent<UISprite>().spriteName = "button_no_red";
		}
		
	}

	/// <summary>
	/// Must follow setPopUp, because it binds the buttons that call left in goTmp, goTmp2 and
	/// goTmp3. Each case hands setBm a method name of this class and its argument array; an unknown
	/// type binds nothing.
	/// </summary>
	private void setPopUpBtnAddFunc(string strPopUpType, string strTarget = "", string strTarget2 = "") {

		switch (strPopUpType) {

			case "startNextBtn" :

				MyMethod.setBm( ref goTmp2, "startGameStart", EnumBtnTarget.SceneManager, new string[]{string.Empty}, false);

				MyMethod.setBm( ref goTmp3, "resetPopUp", EnumBtnTarget.SceneManager, new string[]{string.Empty}, false);
				
				break;
				
			case "Recovory" :
				MyMethod.setBm( ref goTmp2, "startRecovoryPower", EnumBtnTarget.SceneManager, new string[]{"1.0"}, false);
				
				MyMethod.setBm( ref goTmp3, "startRecovoryPower", EnumBtnTarget.SceneManager, new string[]{"0.2"}, false);
						
				// Only the recovery-choice popup also turns on its "batu" child.
				goPopUp.transform.FindChild ("batu").gameObject.SetActive(true);
				
				break;
				
			case "RecovoryAfter" :
				
				MyMethod.setBm( ref goTmp, "resetPopUp", EnumBtnTarget.SceneManager, new string[]{string.Empty}, false);
				
				break;

			case "NotEnoughPower" :

				// strTarget and strTarget2 default to empty strings, and the one call with this
				// type passes neither.
				MyMethod.setBm( ref goTmp2, "setKaifukuAction", EnumBtnTarget.SceneManager, new string[]{strTarget,strTarget2}, false);
				
				MyMethod.setBm( ref goTmp3, "resetPopUp", EnumBtnTarget.SceneManager, new string[]{string.Empty}, false);
				
				break;
		
			case "Movie" :

				MyMethod.setBm( ref goTmp2, "showMovie", EnumBtnTarget.SceneManager, new string[]{string.Empty}, false);
				
				MyMethod.setBm( ref goTmp3, "resetPopUp", EnumBtnTarget.SceneManager, new string[]{string.Empty}, false);
				
				break;

			case "MoveAfter" :
				
				MyMethod.setBm( ref goTmp, "resetPopUp", EnumBtnTarget.SceneManager, new string[]{string.Empty}, false);
				
				break;

			default :
				break;
		}
	}

	/// <summary>
	/// With no tickets of either kind, it opens the shop and restores the stage number that
	/// startNextBtn advanced. Otherwise it replaces the not-enough popup with the recovery popup.
	/// </summary>
	private void setKaifukuAction() {

		if(AppManager.instance.iKaifukuTicketNum == 0 && AppManager.instance.iKaifukuSenbeiTicketNum == 0){

			showShopMenu();
			AppManager.instance.iChallengeStgNum = iBeforClearStgNum;

		} else{
			Destroy(goPopUp);
			goPopUp = null;

			setPopUp("アイテムを使って\r\n精神力を全回復しますか？", "Recovery", string.Empty);
			setPopUpBtnAddFunc("Recovory");
		}
	}

	/// <summary>
	/// setStgNum runs first, so the popup's title and cost belong to the next stage. From stage 5,
	/// the popup shows stage 6's title and a cost of 25.
	/// </summary>
	private void startNextBtn() {
		
		AudioManager.instance._Play("button");

		setStgNum();

		if(PPManager.instance.getPPPurchase("yotumegami_mugen_odango") == "1"){
			StartCoroutine("startGameStart");

		} else {
			setPopUp(makeStgTitleText() + "\r\n精神力を" + chkUsePower() * 100 + "消費してプレイします。", "YesNo", "Red");
	
			setPopUpBtnAddFunc("startNextBtn");
		}		
	}

	/// <summary>
	/// Five of the six binding types in setPopUpBtnAddFunc use this as the No or OK action. So
	/// those dismissals also hide the particle and put iChallengeStgNum back to its Start value.
	/// </summary>
	private void resetPopUp() {
		
		AudioManager.instance._Play("cancel");

		goParticle.SetActive(false);
		
		AppManager.instance.iChallengeStgNum = iBeforClearStgNum;

		Destroy(goPopUp);
		goPopUp = null;
	}
	
	/// <summary>
	/// Unlike the ref overload, this one keeps no reference: goTmp is cleared right after, along
	/// with goTmp2 and goTmp3.
	/// </summary>
	protected void setMiddleObj(string strPrefabPath) {
		goTmp = MyMethod.setInstantiate(strPrefabPath);
		MyMethod.setParrent(ref goTmp, ref goMiddleObj);
		
		tmpNull();
	}

	protected void tmpNull() {
		goTmp = null;
		goTmp2 = null;
		goTmp3 = null;
	}

	/// <summary>
	/// The OK button runs resetPopUp through the MoveAfter binding.
	/// </summary>
	public void ctrlPopUpAfterMovieCM() {
		setPopUp("おせんべいをゲットしました！", "OK", string.Empty);
		setPopUpBtnAddFunc("MoveAfter");

		// The count is reloaded from PlayerPrefs, and the label, the stored value and the count in
		// AppManager all become the reloaded count plus one.
		AppManager.instance.iKaifukuSenbeiTicketNum = PlayerPrefs.GetInt("kaifuku_ticket_senbei");

		goSenbeiNum.GetComponent<UILabel>().text = (AppManager.instance.iKaifukuSenbeiTicketNum + 1).ToString();

		PlayerPrefs.SetInt("kaifuku_ticket_senbei", AppManager.instance.iKaifukuSenbeiTicketNum + 1);
		AppManager.instance.iKaifukuSenbeiTicketNum += 1;
		PlayerPrefs.Save();
	}

	/// <summary>
	/// With the platinum set, every row shows the purchased text and has its lock collider off.
	/// Otherwise each purchase covers its own rows: unlimited dango rows 2 and 3, short story row
	/// 4, skip row 5 and no-ad row 6.
	/// </summary>
	private void chkKakinPurchased() {

		if(PPManager.instance.getPPPurchase("yotumegami_platinum_set") == "1") {
			goPlaceLabel1.GetComponent<UILabel>().text = AppManager.instance.strItemPurchased;
			goPlaceLabel2.GetComponent<UILabel>().text = AppManager.instance.strItemPurchased;
			goPlaceLabel3.GetComponent<UILabel>().text = AppManager.instance.strItemPurchased;
			goPlaceLabel4.GetComponent<UILabel>().text = AppManager.instance.strItemPurchased;
			goPlaceLabel5.GetComponent<UILabel>().text = AppManager.instance.strItemPurchased;
			goPlaceLabel6.GetComponent<UILabel>().text = AppManager.instance.strItemPurchased;
			goKakinBtn1Lock.GetComponent<BoxCollider>().enabled = false;
			goKakinBtn2Lock.GetComponent<BoxCollider>().enabled = false;
			goKakinBtn3Lock.GetComponent<BoxCollider>().enabled = false;
			goKakinBtn4Lock.GetComponent<BoxCollider>().enabled = false;
			goKakinBtn5Lock.GetComponent<BoxCollider>().enabled = false;
			goKakinBtn6Lock.GetComponent<BoxCollider>().enabled = false;
		} else {
			
			if(PPManager.instance.getPPPurchase("yotumegami_mugen_odango") == "1") {
				goPlaceLabel2.GetComponent<UILabel>().text = AppManager.instance.strItemPurchased;
				goPlaceLabel3.GetComponent<UILabel>().text = AppManager.instance.strItemPurchased;
			
				goKakinBtn2Lock.GetComponent<BoxCollider>().enabled = false;
				goKakinBtn3Lock.GetComponent<BoxCollider>().enabled = false;
			}
			
			if(PPManager.instance.getPPPurchase("yotumegami_short_story") == "1") {
				goPlaceLabel4.GetComponent<UILabel>().text = AppManager.instance.strItemPurchased;
				
				goKakinBtn4Lock.GetComponent<BoxCollider>().enabled = false;
			}
			
			if(PPManager.instance.getPPPurchase("yotumegami_skip") == "1") {
				goPlaceLabel5.GetComponent<UILabel>().text = AppManager.instance.strItemPurchased;
				
				goKakinBtn5Lock.GetComponent<BoxCollider>().enabled = false;
			} 

			if(PPManager.instance.getPPPurchase("yotumegami_noad") == "1") {
				goPlaceLabel6.GetComponent<UILabel>().text = AppManager.instance.strItemPurchased;
				
				goKakinBtn6Lock.GetComponent<BoxCollider>().enabled = false;
			}
		}
		
	}

	/// <summary>
	/// Marks row 1 as purchased when the no-ad, skip and unlimited-dango flags are set, the short
	/// story is bought, and bPlatinaSet is false.
	/// </summary>
	private void chkAllNonActiveBtn() {

		if(AppManager.instance.bkakinNoAd == true && AppManager.instance.bkakinSkipBtn == true && AppManager.instance.bMugenDango == true && PPManager.instance.getPPPurchase("yotumegami_short_story") == "1" && AppManager.instance.bPlatinaSet == false) {
			goPlaceLabel1.GetComponent<UILabel>().text = AppManager.instance.strItemPurchased;
			goKakinBtn1Lock.GetComponent<BoxCollider>().enabled = false;
		}
	}

    /// <summary>
    /// Hides the native ad while the KojinDoui popup is open; resetKojinDouiPopUp destroys the
    /// popup and shows the ad again.
    /// </summary>
    private void openKojinDouiPopUp() {
        if (AppManager.instance.bkakinNoAd == false)
        {
            goNendNetiveAd.SetActive(false);
        }
        setMiddleObj("Common/KojinDoui", ref goKojinDoui);
    }

    private void resetKojinDouiPopUp() {
        Destroy(goKojinDoui);
        goKojinDoui = null;

        if (AppManager.instance.bkakinNoAd == false)
        {
            goNendNetiveAd.SetActive(true);
        }
    }
}
