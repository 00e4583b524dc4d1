/*
 * Drives the menu scene between play sessions. Start restores progress, ticket counts and the
 * stamina gauge from PlayerPrefs, and button handlers then open the stage, ending, archive, shop
 * and short-story panels. Every popup follows one pattern: setPopUp instantiates the popup prefab
 * under goMiddleObj and parks its buttons in the scratch fields goTmp, goTmp2 and goTmp3, and
 * setPopUpBtnAddFunc must run right after it to bind method names and string arguments to those
 * buttons through MyMethod.setBm. The bound handlers, such as startGameStart, startRecovoryPower
 * and resetPopUp, destroy goPopUp and often open the next popup the same way. The gauge's
 * fillAmount is the live stamina value; it is rounded by setMarumeProccese and written to
 * "Sutamina" whenever it changes, the scene is left, or the app pauses or quits.
 */
using UnityEngine;
using System.Collections;
using MyLib;
using MyLib.MyDT;
using System;
using UnityEngine.Analytics;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// A MonoBehaviour whose public GameObject fields are assigned in the Inspector. Several of its
/// handlers are not called directly but bound by name to popup buttons in setPopUpBtnAddFunc, so
/// renaming one of those methods means changing the matching string there as well.
/// </summary>
public class MypageManager : MonoBehaviour
{
    public GameObject goTopObj;                          //大分類オブジェクト。常時最前面に表示する
    public GameObject goPannel;                          //大分類オブジェクト。中分類下、最背面パネルの手前に位置する
    public GameObject goBottomObj;                       //大分類オブジェクト。最背面に位置する大分類
    public GameObject goMiddleObj;                       //大分類オブジェクト。中分類
    public GameObject goAllNotActive;                    //操作不能にするコリダー。
    public GameObject goMask;                            //マップとかに使う場合もあるかなーって思い追加。フェードアウトさせるときにでも使って。
    private GameObject goSceneFadeOut;
    public GameObject goOverRay;                         //PopUpとかで操作不能にするオブジェクトにオーバーレイする透明なパネル
    public GameObject goBlackScreen;                     //使わないと思ってたけどなんか使いそうだから追加
    public GameObject goPopUpBack;                       //ぽっぷあっぷがある時にうしろのぼやけ
    public GameObject goGrayScreen;                      //カードアニメの全画面に出す黒い
    public GameObject goFadeIn;                          //シーン開始時のフェードイン
    public GameObject goFade;                            //フェードアウトさせて次のシーンに遷移するとき用
    private GameObject goPopUp;                          //ポップアップ用のゲームオブジェクト
    /// <summary>
    /// Shared scratch slots. setPopUp stores the popup's button objects here and setPopUpBtnAddFunc
    /// reads them, while setArchiveMenu, makeEDSelect, openStgSelectMenu and others overwrite them
    /// freely. No such call may fall between a setPopUp and its setPopUpBtnAddFunc.
    /// setMiddleObj(string) and tmpNull clear all three.
    /// </summary>
    private GameObject goTmp;                            //一時格納用のゲームオブジェクト
    private GameObject goTmp2;                            //一時格納用のゲームオブジェクト
    private GameObject goTmp3;                            //一時格納用のゲームオブジェクト
    public GameObject goParticle;
    public GameObject goArchiveMenu;
    public GameObject goStgSelectMenu;
    public GameObject goArchiveCompRitu;
    /// <summary>
    /// Created by makeArchiveItemDetail and destroyed and set to null by resetArchiveItemDetaili.
    /// </summary>
    private GameObject goArchiveItemDetail;              //アーカイブアイテムの説明用オブジェクト
    /// <summary>
    /// Its UISprite fillAmount is treated as the stamina value itself: 1.0 is shown as 100/100, and
    /// stage costs such as 0.2 are subtracted from it directly.
    /// </summary>
    public GameObject goPowerGauge;                      //精神力ゲージ
    public GameObject goPowerText;                       //精神力テキスト
    /// <summary>
    /// Stage buttons 1 to 14. Each has a "Lock" child that covers it and a "StgTitle" child that
    /// shows its name; makeStgSelect uncovers them and resetStgCover covers them again.
    /// </summary>
    public GameObject goStg1Btn;
    public GameObject goStg2Btn;
    public GameObject goStg3Btn;
    public GameObject goStg4Btn;
    public GameObject goStg5Btn;
    public GameObject goStg6Btn;
    public GameObject goStg7Btn;
    public GameObject goStg8Btn;
    public GameObject goStg9Btn;
    public GameObject goStg10Btn;
    public GameObject goStg11Btn;
    public GameObject goStg12Btn;
    public GameObject goStg13Btn;
    public GameObject goStg14Btn;
    /// <summary>
    /// makeEDSelect shows the "StgTitle" children of these two objects depending on whether the ED6
    /// and ED7 buttons are still locked.
    /// </summary>
    public GameObject goDammy;
    public GameObject goDammy2;
    /// <summary>
    /// Ending buttons 1 to 12, each with a "Lock" child. makeEDSelect reaches them by child name
    /// "ED1" to "ED12" under BtnBase, while resetEDCover and the ED6/ED7 check use these fields.
    /// </summary>
    public GameObject goED1;
    public GameObject goED2;
    public GameObject goED3;
    public GameObject goED4;
    public GameObject goED5;
    public GameObject goED6;
    public GameObject goED7;
    public GameObject goED8;
    public GameObject goED9;
    public GameObject goED10;
    public GameObject goED11;
    public GameObject goED12;
    /// <summary>
    /// The ticket icons and their count labels. They are hidden when the unlimited item is owned,
    /// and the count labels are rewritten whenever a ticket is used.
    /// </summary>
    public GameObject goDango;
    public GameObject goSenbei;
    public GameObject goDangoNum;
    public GameObject goSenbeiNum;
    public GameObject goHeaderBack;
    /// <summary>
    /// The shop panel. showShopMenu shows it and closeShopMenu hides it.
    /// </summary>
    public GameObject goKakinMenu;
    public float fUseingPower;
    /// <summary>
    /// Price text slots. showShopMenu fills them from AppManager, and chkKakinPurchased or
    /// chkAllNonActiveBtn overwrite owned items with the purchased text.
    /// </summary>
    public GameObject goPlaceLabel1;
    public GameObject goPlaceLabel2;
    public GameObject goPlaceLabel3;
    public GameObject goPlaceLabel4;
    public GameObject goPlaceLabel5;
    public GameObject goPlaceLabel6;
    /// <summary>
    /// Shop buttons whose BoxCollider is disabled once the matching item is owned, so an owned item
    /// cannot be tapped again.
    /// </summary>
    public GameObject goKakinBtn1Lock;
    public GameObject goKakinBtn2Lock;
    public GameObject goKakinBtn3Lock;
    public GameObject goKakinBtn4Lock;
    public GameObject goKakinBtn5Lock;
    public GameObject goKakinBtn6Lock;

    /// <summary>
    /// Starts as the set placed in the scene, whose Lock child Start may hide. showSS and
    /// showShopMenu-side paths replace the reference with a new instance, and closeSS destroys
    /// whatever it currently holds.
    /// </summary>
    public GameObject goSSSet;
    /// <summary>
    /// Markers for unread archive and gallery content. They are driven by the "ArchiveNew" and
    /// "GalleryNew" keys, where "1" means there is something unread.
    /// </summary>
    public GameObject goArchiveNew;
    public GameObject goGalleryNew;
    public bool bPopUp;                                  //ポップアップが表示されているかどうかのフラグ


    public GameObject debugTime;
    private PushManager GC_PushManager;
    /// <summary>
    /// Created by showArisuDetail and destroyed and set to null by closeArisuDetail.
    /// </summary>
    private GameObject goArisuDetail;

    /// <summary>
    /// シーン初回起動
    /// </summary>
    private void Awake()
    {
        // Looks the object up by name, so the scene must contain an active object called
        // PushManager that carries that component.
        this.GC_PushManager = GameObject.Find("PushManager").GetComponent<PushManager>();
    }

    /// <summary>
    /// 最初の処理
    /// </summary>
    private void Start()
    {
        //ギャラリーやアーカイブに未読があるか判定する
        if(PlayerPrefs.GetString("ArchiveNew") == "1")
        {
            goArchiveNew.SetActive(true);
        }

        if(PlayerPrefs.GetString("GalleryNew") == "1")
        {
            goGalleryNew.SetActive(true);
        }

        // Registers the title BGM and the four effects under the keys that the handlers below pass
        // to _Play. Only the title track gets true as its last argument.
        AudioManager.instance._SetData("title",enumSoundType.BGM,false,1.0f,true);
        AudioManager.instance._SetData("cancel",enumSoundType.SE,false,1.0f,false);
        AudioManager.instance._SetData("button",enumSoundType.SE,false,0.7f,false);
        AudioManager.instance._SetData("start",enumSoundType.SE,false,1.0f,false);
        AudioManager.instance._SetData("get",enumSoundType.SE,false,1.0f,false);
            
        // The title track is restarted only when it is not already playing, so arriving from a
        // scene that left it running keeps it going. When it does restart, every other sound is
        // stopped first.
        if(!AudioManager.instance.isPlaySound("title"))
        {
            AudioManager.instance._ALLSoundStop();
            AudioManager.instance._Play("title");
        }

        PPManager.instance.getPP("ClearStgNum");

        // Owning the short-story item hides the Lock child of the scene's short-story set.
        if(PPManager.instance.getPPPurchase("yotumegami_short_story") == "1"){
            this.goSSSet.transform.FindChild("Lock").gameObject.SetActive(false);
        }

        //まだ起動したことがないのか判断
        if(PlayerPrefs.GetString("FirstKidou") == string.Empty || PlayerPrefs.GetString("FirstKidou") == null)
        {
            //初回起動の場合初回起動としてプリファレンスを保存する
            AppManager.instance.iKaifukuTicketNum       = 0;
            AppManager.instance.iKaifukuSenbeiTicketNum = 0;
            // First launch, when no FirstKidou value exists yet. Both ticket counts start at 0 and
            // are written out, the new markers are cleared, vibration is set to ON, the gauge is
            // shown full, initSavePrefs creates the zero-filled progress strings, and the tutorial
            // popup is scheduled.
            PlayerPrefs.SetString("FirstKidou","1");

            PlayerPrefs.SetInt("kaifuku_ticket_dango",AppManager.instance.iKaifukuTicketNum);
            PlayerPrefs.SetInt("kaifuku_ticket_senbei",AppManager.instance.iKaifukuSenbeiTicketNum);
            PlayerPrefs.SetString("ArchiveNew","0");
            PlayerPrefs.SetString("GalleryNew","0");
            PlayerPrefs.SetString("Vibe","ON");

            this.goDangoNum.GetComponent<UILabel>().text = AppManager.instance.iKaifukuTicketNum.ToString();
            this.goSenbeiNum.GetComponent<UILabel>().text = AppManager.instance.iKaifukuSenbeiTicketNum.ToString();
            this.goPowerGauge.GetComponent<UISprite>().fillAmount = 1.0f;
            this.goPowerText.GetComponent<UILabel>().text = "100/100";

            this.initSavePrefs();
            // Started by name, so the coroutine runs after Start returns and shows its popup one
            // second later.
            StartCoroutine("scFirstPopUp");
        }
        else if(PPManager.instance.getPPPurchase("yotumegami_mugen_odango") == "1"){
            // This is checked before the saved-stamina branch, so an owner of the unlimited item
            // does not load "Sutamina" here. The ticket counters are hidden and the gauge is
            // pinned full with an infinity label.
            this.goDango.SetActive(false);
            this.goSenbei.SetActive(false);
            this.goPowerGauge.GetComponent<UISprite>().fillAmount = 1.0f;
            this.goPowerText.GetComponent<UILabel>().text = "∞";
        }
        else if(PlayerPrefs.GetString("FirstKidou") == "1")
        {
            // Returning player. Ticket counts come back from PlayerPrefs into AppManager, where
            // the recovery and shop code later read and decrement them.
            AppManager.instance.iKaifukuTicketNum       = PlayerPrefs.GetInt("kaifuku_ticket_dango");
            AppManager.instance.iKaifukuSenbeiTicketNum = PlayerPrefs.GetInt("kaifuku_ticket_senbei");


            this.goDangoNum.GetComponent<UILabel>().text = AppManager.instance.iKaifukuTicketNum.ToString();
            this.goSenbeiNum.GetComponent<UILabel>().text = AppManager.instance.iKaifukuSenbeiTicketNum.ToString();

            // The saved fraction is rounded before display. For example, a stored 0.5 gives a fill
            // of 0.5 and the text "50/100".
            float fSutamina = PlayerPrefs.GetFloat("Sutamina");
            this.goPowerGauge.GetComponent<UISprite>().fillAmount = this.setMarumeProccese(fSutamina);
            float fAmount = this.goPowerGauge.GetComponent<UISprite>().fillAmount;
            fAmount *= 100.0f;
            this.goPowerText.GetComponent<UILabel>().text = fAmount.ToString() + "/100";

            // The last-seen date is stored field by field, and each key is rewritten only when
            // AppManager's current value differs from it.
            if(AppManager.instance.iYear != PlayerPrefs.GetInt("BeforeYear"))
            {
                PlayerPrefs.SetInt("BeforeYear",AppManager.instance.iYear);
            }

            if(AppManager.instance.iMonth != PlayerPrefs.GetInt("BeforeMonth"))
            {
                PlayerPrefs.SetInt("BeforeMonth",AppManager.instance.iMonth);
            }

            if(AppManager.instance.iDay != PlayerPrefs.GetInt("BeforeDay"))
            {
                PlayerPrefs.SetInt("BeforeDay",AppManager.instance.iDay);
            }
        }
    }

