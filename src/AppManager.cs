/*
 * Holds game-wide state on one object that survives scene loads. That state covers the stage being
 * played, ticket counts, purchase flags, flags asking a scene to open a short story or an ending,
 * the next scene for Load, today's date and the shop price labels. Awake publishes the object
 * through the static instance and marks it to be kept, and setMoveScene only hands the name to the
 * scene loader.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

/// <summary>
/// シーンをまたいで保持するゲーム全体の状態
/// </summary>
public class AppManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if a second AppManager woke, the later one would win, but the example host
    /// builds only one.
    /// </summary>
    public static AppManager instance;

    public int iChallengeStgNum;                         //挑戦中のステージ番号
    public int iKaifukuTicketNum;                        //おだんごの数
    public int iKaifukuSenbeiTicketNum;                  //おせんべいの数
    public bool bkakinNoAd;                              //広告削除を購入済み
    public bool bkakinSkipBtn;                           //スキップを購入済み
    public bool bMugenDango;                             //無限おだんごを購入済み
    public bool bPlatinaSet;                             //プラチナセットを購入済み
    public bool bGameStartFlg;                           //ステージ開始処理中
    public bool bProfileFlg;                             //ショートストーリーを開く
    public int iProfileNum;                              //開くショートストーリーのプロフィール番号
    public bool bEndingFlg;                              //エンディングを開く
    public int iEndingNum;                               //開くエンディング番号
    public bool bStg11Clear;
    public string strLoadScene;                          //Loadシーンの次に読み込むシーン
    public int iYear;
    public int iMonth;
    public int iDay;
    public string strItem1Price = "¥600";                //ショップの価格表示
    public string strItem2Price = "¥360";
    public string strItem3Price = "¥240";
    public string strItem4Price = "¥240";
    public string strItem5Price = "¥240";
    public string strItem6Price = "¥120";
    public string strItemPurchased = "購入済み";

    /// <summary>
    /// 起動時に一度だけ。今日の日付を持つ
    /// </summary>
    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this.gameObject);
        // The date is read once, so it stays the same however long the program runs.
        DateTime dtToday = DateTime.Today;
        this.iYear = dtToday.Year;
        this.iMonth = dtToday.Month;
        this.iDay = dtToday.Day;
    }

    /// <summary>
    /// 指定のシーンへ移動する
    /// </summary>
    public void setMoveScene(string strSceneName)
    {
        SceneManager.LoadScene(strSceneName);
    }
}
