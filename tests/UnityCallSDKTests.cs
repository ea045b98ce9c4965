/*
 * Drives UnityCallSDK through its public calls and SDK messages. Each test checks
 * AndroidJavaClass.Calls, PlayerPrefs, Time.timeScale and the mask. Every test starts from the
 * state GameTest's constructor resets. Frame advances the clock and runs Update, while SDKCallU3D
 * and ThreadGetState feed in answers as "id|code" strings or JSON. Unset ids answer "0", so a test
 * sets Answers first wherever an ad must be ready.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class UnityCallSDKTests : GameTest
{
    [Fact]
    public void CallsReachTheSdk()
    {
        UnityCallSDK.U3dCallSDK("113", "a");
        // U3dCallSDKReturnString splits the answer on commas, so "1,30" becomes ["1", "30"].
        AndroidJavaClass.Answers["150"] = "1,30";
        string[] answer = UnityCallSDK.U3dCallSDKReturnString("150");
        // Null arguments come out empty in the recorded call, as "getGameProgress(level, , 2, ,
        // 4)" shows.
        UnityCallSDK.U3dCallSDKGameProgress("level", null, "2", null, "4");
        UnityCallSDK.U3dCallSDKGameProgressZYSDK("key", "value");
        UnityCallSDK.U3dCallFireBase("event", "param", 1, 2, 3);

        // Sending the loading id 113 also sets loadingDoing.
        Assert.True(sdk.loadingDoing);
        Assert.Equal(new[] { "1", "30" }, answer);
        Assert.Equal(new[]
        {
            "U3dCallIOS(113, a, strNull)",
            "U3dCallIOSBackString(150, strNull, strNull)",
            "getGameProgress(level, , 2, , 4)",
            "getGameProgressZYSDK(key, value)",
            "getGameProgress(event, param, 1, 2, 3)",
        }, AndroidJavaClass.Calls);
    }

    [Fact]
    public void InitSucceedsOpensSplashAdAndRunsAction()
    {
        AndroidJavaClass.Answers["103"] = "1";
        bool ran = false;
        sdk.InitAndroid(() => ran = true);
        // After 801, isInitSucced is set and the action runs. Then 103 is queried and, being
        // ready, shown.
        sdk.SDKCallU3D("801|0");

        Assert.True(sdk.isInitSucced);
        Assert.True(ran);
        Assert.Equal(new[] { Shown("101"), "U3dCallIOSBackString(103, strNull, strNull)", Shown("103") }, AndroidJavaClass.Calls);
    }

    [Fact]
    public void InitFailsWithAdsFreeOpensNoSplashAdButRunsAction()
    {
        AndroidJavaClass.Answers["103"] = "1";
        PlayerPrefs.SetInt("adsFree", 1);
        // Setting the flag to true first proves that 802 clears it.
        sdk.isInitSucced = true;
        bool ran = false;
        sdk.InitAndroid(() => ran = true);
        // After 802 with adsFree set, no splash ad shows even though 103 is ready, yet the action
        // still runs.
        sdk.SDKCallU3D("802|0");

        Assert.False(sdk.isInitSucced);
        Assert.True(ran);
        Assert.Equal(0, Count(Shown("103")));
    }

    [Fact]
    public void StateAnswerRunsTheCallbackOnce()
    {
        int runs = 0;
        string interval = null;
        UnityCallSDK.SendQueryStateID("160", message => { runs++; interval = message.timeInterval; });
        sdk.ThreadGetState("{\"id\":\"160\",\"state\":\"1\",\"timeInterval\":\"30\"}");
        // A second answer for the same id is ignored, so runs stays 1 and interval stays "30".
        sdk.ThreadGetState("{\"id\":\"160\",\"state\":\"1\",\"timeInterval\":\"40\"}");

        Assert.Contains(Queried("160"), AndroidJavaClass.Calls);
        Assert.Equal(1, runs);
        Assert.Equal("30", interval);
    }

    [Fact]
    public void BannerOpensAgainEachIntervalThenTheClosedOne()
    {
        sdk.index = 0;
        Frame(1);
        // State 1 shows the banner at once. timeInterval 30 is the wait before the next query, and
        // act 60 is the wait after a close.
        sdk.ThreadGetState("{\"id\":\"150\",\"state\":\"1\",\"timeInterval\":\"30\",\"act\":\"60\"}");
        Frame(20);
        Assert.Equal(1, Count(Queried("150")));
        Assert.Equal(1, Count(Shown("150")));

        // The answer came at t=1, so adding 30 s puts the second query here at t=32.
        Frame(11);
        Assert.Equal(2, Count(Queried("150")));

        // Closed at t=32, the next query waits act's 60 s: there is none at t=91 and one at t=93.
        sdk.SDKCallU3D("150|0");
        Frame(59);
        Assert.Equal(2, Count(Queried("150")));
        Frame(2);
        Assert.Equal(3, Count(Queried("150")));

        sdk.CloseBanner();
        Assert.Equal(Shown("152"), AndroidJavaClass.Calls[AndroidJavaClass.Calls.Count - 1]);
    }

    [Fact]
    public void BannerStaysOffWhenAdsFree()
    {
        // adsFree stops OpenBanner before any bridge call, including the query.
        PlayerPrefs.SetInt("adsFree", 1);
        sdk.OpenBanner();

        Assert.Empty(AndroidJavaClass.Calls);
    }

    [Fact]
    public void LoadingAdResumesTimeAndLoadsScene()
    {
        // With answer "3" the loading ad shows and the action waits. With no answer, the next test
        // sees the action run at once.
        AndroidJavaClass.Answers["113"] = "3";
        bool loaded = false;
        sdk.Loading(() => loaded = true);
        Assert.False(sdk.isLoadingFinish);
        Assert.Contains(Shown("113"), AndroidJavaClass.Calls);
        Assert.False(loaded);

        Time.timeScale = 0;
        // The close restores timeScale, requests scene 2 and clears startTime. The action then
        // waits for LoadSuccessed.
        sdk.SDKCallU3D("113|0");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(2, SceneManager.requestedScene);
        Assert.False(sdk.startTime);

        sdk.LoadSuccessed();
        Assert.True(loaded);
    }

    [Fact]
    public void LoadingWithoutAdRunsActionAtOnce()
    {
        bool loaded = false;
        sdk.Loading(() => loaded = true);

        Assert.True(loaded);
        Assert.True(sdk.isLoadingFinish);
        Assert.DoesNotContain(Shown("113"), AndroidJavaClass.Calls);
    }

    [Fact]
    public void InterstitialEveryWaitPausesAndResumes()
    {
        sdk.startTime = false;
        // The first interstitial query falls between 49 s and 51 s of running time.
        Frame(49);
        Assert.Equal(0, Count(Queried("106")));
        Frame(2);
        Assert.Equal(1, Count(Queried("106")));

        // A ready answer pauses time, shows 106 and raises the mask. Its timeInterval of 40 sets
        // the next wait.
        sdk.ThreadGetState("{\"id\":\"106\",\"state\":\"1\",\"timeInterval\":\"40\"}");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains(Shown("106"), AndroidJavaClass.Calls);
        Assert.True(mask.gameObject.activeSelf);

        sdk.SDKCallU3D("106|0");
        Assert.Equal(1, Time.timeScale);
        Assert.False(mask.gameObject.activeSelf);
        // Counted from the close, there is still one query at 39 s and a second at 41 s.
        Frame(39);
        Assert.Equal(1, Count(Queried("106")));
        Frame(2);
        Assert.Equal(2, Count(Queried("106")));
    }

    [Fact]
    public void CountdownsReachZero()
    {
        // A 0.6 s frame passes the 0.5 s timer. Both counts reach 0 asynchronously, so SpinUntil
        // waits up to 5 s.
        sdk.num = 1;
        sdk.eightNumber = 1;
        UnityCallSDK.timer = 0.5f;
        sdk.StartTime();
        sdk.StartTimeEight();
        Frame(0.6f);

        Assert.True(UnityCallSDK.timeDone);
        Assert.True(SpinWait.SpinUntil(() => sdk.num == 0 && sdk.eightNumber == 0, 5000));
    }

    [Fact]
    public void StopThreadStopsTheEightCount()
    {
        sdk.eightNumber = 3;
        sdk.StartTimeEight();
        // Stopping right after the start leaves eightNumber at 3 through the 1.5 s wait.
        sdk.StopThread();
        Thread.Sleep(1500);

        Assert.Equal(3, sdk.eightNumber);
    }

    [Fact]
    public void PurchasesUnlockOnlyWhenTheSdkSaysSo()
    {
        int bought = 0;
        PlayerPrefs.SetInt("Dino", 0);
        PlayerPrefs.SetInt("Level", 0);
        PlayerPrefs.SetInt("Evething", 0);
        // The Buy methods only send their ids. Nothing unlocks until the SDK's "id|0" message.
        sdk.BuyRemoveAds(() => bought++);
        sdk.BuyAllDion(() => bought++);
        sdk.BuyAllLevel(() => bought++);
        sdk.BuySuoyou(() => bought++);
        // BuyDiamon_2 only queries id 7 and shows nothing.
        sdk.BuyDiamon_2();
        Assert.Equal(new[] { Shown("7"), Shown("8"), Shown("9"), Shown("10"), "U3dCallIOSBackString(7, strNull, strNull)" }, AndroidJavaClass.Calls);
        Assert.Equal(0, PlayerPrefs.GetInt("adsFree"));

        sdk.SDKCallU3D("7|0");
        Assert.Equal(1, PlayerPrefs.GetInt("adsFree"));
        // 8 unlocks Dino but not Level. 9 sets levelEleven but not Evething. Only 10 sets
        // Evething.
        sdk.SDKCallU3D("8|0");
        Assert.Equal(1, PlayerPrefs.GetInt("Dino"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level"));
        sdk.SDKCallU3D("9|0");
        Assert.Equal(1, PlayerPrefs.GetInt("levelEleven"));
        Assert.Equal(0, PlayerPrefs.GetInt("Evething"));
        sdk.SDKCallU3D("10|0");
        Assert.Equal(1, PlayerPrefs.GetInt("Evething"));
        // Each of the four messages ran its own action once.
        Assert.Equal(4, bought);
    }

    [Fact]
    public void RewardAdsPayOut()
    {
        // Both reward ads must answer "1" to be shown.
        AndroidJavaClass.Answers["50"] = "1";
        AndroidJavaClass.Answers["54"] = "1";
        PlayerPrefs.SetInt("playerCash", 200);
        PlayerPrefs.SetInt("vip30", 0);
        bool revived = false;
        sdk.Diamon_Free();
        sdk.EndLess(() => revived = true);
        Assert.Contains(Shown("50"), AndroidJavaClass.Calls);
        Assert.Contains(Shown("54"), AndroidJavaClass.Calls);

        sdk.SDKCallU3D("50|0");
        sdk.SDKCallU3D("54|0");
        sdk.SDKCallU3D("5|0");
        // 50|0 adds 1000 cash, taking 200 to 1200. 54|0 runs the revive action, and 5|0 sets vip30
        // to 30.
        Assert.Equal(1200, PlayerPrefs.GetInt("playerCash"));
        Assert.True(revived);
        Assert.Equal(30, PlayerPrefs.GetInt("vip30"));
    }

    [Fact]
    public void PlacementAdsShowWithMaskAndClear()
    {
        foreach (string id in new[] { "103", "105", "108", "118", "131", "114", "151" })
        {
            AndroidJavaClass.Answers[id] = "1";
        }
        // A ready pause ad sets isPaush and raises the mask.
        sdk.Paush();
        Assert.True(sdk.isPaush);
        Assert.True(mask.gameObject.activeSelf);
        sdk.OpenMap();
        sdk.OpenLevel();
        sdk.GameFaily();
        sdk.GameSucces();
        sdk.InformationBoard();
        sdk.KaiPing();
        foreach (string id in new[] { "105", "108", "118", "131", "114", "151", "103" })
        {
            Assert.Contains(Shown(id), AndroidJavaClass.Calls);
        }
        Assert.True(sdk.IsSelecetDino && sdk.isFaild && sdk.isWin);

        // Closing 105, 131 and 114 clears isPaush, isFaild and isWin.
        sdk.SDKCallU3D("105|0");
        sdk.SDKCallU3D("131|0");
        sdk.SDKCallU3D("114|0");
        Assert.False(sdk.isPaush || sdk.isFaild || sdk.isWin);

        // With FinishGuide 2 and isBoardAds false, a 151 close shows nothing more. Once isBoardAds
        // is true, it shows the board ad again.
        PlayerPrefs.SetInt("FinishGuide", 2);
        sdk.SDKCallU3D("151|0");
        Assert.Equal(1, Count(Shown("151")));
        sdk.isBoardAds = true;
        sdk.SDKCallU3D("151|0");
        Assert.Equal(2, Count(Shown("151")));
    }

    [Fact]
    public void PlacementAdNotReadyShowsNothing()
    {
        // With no answer for 105 ("0"), nothing is shown and neither the flag nor the mask
        // changes.
        sdk.Paush();

        Assert.False(sdk.isPaush);
        Assert.False(mask.gameObject.activeSelf);
        Assert.DoesNotContain(Shown("105"), AndroidJavaClass.Calls);
    }

    [Fact]
    public void UploadScreenClosesOnSdkMessage()
    {
        bool closed = false;
        // The id is sent as both the first and second argument. 90|0 later runs the closing
        // action.
        sdk.U3dCallSDKAction(() => closed = true, "160");
        Assert.Equal(new[] { "U3dCallIOS(160, 160, strNull)" }, AndroidJavaClass.Calls);

        sdk.SDKCallU3D("90|0");
        Assert.True(closed);
    }

    [Fact]
    public void SmallMessages()
    {
        // Init makes no bridge call, QuitGame sends 102, and GetCompanyName only stores the name.
        sdk.Init();
        sdk.QuitGame();
        sdk.GetCompanyName("company");
        Assert.Equal(new[] { Shown("102") }, AndroidJavaClass.Calls);
        Assert.Equal("company", sdk.companyName);

        // After 153 with SoundOnOrOff at 1, isOffOrOn is true. After 51 with it at 0, isOffOrOn is
        // false.
        PlayerPrefs.SetInt("SoundOnOrOff", 1);
        sdk.SDKCallU3D("153|0");
        Assert.True(sdk.isOffOrOn);
        PlayerPrefs.SetInt("SoundOnOrOff", 0);
        sdk.SDKCallU3D("51|0");
        Assert.False(sdk.isOffOrOn);
    }

    [Fact]
    public void DebugKeysDeliverTheirMessages()
    {
        AndroidJavaClass.Answers["54"] = "1";
        // These calls leave actions pending, so the messages that the keys deliver below have
        // actions to run.
        sdk.InitAndroid(() => { });
        sdk.BuyRemoveAds(() => { });
        sdk.BuyAllDion(() => { });
        sdk.BuyAllLevel(() => { });
        sdk.BuySuoyou(() => { });
        sdk.EndLess(() => { });
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        // The log is captured to find each "收到消息" line. The finally block restores the console
        // even when an assert fails.
        Console.SetOut(log);
        try
        {
            // Each "key:message" pair presses that key for one 0.1 s frame and expects that
            // message logged, for example X delivering 802|0.
            string keys = "X:802|0 L:7|0 K:9|0 H:8|0 M:10|0 P:113|0 C:131|0 V:50|2 N:54|2 B:50|0 O:54|0 A:101|0";
            foreach (string[] pair in Array.ConvertAll(keys.Split(' '), pair => pair.Split(':')))
            {
                Frame(0.1f, (KeyCode)Enum.Parse(typeof(KeyCode), pair[0]));
                Assert.Contains("收到消息：" + pair[1] + Environment.NewLine, log.ToString());
                // Clearing the log means each check sees only its own frame's output.
                log.GetStringBuilder().Clear();
            }
        }
        finally
        {
            Console.SetOut(console);
        }
    }
}