    /// <summary>
    /// チュートリアル表示処理
    /// </summary>
    private IEnumerator scFirstPopUp()
    {
        // Waits one second, then opens an OK popup. The firstPop binding makes its button call
        // resetPopUp, which closes it.
        yield return new WaitForSeconds(1.0f);
        this.setPopUp("このゲームは章を進める為には\r\n精神力を必要とします","OK",string.Empty);
        this.setPopUpBtnAddFunc("firstPop");
    }

    /// <summary>
    /// 次のシーンへ移動する前の操作
    /// </summary>
    public void moveTitleScene()
    {
        // Input is blocked at once, so no other button can fire during the 3.5-second wait in
        // scMoveTitleScene.
        this.goAllNotActive.SetActive(true);                      //タイトルに戻るボタンを消す
        AudioManager.instance._Play("button");
        StartCoroutine("scMoveTitleScene");                         //タイトルへ戻る処理
    }

    /// <summary>
    /// タイトルへ戻る
    /// </summary>
    private IEnumerator scMoveTitleScene()
    {
        yield return new WaitForSeconds(3.5f);
        // strLoadScene names the real destination and the "Load" scene is entered first. Every
        // scene change in this class hands off through AppManager this way.
        AppManager.instance.strLoadScene = "Title";
        AppManager.instance.setMoveScene("Load");
    }

    /// <summary>
    /// 操作を許可する
    /// </summary>
    public void touchAvailable()
    {
        // Re-enables input by hiding both the blocking collider and the fade-in overlay.
        this.goAllNotActive.SetActive(false);
        this.goFadeIn.SetActive(false);
    }
	
    /// <summary>
    /// 所定の時間問答体で止めて、次のシーンへ移動する
    /// </summary>
    /// <param name="strNextSceneName">次のシーン名と待ち時間.</param>
    private IEnumerator scGoToNextScene(string[] strNextSceneName)
    {
        // strNextSceneName[0] is the target scene and [1] the fade time in seconds, as text. It is
        // parsed with the invariant culture so "1.5" reads the same on any device locale. The same
        // number drives the BGM fade, the TweenAlpha duration and the wait before loading.
        AudioManager.instance._Play("button");
        // Stamina is saved before leaving, so the next scene and the next launch both see the
        // current gauge.
        float fUsedPower = this.goPowerGauge.GetComponent<UISprite>().fillAmount;
        fUsedPower = this.setMarumeProccese(fUsedPower);
        PlayerPrefs.SetFloat("Sutamina",fUsedPower);
        PlayerPrefs.Save();
        AudioManager.instance._StopEffect("title",float.Parse(strNextSceneName[1],CultureInfo.InvariantCulture));

        // Leaving by this path also clears the gallery's new marker, both on screen and in
        // PlayerPrefs.
        this.goGalleryNew.SetActive(false);
        PlayerPrefs.SetString("GalleryNew","0");

        this.goAllNotActive.SetActive(true);
        // The fade object is activated before its tween duration is set from the same parsed time.
        this.goFade.SetActive(true);
        this.goFade.GetComponent<TweenAlpha>().duration = float.Parse(strNextSceneName[1],CultureInfo.InvariantCulture);
        yield return new WaitForSeconds(float.Parse(strNextSceneName[1],CultureInfo.InvariantCulture));
        AppManager.instance.strLoadScene = strNextSceneName[0];
        AppManager.instance.setMoveScene("Load");
    }

    /// <summary>
    /// アーカイブを開く
    /// </summary>
    private void setArchiveMenu()
    {
        //出来たものから順次アクティブにして表示する
        this.goArchiveMenu.SetActive(true);
        this.goPopUpBack.SetActive(true);


        // The scroll view is reset every time, so the list reopens at its start position.
        this.goArchiveMenu.transform.FindChild("Scroll View").GetComponent<UIScrollView>().ResetPosition();
        int iCompCount = 0;
        // ArchiveItem holds one character per item: '1' means obtained and '0' means not.
        // initSavePrefs and All_delete write 14 zeros.
        string strArchiveFlg = PlayerPrefs.GetString("ArchiveItem");
        if(strArchiveFlg == null)
        {
            this.goArchiveCompRitu.GetComponent<UILabel>().text = "コンプ率：0/14";
            return;
        }

        // At most the first 14 characters are read. Character i drives child "Btn"+i, counting
        // from Btn0, and any character other than '1' or '0' leaves that button as it is. For
        // example, "10100000000000" unlocks Btn0 and Btn2, so the completion label ends in 2/14.
        for(int i = 0; i < strArchiveFlg.Length; i++)
        {
            if(i > 13){
                break;
            }

            if(strArchiveFlg.Substring(i,1) == "1")
            {
                // The path Scroll View/BtnBase/Btn{i} is looked up on every pass, so these names
                // must match the prefab's child names exactly.
                this.goTmp = this.goArchiveMenu.transform.FindChild("Scroll View").gameObject;
                this.goTmp2 = this.goTmp.transform.FindChild("BtnBase").gameObject;
                this.goTmp3 = this.goTmp2.transform.FindChild("Btn" + i.ToString()).gameObject;
                this.goTmp3.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goTmp3.transform.FindChild("itemTitle").gameObject.SetActive(true);
                iCompCount++;
            }
            else if(strArchiveFlg.Substring(i,1) == "0")
            {
                this.goTmp = this.goArchiveMenu.transform.FindChild("Scroll View").gameObject;
                this.goTmp2 = this.goTmp.transform.FindChild("BtnBase").gameObject;
                this.goTmp3 = this.goTmp2.transform.FindChild("Btn" + i.ToString()).gameObject;
                this.goTmp3.transform.FindChild("Lock").gameObject.SetActive(true);
                this.goTmp3.transform.FindChild("itemTitle").gameObject.SetActive(false);
            }
        }

        this.goArchiveCompRitu.GetComponent<UILabel>().text = "コンプ率：" + iCompCount.ToString() + "/14";
    }

    /// <summary>
    /// アーカイブ関係のゲームオブジェクトをOFFにする
    /// </summary>
    public void resetArchiveMenu()
    {
        AudioManager.instance._Play("cancel");
        this.goArchiveMenu.SetActive(false);
        this.goPopUpBack.SetActive(false);
    }

    /// <summary>
    /// アーカイブメニューを開く
    /// </summary>
    private void openArchiveMenu()
    {
        AudioManager.instance._Play("button");
        // Opening the archive counts as reading it: the new marker is cleared in PlayerPrefs and
        // on screen before the list is built.
        PlayerPrefs.SetString("ArchiveNew","0");
        this.goArchiveNew.SetActive(false);
        this.setArchiveMenu();
    }

