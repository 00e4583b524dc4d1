/*
 * Checks the Result scene the same way: a seeded save, then openResult with a stage number or a
 * scripted scene change. Commands and assertions follow on labels, PlayerPrefs, AppManager fields
 * and requested loads. Covered are the stage banner and music, and the daily rewarded-video offer
 * keyed on the stored date. Also covered are the next-stage flow with its cost, branching and
 * stamina shortage, item recovery, panels that hide the native ad, help paging, and the save and
 * debug actions.
 */
using UnityEngine;
using Xunit;

public class ResultTests : SceneTest
{
    [Fact]
    public void theResultShowsTheStageMusicItemsAndStamina()
    {
        // savedGame(0.45f, 2, 3) appears as "2", "3", "45/100". openResult(2) shows the start02
        // banner with stageclear music in place of title, and the native ad stays hidden.
        savedGame(0.45f, 2, 3);
        openResult(2);
        Assert.Equal("start02", GameObject.Find("ResultTitle").GetComponent<UISprite>().spriteName);
        Assert.True(AudioManager.instance.isPlaySound("stageclear"));
        Assert.False(AudioManager.instance.isPlaySound("title"));
        Assert.Equal(new[] { "2", "3", "45/100" }, new[] { text("DangoNum"), text("SenbeiNum"), text("PowerText") });
        Assert.False(shown("NendNetiveAd"));
    }

    [Fact]
    public void twoDigitStagesAndUnlimitedOwners()
    {
        savedGame(0.45f, 2, 3);
        PlayerPrefs.SetString("yotumegami_mugen_odango", "1");
        // The banner pads stage numbers to two digits, so 12 gives start12 just as 2 gave start02.
        openResult(12);
        Assert.Equal("start12", GameObject.Find("ResultTitle").GetComponent<UISprite>().spriteName);
        Assert.Equal("∞", text("PowerText"));
        Assert.False(shown("DangoNum"));
    }

    [Fact]
    public void aNewDayOffersAVideoThatGivesASenbei()
    {
        savedGame(0.45f, 0, 1);
        run("scene Mypage");
        // The test reads AppManager.iDay after loading Mypage and stores the previous day in
        // BeforeDay, so Result sees a new day and offers the video together with the native ad.
        PlayerPrefs.SetInt("BeforeDay", AppManager.instance.iDay - 1);
        AppManager.instance.iChallengeStgNum = 2;
        run("scene Result");
        Assert.True(shown("NendNetiveAd"));
        Assert.Equal("動画広告を見て\r\nおせんべいをゲットしますか？", text("PopUpMessage"));
        // Yes prints the reward-video request and shows onegai. ctrlPopUpAfterMovieCM then adds
        // one senbei (1 to 2) to the label and to kaifuku_ticket_senbei, and that senbei can be
        // spent at once.
        Assert.Contains("ad: reward video asked for", run("tap Yes"));
        Assert.True(shown("onegai(Clone)"));
        run("ctrlPopUpAfterMovieCM");
        Assert.Equal("おせんべいをゲットしました！", text("PopUpMessage"));
        Assert.Equal("2", text("SenbeiNum"));
        Assert.Equal(2, PlayerPrefs.GetInt("kaifuku_ticket_senbei"));
        run("tap OK");
        run("setRecovoryPower");
        run("tap Recovery20");
        Assert.Equal(1, PlayerPrefs.GetInt("kaifuku_ticket_senbei"));
    }

    /// <summary>
    /// Lowering any one of year, month or day counts as a new date: the offer appears, no
    /// interstitial is requested, and all three stored parts become today's.
    /// </summary>
    [Theory]
    [InlineData("BeforeYear")]
    [InlineData("BeforeMonth")]
    [InlineData("BeforeDay")]
    public void anyNewerDatePartOffersTheVideoAndStoresToday(string strKey)
    {
        savedGame(0.45f, 0, 1);
        run("scene Mypage");
        PlayerPrefs.SetInt(strKey, PlayerPrefs.GetInt(strKey) - 1);
        AppManager.instance.iChallengeStgNum = 2;
        Assert.DoesNotContain("interstitial", run("scene Result"));
        Assert.True(shown("PopUp(Clone)"));
        Assert.Equal(new[] { AppManager.instance.iYear, AppManager.instance.iMonth, AppManager.instance.iDay },
            new[] { PlayerPrefs.GetInt("BeforeYear"), PlayerPrefs.GetInt("BeforeMonth"), PlayerPrefs.GetInt("BeforeDay") });
    }

