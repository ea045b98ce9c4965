/*
 * Bridges the game and a native Android plugin in both directions. Outgoing calls go through
 * static helpers that create one shared AndroidJavaClass on first use and call its static methods
 * with string arguments. The native side answers through SDKCallU3D with "code|value" messages, or
 * through ThreadGetState with JSON. Several ad and purchase methods first ask
 * U3dCallSDKReturnString for a flag and only show the ad when its first field is "1" or "3"; some
 * of them store a callback that SDKCallU3D later runs when the matching code arrives. Update
 * drives a real-time banner refresh timer, the interstitial countdown and keyboard shortcuts that
 * feed fixed messages into SDKCallU3D.
 */
using CarLockDino;
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 和SDK通信的类
/// </summary>
public class UnityCallSDK : Singleton<UnityCallSDK>
{
    //开关广告
    [HideInInspector]
    public readonly bool isADsOpen = true;

    /// <summary>
    /// Counted down in Update with unscaled time, so it keeps running while timeScale is 0;
    /// timeDone turns true on the frame it crosses zero.
    /// </summary>
    public static float timer;
    public static bool timeDone;
    public int IsAds;

    public float hitNumber;

    public int currentSceneIndex;  //当前场景标记

    [HideInInspector]
    public bool loadingDoing;

    /// <summary>
    /// One handle shared by every static call, created by whichever call runs first and then
    /// reused.
    /// </summary>
    static AndroidJavaClass U3dPlugin;


    /// <summary>
    /// Fully qualified name of the Java class that every outgoing call is made on.
    /// </summary>
    const string SDK_JAVA_CLASS = "com.obritra.sdk.U3dPlugin";

    public string stageId;
    public string selectingDifficulty;

    [HideInInspector]
    public bool isLoading;

    public int mapId;
    public int levelId;

    //状态委托
    public delegate void GetStateFunc(Data _message);

    /// <summary>
    /// Pending state-query callbacks keyed by query id. SendQueryStateID adds or replaces an entry
    /// and ThreadGetState runs and removes it, so if a second query with the same id is sent before
    /// the first reply, only the later callback runs.
    /// </summary>
    static Dictionary<string, GetStateFunc> listEvent = new Dictionary<string, GetStateFunc>();
    /// <summary>
    /// OpenBanner only sends its query while this is false; CloseBanner sets it back to false.
    /// </summary>
    private bool opened = false;
    /// <summary>
    /// Normal banner refresh period in seconds, parsed from the banner reply's timeInterval and
    /// copied into updateInterval.
    /// </summary>
    private float updateTime;


    /// <summary>
    /// Parsed from the banner reply's act field; code 150 swaps it into updateInterval when it is
    /// non-zero, so after a close the banner waits this long instead.
    /// </summary>
    private float closedUpdateTime;

    /// <summary>
    /// Continuation for Loading: run at once when no loading ad is available, otherwise later
    /// through LoadSuccessed.
    /// </summary>
    System.Action LoadingSuccess;

    /// <summary>
    /// 是第一个八秒广告
    /// </summary>
    public bool isOnceAdsEight = true;


    /// <summary>
    /// 是否开始
    /// </summary>
    public bool isStart = false;

    Data dataMessage;
    private bool isTwo = false;

    public float fiftyTime;
    public bool isFifty;

    GameObject tempMissionl;

    //音效开关
    public int soundState = -1;
    public int musicState = -1;

    public bool isPaush;
    public int num;
    public bool isStartTime;

    public int eightNumber;

    public bool isStartTimeEight;

    Thread threadEight;

    /// <summary>
    /// 界面标记
    /// </summary>
    public int index = -1;

    /// <summary>
    /// Banner界面标记
    /// </summary>
    public int bannerState = -1;

    /// <summary>
    /// 是否是第一个Banner
    /// </summary>
    public bool isFirstBanner = true;

    /// <summary>
    /// 加载界面是否完毕
    /// </summary>
    public bool isLoadingFinish = true;

    /// <summary>
    /// Real-time stamp of the last banner request; TimeManager fires again once
    /// realtimeSinceStartup passes lastInterval + updateInterval.
    /// </summary>
    public float lastInterval;
    private float updateInterval;


    /// <summary>
    /// Paush界面是关闭
    /// </summary>
    private System.Action _closeUI;


    /// <summary>
    /// 是否初始化成功
    /// </summary>
    public bool isInitSucced;