    /// <summary>
    /// ステージセレクトメニューを開く
    /// </summary>
    private void openStgSelectMenu()
    {
        AudioManager.instance._Play("button");
        // setStgSelectMenu either opens the list or, for an interrupted stage, shows the resume
        // popup and binds its buttons itself. Because binding is already done, the later
        // makeEDSelect and makeStgSelect may overwrite the scratch fields without losing it. The
        // covers are refreshed even when the list stays hidden.
        this.setStgSelectMenu();
        this.makeEDSelect();
        this.makeStgSelect();

        this.goTmp = this.goStgSelectMenu.transform.FindChild("Scroll View").gameObject;
        this.goTmp.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// アーカイブメニューの概観を表示する
    /// </summary>
    protected void showArchiveItem(string[] strArrArgs)
    {
        // strArrArgs[0] is the item key, "1" to "14", passed to makeArchiveItemDetail. The list is
        // hidden rather than destroyed, so resetArchiveItemDetaili only has to show it again.
        AudioManager.instance._Play("button");
        this.goArchiveMenu.SetActive(false);
        this.goArchiveMenu.transform.FindChild("Scroll View").GetComponent<UIScrollView>().ResetPosition();
        this.makeArchiveItemDetail(strArrArgs[0]);
    }

    /// <summary>
    /// 概観用のオブジェクトを破棄して、元のリスト画面に戻る
    /// </summary>
    protected void resetArchiveItemDetaili()
    {
        AudioManager.instance._Play("cancel");
        this.goArchiveMenu.SetActive(true);
        // The field is set to null so that the next showArchiveItem builds a fresh panel through
        // setMiddleObj.
        Destroy(this.goArchiveItemDetail);
        this.goArchiveItemDetail = null;
    }

    /// <summary>
    /// ステージセレクトメニューをOFFにする
    /// </summary>
    protected void resetStgSelectMenu()
    {
        AudioManager.instance._Play("cancel");
        this.goStgSelectMenu.SetActive(false);
        this.goPopUpBack.SetActive(false);
    }

    /// <summary>
    /// アーカイブアイテムの概観を設定する
    /// </summary>
    /// <param name="strTargetArchiveItemNum">Target archive item number.</param>
    protected void makeArchiveItemDetail(string strTargetArchiveItemNum)
    {
        // Instantiates the detail prefab under goMiddleObj into goArchiveItemDetail. goTmp2 is
        // left pointing at the Logtext label under its Scroll View, and each case below fills that
        // label with the body text.
        this.setMiddleObj("Archive/ArchiveItemDetail",ref goArchiveItemDetail);

        this.goTmp  = this.goArchiveItemDetail.transform.FindChild("Scroll View").gameObject;
        this.goTmp2 = this.goTmp.transform.FindChild("Logtext").gameObject;

        // Each key sets the sprite, the title and the body text. Keys "5" to "12" share the sprite
        // archive_05, and a key outside "1" to "14" leaves the prefab's own content untouched.
        switch (strTargetArchiveItemNum)
        {
            case "1":
                this.goArchiveItemDetail.transform.FindChild("ArchiveImage").gameObject.GetComponent<UISprite>().spriteName = "archive_01";
                this.goArchiveItemDetail.transform.FindChild("ArchiveTitleText").gameObject.GetComponent<UILabel>().text = "破れた赤ちゃんの写真";
                this.goTmp2.GetComponent<UILabel>().text = "私が赤ちゃんの頃の写真、半分が破れている。\r\n破れている理由は知らない。";
                break;
            case "2":
                this.goArchiveItemDetail.transform.FindChild("ArchiveImage").gameObject.GetComponent<UISprite>().spriteName = "archive_02";
                this.goArchiveItemDetail.transform.FindChild("ArchiveTitleText").gameObject.GetComponent<UILabel>().text = "赤ちゃんの写真";
                this.goTmp2.GetComponent<UILabel>().text = "私と悠真が赤ちゃんのころの写真。\r\n日付は１６年前の６月になっている。";
                break;
            case "3":
                this.goArchiveItemDetail.transform.FindChild("ArchiveImage").gameObject.GetComponent<UISprite>().spriteName = "archive_03";
                this.goArchiveItemDetail.transform.FindChild("ArchiveTitleText").gameObject.GetComponent<UILabel>().text = "切り抜かれた家族写真";
                this.goTmp2.GetComponent<UILabel>().text = "相良の家に飾ってあった写真。\r\nなぜか一部分が切り抜かれている……。";
                break;
            case "4":
                this.goArchiveItemDetail.transform.FindChild("ArchiveImage").gameObject.GetComponent<UISprite>().spriteName = "archive_04";
                this.goArchiveItemDetail.transform.FindChild("ArchiveTitleText").gameObject.GetComponent<UILabel>().text = "家族写真";
                this.goTmp2.GetComponent<UILabel>().text = "相良家の家族写真。ずいぶん古いもののようで、日付は２２年前になっている。";
                break;
            case "5":
                this.goArchiveItemDetail.transform.FindChild("ArchiveImage").gameObject.GetComponent<UISprite>().spriteName = "archive_05";
                this.goArchiveItemDetail.transform.FindChild("ArchiveTitleText").gameObject.GetComponent<UILabel>().text = "？？？の手記・２３年前、１１月１０日";
                this.goTmp2.GetComponent<UILabel>().text = "？？？の手記・２３年前、１１月１０日\r\nとうとう明日は結婚式だ。\r\n真由子さんの花嫁姿はきっと花のように美しいのだろう。\r\nこの家へ嫁いできてくれて本当に嬉しい。\r\nそしてこれからは妻の良き旦那になれるよう頑張らねば。\r\n身がひきしまる思いがした。";
                break;
            case "6":
                this.goArchiveItemDetail.transform.FindChild("ArchiveImage").gameObject.GetComponent<UISprite>().spriteName = "archive_05";
                this.goArchiveItemDetail.transform.FindChild("ArchiveTitleText").gameObject.GetComponent<UILabel>().text = "？？？の手記・２２年前、６月１９日";
                this.goTmp2.GetComponent<UILabel>().text = "？？？の手記・２２年前、６月１９日\r\n妻が暗い顔をしていたので、どうしたのかと聞くと「大丈夫です」と返されてしまった。\r\n仕事に忙殺されていたが、よくよく注意していると、周囲の人々が妻にきつくあたっているらしい。\r\nこんな事に気づけないなんて……そして妻から大丈夫と言われてしまうなんて。\r\n旦那失格だ。良き旦那となれるよう誓ったのに。\r\n嫁入りしてきた妻の味方は自分１人なの\r\nだ。\r\n見捨てることなどできない。\r\n守らなければ。";
                break;
            case "7":
                this.goArchiveItemDetail.transform.FindChild("ArchiveImage").gameObject.GetComponent<UISprite>().spriteName = "archive_05";
                this.goArchiveItemDetail.transform.FindChild("ArchiveTitleText").gameObject.GetComponent<UILabel>().text = "？？？の手記・１７年前、１１月２日";
                this.goTmp2.GetComponent<UILabel>().text = "？？？の手記・１７年前、１１月２日\r\n今日、妻の真由子から妊娠したと告げられた。\r\nそのときの自分の顔は、世界一間抜けだったのではないかと思う。\r\n最初は実感がわかず、何も言うことができなかった。そのあと、真由子を抱きしめて泣いてしまった。\r\nあれほど苦労をかけたのに、自分の子を身籠ってくれた真由子には感謝しかない。\r\nお腹の中に授かったばかりの命がある。なんて不思議で尊いのだろう。\r\nきっとこれから忙しくなるだろうが、夫婦で力を合わせて頑張っていこう。";
                break;
            case "8":
                this.goArchiveItemDetail.transform.FindChild("ArchiveImage").gameObject.GetComponent<UISprite>().spriteName = "archive_05";
                this.goArchiveItemDetail.transform.FindChild("ArchiveTitleText").gameObject.GetComponent<UILabel>().text = "？？？の手記・１６年前、２月１８日";
                this.goTmp2.GetComponent<UILabel>().text = "？？？の手記・１６年前、２月１８日\r\n家に帰ると、妻が部屋で何かを縫ってい\r\nた。\r\nひどかった“つわり”がようやく落ち着き、以前のように手習いや食事ができるようになったようだ。\r\n何を縫っているのかと聞くと、産まれてくる子どものためのお守りを縫っているのだそうだ。\r\n手元をのぞきこむと、小さなお守りに小さな鈴が２つついている。\r\n妻が嫁いでくる前の鈴宮の家では、親が産まれてくる子どものためにお守りを作る、という風習があったそうだ。\r\n１針……１針……心をこめてお守りを縫う妻の姿に、私も暖かい気持ちになるのを感じた。";
                break;
            case "9":
                this.goArchiveItemDetail.transform.FindChild("ArchiveImage").gameObject.GetComponent<UISprite>().spriteName = "archive_05";
                this.goArchiveItemDetail.transform.FindChild("ArchiveTitleText").gameObject.GetComponent<UILabel>().text = "？？？の手記・１６年前、６月２１日";
                this.goTmp2.GetComponent<UILabel>().text = "？？？の手記・１６年前、６月２１日\r\nとうとう産まれた、待望の子どもだ。\r\n難産だったようだが、妻の真由子はよく頑張ってくれた。\r\nまだ少しの時間しか面会を許されないが、一度だけこの腕に抱いた。\r\n産まれたばかりの命は、驚くほどに軽く小さい。少しでも力を入れればあやまって潰してしまいそうだ。\r\nしかし大きな産声をあげるその存在は、何より愛おしく、自分の命より重く感じた。\r\n修二はいの一番に駆けつけて、おめでとうと祝福してくれた。\r\n誠にも会わせたかったが仕方がない。またの機会があるだろう。\r\n名前は、男の子であった場合と女の子であった場合を、真由子と一緒に考えておい\r\nた。\r\n無駄にならずにすみそうだ。女の子の名前は「相良真依」\r\n真実に依る子に育つように、この名を授けたいと思う。";
                break;
            case "10":
                this.goArchiveItemDetail.transform.FindChild("ArchiveImage").gameObject.GetComponent<UISprite>().spriteName = "archive_05";
                this.goArchiveItemDetail.transform.FindChild("ArchiveTitleText").gameObject.GetComponent<UILabel>().text = "？？？の手記・１６年前、７月７日";
                this.goTmp2.GetComponent<UILabel>().text = "？？？の手記・１６年前、７月７日\r\n嘘だ……信じられない。\r\nどうしてそんな事が許されるんだ。\r\n「あの儀式」をするなんて。\r\nどうして、どうして、どうしてどうして……。\r\nどうしてなんだ……。\r\n自分にできることは……何か……。\r\n神に祈りたかったが、神は助けてはくれない。\r\n何故なら、“我らの神”は“四ツ目神”なのだから。";
                break;
            case "11":
                this.goArchiveItemDetail.transform.FindChild("ArchiveImage").gameObject.GetComponent<UISprite>().spriteName = "archive_05";
                this.goArchiveItemDetail.transform.FindChild("ArchiveTitleText").gameObject.GetComponent<UILabel>().text = "？？？の手記・１６年前、１０月５日";
                this.goTmp2.GetComponent<UILabel>().text = "？？？の手記・１６年前、１０月５日\r\n我が子と妻を助けることができなかった己の無力さが憎い。\r\n唯一自分に残されたあの子も、すでに私の腕の中にはいない。\r\nあの子は無事だろうか。\r\n大丈夫だと信じたい。でなければ、いますぐ舌を噛みちぎって愛する妻と子の待つあの世に行くという誘惑に屈してしまうだろう。\r\nなぜ……弟はあんなことをしたのだろう。どこで道を違えてしまったのだろうか。\r\nどれほど後悔してももう遅い。我が子はもうココにはいない。いなくなってしまっ\r\nた。\r\nこれはきっと、古くからの四ツ目神のタタリ……人間の業が生み出した罪のあらわれなのだ。\r\nしかし最後まであらがってみせる。決して屈しない。\r\n奪われた最愛を取り戻すまでは――。";
                break;
            case "12":
                this.goArchiveItemDetail.transform.FindChild("ArchiveImage").gameObject.GetComponent<UISprite>().spriteName = "archive_05";
                this.goArchiveItemDetail.transform.FindChild("ArchiveTitleText").gameObject.GetComponent<UILabel>().text = "？？？の手記・１６年前、１０月２９日";
                this.goTmp2.GetComponent<UILabel>().text = "？？？の手記・１６年前、１０月２９日\r\nここに監禁されてどれほどの時間がたっただろうか。\r\n窓もないこの部屋で、少しの水と残飯しか与えられず、起きている間は尋問を繰り返される。\r\n古くから続く、四ツ目の……相良の業をこの身にうけて、間もなく死ぬだろう。\r\n最期まで我が儘な俺をどうか許してほし\r\nい。\r\n我が子を守るという妻との約束を、すべて押し付けてしまうことを許してほしい。\r\n足枷をつける俺を許してほしい。\r\nせめて、２人が幸せであるようにと願う自分勝手を許してほしい。\r\n\r\n愛する我が子よ、どうか、幸せに――";
                break;
            case "13":
                this.goArchiveItemDetail.transform.FindChild("ArchiveImage").gameObject.GetComponent<UISprite>().spriteName = "archive_06";
                this.goArchiveItemDetail.transform.FindChild("ArchiveTitleText").gameObject.GetComponent<UILabel>().text = "結婚式の写真";
                this.goTmp2.GetComponent<UILabel>().text = "総一と真由子の結婚式の写真。\r\n幸せそうな２人が写っている。\r\n日付は２３年前になっている。\r\n\r\n";
                break;
            case "14":
                this.goArchiveItemDetail.transform.FindChild("ArchiveImage").gameObject.GetComponent<UISprite>().spriteName = "archive_07";
                this.goArchiveItemDetail.transform.FindChild("ArchiveTitleText").gameObject.GetComponent<UILabel>().text = "時戻しの書";
                this.goTmp2.GetComponent<UILabel>().text = "鏡に時の写しを浮かべ、生者の血を垂らし柏手をうって唱えよ\r\n\r\n現身の身にも心にも罪といふ罪あらじと\r\n四ツ目の魂　時を戻したまへと白すことを\r\n聞食せと\r\n恐み恐み白す\r\n";
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// ステージセレクトメニューを開く
    /// </summary>
    public void setStgSelectMenu()
    {
        // PlayingGame records the stage started last. startGameStart writes the stage number
        // there. A value of 0, which is what a missing key reads as, or 100, written by
        // resetPopUpNo, means nothing is pending, so the list opens directly.
        if(PlayerPrefs.GetInt("PlayingGame") == 100 || PlayerPrefs.GetInt("PlayingGame") == 0)
        {
            //ゲーム開始かプレイ終了後
            this.goStgSelectMenu.SetActive(true);
            this.goPopUpBack.SetActive(true);

            this.goStgSelectMenu.transform.FindChild("Scroll View").GetComponent<UIScrollView>().ResetPosition();
        }
        else if(PlayerPrefs.GetInt("PlayingGame") > 0 && PlayerPrefs.GetInt("PlayingGame") < 15)
        {
            //操作不能状態からへ移動した時で、プレイ中にここへ移動させられたとき
            this.setPopUp("【中断】したステージがあります。\r\n精神力を消費せずに【中断】したステージの最初からプレイしますか？\r\n\r\n※「いいえ」を選んだ場合、ステージを選びなおし、精神力を消費してプレイする事になります。","YesNo","Red");
            this.setPopUpBtnAddFunc("ReplayGamePop");
        }
    }

    /// <summary>
    /// セーブデータを初期化するボタンを押したとき
    /// </summary>
    public void setSyokika()
    {
        // The stage list is hidden before the confirmation popup appears. Yes runs All_delete and
        // No runs resetPopUp.
        AudioManager.instance._Play("button");
        this.goStgSelectMenu.SetActive(false);
        this.goPopUpBack.SetActive(false);
        this.setPopUp("プレイデータを初期化しますか？\r\n※ギャラリーやアーカイブも\r\n全て初期化されます。\r\nSHOPで購入した永久型のアイテムの\r\n効果は保持されます。","YesNo",string.Empty);
        this.setPopUpBtnAddFunc("Syokika");
    }

    /// <summary>
    /// ぽっぷあっぷを表示する
    /// </summary>
    public void setPopUp(string strPopMessage,string strBtnType,string strYesBtnColor)
    {
        // Each call instantiates a new popup under goMiddleObj and overwrites goPopUp without
        // destroying the old one. Callers that replace a popup therefore destroy goPopUp first.
        this.setMiddleObj("Common/PopUp",ref this.goPopUp);
        this.goPopUp.transform.FindChild("PopUpMessage").gameObject.GetComponent<UILabel>().text = strPopMessage;

        // Only the chosen button group is activated, and its buttons are left for
        // setPopUpBtnAddFunc. YesNo sets goTmp to the group, goTmp2 to Yes and goTmp3 to No. OK
        // and Kaifuku set only goTmp. Recovery sets goTmp2 to Recovery100 and goTmp3 to
        // Recovery20.
        if(strBtnType == "YesNo")
        {
            this.goPopUp.transform.FindChild("YesNo").gameObject.SetActive(true);
            this.goTmp  = this.goPopUp.transform.FindChild("YesNo").gameObject;
            this.goTmp2 = this.goTmp.transform.FindChild("Yes").gameObject;
            this.goTmp3 = this.goTmp.transform.FindChild("No").gameObject;
        }
        else if(strBtnType == "OK")
        {
            this.goPopUp.transform.FindChild("OK").gameObject.SetActive(true);
            this.goTmp = this.goPopUp.transform.FindChild("OK").gameObject;
            return;
        }
        else if(strBtnType == "Kaifuku")
        {
            this.goPopUp.transform.FindChild("Kaifuku").gameObject.SetActive(true);
            this.goTmp = this.goPopUp.transform.FindChild("Kaifuku").gameObject;
            return;
        }
        else if(strBtnType == "Recovery")
        {
            this.goPopUp.transform.FindChild("Recovery").gameObject.SetActive(true);
            this.goTmp  = this.goPopUp.transform.FindChild("Recovery").gameObject;
            this.goTmp2 = this.goTmp.transform.FindChild("Recovery100").gameObject;
            this.goTmp3 = this.goTmp.transform.FindChild("Recovery20").gameObject;

            // A ticket counter of 0 dims the matching button to alpha 120 and disables its
            // collider, so that ticket cannot be spent from this popup.
            if(AppManager.instance.iKaifukuTicketNum == 0)
            {
                this.goTmp2.GetComponent<UISprite>().color = new Color32(255,255,255,120);
                this.goTmp2.GetComponent<BoxCollider>().enabled = false;
            }
            else if(AppManager.instance.iKaifukuSenbeiTicketNum == 0)
            {
                this.goTmp3.GetComponent<UISprite>().color = new Color32(255,255,255,120);
                this.goTmp3.GetComponent<BoxCollider>().enabled = false;
            }
            return;
        }

        // Only the YesNo type reaches this point. When strYesBtnColor is anything but "Red", Yes
        // gets sprite button_yes and No gets button_no_red. With "Red", the prefab's own sprites
        // stay.
        if(strYesBtnColor != "Red")
        {
            this.goTmp2.GetComponent<UISprite>().spriteName = "button_yes";
            this.goTmp3.GetComponent<UISprite>().spriteName = "button_no_red";
        }
    }

    /// <summary>
    /// ぽっぷあっぷにボタンイベントを付与する
    /// </summary>
    public void setPopUpBtnAddFunc(string strPopUpType,string strTarget = "",string strTarget2 = "")
    {
        // Must run right after setPopUp, because it binds whatever goTmp, goTmp2 and goTmp3 hold
        // at that moment. Each case gives MyMethod.setBm the name of a method in this class and
        // its string arguments. A popup type not listed binds nothing.
        switch (strPopUpType)
        {
            case "ReplayGamePop":
                // The stage to replay is read from PlayingGame now, while the prompt is built, and
                // reaches startGameNoDownSutamina as its only argument. The popup's batu child is
                // also shown.
                MyMethod.setBm(ref this.goTmp2,"startGameNoDownSutamina",EnumBtnTarget.SceneManager,new string[]{PlayerPrefs.GetInt("PlayingGame").ToString()},false);
                MyMethod.setBm(ref this.goTmp3, "resetPopUpNo", EnumBtnTarget.SceneManager, new string[] { string.Empty }, false);
                this.goPopUp.transform.FindChild("batu").gameObject.SetActive(true);
                break;

            case "Syokika":
                MyMethod.setBm(ref this.goTmp2, "All_delete", EnumBtnTarget.SceneManager, new string[] { string.Empty }, false);
                MyMethod.setBm(ref this.goTmp3, "resetPopUp", EnumBtnTarget.SceneManager, new string[] { string.Empty }, false);
                break;

            case "ShokikaAfter":
                MyMethod.setBm(ref this.goTmp, "resetPopUp", EnumBtnTarget.SceneManager, new string[] { string.Empty }, false);
                break;

            case "Recovory":
                // Both buttons call startRecovoryPower. The arguments "1.0" and "0.2" choose which
                // ticket is spent and are also the amount added to the gauge.
                MyMethod.setBm(ref this.goTmp2, "startRecovoryPower", EnumBtnTarget.SceneManager, new string[] { "1.0" }, false);
                MyMethod.setBm(ref this.goTmp3, "startRecovoryPower", EnumBtnTarget.SceneManager, new string[] { "0.2" }, false);
                this.goPopUp.transform.FindChild("batu").gameObject.SetActive(true);
                break;

            case "RecovoryAfter":
                MyMethod.setBm(ref this.goTmp,"resetPopUpStgSelect",EnumBtnTarget.SceneManager,new string[]{string.Empty},false);
                break;

            case "startGamePop":
                // strTarget and strTarget2 are the stage number and its cost. They are forwarded
                // unchanged to startGameStart as elements 0 and 1.
                MyMethod.setBm(ref this.goTmp2,  "startGameStart", EnumBtnTarget.SceneManager, new string[] { strTarget,strTarget2 },false);
                MyMethod.setBm(ref this.goTmp3,  "resetPopUpStgSelect", EnumBtnTarget.SceneManager, new string[] { string.Empty },false);
                break;

            case "NotEnoughPower":
                // Yes leads to setKaifukuAction, which offers recovery or opens the shop depending
                // on the ticket counts.
                MyMethod.setBm(ref this.goTmp2,"setKaifukuAction",EnumBtnTarget.SceneManager,new string[]{strTarget,strTarget2},false);
                MyMethod.setBm(ref this.goTmp3,"resetPopUp",EnumBtnTarget.SceneManager,new string[]{string.Empty},false);
                break;

            case "SShatena":
                MyMethod.setBm(ref this.goTmp2,"showShopMenu",EnumBtnTarget.SceneManager,new string[]{strTarget,strTarget2},false);
                MyMethod.setBm(ref this.goTmp3,"resetPopUp",EnumBtnTarget.SceneManager,new string[]{string.Empty},false);
                break;

            case "SSExplainAfter":
                MyMethod.setBm(ref this.goTmp,"resetPopUpSSAfter",EnumBtnTarget.SceneManager,new string[]{string.Empty},false);
                break;

            case "HintAfter":
                MyMethod.setBm(ref this.goTmp,"resetPopUpStgSelect",EnumBtnTarget.SceneManager,new string[]{string.Empty},false);
                break;
            case "firstPop":
                MyMethod.setBm(ref this.goTmp,"resetPopUp",EnumBtnTarget.SceneManager,new string[]{string.Empty},false);
                break;

            default:
            break;
        }
    }

    /// <summary>
    /// アプリケーションを終了する
    /// </summary>
    private void ctrlSaikidou()
    {
        // Application.Quit ends the app in a built player and has no effect in the editor.
        Application.Quit();
    }

    /// <summary>
    /// 精神力が足りないときに回復ポップアップかショップを開く
    /// </summary>
    private void setKaifukuAction()
    {
        // With no tickets of either kind, the shop opens, and showShopMenu destroys the current
        // popup itself. Otherwise the popup is destroyed here and replaced by the Recovery popup.
        AudioManager.instance._Play("button");
        if(AppManager.instance.iKaifukuTicketNum == 0 && AppManager.instance.iKaifukuSenbeiTicketNum == 0)
        {
            this.showShopMenu();
        }
        else
        {
            Destroy(this.goPopUp);
            this.goPopUp = null;
            this.setPopUp("アイテムを使って\r\n精神力を全回復しますか？","Recovery",string.Empty);
            this.setPopUpBtnAddFunc("Recovory");
        }
    }

    /// <summary>
    /// ゲーム開始用の処理
    /// </summary>
    private IEnumerator startGameStart(string[] strTargetGameNum)
    {
        // strTargetGameNum[0] is the stage number and [1] its cost as a fraction of the gauge. For
        // example, a fill of 0.5 with cost "0.2" leaves 0.3, which is saved as Sutamina and shown
        // as about 30/100. With a fill of 0.1 the cost is not met: the not-enough popup replaces
        // the confirmation and the coroutine stops before PlayingGame is written.
        AppManager.instance.bGameStartFlg = true;
        // The cost applies only when getPPPurchase returns exactly "0"; any other value starts the
        // stage without touching the gauge.
        if(PPManager.instance.getPPPurchase("yotumegami_mugen_odango") == "0"){
            float fUsePower = this.goPowerGauge.GetComponent<UISprite>().fillAmount;
            fUsePower = this.setMarumeProccese(fUsePower);

            //もし必要精神力よりも溜まっている精神力が少ない場合は何も処理しない
            if(fUsePower < float.Parse(strTargetGameNum[1],CultureInfo.InvariantCulture))
            {
                AudioManager.instance._Play("button");
                Destroy(this.goPopUp);
                this.goPopUp = null;
                this.setPopUp("精神力が足りません\r\n今すぐ回復しますか？","YesNo","Red");
                this.setPopUpBtnAddFunc("NotEnoughPower");
                yield break;
            }

            this.goPowerGauge.GetComponent<UISprite>().fillAmount -= float.Parse(strTargetGameNum[1],CultureInfo.InvariantCulture);
            float fUsedPower = this.goPowerGauge.GetComponent<UISprite>().fillAmount;
            fUsedPower = this.setMarumeProccese(fUsedPower);
            PlayerPrefs.SetFloat("Sutamina",fUsedPower);
            PlayerPrefs.Save();

            fUsedPower *= 100.0f;
            this.goPowerText.GetComponent<UILabel>().text = fUsedPower.ToString() + "/100";
        }

        // PlayingGame is written before the four-second fade and stays set until something
        // rewrites it. Until then, setStgSelectMenu treats this stage as interrupted and offers
        // the free replay.
        PlayerPrefs.SetInt("PlayingGame",int.Parse(strTargetGameNum[0]));
        AudioManager.instance._Play("start");
        AudioManager.instance._StopEffect("title",3.0f);
        this.goAllNotActive.SetActive(true);
        this.goFade.SetActive(true);
        yield return new WaitForSeconds(4.0f);

        // iChallengeStgNum tells the next scene which stage to run, and the "Start" scene is
        // loaded through "Load".
        AppManager.instance.iChallengeStgNum = int.Parse(strTargetGameNum[0]);
        AppManager.instance.strLoadScene = "Start";
        AppManager.instance.setMoveScene("Load");
        AppManager.instance.bGameStartFlg = false;
    }
    private IEnumerator startGameNoDownSutamina(string[] strTargetGameNum)
    {
        // Used by the resume prompt. No cost is taken and PlayingGame is left as it is; the
        // current gauge is only re-saved after the four-second fade.
        AppManager.instance.bGameStartFlg = true;
        AudioManager.instance._Play("start");
        AudioManager.instance._StopEffect("title",3.0f);
        this.goAllNotActive.SetActive(true);
        this.goFade.SetActive(true);
        yield return new WaitForSeconds(4.0f);

        float fUsedPower = this.goPowerGauge.GetComponent<UISprite>().fillAmount;
        fUsedPower = this.setMarumeProccese(fUsedPower);
        PlayerPrefs.SetFloat("Sutamina",fUsedPower);
        PlayerPrefs.Save();

        AppManager.instance.iChallengeStgNum = int.Parse(strTargetGameNum[0]);
        AppManager.instance.strLoadScene = "Start";
        AppManager.instance.setMoveScene("Load");
        AppManager.instance.bGameStartFlg = false;
    }

    /// <summary>
    /// エンディング開始用の処理
    /// </summary>
    private IEnumerator startEnding(string[] strTargetGameNum)
    {
        // Uses the same fade and wait as startGameStart but takes no cost. It sets bEndingFlg and
        // iEndingNum from strTargetGameNum[0] and targets the "Game" scene instead of "Start".
        AppManager.instance.bGameStartFlg = true;
        AudioManager.instance._Play("start");
        AudioManager.instance._StopEffect("title",3.0f);
        this.goAllNotActive.SetActive(true);
        this.goFade.SetActive(true);
        yield return new WaitForSeconds(4.0f);

        float fUsedPower = this.goPowerGauge.GetComponent<UISprite>().fillAmount;
        fUsedPower = this.setMarumeProccese(fUsedPower);
        PlayerPrefs.SetFloat("Sutamina",fUsedPower);
        PlayerPrefs.Save();

        AppManager.instance.bEndingFlg = true;
        AppManager.instance.iEndingNum = int.Parse(strTargetGameNum[0]);
        AppManager.instance.strLoadScene = "Game";
        AppManager.instance.setMoveScene("Load");
        AppManager.instance.bGameStartFlg = false;
    }

    /// <summary>
    /// エンディングが解放されているか、及びエンディングのタイトルを表示する
    /// </summary>
    private void makeEDSelect()
    {
        // EndingFlg holds one character per ending. Only '1' characters are acted on, up to the
        // first 12, and character i unlocks child "ED"+(i+1), so index 0 maps to ED1. For example,
        // "110000000000" unlocks ED1 and ED2. Nothing is relocked here; resetEDCover does that.
        string strFlg = PlayerPrefs.GetString("EndingFlg");
        int iStgCount = 0;
        for(int i = 0; i < strFlg.Length; i++)
        {
            if(i > 11){
                break;
            }

            if(strFlg.Substring(i,1) == "1")
            {
                this.goTmp = this.goStgSelectMenu.transform.FindChild("Scroll View").gameObject;
                this.goTmp2 = this.goTmp.transform.FindChild("BtnBase").gameObject;
                this.goTmp3 = this.goTmp2.transform.FindChild("ED" + (i+1).ToString()).gameObject;
                this.goTmp3.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goTmp3.transform.FindChild("StgTitle").gameObject.SetActive(true);
                iStgCount++;
            }
        }

        // The Lock children of the goED6 and goED7 fields decide the extra titles. Both unlocked
        // shows the titles of goDammy and goDammy2. ED6 alone unlocked shows only goDammy2's
        // title, ED7 alone shows only goDammy's, and both locked shows neither.
        if(this.goED6.transform.FindChild("Lock").gameObject.activeSelf && this.goED7.transform.FindChild("Lock").gameObject.activeSelf){
        }
        else if(!this.goED6.transform.FindChild("Lock").gameObject.activeSelf && !this.goED7.transform.FindChild("Lock").gameObject.activeSelf){
            this.goDammy2.transform.FindChild("StgTitle").gameObject.SetActive(true);
            this.goDammy.transform.FindChild("StgTitle").gameObject.SetActive(true);
        }
        else if(!this.goED6.transform.FindChild("Lock").gameObject.activeSelf && this.goED7.transform.FindChild("Lock").gameObject.activeSelf)
        {
            this.goDammy2.transform.FindChild("StgTitle").gameObject.SetActive(true);
        }
        else if(this.goED6.transform.FindChild("Lock").gameObject.activeSelf && !this.goED7.transform.FindChild("Lock").gameObject.activeSelf)
        {
            this.goDammy.transform.FindChild("StgTitle").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// ステージセレクトメニューの生成
    /// </summary>
    public void makeStgSelect()
    {
        // The case is n = ClearStgNum + 1, and a missing key reads as 0, which selects case 1.
        // Each case uncovers the Lock and shows the title of every button up to stage n, with
        // exceptions: stage 11 is handled only by the Stg11Clear check below, cases 11 and 12 stop
        // at stage 10 and add stage 12 only when BunkiStg is "12", and cases 13 and 14 skip stage
        // 11. For example, ClearStgNum 3 selects case 4 and opens stages 1 to 4.
        switch (PlayerPrefs.GetInt("ClearStgNum") + 1)
        {
            case 1:
                this.goStg1Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg1Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                break;

            case 2:
                this.goStg1Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg1Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg2Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg2Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                break;

            case 3:
                this.goStg1Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg1Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg2Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg2Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg3Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg3Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                break;

            case 4:
                this.goStg1Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg1Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg2Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg2Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg3Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg3Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg4Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg4Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                break;

            case 5:
                this.goStg1Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg1Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg2Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg2Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg3Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg3Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg4Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg4Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg5Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg5Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                break;

            case 6:
                this.goStg1Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg1Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg2Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg2Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg3Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg3Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg4Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg4Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg5Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg5Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg6Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg6Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                break;

            case 7:
                this.goStg1Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg1Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg2Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg2Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg3Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg3Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg4Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg4Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg5Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg5Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg6Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg6Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg7Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg7Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                break;

            case 8:
                this.goStg1Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg1Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg2Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg2Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg3Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg3Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg4Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg4Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg5Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg5Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg6Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg6Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg7Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg7Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg8Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg8Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                break;

            case 9:
                this.goStg1Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg1Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg2Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg2Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg3Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg3Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg4Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg4Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg5Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg5Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg6Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg6Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg7Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg7Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg8Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg8Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg9Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg9Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                break;

            case 10:
                this.goStg1Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg1Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg2Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg2Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg3Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg3Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg4Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg4Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg5Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg5Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg6Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg6Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg7Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg7Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg8Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg8Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg9Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg9Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg10Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg10Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                break;

            case 11:
                this.goStg1Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg1Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg2Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg2Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg3Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg3Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg4Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg4Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg5Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg5Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg6Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg6Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg7Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg7Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg8Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg8Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg9Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg9Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg10Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg10Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);

                if(PlayerPrefs.GetString("BunkiStg") == "12")
                {
                    this.goStg12Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                    this.goStg12Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                }
                break;

            case 12:
                this.goStg1Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg1Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg2Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg2Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg3Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg3Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg4Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg4Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg5Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg5Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg6Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg6Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg7Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg7Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg8Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg8Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg9Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg9Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg10Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg10Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);

                if(PlayerPrefs.GetString("BunkiStg") == "12")
                {
                    this.goStg12Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                    this.goStg12Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                }
                break;

            case 13:
                this.goStg1Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg1Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg2Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg2Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg3Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg3Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg4Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg4Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg5Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg5Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg6Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg6Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg7Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg7Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg8Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg8Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg9Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg9Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg10Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg10Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg12Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg12Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg13Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg13Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                break;

            case 14:
                this.goStg1Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg1Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg2Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg2Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg3Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg3Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg4Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg4Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg5Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg5Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg6Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg6Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg7Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg7Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg8Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg8Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg9Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg9Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg10Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg10Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg12Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg12Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg13Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg13Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                this.goStg14Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                this.goStg14Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
                break;

            default:
                // Any value outside 1 to 14, for instance a clear count above 13, uncovers only
                // stage 1's Lock and leaves its title as it is.
                this.goStg1Btn.transform.FindChild("Lock").gameObject.SetActive(false);
                break;
        }

        // Stage 11 depends only on this flag. All_kaihou writes it as "1" and All_delete clears
        // it.
        if(PlayerPrefs.GetString("Stg11Clear") == "1")
        {
            this.goStg11Btn.transform.FindChild("Lock").gameObject.SetActive(false);
            this.goStg11Btn.transform.FindChild("StgTitle").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 中分類オブジェクトを設定する
    /// </summary>
    /// <param name="strPrefabPath">String prefab path.</param>
    protected void setMiddleObj(string strPrefabPath)
    {
        // Instantiates the prefab under goMiddleObj, then clears all three scratch fields, so no
        // reference is kept. Calling it between setPopUp and setPopUpBtnAddFunc would drop the
        // popup's buttons; startRecovoryPower calls it before setPopUp, which keeps them intact.
        this.goTmp = MyMethod.setInstantiate(strPrefabPath);
        MyMethod.setParrent(ref this.goTmp, ref this.goMiddleObj);
        this.tmpNull();
    }

    /// <summary>
    /// 中分類オブジェクトを設定し、対象のゲームオブジェクトに渡す
    /// </summary>
    /// <param name="strPrefabPath">String prefab path.</param>
    protected GameObject setMiddleObj(string strPrefabPath,ref GameObject goObj)
    {
        // Writes the new instance into the caller's field and also returns it. Whatever the field
        // held before is not destroyed here.
        goObj = MyMethod.setInstantiate(strPrefabPath);
        MyMethod.setParrent(ref goObj, ref this.goMiddleObj);
        return goObj;
    }

    /// <summary>
    /// 大分類オブジェクト(トップ)を設定し、対象のゲームオブジェクトに渡す
    /// </summary>
    /// <param name="strPrefabPath">String prefab path.</param>
    protected GameObject setTopObj(string strPrefabPath,ref GameObject goObj)
    {
        // Same as the ref overload of setMiddleObj but parents under goTopObj. setPanelObj below
        // does the same under goPannel.
        goObj = MyMethod.setInstantiate(strPrefabPath);
        MyMethod.setParrent(ref goObj, ref this.goTopObj);
        return goObj;
    }

    /// <summary>
    /// 大分類オブジェクト(パネル)を設定し、対象のゲームオブジェクトに渡す
    /// </summary>
    /// <param name="strPrefabPath">String prefab path.</param>
    protected GameObject setPanelObj(string strPrefabPath,ref GameObject goObj)
    {
        goObj = MyMethod.setInstantiate(strPrefabPath);
        MyMethod.setParrent(ref goObj, ref this.goPannel);
        return goObj;
    }

    /// <summary>
    /// 精神力を回復するコメントを表示する
    /// </summary>
    public void setRecovoryPower()
    {
        // Ignored while any popup is open. With at least one ticket, the recovery popup opens only
        // when the gauge is not exactly 1.0, and a full gauge just plays the button sound. With no
        // tickets, the shop opens instead.
        if(this.goPopUp != null)
        {
            return;
        }

        AudioManager.instance._Play("button");

        if(AppManager.instance.iKaifukuTicketNum != 0 || AppManager.instance.iKaifukuSenbeiTicketNum != 0)
        {
            if(this.goPowerGauge.GetComponent<UISprite>().fillAmount != 1.0f)
            {
                this.setPopUp("アイテムを使って\r\n精神力を全回復しますか？","Recovery",string.Empty);
                this.setPopUpBtnAddFunc("Recovory");
            }
        }
        else if(AppManager.instance.iKaifukuTicketNum == 0 && AppManager.instance.iKaifukuSenbeiTicketNum == 0)
        {
            this.showShopMenu();
        }
    }

    /// <summary>
    /// 精神力を全回復する
    /// </summary>
    public void startRecovoryPower(string[] strArrArgs)
    {
        // strArrArgs[0] is "1.0" or "0.2" from the Recovory binding. It selects which ticket
        // counter is decremented, saved and redisplayed, and is then added to fillAmount. For
        // example, a fill of 0.5 with "0.2" gives 0.7, shown as 70/100 and saved as 0.7.
        AudioManager.instance._Play("get");
        this.goParticle.SetActive(true);
        // The flash effect is created before setPopUp, because setMiddleObj(string) clears the
        // scratch fields that setPopUpBtnAddFunc reads next.
        this.setMiddleObj("Effect/FlashOne");

        Destroy(this.goPopUp);
        this.goPopUp = null;
        this.setPopUp("精神力を回復しました！","OK",string.Empty);
        this.setPopUpBtnAddFunc("RecovoryAfter");

        if(strArrArgs[0] == "1.0")
        {
            AppManager.instance.iKaifukuTicketNum -= 1;
            PlayerPrefs.SetInt("kaifuku_ticket_dango",AppManager.instance.iKaifukuTicketNum);
            this.goDangoNum.GetComponent<UILabel>().text = AppManager.instance.iKaifukuTicketNum.ToString();
        }
        else if(strArrArgs[0] == "0.2")
        {
            AppManager.instance.iKaifukuSenbeiTicketNum -= 1;
            PlayerPrefs.SetInt("kaifuku_ticket_senbei",AppManager.instance.iKaifukuSenbeiTicketNum);
            this.goSenbeiNum.GetComponent<UILabel>().text = AppManager.instance.iKaifukuSenbeiTicketNum.ToString();
        }

        this.goPowerGauge.GetComponent<UISprite>().fillAmount += float.Parse(strArrArgs[0],CultureInfo.InvariantCulture);
        float fPowerGauge = this.goPowerGauge.GetComponent<UISprite>().fillAmount;
        fPowerGauge = this.setMarumeProccese(fPowerGauge);
        fPowerGauge *= 100.0f;
        this.goPowerText.GetComponent<UILabel>().text = fPowerGauge.ToString() + "/100";
        // Sutamina is saved from the rounded percentage divided back by 100, so the stored
        // fraction matches the number on screen.
        PlayerPrefs.SetFloat("Sutamina",fPowerGauge / 100.0f);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 精神力テキスト表示用、小数点３桁以降を四捨五入する
    /// </summary>
    /// <returns>The marume proccese.</returns>
    /// <param name="fTargetNum">所定の数値.</param>
    private float setMarumeProccese(float fTargetNum)
    {
        // Rounds to two decimals only when the number's text form is longer than three characters.
        // For example, 0.5 gives "0.5", three characters, and is returned as is; 0.456 gives
        // "0.456" and becomes 0.46; 1 is returned unchanged. The rounding is done in double and
        // cast back to float.
        if(fTargetNum.ToString().Length > 3)
        {
            return (float)System.Math.Round(fTargetNum,2);
        }

        return fTargetNum;
    }

    /// <summary>
    /// 現在の精神力を保存する
    /// </summary>
    private void savePower()
    {
        // Shared by the quit and pause handlers. It rounds the gauge like the other save paths and
        // calls PlayerPrefs.Save so the value reaches storage.
        float fSavePower = this.goPowerGauge.GetComponent<UISprite>().fillAmount;
        fSavePower = this.setMarumeProccese(fSavePower);
        PlayerPrefs.SetFloat("Sutamina",fSavePower);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// アプリケーション終了時
    /// </summary>
    private void OnApplicationQuit()
    {
        this.savePower();
    }

    /// <summary>
    /// アプリケーションの一時停止
    /// </summary>
    private void OnApplicationPause(bool bStatus)
    {
        // Unity passes true when the app goes to the background, so the gauge is saved then.
        // Resuming, which passes false, saves nothing.
        if (bStatus)
        {
            this.savePower();
        }
    }

    /// <summary>
    /// プレイ情報を全て初期化する
    /// </summary>
    public void All_delete()
    {
        // Records an analytics event carrying AppManager.iProfileNum, then swaps the confirmation
        // popup for an OK popup that closes through resetPopUp.
        Analytics.CustomEvent("Mypage_Relese",new Dictionary<string,object>(){{"SyokikaBtn",AppManager.instance.iProfileNum}});
        AudioManager.instance._Play("button");
        Destroy(this.goPopUp);
        this.goPopUp = null;
        this.setPopUp("プレイデータを初期化しました","OK",string.Empty);
        this.setPopUpBtnAddFunc("ShokikaAfter");

        // Progress keys are deleted or reset to zero-filled strings of the lengths initSavePrefs
        // writes: 14 archive, 12 ending, and 9 plus 9 gallery characters. Purchase keys and ticket
        // counts are not touched, which matches the popup's message that permanent shop items
        // stay.
        PlayerPrefs.DeleteKey("ClearStgNum");
        PlayerPrefs.DeleteKey("PlayingGame");
        PlayerPrefs.SetString("ArchiveNew","");
        PlayerPrefs.SetString("GalleryNew","");
        PlayerPrefs.SetString("ArchiveItem","00000000000000");
        PlayerPrefs.SetString("EndingFlg","000000000000");
        PlayerPrefs.SetString("GalleryCard1Flg","000000000");
        PlayerPrefs.SetString("GalleryCard2Flg","000000000");

        PlayerPrefs.SetString("Stg11Clear","");
        PlayerPrefs.SetString("BunkiStg","");
        PlayerPrefs.SetString("item33get","");
        PlayerPrefs.SetString("item28get","");
        PlayerPrefs.SetString("IwaBroken","");
        PlayerPrefs.SetString("KagamiGet","");

        PlayerPrefs.SetString("Stg1Voice","");
        PlayerPrefs.SetString("soredemoSiritai","");
        PlayerPrefs.Save();
        AppManager.instance.bStg11Clear = true;
        // makeStgSelect and makeEDSelect only ever uncover buttons, so the covers are put back
        // here. Without this, buttons opened before the reset would stay open on screen.
        this.resetStgCover();
        this.resetEDCover();
    }

    /// <summary>
    /// ステージボタンのカバーを閉じた状態に戻す
    /// </summary>
    public void resetStgCover()
    {
        // Stage 1 is left uncovered, and only Lock children change; StgTitle children keep their
        // current state.
        this.goStg2Btn.transform.FindChild("Lock").gameObject.SetActive(true);
        this.goStg3Btn.transform.FindChild("Lock").gameObject.SetActive(true);
        this.goStg4Btn.transform.FindChild("Lock").gameObject.SetActive(true);
        this.goStg5Btn.transform.FindChild("Lock").gameObject.SetActive(true);
        this.goStg6Btn.transform.FindChild("Lock").gameObject.SetActive(true);
        this.goStg7Btn.transform.FindChild("Lock").gameObject.SetActive(true);
        this.goStg8Btn.transform.FindChild("Lock").gameObject.SetActive(true);
        this.goStg9Btn.transform.FindChild("Lock").gameObject.SetActive(true);
        this.goStg10Btn.transform.FindChild("Lock").gameObject.SetActive(true);
        this.goStg11Btn.transform.FindChild("Lock").gameObject.SetActive(true);
        this.goStg12Btn.transform.FindChild("Lock").gameObject.SetActive(true);
        this.goStg13Btn.transform.FindChild("Lock").gameObject.SetActive(true);
        this.goStg14Btn.transform.FindChild("Lock").gameObject.SetActive(true);
    }

    /// <summary>
    /// エンディングボタンのカバーを閉じた状態に戻す
    /// </summary>
    public void resetEDCover()
    {
        this.goED1.transform.FindChild("Lock").gameObject.SetActive(true);
        this.goED2.transform.FindChild("Lock").gameObject.SetActive(true);
        this.goED3.transform.FindChild("Lock").gameObject.SetActive(true);
        this.goED4.transform.FindChild("Lock").gameObject.SetActive(true);
        this.goED5.transform.FindChild("Lock").gameObject.SetActive(true);
        this.goED6.transform.FindChild("Lock").gameObject.SetActive(true);
        this.goED7.transform.FindChild("Lock").gameObject.SetActive(true);
        this.goED8.transform.FindChild("Lock").gameObject.SetActive(true);
        this.goED9.transform.FindChild("Lock").gameObject.SetActive(true);
        this.goED10.transform.FindChild("Lock").gameObject.SetActive(true);
        this.goED11.transform.FindChild("Lock").gameObject.SetActive(true);
        this.goED12.transform.FindChild("Lock").gameObject.SetActive(true);
    }

    /// <summary>
    /// 全てのステージ開始を可能にする
    /// </summary>
    public void All_kaihou()
    {
        // Writes every ending and gallery flag as '1' and sets Stg11Clear. A ClearStgNum of 13
        // makes makeStgSelect take its case 14, the branch that opens buttons 1 to 10 and 12 to
        // 14. Nothing on screen is refreshed here and no Save is called.
        AudioManager.instance._Play("button");
        PlayerPrefs.SetString("EndingFlg","111111111111");
        PlayerPrefs.SetString("GalleryCard1Flg","111111111");
        PlayerPrefs.SetString("GalleryCard2Flg","111111111");
        PlayerPrefs.SetString("Stg11Clear","1");
        PPManager.instance.setPP("ClearStgNum",13);
    }

    /// <summary>
    /// ステージ選択用のダイアログを閉じる
    /// </summary>
    private void resetPopUpStgSelect()
    {
        // Closes the popup and returns to the stage list, rebuilding its covers. It also restores
        // the header that startGamePop hides and turns off the particle effect that
        // startRecovoryPower shows.
        AudioManager.instance._Play("cancel");
        this.goPopUpBack.SetActive(true);
        this.goStgSelectMenu.SetActive(true);
        this.makeEDSelect();
        this.makeStgSelect();
        this.goHeaderBack.SetActive(true);
        if (this.goParticle.activeSelf) 
        {
            this.goParticle.SetActive(false);
        }
        Destroy(this.goPopUp);
        this.goPopUp = null;
    }

    /// <summary>
    /// ステージ選択用のダイアログを開きなおす
    /// </summary>
    private void resetPopUpNo()
    {
        AudioManager.instance._Play("cancel");
        // PlayingGame must become 100 before setStgSelectMenu runs. With the old stage number
        // still stored, it would show the resume prompt again instead of the list.
        PlayerPrefs.SetInt("PlayingGame",100);
        this.setStgSelectMenu();
        this.makeEDSelect();
        this.makeStgSelect();

        this.goTmp = this.goStgSelectMenu.transform.FindChild("Scroll View").gameObject;
        this.goTmp.GetComponent<UIScrollView>().ResetPosition();

        this.tmpNull();
        Destroy(this.goPopUp);
        this.goPopUp = null;
    }

    /// <summary>
    /// ぽっぷをリセットする
    /// </summary>
    private void resetPopUp()
    {
        // General close. Each overlay is switched off only if it is on, and goPopUp is destroyed
        // and set to null so that setRecovoryPower's null check passes again.
        AudioManager.instance._Play("cancel");
        this.goHeaderBack.SetActive(true);
        if (this.goParticle.activeSelf) 
        {
            this.goParticle.SetActive(false);
        }
        
        if(this.goGrayScreen.activeSelf) 
        {
            this.goGrayScreen.SetActive(false);
        }

        if(this.goPopUpBack.activeSelf) 
        {
            this.goPopUpBack.SetActive(false);
        }

        Destroy(this.goPopUp);
        this.goPopUp = null;
    }

    /// <summary>
    /// ぽっぷをリセットする
    /// </summary>
    private void resetPopUpSSAfter()
    {
        // After the short-story explanation the shop is reopened instead of returning to the page.
        // showShopMenu destroys and clears goPopUp when it is still set.
        AudioManager.instance._Play("cancel");
        this.showShopMenu();

        if (this.goParticle.activeSelf) 
        {
            this.goParticle.SetActive(false);
        }
            
        Destroy(this.goPopUp);
        this.goPopUp = null;
    }

    /// <summary>
    /// 一時格納用ゲームオブジェクトを格納しなおす
    /// </summary>
    protected void tmpNull()
    {
        this.goTmp  = null;
        this.goTmp2 = null;
        this.goTmp3 = null;
    }

    /// <summary>
    /// strArrArgs[0] is the stage number and [1] the cost fraction. Owners of the unlimited item
    /// skip the confirmation, and the coroutine starts at once. Otherwise the list is hidden and a
    /// Yes/No popup shows the stage title and the cost times 100, so "0.2" reads as 20; Yes then
    /// runs startGameStart with the same two strings.
    /// </summary>
    private void startGamePop(string[] strArrArgs)
    {
        if(PPManager.instance.getPPPurchase("yotumegami_mugen_odango") == "1"){
            this.goStgSelectMenu.SetActive(false);
            this.goPopUpBack.SetActive(false);
            StartCoroutine("startGameStart", strArrArgs);
        }
        else{
            AudioManager.instance._Play("button");
            this.goStgSelectMenu.SetActive(false);
            this.goPopUpBack.SetActive(false);
            this.setPopUp(this.makeStgTitleText(strArrArgs[0]) + "\r\n精神力を" + float.Parse(strArrArgs[1],CultureInfo.InvariantCulture) * 100.0f + "消費してプレイします。","YesNo","Red");
            this.setPopUpBtnAddFunc("startGamePop",strArrArgs[0],strArrArgs[1]);
            // Changes the draw depth of the popup's GrayScreen child and hides the header while
            // the confirmation is open. resetPopUpStgSelect and resetPopUp show the header again.
            this.goPopUp.transform.FindChild("GrayScreen").gameObject.GetComponent<UISprite>().depth = 9;
            this.goHeaderBack.SetActive(false);
        }
    }

    private string makeStgTitleText(string strStgNum)
    {
        // Maps stage keys "1" to "14" to their display titles; any other key returns an empty
        // string, which leaves the confirmation text starting with the line break.
        string strTitle = string.Empty;

        switch (strStgNum)
        {
            case "1":
                strTitle = "四ツ目神社";
                break;
            case "2":
                strTitle = "手水舎";
                break;
            case "3":
                strTitle = "楼門";
                break;
            case "4":
                strTitle = "東京";
                break;
            case "5":
                strTitle = "相良家";
                break;
            case "6":
                strTitle = "巻物";
                break;
            case "7":
                strTitle = "炭と筆";
                break;
            case "8":
                strTitle = "形代";
                break;
            case "9":
                strTitle = "此岸帰り";
                break;
            case "10":
                strTitle = "四ツ目神";
                break;
            case "11":
                strTitle = "別れ";
                break;
            case "12":
                strTitle = "相良家の過去";
                break;
            case "13":
                strTitle = "悠真";
                break;
            case "14":
                strTitle = "タガタ";
                break;

            default:
                break;
        }

        return strTitle;
    }



    private void showShopMenu()
    {
        // Logs an analytics event, closes any open popup, then shows the shop with prices from
        // AppManager. Label order is not item order: labels 1 to 6 take the prices of items 1, 6,
        // 2, 3, 4 and 5. The two checks run last so their purchased text overwrites these prices.
        string strEventName = "Mypage_Relese";
        Dictionary<string, object> dicEventData = new Dictionary<string, object>();
        dicEventData.Add("showShopMenu", "1");
        Analytics.CustomEvent (strEventName, dicEventData);
        AudioManager.instance._Play("button");
        if(this.goPopUp != null)
        {
            Destroy(this.goPopUp);
            this.goPopUp = null;
        }
        this.goKakinMenu.SetActive(true);
        this.goGrayScreen.SetActive(true);
        this.goPlaceLabel1.GetComponent<UILabel>().text = AppManager.instance.strItem1Price;
        this.goPlaceLabel2.GetComponent<UILabel>().text = AppManager.instance.strItem6Price;
        this.goPlaceLabel3.GetComponent<UILabel>().text = AppManager.instance.strItem2Price;
        this.goPlaceLabel4.GetComponent<UILabel>().text = AppManager.instance.strItem3Price;
        this.goPlaceLabel5.GetComponent<UILabel>().text = AppManager.instance.strItem4Price;
        this.goPlaceLabel6.GetComponent<UILabel>().text = AppManager.instance.strItem5Price;
        this.chkKakinPurchased();
        this.chkAllNonActiveBtn();
    }

    private void closeShopMenu()
    {
        AudioManager.instance._Play("cancel");
        this.goKakinMenu.SetActive(false);
        this.goGrayScreen.SetActive(false);
    }

    private void showSS()
    {
        AudioManager.instance._Play("button");
        // Instantiates a fresh short-story set into goSSSet, replacing the reference held until
        // now. Its Lockmoji child is hidden only when EndingFlg is twelve '1' characters, meaning
        // every ending is open.
        this.setMiddleObj("Common/SSSet",ref this.goSSSet);

        if(PlayerPrefs.GetString("EndingFlg") == "111111111111")
        {
            this.goSSSet.transform.FindChild("Lockmoji").gameObject.SetActive(false);
        }

        this.goGrayScreen.SetActive(true);
    }

    private void showSSExplain()
    {
        AudioManager.instance._Play("button");
        // The shop is hidden, not destroyed. SSExplainAfter binds OK to resetPopUpSSAfter, which
        // shows the shop again.
        this.goKakinMenu.SetActive(false);
        this.setPopUp("特別ショートストーリーとは？\r\n四ツ目神をもっと楽しみたい人向けの\r\n追加コンテンツです。\r\n[ff0000]【ショップでストーリーを購入】[-]し\r\n[ff0000]【全エンディング】[-]を見ると\r\n特別ショートストーリーが開放されます。\r\n\r\n本編で語られなかった過去や\r\n四ツ目神のキャラの日常を\r\n９キャラ分詰めあわせた特別パックです！","OK",string.Empty);
        this.setPopUpBtnAddFunc("SSExplainAfter");
    }

    private void closeSS()
    {
        AudioManager.instance._Play("cancel");
        // Destroys whatever goSSSet currently refers to: either the scene's own set or one made by
        // showSS or showSShatena.
        Destroy(this.goSSSet);
        this.goSSSet = null;
        this.goGrayScreen.SetActive(false);
    }

    private void showHint(string[] strArrArgs)
    {
        // strArrArgs[0] is a button key such as "ED1" or "Stg10". Each listed key opens an OK
        // popup with its hint, and HintAfter makes the button return to the stage list through
        // resetPopUpStgSelect.
        AudioManager.instance._Play("button");
        this.goStgSelectMenu.SetActive(false);
        switch (strArrArgs[0])
        {
            case "ED1":
                this.setPopUp("約束を忘れた愚か者に開かれる道","OK",string.Empty);
                this.setPopUpBtnAddFunc("HintAfter");
                break;

            case "ED2":
                this.setPopUp("己の大事なもの正しく答えられなかった者に開かれる道","OK",string.Empty);
                this.setPopUpBtnAddFunc("HintAfter");
                break;

            case "ED3":
                this.setPopUp("全てを振り払った者に開かれる道","OK",string.Empty);
                this.setPopUpBtnAddFunc("HintAfter");
                break;

            case "Stg10":
                this.setPopUp("救いを求める声に“２度”答え\r\n不幸を恐れず真実を追求せんとする者に\r\n開かれる道","OK",string.Empty);
                this.setPopUpBtnAddFunc("HintAfter");
                break;

            case "ED4":
                this.setPopUp("約束を忘れた、愚かで慈悲深い者に\r\n開かれる道","OK",string.Empty);
                this.setPopUpBtnAddFunc("HintAfter");
                break;

            case "ED5":
                this.setPopUp("抗う術を知らなかった者に開かれる道","OK",string.Empty);
                this.setPopUpBtnAddFunc("HintAfter");
                break;

            case "Stg11":
                this.setPopUp("“写し”を捧げた者に開かれる道","OK",string.Empty);
                this.setPopUpBtnAddFunc("HintAfter");
                break;

            case "ED7":
                this.setPopUp("ED3とED6を見て、“ある事実”を知り\r\n自分の居場所がなくなった者に\r\n開かれる道","OK",string.Empty);
                this.setPopUpBtnAddFunc("HintAfter");
                break;

            case "Stg12":
                this.setPopUp("ED3、ED5、ED6、ED7を見て\r\n“守り”の謎を解いた者に\r\n開かれる道","OK",string.Empty);
                this.setPopUpBtnAddFunc("HintAfter");
                break;

            case "ED8":
                this.setPopUp("自立した者に開かれる道","OK",string.Empty);
                this.setPopUpBtnAddFunc("HintAfter");
                break;

            case "ED9":
                this.setPopUp("共生した者に開かれる道","OK",string.Empty);
                this.setPopUpBtnAddFunc("HintAfter");
                break;

            case "Stg14":
                this.setPopUp("ED8かED9を見た者が、“鏡”を前に\r\n開かれる道","OK",string.Empty);
                this.setPopUpBtnAddFunc("HintAfter");
                break;

            case "ED10":
                this.setPopUp("抗う術を知らなかった者に開かれる道","OK",string.Empty);
                this.setPopUpBtnAddFunc("HintAfter");
                break;

            case "ED11":
                this.setPopUp("“鏡”に面する前に\r\n“聖なる剣”を手に入れよ\r\n“写し”で道は分かれるだろう","OK",string.Empty);
                this.setPopUpBtnAddFunc("HintAfter");
                break;

            case "ED12":
                this.setPopUp("“鏡”に面する前に\r\n“聖なる剣”を手に入れよ\r\n“写し”で道は分かれるだろう","OK",string.Empty);
                this.setPopUpBtnAddFunc("HintAfter");
                break;

            default:
                break;
        }
    }

    private void showSShatena()
    {
        AudioManager.instance._Play("button");
        // With the short story owned, the set opens directly. Otherwise a Yes/No popup offers the
        // shop, and SShatena binds Yes to showShopMenu and No to resetPopUp.
        if(PPManager.instance.getPPPurchase("yotumegami_short_story") == "1")
        {
            this.setMiddleObj("Common/SSSet",ref this.goSSSet);
        }
        else
        {
            this.setPopUp("特別ショートストーリーは\r\nショップで購入する事ができます。\r\nショップへ行きますか？","YesNo",string.Empty);
            this.setPopUpBtnAddFunc("SShatena");
        }
    }

    /// <summary>
    /// 特別ショートストーリーを購入した場合、ページを移動する
    /// </summary>
    protected IEnumerator scGoToShortStory(string[] strArrArgs)
    {
        // Input is blocked and a fade-out prefab is created. After three seconds, strArrArgs[0]
        // becomes AppManager.iProfileNum, bProfileFlg is set, and the "Game" scene is loaded
        // through "Load".
        this.goAllNotActive.SetActive(true);
        this.setMiddleObj("Common/FadeOut");
        AudioManager.instance._Play("button");
        yield return new WaitForSeconds(3.0f);
        AppManager.instance.iProfileNum = int.Parse(strArrArgs[0]);
        AppManager.instance.bProfileFlg = true;
        AppManager.instance.strLoadScene = "Game";
        AppManager.instance.setMoveScene("Load");
    }

    #region デバッグ用

    private void debugPuratina()
    {
        // Marks all four individual items as bought through PPManager, sets the matching
        // AppManager flags, and puts the screen into the same unlimited state Start uses.
        PPManager.instance.setPPPurchase("yotumegami_mugen_odango");
        PPManager.instance.setPPPurchase("yotumegami_short_story");
        PPManager.instance.setPPPurchase("yotumegami_skip");
        PPManager.instance.setPPPurchase("yotumegami_noad");
        AppManager.instance.bkakinSkipBtn = true;
        AppManager.instance.bkakinNoAd = true;
        AppManager.instance.bMugenDango = true;
        this.goPowerGauge.GetComponent<UISprite>().fillAmount = 1.0f;
        this.goPowerText.GetComponent<UILabel>().text = "∞";
        this.goDango.SetActive(false);
        this.goSenbei.SetActive(false);
    }

    private void debugMugenDango()
    {
        // Does the unlimited-item part of debugPuratina on its own: records the purchase, sets
        // bMugenDango and shows the full infinity gauge.
        PPManager.instance.setPPPurchase("yotumegami_mugen_odango");
        AppManager.instance.bMugenDango = true;
        this.goDango.SetActive(false);
        this.goSenbei.SetActive(false);
        this.goPowerGauge.GetComponent<UISprite>().fillAmount = 1.0f;
        this.goPowerText.GetComponent<UILabel>().text = "∞";
    }

    private void debugSS()
    {
        PPManager.instance.setPPPurchase("yotumegami_short_story");
    }

    private void debugSkip()
    {
        PPManager.instance.setPPPurchase("yotumegami_skip");
        AppManager.instance.bkakinSkipBtn = true;
    }

    private void debugDango()
    {
        // Adds one ticket and saves the count, but the on-screen counter is not refreshed here.
        AppManager.instance.iKaifukuTicketNum += 1;
        PlayerPrefs.SetInt("kaifuku_ticket_dango",AppManager.instance.iKaifukuTicketNum);
    }

    #endregion
    #region 初期化関係

    /// <summary>
    /// 初回起動時は対象の記録がセーブされていない
    /// このため、あらかじめ空の状態をインスタンス化する必要がある
    /// </summary>
    private void initSavePrefs()
    {
        // String lengths match the readers: 14 archive characters for setArchiveMenu's 14 buttons
        // and 12 ending characters for makeEDSelect's 12. The purchase keys start as "0" and the
        // date keys as 0. The Save at the end also commits the FirstKidou value Start wrote just
        // before the call.
        PlayerPrefs.SetString("ArchiveItem","00000000000000");
        PlayerPrefs.SetString("EndingFlg","000000000000");
        PlayerPrefs.SetString("GalleryCard1Flg","000000000");
        PlayerPrefs.SetString("GalleryCard2Flg","000000000");
        PlayerPrefs.SetString("Stg11Clear","0");
        PlayerPrefs.SetString("yotumegami_mugen_odango","0");
        PlayerPrefs.SetString("yotumegami_short_story","0");
        PlayerPrefs.SetString("yotumegami_skip","0");
        PlayerPrefs.SetString("yotumegami_noad","0");
        PlayerPrefs.SetFloat("Sutamina",100.0f);
        PlayerPrefs.SetInt("BeforeYear",0);
        PlayerPrefs.SetInt("BeforeMonth",0);
        PlayerPrefs.SetInt("BeforeDay",0);
        PlayerPrefs.Save();
    }

    #endregion

    private void chkKakinPurchased()
    {
        // The platinum set marks all six slots purchased, disables all six colliders and returns.
        // Otherwise each owned item marks its own slot, and the unlimited item covers both slots 2
        // and 3.
        if(PPManager.instance.getPPPurchase("yotumegami_platinum_set") == "1"){
            this.goPlaceLabel1.GetComponent<UILabel>().text = AppManager.instance.strItemPurchased;
            this.goPlaceLabel2.GetComponent<UILabel>().text = AppManager.instance.strItemPurchased;
            this.goPlaceLabel3.GetComponent<UILabel>().text = AppManager.instance.strItemPurchased;
            this.goPlaceLabel4.GetComponent<UILabel>().text = AppManager.instance.strItemPurchased;
            this.goPlaceLabel5.GetComponent<UILabel>().text = AppManager.instance.strItemPurchased;
            this.goPlaceLabel6.GetComponent<UILabel>().text = AppManager.instance.strItemPurchased;
            this.goKakinBtn1Lock.GetComponent<BoxCollider>().enabled = false;
            this.goKakinBtn2Lock.GetComponent<BoxCollider>().enabled = false;
            this.goKakinBtn3Lock.GetComponent<BoxCollider>().enabled = false;
            this.goKakinBtn4Lock.GetComponent<BoxCollider>().enabled = false;
            this.goKakinBtn5Lock.GetComponent<BoxCollider>().enabled = false;
            this.goKakinBtn6Lock.GetComponent<BoxCollider>().enabled = false;
            return;
        }

        if(PPManager.instance.getPPPurchase("yotumegami_mugen_odango") == "1"){
            this.goPlaceLabel2.GetComponent<UILabel>().text = AppManager.instance.strItemPurchased;
            this.goPlaceLabel3.GetComponent<UILabel>().text = AppManager.instance.strItemPurchased;
            this.goKakinBtn2Lock.GetComponent<BoxCollider>().enabled = false;
            this.goKakinBtn3Lock.GetComponent<BoxCollider>().enabled = false;
        }

        if(PPManager.instance.getPPPurchase("yotumegami_short_story") == "1"){
            this.goPlaceLabel4.GetComponent<UILabel>().text = AppManager.instance.strItemPurchased;
            this.goKakinBtn4Lock.GetComponent<BoxCollider>().enabled = false;
        }

        if(PPManager.instance.getPPPurchase("yotumegami_skip") == "1"){
            this.goPlaceLabel5.GetComponent<UILabel>().text = AppManager.instance.strItemPurchased;
            this.goKakinBtn5Lock.GetComponent<BoxCollider>().enabled = false;
        }

        if(PPManager.instance.getPPPurchase("yotumegami_noad") == "1"){
            this.goPlaceLabel6.GetComponent<UILabel>().text = AppManager.instance.strItemPurchased;
            this.goKakinBtn6Lock.GetComponent<BoxCollider>().enabled = false;
        }
    }

    private void chkAllNonActiveBtn()
    {
        // When every individual item is owned (no-ad, skip, unlimited and short story) and
        // bPlatinaSet is false, slot 1 for the set is also shown as purchased and its collider
        // disabled.
        if(AppManager.instance.bkakinNoAd && AppManager.instance.bkakinSkipBtn && AppManager.instance.bMugenDango && PPManager.instance.getPPPurchase("yotumegami_short_story") == "1" && !AppManager.instance.bPlatinaSet){
            this.goPlaceLabel1.GetComponent<UILabel>().text = AppManager.instance.strItemPurchased;
            this.goKakinBtn1Lock.GetComponent<BoxCollider>().enabled = false;
        }
    }

    private void showArisuDetail()
    {
        AudioManager.instance._Play("button");
        // Opens the detail prefab over the gray screen. closeArisuDetail destroys it, clears the
        // field and hides the gray screen again.
        this.setMiddleObj("Common/arisuDetail",ref this.goArisuDetail);
        this.goGrayScreen.SetActive(true);
    }

    private void closeArisuDetail()
    {
        AudioManager.instance._Play("cancel");
        this.goGrayScreen.SetActive(false);
        Destroy(this.goArisuDetail);
        this.goArisuDetail = null;
    }
}
