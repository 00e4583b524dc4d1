/*
 * Base for xUnit tests that drive the example program one command line at a time and then inspect
 * the scene objects it created. Every test starts from an empty scene and an empty save. Tests run
 * one after another because they all share static engine state, PlayerPrefs and Console.Out.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// 例のプログラムと同じ道筋でシーンを動かすテストの土台。毎回、空のセーブと空のシーンから始める
/// </summary>
public abstract class SceneTest
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this reset runs before every test.
    /// </summary>
    protected SceneTest()
    {
        foreach (GameObject go in EngineHost.roots)
        {
            UnityEngine.Object.Destroy(go);
        }
        EngineHost.strLoadedScene = null;
        EngineHost.bQuit = false;
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// 2回目以降の起動のセーブ: 何も購入していない
    /// </summary>
    protected static void savedGame(float fSutamina, int iDango, int iSenbei)
    {
        PlayerPrefs.SetString("FirstKidou", "1");
        foreach (string strKey in new[] { "yotumegami_mugen_odango", "yotumegami_short_story", "yotumegami_skip", "yotumegami_noad" })
        {
            PlayerPrefs.SetString(strKey, "0");
        }
        PlayerPrefs.SetFloat("Sutamina", fSutamina);
        PlayerPrefs.SetInt("kaifuku_ticket_dango", iDango);
        PlayerPrefs.SetInt("kaifuku_ticket_senbei", iSenbei);
    }

    /// <summary>
    /// My Pageを経てステージiStageの結果画面を開く。広告は切っておく(bAdsで入れる)
    /// </summary>
    protected static string openResult(int iStage, bool bAds = false)
    {
        run("scene Mypage");
        AppManager.instance.iChallengeStgNum = iStage;
        // Stage and ad setting go in between the two scene loads so that the Result scene reads
        // them; bAds false sets bkakinNoAd true.
        AppManager.instance.bkakinNoAd = !bAds;
        return run("scene Result");
    }

    /// <summary>
    /// 例のコマンドを一行実行し、その間に出た表示を返す
    /// </summary>
    protected static string run(string strLine)
    {
        TextWriter twOut = Console.Out;
        StringWriter swPrinted = new StringWriter();
        // Captures everything Program.run prints; the finally block puts the real writer back even
        // if the command throws.
        Console.SetOut(swPrinted);
        try
        {
            Program.run(strLine);
        }
        finally
        {
            Console.SetOut(twOut);
        }
        return swPrinted.ToString();
    }

    /// <summary>
    /// 表示中のラベルの文字
    /// </summary>
    protected static string text(string strName) => GameObject.Find(strName).GetComponent<UILabel>().text;

    /// <summary>
    /// その名前のオブジェクトが表示中か
    /// </summary>
    protected static bool shown(string strName) => GameObject.Find(strName) != null;

    /// <summary>
    /// ボタンの鍵が表示中か
    /// </summary>
    protected static bool locked(string strBtn) => GameObject.Find(strBtn).transform.FindChild("Lock").gameObject.activeSelf;

    /// <summary>
    /// ボタンのタイトルが表示中か
    /// </summary>
    protected static bool titled(string strBtn) => GameObject.Find(strBtn).transform.FindChild("StgTitle").gameObject.activeSelf;

    /// <summary>
    /// ゲームが頼んだシーンと、Loadの次に読むシーン
    /// </summary>
    protected static string asked() => EngineHost.strLoadedScene + "/" + AppManager.instance.strLoadScene;
}