    /// <summary>
    /// Seconds of scaled play before the interstitial query; starts at 50 and is replaced by
    /// timeInterval from each reply Fifty accepts.
    /// </summary>
    private float waiteTime = 50;

    public bool startProtection;

    /// <summary>
    /// While true the interstitial countdown is stopped; StartFifty and Loading set it, codes 106
    /// and 113 clear it.
    /// </summary>
    public bool startTime = true;

    /// <summary>
    /// These callbacks are stored by InitAndroid and the Buy/EndLess methods and invoked from
    /// SDKCallU3D when the matching code arrives; a code arriving before its callback is stored
    /// calls a null delegate.
    /// </summary>
    public System.Action InitAndroidAction;
    public System.Action KaiPingAction;
    System.Action buyDiamon_2Action;
    System.Action buyDiamon_4Action;
    System.Action buyDiamon_6Action;
    System.Action buyDiamon_10Action;
    public bool isOffOrOn;
    System.Action Diamon_FreeAction;
    System.Action EndLessAction;
    public bool IsSelecetDino;
    public bool isWin;
    public bool isFaild;

    public bool isBoardAds;


    public string companyName;

    public bool isTrue;

    public bool isGuard;

    public void Init()
    {
        Debug.Log("初始化完成");
    }

    /// <summary>
    /// 测试
    /// </summary>
    static void test()
    {
        Debug.Log(" 测试");
    }