    [Fact]
    public void onTheSameDayTheLotteryDecidesAndALossAsksForAnInterstitial()
    {
        savedGame(0.45f, 0, 1);
        // On the same day exactly one outcome occurs: either the popup shows or an interstitial is
        // requested, never both or neither.
        string strPrinted = openResult(2, true);
        Assert.NotEqual(shown("PopUp(Clone)"), strPrinted.Contains("ad: interstitial asked for"));
    }

    [Fact]
    public void nextStageSpendsItsCostAndLoadsStart()
    {
        savedGame(0.5f, 0, 0);
        // From stage 5 at 0.5, the popup shows cost 25; Yes leaves 0.5 − 0.25 = 0.25 and makes 6
        // the challenge stage.
        openResult(5);
        run("startNextBtn");
        Assert.Equal("巻物\r\n精神力を25消費してプレイします。", text("PopUpMessage"));
        run("tap Yes");
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("Sutamina"));
        Assert.Equal(6, AppManager.instance.iChallengeStgNum);
        Assert.Equal("Load/Start", asked());
    }

    /// <summary>
    /// Rows pin the prompt per finished stage: 1 costs 20, 9 costs 30, 10 costs 25, and 0 gives an
    /// empty title with cost 0.
    /// </summary>
    [Theory]
    [InlineData(0, "\r\n精神力を0消費してプレイします。")]
    [InlineData(1, "手水舎\r\n精神力を20消費してプレイします。")]
    [InlineData(9, "四ツ目神\r\n精神力を30消費してプレイします。")]
    [InlineData(10, "別れ\r\n精神力を25消費してプレイします。")]
    public void eachStageHasItsTitleAndCost(int iStage, string strMessage)
    {
        savedGame(1.0f, 0, 0);
        openResult(iStage);
        run("startNextBtn");
        Assert.Equal(strMessage, text("PopUpMessage"));
    }

    /// <summary>
    /// After stage 10, BunkiStg "12" leads to 12, while "11" and any other value such as "13" lead
    /// to 11. With ClearStgNum 14 the challenge stage stays 3.
    /// </summary>
    [Theory]
    [InlineData(10, "11", 0, 11)]
    [InlineData(10, "12", 0, 12)]
    [InlineData(10, "13", 0, 11)]
    [InlineData(3, "", 14, 3)]
    public void theNextStageFollowsBunkiStgAndStopsAtTheEnd(int iStage, string strBunki, int iClear, int iNext)
    {
        savedGame(1.0f, 0, 0);
        PlayerPrefs.SetString("BunkiStg", strBunki);
        PlayerPrefs.SetInt("ClearStgNum", iClear);
        openResult(iStage);
        run("startNextBtn");
        Assert.Equal(iNext, AppManager.instance.iChallengeStgNum);
    }

    [Fact]
    public void noRestoresTheStageNumber()
    {
        savedGame(0.5f, 0, 0);
        openResult(5);
        run("startNextBtn");
        // startNextBtn already moved the challenge stage on, so No must set it back to 5.
        run("tap No");
        Assert.Equal(5, AppManager.instance.iChallengeStgNum);
        Assert.False(shown("PopUp(Clone)"));
    }

    [Fact]
    public void unlimitedOwnersGoOnWithoutSpending()
    {
        // With the unlimited flag, 0.1 stamina is left untouched and Start loads directly.
        savedGame(0.1f, 0, 0);
        PlayerPrefs.SetString("yotumegami_mugen_odango", "1");
        openResult(5);
        run("startNextBtn");
        Assert.Equal(0.1f, PlayerPrefs.GetFloat("Sutamina"));
        Assert.Equal("Load/Start", asked());
    }

    [Fact]
    public void tooLittleStaminaOffersTheItems()
    {
        savedGame(0.2f, 0, 1);
        // Stage 9's prompt costs 30, so 0.2 falls short, and the same two Yes taps as on Mypage
        // open the item popup without loading a scene.
        openResult(9);
        run("startNextBtn");
        run("tap Yes");
        Assert.Equal("精神力が足りません\r\n今すぐ回復しますか？", text("PopUpMessage"));
        run("tap Yes");
        Assert.True(shown("Recovery20"));
        Assert.Null(EngineHost.strLoadedScene);
    }

    [Fact]
    public void tooLittleStaminaWithoutItemsOpensTheShopAndRestoresTheStage()
    {
        savedGame(0.2f, 0, 0);
        openResult(9);
        run("startNextBtn");
        run("tap Yes");
        run("tap Yes");
        // Without items the shop opens and the challenge stage is set back to 9.
        Assert.True(shown("KakinMenu"));
        Assert.Equal(9, AppManager.instance.iChallengeStgNum);
    }

    [Fact]
    public void aSenbeiRecoversStaminaOnTheResult()
    {
        savedGame(0.45f, 0, 1);
        openResult(2);
        run("setRecovoryPower");
        run("tap Recovery20");
        Assert.Equal(new[] { "0", "65/100" }, new[] { text("SenbeiNum"), text("PowerText") });
        // 0.45 plus a senbei's 20 gives 65/100; the stored float is compared to 0.65 to five
        // decimal places.
        Assert.Equal(0.65, PlayerPrefs.GetFloat("Sutamina"), 5);
        run("tap OK");
        Assert.False(shown("PopUp(Clone)"));
    }

    [Fact]
    public void theShopHidesTheNativeAdWhileOpen()
    {
        savedGame(1.0f, 0, 0);
        openResult(2, true);
        // The native ad is hidden while the shop is open and shown again after it closes.
        Assert.Contains("analytics: Result_Relese showShopMenu=1", run("showShopMenu"));
        Assert.True(shown("KakinMenu"));
        Assert.False(shown("NendNetiveAd"));
        run("closeShopMenu");
        Assert.False(shown("KakinMenu"));
        Assert.True(shown("NendNetiveAd"));
    }

    [Fact]
    public void returningToTheTitleFromTheResultLoadsTitle()
    {
        savedGame(0.5f, 0, 0);
        openResult(2);
        run("moveTitleScene");
        Assert.Equal("Load/Title", asked());
    }

    [Fact]
    public void goingToAnotherSceneFromTheResultSavesStamina()
    {
        savedGame(0.5f, 0, 0);
        openResult(2);
        PlayerPrefs.DeleteKey("Sutamina");
        run("scGoToNextScene Mypage");
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("Sutamina"));
        Assert.Equal("Load/Mypage", asked());
    }

    [Fact]
    public void helpPagesTurnAndCloseAfterTheFifth()
    {
        savedGame(0.5f, 0, 0);
        openResult(2);
        run("showHelpPopUp");
        for (int i = 0; i < 4; i++)
        {
            // Four setNextHelp calls reach the help4 sprite, and a fifth closes the help;
            // closeHelpPopUpSetting closes it at any page.
            run("setNextHelp");
        }
        Assert.Equal("help4", GameObject.Find("Help(Clone)").GetComponent<UISprite>().spriteName);
        run("setNextHelp");
        Assert.False(shown("Help(Clone)"));
        run("showHelpPopUp");
        run("closeHelpPopUpSetting");
        Assert.False(shown("Help(Clone)"));
    }

    [Fact]
    public void theConsentPanelHidesTheNativeAd()
    {
        savedGame(0.5f, 0, 0);
        openResult(2, true);
        // The consent panel hides the native ad while open, and resetting it restores the ad.
        run("openKojinDouiPopUp");
        Assert.True(shown("KojinDoui(Clone)"));
        Assert.False(shown("NendNetiveAd"));
        run("resetKojinDouiPopUp");
        Assert.False(shown("KojinDoui(Clone)"));
        Assert.True(shown("NendNetiveAd"));
    }

    [Fact]
    public void deleteAllUnlockAllPauseAndInput()
    {
        savedGame(0.5f, 0, 0);
        openResult(2);
        run("touchAvailable");
        Assert.False(shown("AllNotActive"));
        // All_delete empties FirstKidou. All_kaihou here sets all fourteen archive flags and
        // PPManager's clear count to 14, and pause then saves 0.5.
        run("All_delete");
        Assert.Equal("", PlayerPrefs.GetString("FirstKidou"));
        run("All_kaihou");
        Assert.Equal("11111111111111", PlayerPrefs.GetString("ArchiveItem"));
        Assert.Equal(14, PPManager.instance.iClearStgNum);
        run("pause");
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("Sutamina"));
    }
}
