/*
 * Drives the Mypage scene through scripted commands on top of preset PlayerPrefs, then checks
 * labels, visible objects, saved keys and requested scene loads. All tests but the first-launch
 * one seed a save with savedGame. Its arguments are stamina fraction, dango count and senbei
 * count, as the item and gauge labels below show. Keys set before "scene Mypage" are what the
 * scene reads when it starts. Later commands tap popup buttons or call menu actions by name, so
 * renaming a save key or a scene object breaks these assertions.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MypageTests : SceneTest
{
    [Fact]
    public void firstLaunchWritesTheSaveAndShowsTheNotice()
    {
        // No savedGame precedes this, so the scene starts from an empty save and writes
        // first-launch defaults: fourteen zero archive flags, the unlimited flag "0", zero items
        // and a full 100/100 gauge.
        run("scene Mypage");
        Assert.Equal("00000000000000", PlayerPrefs.GetString("ArchiveItem"));
        Assert.Equal("0", PlayerPrefs.GetString("yotumegami_mugen_odango"));
        Assert.Equal(new[] { "0", "0", "100/100" }, new[] { text("DangoNum"), text("SenbeiNum"), text("PowerText") });
        Assert.Equal("このゲームは章を進める為には\r\n精神力を必要とします", text("PopUpMessage"));
        Assert.True(AudioManager.instance.isPlaySound("title"));
        // The notice's OK must remove the PopUp(Clone) instance entirely, not just clear its text.
        run("tap OK");
        Assert.False(shown("PopUp(Clone)"));
    }

    [Fact]
    public void laterLaunchShowsTheSavedItemsStaminaAndBadges()
    {
        // savedGame(0.4f, 2, 3) appears as "2", "3" and "40/100": the stamina fraction is printed
        // times 100 over 100.
        savedGame(0.4f, 2, 3);
        // Badges follow their keys, "1" showing ArchiveNew and "0" hiding GalleryNew; with a save
        // present no first-launch popup appears.
        PlayerPrefs.SetString("ArchiveNew", "1");
        PlayerPrefs.SetString("GalleryNew", "0");
        run("scene Mypage");
        Assert.Equal(new[] { "2", "3", "40/100" }, new[] { text("DangoNum"), text("SenbeiNum"), text("PowerText") });
        Assert.True(shown("ArchiveNew"));
        Assert.False(shown("GalleryNew"));
        Assert.False(shown("PopUp(Clone)"));
    }

    [Fact]
    public void unlimitedOwnersSeeInfinityAndNoItemCounts()
    {
        savedGame(0.4f, 2, 3);
        // With the unlimited flag "1" the gauge reads "∞" and DangoNum is hidden even though the
        // save holds two dango.
        PlayerPrefs.SetString("yotumegami_mugen_odango", "1");
        run("scene Mypage");
        Assert.Equal("∞", text("PowerText"));
        Assert.False(shown("DangoNum"));
    }

    [Fact]
    public void stageSelectUnlocksClearedStagesAndEndings()
    {
        savedGame(1.0f, 0, 0);
        // ClearStgNum 4 unlocks and titles stage 5 but leaves stage 6 locked, so ClearStgNum + 1
        // is the next playable stage; EndingFlg character 0 controls ED1 and character 1 ED2.
        PlayerPrefs.SetInt("ClearStgNum", 4);
        PlayerPrefs.SetString("EndingFlg", "100000000000");
        run("scene Mypage");
        run("openStgSelectMenu");
        Assert.True(shown("StgSelectMenu"));
        Assert.False(locked("Stg5Btn"));
        Assert.True(titled("Stg5Btn"));
        Assert.True(locked("Stg6Btn"));
        Assert.False(locked("ED1"));
        Assert.True(locked("ED2"));
        run("resetStgSelectMenu");
        Assert.False(shown("StgSelectMenu"));
    }

    /// <summary>
    /// Each row lists the unlocked buttons among stages 1 to 14. At ClearStgNum 0 only stage 1 is
    /// open. At 10, stages 1 to 10 open, while 11 and 12 open only through BunkiStg: "12" opens 12,
    /// and "11" opens 11 only with Stg11Clear "1". At 12 stage 13 also opens, and at 13 stage 14.
    /// At 14 everything but stage 1 locks again and stage 1 loses its title.
    /// </summary>
    [Theory]
    [InlineData(0, "", "", "1")]
    [InlineData(10, "12", "", "1 2 3 4 5 6 7 8 9 10 12")]
    [InlineData(10, "11", "1", "1 2 3 4 5 6 7 8 9 10 11")]
    [InlineData(12, "", "", "1 2 3 4 5 6 7 8 9 10 12 13")]
    [InlineData(13, "", "", "1 2 3 4 5 6 7 8 9 10 12 13 14")]
    [InlineData(14, "", "", "1")]
    public void stagesOpenByClearStgNumBunkiStgAndStg11Clear(int iClear, string strBunki, string strStg11, string strOpen)
    {
        savedGame(1.0f, 0, 0);
        PlayerPrefs.SetInt("ClearStgNum", iClear);
        PlayerPrefs.SetString("BunkiStg", strBunki);
        PlayerPrefs.SetString("Stg11Clear", strStg11);
        run("scene Mypage");
        run("openStgSelectMenu");
        Assert.Equal(strOpen, string.Join(" ", Enumerable.Range(1, 14).Where(i => !locked("Stg" + i + "Btn"))));
        Assert.Equal(iClear < 14, titled("Stg1Btn"));
    }

    /// <summary>
    /// Dammy2 follows EndingFlg index 5 and Dammy index 6. In the sixteen-character row every '1'
    /// lies past index 11, so neither is titled, and ED12 (index 11) stays locked in every row.
    /// </summary>
    [Theory]
    [InlineData("000001100000", true, true)]
    [InlineData("000001000000", false, true)]
    [InlineData("000000100000", true, false)]
    [InlineData("0000000000001111", false, false)]
    public void dummyTitlesFollowEndingsSixAndSeven(string strEndings, bool bDammy, bool bDammy2)
    {
        savedGame(1.0f, 0, 0);
        PlayerPrefs.SetString("EndingFlg", strEndings);
        run("scene Mypage");
        run("openStgSelectMenu");
        Assert.Equal(new[] { bDammy, bDammy2 }, new[] { titled("Dammy"), titled("Dammy2") });
        Assert.True(locked("ED12"));
    }

    [Fact]
    public void startingAStageSpendsTheCostAndLoadsStart()
    {
        savedGame(0.6f, 0, 0);
        run("scene Mypage");
        run("openStgSelectMenu");
        // At 0.6 stamina, startGamePop 6 0.25 shows cost 25 (0.25 × 100). Yes leaves 0.6 − 0.25 =
        // 0.35 and records 6 both as PlayingGame and as the challenge stage before requesting
        // Load/Start.
        run("startGamePop 6 0.25");
        Assert.Equal("巻物\r\n精神力を25消費してプレイします。", text("PopUpMessage"));
        run("tap Yes");
        Assert.Equal(0.35f, PlayerPrefs.GetFloat("Sutamina"));
        Assert.Equal(6, PlayerPrefs.GetInt("PlayingGame"));
        Assert.Equal(6, AppManager.instance.iChallengeStgNum);
        Assert.Equal("Load/Start", asked());
    }

    [Fact]
    public void noOnTheStartPromptReturnsToTheMenu()
    {
        savedGame(0.6f, 0, 0);
        run("scene Mypage");
        // No returns to the stage menu without spending, even though the menu was not opened
        // before startGamePop here.
        run("startGamePop 2 0.2");
        run("tap No");
        Assert.True(shown("StgSelectMenu"));
        Assert.False(shown("PopUp(Clone)"));
        Assert.Equal(0.6f, PlayerPrefs.GetFloat("Sutamina"));
    }

    [Fact]
    public void savedStaminaIsRoundedToTwoDecimals()
    {
        // 0.3333333 shows as "33/100" and, once pause saves it, is stored as 0.33, so the saved
        // value is rounded to two decimals.
        savedGame(0.3333333f, 0, 0);
        run("scene Mypage");
        Assert.Equal("33/100", text("PowerText"));
        run("pause");
        Assert.Equal(0.33f, PlayerPrefs.GetFloat("Sutamina"));
    }

    [Fact]
    public void tooLittleStaminaOffersTheItems()
    {
        savedGame(0.2f, 0, 1);
        run("scene Mypage");
        // 0.2 stamina against a 0.3 cost: the first Yes leads to the shortage prompt. With one
        // senbei on hand its Yes opens the item popup, and no scene is loaded.
        run("startGamePop 10 0.3");
        run("tap Yes");
        Assert.Equal("精神力が足りません\r\n今すぐ回復しますか？", text("PopUpMessage"));
        run("tap Yes");
        Assert.True(shown("Recovery20"));
        Assert.Null(EngineHost.strLoadedScene);
    }

    [Fact]
    public void tooLittleStaminaWithoutItemsOpensTheShop()
    {
        savedGame(0.2f, 0, 0);
        run("scene Mypage");
        run("startGamePop 10 0.3");
        // Same shortage with no items: the second Yes opens the shop and closes the popup.
        run("tap Yes");
        run("tap Yes");
        Assert.True(shown("KakinMenu"));
        Assert.False(shown("PopUp(Clone)"));
    }

    [Fact]
    public void unlimitedOwnersStartAtOnceWithoutSpending()
    {
        savedGame(0.2f, 0, 0);
        PlayerPrefs.SetString("yotumegami_mugen_odango", "1");
        run("scene Mypage");
        // With the unlimited flag the prompt is skipped: Start loads at once and stamina stays 0.2
        // despite the 0.3 cost.
        run("startGamePop 10 0.3");
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("Sutamina"));
        Assert.Equal("Load/Start", asked());
    }

    [Fact]
    public void anInterruptedStageResumesFree()
    {
        savedGame(0.2f, 0, 0);
        // PlayingGame 7 marks an interrupted stage, so opening the menu shows a resume prompt with
        // the batu close button; Yes restarts stage 7 without spending stamina.
        PlayerPrefs.SetInt("PlayingGame", 7);
        run("scene Mypage");
        run("openStgSelectMenu");
        Assert.StartsWith("【中断】", text("PopUpMessage"));
        Assert.True(shown("batu"));
        run("tap Yes");
        Assert.Equal(7, AppManager.instance.iChallengeStgNum);
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("Sutamina"));
        Assert.Equal("Load/Start", asked());
    }

    [Fact]
    public void decliningTheInterruptedStageOpensTheMenu()
    {
        savedGame(0.2f, 0, 0);
        PlayerPrefs.SetInt("PlayingGame", 7);
        run("scene Mypage");
        run("openStgSelectMenu");
        // Declining stores 100 in PlayingGame, a value the theory below treats as no interrupted
        // stage.
        run("tap No");
        Assert.Equal(100, PlayerPrefs.GetInt("PlayingGame"));
        Assert.True(shown("StgSelectMenu"));
        Assert.False(shown("PopUp(Clone)"));
    }

    /// <summary>
    /// 0 and 100 open the menu directly, 1 and 14 give the resume prompt, and 15 gives neither, so
    /// only 1 to 14 count as resumable stages.
    /// </summary>
    [Theory]
    [InlineData(0, true, false)]
    [InlineData(100, true, false)]
    [InlineData(1, false, true)]
    [InlineData(14, false, true)]
    [InlineData(15, false, false)]
    public void playingGameDecidesBetweenMenuAndResumePrompt(int iPlaying, bool bMenu, bool bPrompt)
    {
        savedGame(1.0f, 0, 0);
        PlayerPrefs.SetInt("PlayingGame", iPlaying);
        run("scene Mypage");
        run("setStgSelectMenu");
        Assert.Equal(new[] { bMenu, bPrompt }, new[] { shown("StgSelectMenu"), shown("PopUp(Clone)") });
    }

    [Fact]
    public void anUnlockedEndingPlaysInTheGameScene()
    {
        savedGame(1.0f, 0, 0);
        run("scene Mypage");
        // startEnding sets AppManager's ending flag and number, then requests the Game scene.
        run("startEnding 3");
        Assert.True(AppManager.instance.bEndingFlg);
        Assert.Equal(3, AppManager.instance.iEndingNum);
        Assert.Equal("Load/Game", asked());
    }

    [Fact]
    public void aSenbeiRecoversStaminaAndTheFractionIsSaved()
    {
        savedGame(0.4f, 0, 1);
        run("scene Mypage");
        // Recovery100 with no dango changes nothing. Recovery20 spends the senbei and adds 20 (40
        // to 60), saving the new count to kaifuku_ticket_senbei. Reloading still shows 60, so the
        // stamina was saved, not only displayed.
        run("setRecovoryPower");
        run("tap Recovery100");
        Assert.Equal("40/100", text("PowerText"));
        run("tap Recovery20");
        Assert.Equal(new[] { "0", "60/100" }, new[] { text("SenbeiNum"), text("PowerText") });
        Assert.Equal(0, PlayerPrefs.GetInt("kaifuku_ticket_senbei"));
        run("tap OK");
        Assert.True(shown("StgSelectMenu"));
        run("scene Mypage");
        Assert.Equal("60/100", text("PowerText"));
    }

    [Fact]
    public void aDangoFillsTheGauge()
    {
        savedGame(0.45f, 1, 0);
        run("scene Mypage");
        run("setRecovoryPower");
        // With no senbei the Recovery20 collider is off, so it cannot be tapped; the dango fills
        // 0.45 to 100/100 rather than adding a fixed amount.
        Assert.False(GameObject.Find("Recovery20").GetComponent<BoxCollider>().enabled);
        run("tap Recovery100");
        Assert.Equal(new[] { "0", "100/100" }, new[] { text("DangoNum"), text("PowerText") });
    }

    [Fact]
    public void theItemPopupClosesWithBatuAndSpendsNothing()
    {
        savedGame(0.4f, 3, 2);
        run("scene Mypage");
        run("setRecovoryPower");
        // Closing with batu leaves all three labels unchanged.
        run("tap batu");
        Assert.False(shown("PopUp(Clone)"));
        Assert.Equal(new[] { "3", "2", "40/100" }, new[] { text("DangoNum"), text("SenbeiNum"), text("PowerText") });
    }

    [Fact]
    public void recoveringWithoutItemsOpensTheShop()
    {
        savedGame(0.4f, 0, 0);
        run("scene Mypage");
        // With neither item, setRecovoryPower opens the shop instead of the item popup.
        run("setRecovoryPower");
        Assert.True(shown("KakinMenu"));
    }

    [Fact]
    public void theShopShowsPricesAndAnalytics()
    {
        savedGame(1.0f, 0, 0);
        run("scene Mypage");
        // run returns the printed log, which carries the analytics line. Slot 2's label shows
        // strItem6Price, and an unbought slot keeps its lock collider enabled.
        string strPrinted = run("showShopMenu");
        Assert.Contains("analytics: Mypage_Relese showShopMenu=1", strPrinted);
        Assert.Equal(AppManager.instance.strItem6Price, text("PlaceLabel2"));
        Assert.True(GameObject.Find("KakinBtn2Lock").GetComponent<BoxCollider>().enabled);
        // closeShopMenu must hide both the shop and its GrayScreen backdrop.
        run("closeShopMenu");
        Assert.False(shown("KakinMenu"));
        Assert.False(shown("GrayScreen"));
    }

    /// <summary>
    /// Each key marks shop slots with strItemPurchased and turns off their lock colliders. The
    /// platinum set marks all six, the unlimited item 2 and 3, and short story, skip and no-ads
    /// mark 4, 5 and 6; label and collider must agree.
    /// </summary>
    [Theory]
    [InlineData("yotumegami_platinum_set", "1 2 3 4 5 6")]
    [InlineData("yotumegami_mugen_odango", "2 3")]
    [InlineData("yotumegami_short_story", "4")]
    [InlineData("yotumegami_skip", "5")]
    [InlineData("yotumegami_noad", "6")]
    public void purchasedItemsAreMarkedAndLocked(string strKey, string strMarked)
    {
        savedGame(1.0f, 0, 0);
        PlayerPrefs.SetString(strKey, "1");
        run("scene Mypage");
        run("showShopMenu");
        Assert.Equal(strMarked, string.Join(" ", Enumerable.Range(1, 6).Where(i => text("PlaceLabel" + i) == AppManager.instance.strItemPurchased)));
        Assert.Equal(strMarked, string.Join(" ", Enumerable.Range(1, 6).Where(i => !GameObject.Find("KakinBtn" + i + "Lock").GetComponent<BoxCollider>().enabled)));
    }

    [Fact]
    public void allFourSinglesMarkTheSet()
    {
        savedGame(1.0f, 0, 0);
        run("scene Mypage");
        // After debugPuratina, slot 1 shows as purchased with its lock collider off.
        run("debugPuratina");
        run("showShopMenu");
        Assert.Equal(AppManager.instance.strItemPurchased, text("PlaceLabel1"));
        Assert.False(GameObject.Find("KakinBtn1Lock").GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void theArchiveShowsUnlockedItemsAndTheirDetail()
    {
        savedGame(1.0f, 0, 0);
        // "10100000000000" holds two ones, giving 2/14. Button i follows character i counted from
        // 0, so Btn2 is open and Btn1 locked. Opening the archive also resets ArchiveNew to "0".
        PlayerPrefs.SetString("ArchiveItem", "10100000000000");
        PlayerPrefs.SetString("ArchiveNew", "1");
        run("scene Mypage");
        run("openArchiveMenu");
        Assert.Equal("コンプ率：2/14", text("ArchiveCompRitu"));
        Assert.False(locked("Btn2"));
        Assert.True(locked("Btn1"));
        Assert.Equal("0", PlayerPrefs.GetString("ArchiveNew"));
        // showArchiveItem 14 hides the list and fills the detail's sprite, title and log text;
        // resetArchiveItemDetaili removes the detail and brings the list back.
        run("showArchiveItem 14");
        Assert.False(shown("ArchiveMenu"));
        Assert.Equal("archive_07", GameObject.Find("ArchiveImage").GetComponent<UISprite>().spriteName);
        Assert.Equal("時戻しの書", text("ArchiveTitleText"));
        Assert.StartsWith("鏡に時の写しを", text("Logtext"));
        run("resetArchiveItemDetaili");
        Assert.False(shown("ArchiveItemDetail(Clone)"));
        Assert.True(shown("ArchiveMenu"));
        run("resetArchiveMenu");
        Assert.False(shown("ArchiveMenu"));
    }

    [Fact]
    public void archiveFlagsBeyondFourteenAndOtherCharactersAreNotCounted()
    {
        savedGame(1.0f, 0, 0);
        // Only the first fourteen characters count, and only '1': "1x" plus sixteen ones gives
        // 13/14, with the 'x' locking Btn1. With "00" the count is 0/14, and Btn2, past the
        // string's end, is not locked.
        PlayerPrefs.SetString("ArchiveItem", "1x1111111111111111");
        run("scene Mypage");
        run("openArchiveMenu");
        Assert.Equal("コンプ率：13/14", text("ArchiveCompRitu"));
        Assert.True(locked("Btn1"));
        PlayerPrefs.SetString("ArchiveItem", "00");
        run("openArchiveMenu");
        Assert.Equal("コンプ率：0/14", text("ArchiveCompRitu"));
        Assert.True(locked("Btn0"));
        Assert.False(locked("Btn2"));
    }

    [Fact]
    public void shortStoriesOpenFromTheShopAndLoadTheGame()
    {
        savedGame(1.0f, 0, 0);
        run("scene Mypage");
        // Without the short-story purchase, showSS shows Lockmoji. showSShatena's Yes and
        // showSSExplain's OK both return to the shop. scGoToShortStory 4 sets the profile flag and
        // number before requesting Game.
        run("showSS");
        Assert.True(shown("Lockmoji"));
        run("closeSS");
        Assert.False(shown("SSSet(Clone)"));
        run("showSShatena");
        run("tap Yes");
        Assert.True(shown("KakinMenu"));
        run("showSSExplain");
        Assert.False(shown("KakinMenu"));
        run("tap OK");
        Assert.True(shown("KakinMenu"));
        run("scGoToShortStory 4");
        Assert.True(AppManager.instance.bProfileFlg);
        Assert.Equal(4, AppManager.instance.iProfileNum);
        Assert.Equal("Load/Game", asked());
    }

    [Fact]
    public void hintsShowTheirTextAndReturnToTheMenu()
    {
        savedGame(1.0f, 0, 0);
        run("scene Mypage");
        // A stage hint's OK returns to the stage menu, while showHint ED6 leaves neither a popup
        // nor the menu shown.
        run("showHint Stg10");
        Assert.StartsWith("救いを求める声", text("PopUpMessage"));
        run("tap OK");
        Assert.True(shown("StgSelectMenu"));
        run("showHint ED6");
        Assert.False(shown("PopUp(Clone)"));
        Assert.False(shown("StgSelectMenu"));
    }

    [Fact]
    public void resetClearsProgressButKeepsPurchases()
    {
        savedGame(1.0f, 0, 0);
        PlayerPrefs.SetInt("ClearStgNum", 5);
        PlayerPrefs.SetString("yotumegami_skip", "1");
        run("scene Mypage");
        run("openStgSelectMenu");
        run("setSyokika");
        // setSyokika's Yes zeroes ClearStgNum but keeps purchase keys such as yotumegami_skip, so
        // stage 2 is locked again afterwards.
        run("tap Yes");
        Assert.Equal("プレイデータを初期化しました", text("PopUpMessage"));
        Assert.Equal(0, PlayerPrefs.GetInt("ClearStgNum"));
        Assert.Equal("1", PlayerPrefs.GetString("yotumegami_skip"));
        run("tap OK");
        run("openStgSelectMenu");
        Assert.True(locked("Stg2Btn"));
    }

    [Fact]
    public void unlockAllAndTheDebugPurchases()
    {
        savedGame(0.5f, 0, 0);
        run("scene Mypage");
        // All_kaihou sets ClearStgNum 13 and all twelve ending flags. debugSS and debugSkip leave
        // the unlimited key "0"; only debugMugenDango turns the gauge to "∞".
        run("All_kaihou");
        Assert.Equal(13, PlayerPrefs.GetInt("ClearStgNum"));
        Assert.Equal("111111111111", PlayerPrefs.GetString("EndingFlg"));
        run("debugDango");
        Assert.Equal(1, PlayerPrefs.GetInt("kaifuku_ticket_dango"));
        run("debugSS");
        run("debugSkip");
        Assert.Equal(new[] { "1", "1", "0" }, new[] { "yotumegami_short_story", "yotumegami_skip", "yotumegami_mugen_odango" }.Select(PlayerPrefs.GetString));
        run("debugMugenDango");
        Assert.Equal("∞", text("PowerText"));
        Assert.False(shown("Dango"));
        run("debugPuratina");
        Assert.Equal("1", PlayerPrefs.GetString("yotumegami_noad"));
        Assert.True(AppManager.instance.bkakinNoAd);
    }

    [Fact]
    public void goingToAnotherSceneSavesAndFadesOut()
    {
        savedGame(0.5f, 0, 0);
        PlayerPrefs.SetString("GalleryNew", "1");
        run("scene Mypage");
        // Sutamina is deleted after loading, so the assert proves scGoToNextScene writes it again;
        // going to Gallery also clears GalleryNew and stops the title music.
        PlayerPrefs.DeleteKey("Sutamina");
        run("scGoToNextScene Gallery 2");
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("Sutamina"));
        Assert.Equal("0", PlayerPrefs.GetString("GalleryNew"));
        Assert.False(AudioManager.instance.isPlaySound("title"));
        Assert.Equal("Load/Gallery", asked());
        // After Application.Quit the test expects PlayerPrefs.txt to hold a tab-separated key,
        // type and value line for GalleryNew.
        Application.Quit();
        Assert.Contains("GalleryNew\tstring\t0", File.ReadAllLines("PlayerPrefs.txt"));
    }

    [Fact]
    public void returningToTheTitleLoadsTitle()
    {
        savedGame(0.5f, 0, 0);
        run("scene Mypage");
        run("moveTitleScene");
        Assert.Equal("Load/Title", asked());
    }

    [Fact]
    public void theCharacterDetailOpensAndCloses()
    {
        savedGame(0.5f, 0, 0);
        run("scene Mypage");
        // Closing the character detail must also hide GrayScreen.
        run("showArisuDetail");
        Assert.True(shown("arisuDetail(Clone)"));
        run("closeArisuDetail");
        Assert.False(shown("arisuDetail(Clone)"));
        Assert.False(shown("GrayScreen"));
    }

    [Fact]
    public void quittingSavesStaminaAndInputOpensAfterTheFadeIn()
    {
        savedGame(0.5f, 0, 0);
        run("scene Mypage");
        // touchAvailable hides AllNotActive and FadeIn. pause and ctrlSaikidou each write Sutamina
        // again after it is deleted, and ctrlSaikidou also sets EngineHost.bQuit.
        run("touchAvailable");
        Assert.False(shown("AllNotActive"));
        Assert.False(shown("FadeIn"));
        PlayerPrefs.DeleteKey("Sutamina");
        run("pause");
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("Sutamina"));
        PlayerPrefs.DeleteKey("Sutamina");
        run("ctrlSaikidou");
        Assert.True(EngineHost.bQuit);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("Sutamina"));
    }
}