    /// <summary>
    /// Unity调用SDK
    /// </summary>
    /// <param name="funcName"></param>
    /// <param name="obj"></param>
    public static void U3dCallSDK(string funcName, params object[] obj)
    {
        // Code 113 marks the singleton as loading before the request goes out.
        if (funcName == "113")
        {
            Singleton<UnityCallSDK>.Instance.loadingDoing = true;
        }
        Debug.Log(funcName + "         检查");

        try
        {
            // The comma-joined string only feeds the log line below.
            String strCallIn = "";
            if (obj != null && obj.Length > 0)
            {
                for (int i = 0; i < obj.Length; i++)
                {
                    strCallIn = strCallIn + obj[i].ToString() + ",";
                }
            }
            Debug.Log(funcName + ":" + strCallIn);
            if (U3dPlugin == null)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }
            if (U3dPlugin == null)
            {
                Debug.Log("not find java classcom.obritra.sdk.U3dPlugin");
                return;
            }
            // U3dCallIOS takes exactly two string arguments after the id. Only one or two values
            // are passed on; zero or three or more values send "strNull" in both slots, e.g. obj =
            // {5} sends ("5", "strNull").
            string objStr1 = "strNull";
            string objStr2 = "strNull";
            if (obj != null && obj.Length == 1)
            {
                objStr1 = obj[0].ToString();
            }
            else if (obj != null && obj.Length == 2)
            {
                objStr1 = obj[0].ToString();
                objStr2 = obj[1].ToString();
            }

            U3dPlugin.CallStatic("U3dCallIOS", funcName, objStr1, objStr2);

        }
        catch (Exception ex)
        {
            // Any exception is logged here and not rethrown, so callers carry on as if the call
            // was made.
            Debug.Log("not find func" + ex.ToString());
        }
    }

    /// <summary>
    /// 游戏进度
    /// </summary>
    /// <param name="funcName"></param>
    /// <param name="arg1"></param>
    /// <param name="arg2"></param>
    /// <param name="arg3"></param>
    /// <param name="arg4"></param>
    public static void U3dCallSDKGameProgress(string funcName, string arg1, string arg2, string arg3, string arg4)
    {

        try
        {
            if (U3dPlugin == null)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }
            if (U3dPlugin == null)
            {
                Debug.Log("not find java classcom.obritra.sdk.U3dPlugin");
                return;
            }

            // Nulls become empty strings so the Java call receives four non-null strings.
            if (arg1 == null)
            {
                arg1 = "";
            }
            if (arg2 == null)
            {
                arg2 = "";
            }
            if (arg3 == null)
            {
                arg3 = "";
            }
            if (arg4 == null)
            {
                arg4 = "";
            }
            U3dPlugin.CallStatic("getGameProgress", funcName, arg1, arg2, arg3, arg4);

        }
        catch (Exception ex)
        {
            Debug.Log("not find func" + ex.ToString());
        }
    }

    /// <summary>
    /// 渠道进度
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public static void U3dCallSDKGameProgressZYSDK(string key, string value)
    {

        try
        {
            if (U3dPlugin == null)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }
            if (U3dPlugin == null)
            {
                Debug.Log("not find java classcom.obritra.sdk.U3dPlugin");
                return;
            }

            // Forwards the key and value unchanged; unlike the other helpers there is no null
            // replacement.
            U3dPlugin.CallStatic("getGameProgressZYSDK", key, value);

        }
        catch (Exception ex)
        {
            Debug.Log("not find func" + ex.ToString());
        }
    }



    /// <summary>
    /// Unity调用SDK并返回字符串
    /// </summary>
    /// <param name="funcName"></param>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static string[] U3dCallSDKReturnString(string funcName, params object[] obj)
    {
        try
        {
            Debug.Log("abc + 查询 " + funcName);
            if (U3dPlugin == null)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }


            string objStr1 = "strNull";
            string objStr2 = "strNull";

            // Same argument rule as U3dCallSDK: only one or two values reach the Java side.
            if (obj != null && obj.Length == 1)
            {
                objStr1 = obj[0].ToString();
            }
            else if (obj != null && obj.Length == 2)
            {

                objStr1 = obj[0].ToString();
                objStr2 = obj[1].ToString();
            }

            string res = U3dPlugin.CallStatic<string>("U3dCallIOSBackString", funcName, objStr1, objStr2);

            // The reply is comma-separated and callers here read only index 0 as the flag, e.g.
            // "1,30" gives ["1", "30"] and a flag of "1".
            return res.Split(',');

        }
        catch (Exception)
        {
            Debug.Log("not find func");
            // On any failure the result is {"0"}, which every flag check here treats as not
            // available; Loading then runs its continuation at once.
            return ("0").Split(',');
        }
    }


    /// <summary>
    /// 退出游戏
    /// </summary>
    public void QuitGame()
    {
        // With ads enabled quitting is handed to the SDK; Application.Quit is only reached when
        // isADsOpen is false.
        if (isADsOpen)
        {
            U3dCallSDK(ADsID.QuitGame);
            return;
        }

        Application.Quit();

    }

    /// <summary>
    /// 显示小banner
    /// </summary>
    public void OpenBanner()
    {
        if (!isADsOpen)
        {
            return;
        }

        // An adsFree value of 0 means ads are allowed; the query's reply is routed to Banner.
        if (!opened && PlayerPrefs.GetInt("adsFree") == 0)
        {
            SendQueryStateID(ADsID.OpenBannerTop, Banner);
        }

    }

    /// <summary>
    /// Runs every frame while index is 0 and requests the banner again once updateInterval seconds
    /// of real time have passed, e.g. lastInterval 100 and updateInterval 30 fire on the first
    /// frame past 130. While updateInterval is still 0 the first frame fires at once.
    /// </summary>
    private void TimeManager()
    {
        var realtimeSinceStartup = Time.realtimeSinceStartup;
        if (realtimeSinceStartup > (lastInterval + updateInterval))
        {
            lastInterval = realtimeSinceStartup;
            int adsFree = PlayerPrefs.GetInt("adsFree");
            if (adsFree == 0)
            {
                OpenBanner();
            }
            
            Debug.Log("IsAdsFree 0 是开启  1是关闭： " + adsFree);

        }
    }



    /// <summary>
    /// Banner广告的回调
    /// </summary>
    /// <param name="message"></param>
    public void Banner(Data message)
    {
        string state = message.state;
        if (state == "1" || state == "3")
        {
            U3dCallSDK(ADsID.OpenBannerTop);

            updateTime = float.Parse(message.timeInterval);
            closedUpdateTime = float.Parse(message.act);

        }
        Debug.Log("updateTime:" + updateTime);
        Debug.Log("closedUpdateTime:" + closedUpdateTime);


        updateInterval = updateTime;

        Debug.Log("updateInterval:" + updateInterval);
    }

    /// <summary>
    /// 关闭小banner
    /// </summary>
    public void CloseBanner()
    {

        if (!isADsOpen)
        {
            return;
        }

        // Clearing opened lets the next OpenBanner send its query again.
        opened = false;
        Debug.Log("关闭  Banner");
        U3dCallSDK(ADsID.CloseBanner);
    }

    /// <summary>
    /// 加载loading界面
    /// </summary>
    public void Loading(System.Action _LoadingSuccess)
    {
        LoadingSuccess = _LoadingSuccess;
        string flag = U3dCallSDKReturnString(ADsID.Loading)[0];
        if (flag == "1" || flag == "3")
        {
            Singleton<UnityCallSDK>.Instance.isLoadingFinish = false;
            U3dCallSDK(ADsID.Loading);
            Singleton<UnityCallSDK>.Instance.startTime = true;
        }
        else
        {
            LoadingSuccess();
        }
    }

    /// <summary>
    /// Runs the continuation stored by the last Loading call; calling it before any Loading call
    /// invokes a null delegate.
    /// </summary>
    public void LoadSuccessed()
    {
        LoadingSuccess();
    }

    /// <summary>
    /// 查询当前状态的调用方法
    /// </summary>
    /// <param name="_id">发送的id</param>
    /// <param name="_callBackEvent"></param>
    public static void SendQueryStateID(string _id, GetStateFunc _callBackEvent)
    {
        if (listEvent.ContainsKey(_id))
        {
            listEvent[_id] = _callBackEvent;
        }
        else
        {
            listEvent.Add(_id, _callBackEvent);
        }

        try
        {
            if (U3dPlugin == null)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }
            if (U3dPlugin == null)
            {
                Debug.Log("not find java classcom.obritra.sdk.U3dPlugin");
                return;
            }
            string[] strings = { "", "" };
            string objStr1 = "strNull";
            string objStr2 = "strNull";
            if (strings != null && strings.Length == 1)
            {
                objStr1 = strings[0].ToString();
            }
            else if (strings != null && strings.Length == 2)
            {

                objStr1 = strings[0].ToString();
                objStr2 = strings[1].ToString();
            }

            // The returned string is discarded; the real answer arrives later through
            // ThreadGetState.
            U3dPlugin.CallStatic<string>("getAndRe", _id, objStr1, objStr2);
        }
        catch (Exception)
        {
            Debug.LogError("发送查询状态id 出错");

        }
    }

    /// <summary>
    /// 异步查询状态的返回
    /// </summary>
    /// <param name="message"></param>
    public void ThreadGetState(string message)
    {
        dataMessage = JsonUtility.FromJson<Data>(message);
        if (listEvent.ContainsKey(dataMessage.id))
        {
            listEvent[dataMessage.id](dataMessage);
            listEvent.Remove(dataMessage.id);
        }
        else
        {
            Debug.LogError("异步查询状态 出错");
        }
    }

    public void InsertAD_01()
    {
        

    }

    public void StartAds()
    {
       
    }

    /// <summary>
    /// Called from Update while startTime is false. It adds scaled frame time, so the count halts
    /// while timeScale is 0; at 60 fps with waiteTime 50 about 3000 frames pass. It then queries
    /// the interstitial (unless ads are removed), sets startTime and resets the counter, stopping
    /// the countdown until code 106 or 113 clears startTime.
    /// </summary>
    public void StartFifty()
    {
        if (!startTime)
        {
            fiftyTime += Time.deltaTime;
            if (fiftyTime >= waiteTime)
            {
                if (PlayerPrefs.GetInt("adsFree") == 0)
                {
                    SendQueryStateID(ADsID.InsertAD_01, Fifty);
                }

                startTime = true;
                fiftyTime = 0;
            }
        }
    }

    void CancelStart()
    {
        isTwo = false;
    }


    /// <summary>
    /// 50秒广告的回调
    /// </summary>
    /// <param name="message"></param>
    private void Fifty(Data message)
    {
        string state = message.state;
        Debug.Log("50秒状态" + state);
        if (state == "1" || state == "3")
        {
            Time.timeScale = 0;
            waiteTime = float.Parse(message.timeInterval);
            Debug.Log("50秒时间" + waiteTime);
            if (PlayerPrefs.GetInt("adsFree") == 0)
            {
                U3dCallSDK(ADsID.InsertAD_01);
                isFifty = true;
            }
            MaskScript._Instance.Show();
            Debug.Log("显示遮罩");
        }
    }

    //------------------------------------------
    public static void U3dCallFireBase(string id, string parameter, params object[] obj)
    {

        try
        {
            String strCallIn = "";
            if (obj != null && obj.Length > 0)
            {
                for (int i = 0; i < obj.Length; i++)
                {
                    strCallIn = strCallIn + obj[i].ToString() + ",";
                }
            }
            Debug.Log(id + ":" + strCallIn);
            if (U3dPlugin == null)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }
            if (U3dPlugin == null)
            {
                Debug.Log("not find java classcom.obritra.sdk.U3dPlugin");
                return;
            }
            string objStr1 = "strNull";
            string objStr2 = "strNull";
            string objStr3 = "strNull";
            if (obj != null && obj.Length == 1)
            {
                objStr1 = obj[0].ToString();
            }
            else if (obj != null && obj.Length == 2)
            {
                objStr1 = obj[0].ToString();
                objStr2 = obj[1].ToString();
            }
            else if (obj != null && obj.Length == 3)
            {
                objStr1 = obj[0].ToString();
                objStr2 = obj[1].ToString();
                objStr3 = obj[2].ToString();
            }

            U3dPlugin.CallStatic("getGameProgress", id, parameter, objStr1, objStr2, objStr3);

        }
        catch (Exception ex)
        {
            Debug.Log("not find func" + ex.ToString());
        }
    }


    /// <summary>
    /// 开启玩家死亡10秒时间戳广告
    /// </summary>
    public void StartTime()
    {
        // Runs ThreadTime on a new thread that lowers num once per second until it reaches zero,
        // e.g. num = 10 ends after about ten seconds; num should be set before this call.
        new Thread(ThreadTime).Start();
    }


    void ThreadTime()
    {
        while (true)
        {
            Thread.Sleep(1000);
            if (num == 0)
            {
                Thread.CurrentThread.Abort();
                break;
            }
            else
            {
                num--;
            }
        }
    }

    /// <summary>
    /// 开启游戏8秒时间戳广告
    /// </summary>
    public void StartTimeEight()
    {
        // The handle is kept so StopThread can end this countdown; calling again replaces the
        // handle without stopping the earlier thread.
        threadEight = new Thread(ThreadTimeEight);
        threadEight.Start();
    }


    /// <summary>
    /// Lowers eightNumber once per second on the background thread until it reads zero.
    /// </summary>
    void ThreadTimeEight()
    {
        while (true)
        {
            Thread.Sleep(1000);
            if (eightNumber == 0)
            {
                Thread.CurrentThread.Abort();
                break;
            }
            else
            {
                eightNumber--;
            }
        }
    }

    /// <summary>
    /// 停止计时
    /// </summary>
    public void StopThread()
    {
        // Only the thread from StartTimeEight is tracked, so the StartTime countdown is not
        // affected.
        if (threadEight != null)
        {
            threadEight.Abort();
        }
        Debug.Log("停止线程");
    }





    /// <summary>
    /// 上传界面关闭
    /// </summary>
    /// <param name="closeUI">关闭界面委托</param>
    /// <param name="funcName">上传界面id</param>
    public void U3dCallSDKAction(System.Action closeUI, string funcName)
    {
        // Stores closeUI for code 90 in SDKCallU3D, then sends funcName both as the call id and as
        // its single argument.
        _closeUI = closeUI;
        U3dCallSDK(funcName, funcName);
    }

    //初始化通道
    public void InitAndroid(System.Action _InitAndroid)
    {
        // The request goes out before the callback is stored; codes 801 and 802 invoke it.
        U3dCallSDK(ADsID.initAndroid);
        InitAndroidAction = _InitAndroid;
    }

    //开屏广告
    public void KaiPing()
    {
        // Shows the splash ad only when its flag is "1" or "3".
        string flag = U3dCallSDKReturnString("103")[0];
        if (flag == "1" || flag == "3")
        {
            U3dCallSDK("103");
        }
    }

    //购买移除广告
    public void BuyRemoveAds(System.Action action)
    {
        // Each of the four Buy methods stores its callback and starts a purchase; SDKCallU3D runs
        // them on codes 7, 8, 9 and 10 respectively.
        buyDiamon_2Action = action;
        U3dCallSDK(ADsID.Gem_300);
    }

    public void BuyDiamon_2()
    {
        // Only queries with the same id and discards the reply.
        U3dCallSDKReturnString(ADsID.Gem_300);

    }

    public void BuyAllDion(System.Action action)
    {
        buyDiamon_4Action = action;
        U3dCallSDK(ADsID.Gem_500);
    }

    public void BuyDiamon_4()
    {
        U3dCallSDKReturnString(ADsID.Gem_500);

    }

    public void BuyAllLevel(System.Action action)
    {
        buyDiamon_6Action = action;
        U3dCallSDK(ADsID.Gem_1000);
    }

    public void BuyDiamon_6()
    {
        U3dCallSDKReturnString(ADsID.Gem_1000);

    }

    public void BuySuoyou(System.Action action)
    {
        buyDiamon_10Action = action;
        U3dCallSDK(ADsID.Gem_3000);
    }

    public void BuyDiamon_10()
    {
        U3dCallSDKReturnString(ADsID.Gem_3000);
    }


    public void Diamon_Free()
    {
        string flag = U3dCallSDKReturnString(ADsID.GemFree)[0];
        // Unlike most checks here, only flag "1" counts as available.
        if (flag == "1")
        {
            U3dCallSDK(ADsID.GemFree);

        }
        else
        {
            Debug.Log("暂无广告");
        }

    }

    public void EndLess(System.Action _EndLessAction)
    {
        string flag = U3dCallSDKReturnString(ADsID.Endless)[0];
        // The callback is stored only when the ad is shown, so otherwise code 54 runs whatever
        // EndLess stored earlier.
        if (flag == "1")
        {
            EndLessAction = _EndLessAction;
            U3dCallSDK(ADsID.Endless);
        }


    }

    public void Paush()
    {
        string flag = U3dCallSDKReturnString(ADsID.Pause)[0];
        if (flag == "1" || flag == "3")
        {
            U3dCallSDK(ADsID.Pause);
            MaskScript._Instance.Show();
            Debug.Log("开启Paush遮罩");
            // Cleared again by code 105.
            isPaush = true;
        }
    }


    public void OpenMap()
    {
        string flag = U3dCallSDKReturnString(ADsID.Map)[0];
        if (flag == "1" || flag == "3")
        {
            U3dCallSDK(ADsID.Map);
            // Set when the map ad is shown; no code here clears it.
            IsSelecetDino = true;
            MaskScript._Instance.Show();
        }
    }

    public void OpenLevel()
    {
        string flag = U3dCallSDKReturnString(ADsID.Level)[0];
        if (flag == "1" || flag == "3")
        {
            U3dCallSDK(ADsID.Level);
            MaskScript._Instance.Show();
        }
    }


    public void GameFaily()
    {
        Debug.Log("游戏胜利");
        string flag = U3dCallSDKReturnString(ADsID.Faily)[0];
        if (flag == "1" || flag == "3")
        {
            U3dCallSDK(ADsID.Faily);
            // Cleared again by code 131.
            isFaild = true;
            MaskScript._Instance.Show();
        }
    }


    public void GameSucces()
    {
        Debug.Log("游戏胜利");
        string flag = U3dCallSDKReturnString(ADsID.Win)[0];
        if (flag == "1" || flag == "3")
        {
            U3dCallSDK(ADsID.Win);
            // Cleared again by code 114.
            isWin = true;
            MaskScript._Instance.Show();
        }
    }

    public void InformationBoard()
    {
        string flag = U3dCallSDKReturnString(ADsID.InformationBoard)[0];
        if (flag == "1" || flag == "3")
        {
            // Code 151 calls this again while isBoardAds is set and ads are allowed.
            U3dCallSDK(ADsID.InformationBoard);

           
        }
    }

    public void GetCompanyName(string _companyName)
    {
        companyName = _companyName;
    }
    /// <summary>
    /// Handles "code|value" messages; only the part before the first '|' is used. That part is
    /// parsed as an integer, so it must be numeric, and codes 50 to 100 set isOffOrOn before the
    /// switch, e.g. "54|2" sets it and then case 54 overwrites it.
    /// </summary>
    public void SDKCallU3D(string s)
    {
        Debug.Log("ABCDE  收到消息：" + s);
        if (!string.IsNullOrEmpty(s))
        {
            var strs = s.Split('|');
            Debug.Log("SDKCallU3D.strs[0]:"+ strs[0]);
            if (int.Parse(strs[0])>= 50 && int.Parse(strs[0]) <= 100)
            {
                isOffOrOn = true;
            }

            int money = 0;

            switch (strs[0])
            {
                case "90":
                    // Runs the callback stored by U3dCallSDKAction.
                    _closeUI();
                    break;
                case "50":
                    // Adds 1000 to the saved cash, e.g. 250 becomes 1250.
                    money = PlayerPrefs.GetInt("playerCash");
                    money += 1000;
                    PlayerPrefs.SetInt("playerCash", money);

                  

                    break;
                case "51":
                    // The second assignment wins, so isOffOrOn ends up matching only SoundOnOrOff;
                    // the same holds in cases 52, 53, 54 and 153.
                    isOffOrOn = PlayerPrefs.GetInt("MusicOnOrOff") != 0 ? true : false;
                    isOffOrOn = PlayerPrefs.GetInt("SoundOnOrOff") != 0 ? true : false;
                  
                    break;
                case "52":
                    isOffOrOn = PlayerPrefs.GetInt("MusicOnOrOff") != 0 ? true : false;
                    isOffOrOn = PlayerPrefs.GetInt("SoundOnOrOff") != 0 ? true : false;
                   
                    break;
                case "53":
                    isOffOrOn = PlayerPrefs.GetInt("MusicOnOrOff") != 0 ? true : false;
                    isOffOrOn = PlayerPrefs.GetInt("SoundOnOrOff") != 0 ? true : false;
                   
                    break;
                case "54":
                    // Runs the callback stored by EndLess before the settings are read.
                    EndLessAction();

                    isOffOrOn = PlayerPrefs.GetInt("MusicOnOrOff") != 0 ? true : false;
                    isOffOrOn = PlayerPrefs.GetInt("SoundOnOrOff") != 0 ? true : false;
                   
                    break;
                case "5":

                    PlayerPrefs.SetInt("vip30", 30);
                    break;
                case "6":
                    break;
                case "7":
                    // The callback runs before the flags are written. Setting adsFree to 1 makes
                    // every later adsFree == 0 check fail, so banner, interstitial and splash
                    // requests stop.
                    buyDiamon_2Action();
                    PlayerPrefs.SetInt("Ads", 1);
                    if (PlayerPrefs.GetInt("adsFree") == 0)
                    {
                        PlayerPrefs.SetInt("adsFree", 1);
                    }

                    break;
                case "8":
                    // The unlock flags are written before the callback runs, so the callback can
                    // already read them.
                    PlayerPrefs.SetInt("firstLocked", 1);
                    PlayerPrefs.SetInt("secondLocked", 1);
                    PlayerPrefs.SetInt("thirdLocked", 1);
                    PlayerPrefs.SetInt("forthLocked", 1);
                    PlayerPrefs.SetInt("fiveLocked", 1);
                    PlayerPrefs.SetInt("Dino", 1);
                    buyDiamon_4Action();
                    break;
                case "9":
                    // Unlocks levels two through eleven plus the Level flag, then runs the
                    // callback.
                    PlayerPrefs.SetInt("levelTwo", 1);
                    PlayerPrefs.SetInt("levelThere", 1);
                    PlayerPrefs.SetInt("levelFour", 1);
                    PlayerPrefs.SetInt("levelFive", 1);
                    PlayerPrefs.SetInt("levelSix", 1);

                    PlayerPrefs.SetInt("levelSeven", 1);
                    PlayerPrefs.SetInt("levelEight", 1);
                    PlayerPrefs.SetInt("levelNine", 1);
                    PlayerPrefs.SetInt("levelTen", 1);
                    PlayerPrefs.SetInt("levelEleven", 1);

                    PlayerPrefs.SetInt("Level", 1);

                    buyDiamon_6Action();
                    break;
                case "10":
                    // Writes the union of the code 8 and code 9 unlocks plus Evething, then runs
                    // the callback.
                    PlayerPrefs.SetInt("firstLocked", 1);
                    PlayerPrefs.SetInt("secondLocked", 1);
                    PlayerPrefs.SetInt("thirdLocked", 1);
                    PlayerPrefs.SetInt("forthLocked", 1);
                    PlayerPrefs.SetInt("fiveLocked", 1);

                    PlayerPrefs.SetInt("levelTwo", 1);
                    PlayerPrefs.SetInt("levelThere", 1);
                    PlayerPrefs.SetInt("levelFour", 1);
                    PlayerPrefs.SetInt("levelFive", 1);
                    PlayerPrefs.SetInt("levelSix", 1);

                    PlayerPrefs.SetInt("levelSeven", 1);
                    PlayerPrefs.SetInt("levelEight", 1);
                    PlayerPrefs.SetInt("levelNine", 1);
                    PlayerPrefs.SetInt("levelTen", 1);
                    PlayerPrefs.SetInt("levelEleven", 1);

                    PlayerPrefs.SetInt("Level", 1);
                    PlayerPrefs.SetInt("Dino", 1);
                    PlayerPrefs.SetInt("Dino", 1);

                    PlayerPrefs.SetInt("Level", 1);
                    PlayerPrefs.SetInt("Evething", 1);


                    buyDiamon_10Action();
                    break;
                case "131":
                    // Codes 131, 114 and 105 clear the flags set by GameFaily, GameSucces and
                    // Paush.
                    isFaild = false;
                    break;
                case "114":
                    isWin = false;
                    break;
                case "105":
                    isPaush = false;
                    break;
                case "151":

                    if (isBoardAds == true)
                    {
                        // Shows the information board again only when FinishGuide equals 2 and ads
                        // are allowed.
                        if (PlayerPrefs.GetInt("FinishGuide") == 2 && PlayerPrefs.GetInt("adsFree") == 0)
                        {
                            Singleton<UnityCallSDK>.Instance.InformationBoard();

                        }
                    }
                    else
                    {
                        break;
                    }

                    break;
                case "150":
                   
                        // The close period only takes effect when it is non-zero; the next Banner
                        // reply resets updateInterval to updateTime.
                        if (closedUpdateTime != 0)
                    {
                        updateInterval = closedUpdateTime;
                        Debug.Log("关闭60秒bannner");
                    }
                    break;
                case "152":
                    break;
                case "153":
                    isOffOrOn = PlayerPrefs.GetInt("MusicOnOrOff") != 0 ? true : false;
                    isOffOrOn = PlayerPrefs.GetInt("SoundOnOrOff") != 0 ? true : false;
                   
                    break;
                case "115":
                    isOffOrOn = PlayerPrefs.GetInt("SoundOnOrOff") != 0 ? true : false;
                    break;
                case "801":
                    // Codes 801 and 802 differ only in isInitSucced; both show the splash ad if
                    // ads are allowed and then run the InitAndroid callback.
                    isInitSucced = true;
                    if (PlayerPrefs.GetInt("adsFree") == 0)
                    {
                        KaiPing();
                    }

                    InitAndroidAction();
                    break;
                case "802":

                    isInitSucced = false;
                   
                     if (PlayerPrefs.GetInt("adsFree") == 0)
                     {
                        KaiPing();
                     }

                    InitAndroidAction();
                    break;
                case "113":
                    Debug.Log("loading");
                    isTrue = false;
                    // Restores normal time and restarts the interstitial countdown before loading
                    // build index 2 asynchronously.
                    Time.timeScale = 1;
                    Singleton<UnityCallSDK>.Instance.startTime = false;
                    SceneManager.LoadSceneAsync(2);
                    
                    break;
                case "108":
                    break;
                case "118":
                    break;
                case "106":
                    // Ends the interstitial opened by Fifty: resumes time, restarts the countdown,
                    // clears isFifty and hides the mask.
                    UnityEngine.Time.timeScale = 1;
                    startTime = false;
                    isFifty = false;
                    MaskScript._Instance.Hide();
                    Debug.Log("再次调用50s广告");
                    break;
            }
        }
    }


    void Update()
    {
        // Real-time countdown, so it still advances while the game is frozen by Fifty.
        if (timer > 0)
        {
            timer -= Time.unscaledDeltaTime;
            if (timer <= 0)
            {
                timeDone = true;
            }
        }

        // Each key below hands SDKCallU3D a fixed message, so its branches can be run from the
        // keyboard.
        if (Input.GetKeyDown(KeyCode.X))
        {
            SDKCallU3D("802|0");
        }

        if (Input.GetKeyDown(KeyCode.L))
        {
            SDKCallU3D("7|0");
        }

        if (Input.GetKeyDown(KeyCode.K))
        {
            SDKCallU3D("9|0");
        }

        if (Input.GetKeyDown(KeyCode.H))
        {
            SDKCallU3D("8|0");
        }


        if (Input.GetKeyDown(KeyCode.M))
        {
            SDKCallU3D("10|0");
        }

        if (Input.GetKeyDown(KeyCode.P))
        {
            SDKCallU3D("113|0");
        }

        // The banner refresh timer only runs while index is 0.
        if (Singleton<UnityCallSDK>.Instance.index == 0)
        {
            TimeManager();
        }

        // Keeps the interstitial countdown ticking until StartFifty sets startTime again.
        if (!Singleton<UnityCallSDK>.Instance.startTime)
        {
            StartFifty();
        }

        if (Input.GetKeyDown(KeyCode.C))
        {
            Debug.Log("aaa");
            SDKCallU3D("131|0");
        }



        if (Input.GetKeyDown(KeyCode.V))
        {
            SDKCallU3D("50|2");
        }

        if (Input.GetKeyDown(KeyCode.N))
        {
            SDKCallU3D("54|2");
        }

        if (Input.GetKeyDown(KeyCode.B))
        {
            SDKCallU3D("50|0");
        }

        if (Input.GetKeyDown(KeyCode.O))
        {
            SDKCallU3D("54|0");
        }

        if (Input.GetKeyDown(KeyCode.A))
        {
            // No case matches 101 and it lies above the 50 to 100 range, so this only produces log
            // output.
            SDKCallU3D("101|0");
        }
       
    }
}
