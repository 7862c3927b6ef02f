/*
 * Logs the player into the Arcalet service, reads server-side settings and the player's stored
 * items, and reports each result to a UI object through SendMessageUpwards with numeric state
 * codes (1 logged in, 2 failed, 3 settings loaded or link found). Start checks two online flags,
 * then either requests a new system account on first run or loads saved credentials, and either
 * way ends in ArcaletLaunch. A successful launch chains into GetItemClass, which stores
 * OnlineCheck, Announcement and Full-Advertising results, registers the session, and then calls
 * GetItemInstance to read pending Props. Disconnect states of 900 or more set LoginAgain, and
 * Update then relaunches every LoginAgainTime seconds with the stored Account and Password until a
 * settings read succeeds. The session object ag, the credentials, camera1obj and onLogin are
 * shared by all these callbacks. A separate chain creates throwaway accounts and writes one
 * leaderboard entry per account.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Sample_GetAccount : MonoBehaviour
{
    /// <summary>
    /// gguid and sguid go into every ArcaletGame constructor, and gguid into every account
    /// application; Playiguid names the player item class, and ServerSettings the item class whose
    /// attributes carry OnlineCheck, Announcement and Full-Advertising.
    /// </summary>
    const string gguid = "YOUR-GAME-GUID";
    const string sguid = "YOUR-SERVICE-GUID";
    const string Playiguid = "YOUR-PLAYER-ITEM-GUID";
    const string ServerSettings = "YOUR-SERVER-SETTINGS-GUID";
    //排行榜的GUID
    const string ArenaRanklguid = "";
    /// <summary>
    /// Stays null until Start runs, so no ES2 load or save here may run before Start.
    /// </summary>
    ES2Settings settings;//ES2

    /// <summary>
    /// Credentials of the current session, set by ArcaletLaunch and replaced after an upgrade
    /// succeeds; Update reuses them for every retry.
    /// </summary>
    string Account;
    string Password;
    /// <summary>
    /// The live session, replaced on each launch and disposed on retry, on disconnect and on quit.
    /// </summary>
    ArcaletGame ag;

    /// <summary>
    /// Set true only after the server settings read succeeds and cleared on disconnect;
    /// SetItemAttribute case 5 uploads to the leaderboard only while it is true.
    /// </summary>
    bool onLogin;
    /// <summary>
    /// Cleared in Awake and set true each time a session object is created.
    /// </summary>
    bool ArcaletGameHasLaunched;
    /// <summary>
    /// Receives every UI message; FixedUpdate finds it by name when it is null, so most callbacks
    /// depend on that lookup having already run.
    /// </summary>
    public GameObject camera1obj;
    
    string SSSS;

    bool DataBackup;
    /// <summary>
    /// While true, Update counts LoginAgainTimeN up to LoginAgainTime and then relaunches; only
    /// CB_GetItemClass success clears it.
    /// </summary>
    bool LoginAgain;
    float LoginAgainTime = 10.0f;
    float LoginAgainTimeN;

    /// <summary>
    /// Set by a "dp_new" private message, which stores the parsed id in dp_poid.
    /// </summary>
    bool onDP_Link;
    int dp_poid;

    //臨時紀錄道具  
    public int PlayitemID;
    //假排行榜資料
    private int A1;
    private string playerName;
    private string A3;


    bool A4;
    int A5;
    int PD2;
    string A6;

    string demoname;

    // game certificate placeholder
    byte[] certificate = new byte[128];

    /// <summary>
    /// Credentials most recently issued by ApplyNewUser; the normal and the arena account flows
    /// both overwrite them.
    /// </summary>
    private string system_acc = string.Empty;
    private string system_pw = string.Empty;

    private void Awake()
    {
        // Keeps this object, and with it the session and its callbacks, alive across scene loads.
        DontDestroyOnLoad(this);
        ArcaletGameHasLaunched = false;
    }
   
    /// <summary>
    /// Fields of the last upgrade request, filled by ApplicationACCID; CB_UpgardeSysAccount saves
    /// str_acc and str_pw only once the server accepts them.
    /// </summary>
    private string str_acc = string.Empty;
    private string str_pw = string.Empty;
    private string str_pw2 = string.Empty;
    private string str_mail = string.Empty;
    private string str_mail2 = string.Empty;

    //假排行榜
    private int ArenaDEMO = 10;

    /// <summary>
    /// Looks up "NGUI" again whenever the reference is lost, for example after a scene load
    /// destroys the old object.
    /// </summary>
    void FixedUpdate()
    {
        if (camera1obj == null)
        {
            camera1obj = GameObject.Find("NGUI");

        }

    }
    // Update is called once per frame
    void Update()
    {
        if(LoginAgain)
        {
            // At 60 frames per second deltaTime is about 0.0167, so roughly 600 frames pass before
            // the 10-second threshold triggers a relaunch.
            LoginAgainTimeN += Time.deltaTime * 1.0f;

            if (LoginAgainTimeN >= LoginAgainTime)
            {
                LoginAgainTimeN = 0.0f;
                // ArcaletLaunch disposes the previous session before it creates the new one.
                ArcaletLaunch(Account, Password);
                Debug.Log("重新登入");
            }
        }
    }

    void OnApplicationQuit()
    {
        if (ag != null)
        {
            ag.Dispose();
        }

    }

    // Use this for initialization
    void Start()
    {

       
        Debug.Log("開始");

        // Requires _00_EasySave on the same GameObject, since every ES2 call uses these
        // settings.
        settings = GetComponent<_00_EasySave>().settings;//ES2
       
        // Login needs two gates: a nonzero PlayerPrefs "OnlineCheck" and a saved ES2 value of
        // exactly "true". CB_GetItemClass writes that ES2 value from the server, so a server
        // "false" stops login from the next start.
        if(PlayerPrefs.GetInt("OnlineCheck") != 0)
        {
        string OnlineCheck = ES2.Load<string>("Online.js?tag=OnlineCheck", settings);
       

        //如果Arc資料庫端 onlinecheck 的值是 true
        if (OnlineCheck == "true")
        {
           
            // Prepares the Arcalet library for Unity before any account or session call.
            ArcaletSystem.UnityEnvironment();
                //如果是第一次個載入的玩家沒有帳號就申請一個帳號


           int ifLoad = PlayerPrefs.GetInt("Account");

           // PlayerPrefs "Account" stays 0 until CB_GetSysAccount has saved a new account's
           // credentials and set it to 1.
           if (ifLoad == 0)
           {
               Debug.Log("第一次載入,沒有帳號");
               GetSysAccount();
           }
           else
           {
               //如果已經有帳號就讀取帳號
               Account = ES2.Load<string>("ac.js?tag=Account", settings);

               // Reads the credentials saved by CB_GetSysAccount or by a later upgrade.
               Password = ES2.Load<string>("ac.js?tag=Password", settings);

               Debug.Log("已經有帳號了!取得舊帳號:" + Account);

               ArcaletLaunch(Account, Password); 



           }
        }//CHEK
        }//OnlineCheck
    }


   #region  ArcaletLaunch 登入啟動
    /// <summary>
    /// Stores the credentials for retries, builds a new session, attaches the message, completion
    /// and state handlers, and starts it; the outcome arrives in CB_ArcaletLaunch.
    /// </summary>
    void ArcaletLaunch(string username, string password)
    {
        Account = username; Password = password;
        // A retry closes the session it replaces.
        if (ag != null) ag.Dispose();

        ag = new ArcaletGame(username, password, gguid, sguid, certificate);
        ag.onPrivateMessageIn += PrivateMessageIn;
        ag.onCompletion += CB_ArcaletLaunch;
        // Assigned with = rather than +=, so it replaces any handler already on this session
        // object.
        ag.onStateChanged = OnArcaletStateChanged;

        ArcaletGameHasLaunched = true;
       
        
       
        ag.STALaunch();

       

    }
    //登入log  
    void CB_ArcaletLaunch(int code, ArcaletGame game)
    {

        // On success the settings read follows next, and UI state 3 is sent only when that read
        // completes; any other code sends state 2.
        if (code == 0)
        {
            Debug.Log("登入成功!帳號:" + Account);

           
            //讀取公告
            GetItemClass();
            
            camera1obj.SendMessageUpwards("GETStateMessage", 1, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            Debug.Log("Login Failed - Code:(登录失败 - 代码：)" + code);
            camera1obj.SendMessageUpwards("GETStateMessage", 2, SendMessageOptions.DontRequireReceiver);
        }
    }
    //登入紀錄更改訊息
    void OnArcaletStateChanged(int state, int code, ArcaletGame game)
    {

        Debug.Log("State: " + state.ToString());
        // Any state of 900 or higher counts as a disconnect: login is marked lost, the Update
        // retry loop is armed, the UI gets state 2 and the session is disposed.
        if (state >= 900)
        {
            onLogin = false;
            LoginAgain = true;
            Debug.Log("因為斷線所以重心登入");
            camera1obj.SendMessageUpwards("GETStateMessage", 2, SendMessageOptions.DontRequireReceiver);
            ag.Dispose();

        }

    }
    #endregion

    void PrivateMessageIn(string msg, int delay, ArcaletGame game)
    {
        // Messages are "tag:payload". Only the text up to the second ':' is used. A message
        // without ':' makes parts[1] throw, and unknown tags are ignored.
        string[] parts = msg.Split(':');


   

        // For example "dp_succ:New/42" calls DP_Success with "New/42".
        switch (parts[0])
        {      // 判斷控制項：used to check value of something ((可以是整数或是string类型))
            case "dp_new":
                DP_Linked(parts[1]);
                break;
            case "dp_succ":
                DP_Success(parts[1]);
                break;
            case "dp_err":
                DP_Error(parts[1]);
                break;
        }



    }

    #region PrivateMessageIn 私訊回覆
    /// <summary>
    /// int.Parse throws if the payload is not a plain integer; on success the id is stored, the
    /// link flag is set and the UI gets state 3.
    /// </summary>
    private void DP_Linked(string cmd)
    {
        Debug.Log("找到超級使用者");
        dp_poid = int.Parse(cmd);
        onDP_Link = true;
        camera1obj.SendMessageUpwards("GETStateMessage", 3, SendMessageOptions.DontRequireReceiver);
    }
    //收到訊息如果成功
    private void DP_Success(string cmd)
    {
        // Payloads are "/"-separated: "New/<id>" logs the new item id, and "Get/<level>/<score>"
        // needs all three parts or the indexing throws.
        string[] parts = cmd.Split('/');

        switch (parts[0])
        {
            case "New":

                Debug.Log("設置 新項目實例成功 - new ItemID: " + parts[1]);
                break;

            case "Get":

                Debug.Log("取得 項目實例成功 - Level: " + parts[1] + " Score: " + parts[2]);
                break;
        }
    }
    //收到訊息如果不成功
    private void DP_Error(string cmd)
    {
        // Both forms carry an error code as their second part: "New/<code>" or "Get/<code>".
        string[] parts = cmd.Split('/');

        switch (parts[0])
        {
            case "New":

                Debug.Log("設置 新項目實例失敗 - Error Code: " + parts[1]);
                break;

            case "Get":

                Debug.Log("取得 項目實例失敗 - Error Code: " + parts[1]);
                break;
        }
    }
    #endregion PrivateMessageIn 私訊回覆

   
    #region GetSysAccount  第一次使用申請為訪問帳號

    /// <summary>
    /// Requests a fresh system account; the reply arrives in CB_GetSysAccount.
    /// </summary>
    void GetSysAccount()
    {
       
        ArcaletSystem.ApplyNewUser(gguid, certificate, CB_GetSysAccount, null);

    }
    //建立user帳戶
    void CB_GetSysAccount(int code, object data, object token)
    {
        // On success, data is a Hashtable with "userid" and "passwd". They are saved before the
        // launch, and the PlayerPrefs flag is set last, so a quit before that point leaves the
        // flag at 0 and the next start requests another account.
        if (code == 0)
        {
            Hashtable acc = data as Hashtable;

            system_acc = acc["userid"].ToString();
            system_pw = acc["passwd"].ToString();

            Debug.Log("Get Account Successed - Account:(獲取賬戶Successed - 帳號：)" + system_acc);

            ES2.Save(system_acc, "ac.js?tag=Account", settings);
            ES2.Save(system_pw, "ac.js?tag=Password", settings);

            ArcaletLaunch(system_acc, system_pw);
            PlayerPrefs.SetInt("Account", 1);// 有帳號了 存緊本地端
          
        }
        else
        {
            Debug.LogWarning("Get Account Failed - Error:(獲取帳戶失敗 - 錯誤：)" + code);
            camera1obj.SendMessageUpwards("GETStateMessage", 2, SendMessageOptions.DontRequireReceiver);
        }
    }
    #endregion GetSysAccount  第一次使用申請為訪問帳號
   

    #region UpgradeSysAccount  升級帳號
    //upgrade user account 2016/8/24
    void UpgardeSysAccount(string username,string password ,string mail)
    {
        Debug.Log("升級第2階段");
        // Needs a live session in ag, since the upgrade is applied to the logged-in account; the
        // empty string is the callback token.
        ArcaletSystem.UpgradeUser(ag, username,password,mail, CB_UpgardeSysAccount,"");
    }

    void CB_UpgardeSysAccount(int code, object token)
    {
        if(code == 0)
        {
            Debug.Log("Upgrade Account Successed(升級帳號成功)");
            // Stores the values ApplicationACCID put into str_acc and str_pw, so later retries and
            // the next Start log in with the upgraded account.
            ES2.Save(str_acc, "ac.js?tag=Account", settings);
            ES2.Save(str_pw, "ac.js?tag=Password", settings);
            Account = str_acc; Password = str_pw;

            camera1obj.SendMessageUpwards("GETStateMessage", 1, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            Debug.Log("Upgrade account Failed - Error:(升級帳戶失敗 - 錯誤：)" + code);
            camera1obj.SendMessageUpwards("GETStateMessage", 2, SendMessageOptions.DontRequireReceiver);
        }
    }
   
   #endregion UpgradeSysAccount  升級帳號
   
   
   
   
    #region NewItemInstance NEW ITEM INSTANCE

    //玩家資料實例化 首次登入要做的事情;
    void NewItemInstance()
    {
        // Creates the player item; the callback casts data to the new item id and then reads the
        // item back.
        ArcaletItem.NewItemInstance(ag, Playiguid, CB_NewItemInstance, null);
    }
    void CB_NewItemInstance(int code, object data, object token)
    {
        if (code == 0)
        {
            Debug.Log("玩家資料實例化成功!");
            PlayitemID = (int)data;
            //立即取得先前道具值
            GetItemInstance();
        }
        else
        {
            Debug.LogWarning("玩家資料實例化失敗!- Error:" + code);
        }
    }
    #endregion NewItemInstance  NEW ITEM INSTANCE

    #region GetItemInstance   GET ITEM INSTANCE 玩家已經存在時 取得道具
    void GetItemInstance() //獲取物品實例
    {
        Debug.Log("開始讀取實例化物品");
        // Asks for the player's instances of Playiguid; the result arrives in CB_GetItemInstance
        // with "ag" as token.
        ArcaletItem.GetItemInstance(ag, Playiguid, true, CB_GetItemInstance, "ag");
        
    }
    void CB_GetItemInstance(int code, object data, object token)
    {
        if (code == 0)
        {

            List<Hashtable> item = data as List<Hashtable>;
            Debug.Log("登入補償物件成功 - 資料長度:" + item.Count);      
           
            // Only the first instance is used; an empty list makes item[0] throw. The id is saved
            // for SetItemAttribute to read.
            PlayitemID = int.Parse(item[0]["id"].ToString());
            PlayerPrefs.SetInt("PlayitemID", PlayitemID);

            // Each attribute is a Hashtable with "name" and "value"; only "Props" is acted on.
            List<Hashtable> attr = item[0]["attr"] as List<Hashtable>;
            foreach (Hashtable Item1 in attr)
            {
                switch (Item1["name"].ToString())
                {
                    case "Props":
                        //判斷如果有道具就執行grid look
                        //"n/0;n/0;"
                        string props = Item1["value"].ToString();
                        // Entries end with ";", so "n/0;" splits into 2 parts and counts as
                        // nothing to give, while "n/0;n/0;" splits into 3 and is sent to the UI.
                        string[] entries = props.Split(';');
                        if (entries.Length > 2)
                        {
                            Debug.Log("有需要給予道具" + Item1["value"].ToString());
                            // When the UI object is missing it is only looked up here, and the
                            // Props for this read are not sent.
                            if (camera1obj == null)
                            {
                                camera1obj = GameObject.Find("NGUI");

                            }
                            else
                            {
                                camera1obj.SendMessageUpwards("ToGiveProps", Item1["value"].ToString());
                            }
                        }
                        else
                        {
                            Debug.Log("沒有需要給的道具");
                        }
                        
                        break;
                }
            }

        }
        else
        {
            Debug.LogWarning("讀取玩家資料失敗- Error:" + code);
        }
    }

    #endregion GetItemInstance   GET ITEM INSTANCE 玩家已經存在時 取得道具


    #region GetItemClass   取得系統下的某商品訊息 當登入時直接獲取公告訊息
    //取得公告
    void GetItemClass()
    {
        Debug.Log("讀取線上更新資料");
        // Reads the ServerSettings class; the result arrives in CB_GetItemClass with "bbb" as
        // token.
        ArcaletItem.GetItemClass(ag, ServerSettings, CB_GetItemClass,"bbb");
    }
    void CB_GetItemClass(int code, object data, object token)
    {
        if (code == 0)
        {
           
            Debug.Log("讀取公告成功!");
            List<Hashtable> itemClass = data as List<Hashtable>;

            // Only the attributes of the first returned class are read.
            List<Hashtable> attr2 = itemClass[0]["attr"] as List<Hashtable>;
            foreach (Hashtable ItemClass in attr2)
            {

                // Anything except exactly "false" is stored as "true", and Start reads the stored
                // value on the next run.
                if (ItemClass["name"].ToString() == "OnlineCheck")
                {
                    string checkValue = ItemClass["value"].ToString();
                    Debug.Log("檢查是否以後要線上檢查" + checkValue);
                    if (checkValue == "false")
                    {
                        Debug.Log("以後不檢查");
                        ES2.Save("false", "Online.js?tag=OnlineCheck", settings);
                    }
                    else
                    {
                        Debug.Log("以後要檢查");
                        ES2.Save("true", "Online.js?tag=OnlineCheck", settings);
                    }
                }//Changed
                if(ItemClass["name"].ToString() == "Announcement")
                {
                    // float.Parse throws on a non-numeric value. The saved version defaults to 0,
                    // so for example a saved 1.2 against a server 1.3 sends NewVersion; this
                    // method does not store the new version.
                    float latestVersion = float.Parse(ItemClass["value"].ToString());
                    float currentVersion = PlayerPrefs.GetFloat("Announcement");
                    //判斷是否要執行

                    if (currentVersion < latestVersion)
                    {
                        Debug.Log("提示 有新版本;目前版本" + currentVersion + "/最新版本" + latestVersion);

                            //有新公告以後才客端上更新公告，信箱等等
                            camera1obj.SendMessageUpwards("NewVersion", SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        Debug.Log("目前為最新版本");
                    }
                }//NewVersion
                

                if (ItemClass["name"].ToString() == "Full-Advertising")
                {
                    // int.Parse of the server value; PlayerPrefs is written only when it differs
                    // from the stored number, which defaults to 0.
                    int serverFullAd = int.Parse(ItemClass["value"].ToString());
                    int savedFullAd = PlayerPrefs.GetInt("Full-Advertising");
                    if (serverFullAd != savedFullAd)
                    {
                        Debug.Log("全頁廣告秒數不一樣!" + serverFullAd + "/" + PlayerPrefs.GetInt("Full-Advertising"));
                        PlayerPrefs.SetInt("Full-Advertising", serverFullAd);
                    }
                    else
                    {
                        Debug.Log("全頁廣告秒數一樣" + serverFullAd);
                    }
                }//end changed Full-Advertising
            }//end list class
            // The login counts as complete only here, and this also stops the Update retry loop.
            onLogin = true;
            LoginAgain = false;

            // Registers the message to be sent when the session closes, then sends this player's
            // poid in the "new:<poid>" form.
            ag.SendOnClose("quit");
            //玩家上線時 將自己的ID保存傳給伺服器
            ag.Send("new:" + ag.poid);

            Debug.Log("登入成功!");

            // UI state 3 goes out before the player's items are read.
            camera1obj.SendMessageUpwards("GETStateMessage", 3, SendMessageOptions.DontRequireReceiver);

            GetItemInstance();
        }
        else
        {
            // Failure sends the raw error code on a separate message name rather than state 2.
            camera1obj.SendMessageUpwards("GETStateMessage2", code, SendMessageOptions.DontRequireReceiver);
            Debug.LogWarning("讀取公告失敗 - Error:" + code);
        }

    }

    #endregion GetItemInstance    GET ITEM CLASS 取得系統下的某商品訊息

    #region SET & UPDATE ITEM ATTRIBUTE 寫&修改 玩家資料使用在 登入補償 和 登出補償


    /// <summary>
    /// Reads back the item id that CB_GetItemInstance saved. Case 4 resets Props to "n/0;", which
    /// the Props check treats as nothing to give. Case 5 uploads the saved highest kill with the
    /// saved name, but only while onLogin is true.
    /// </summary>
    void SetItemAttribute(int Set) // SET item attribute 編輯物品屬性，ATTR_ARRAY類型可以多一個引數unshift樣子

    {
        PlayitemID = PlayerPrefs.GetInt("PlayitemID");
        switch (Set)
        {
            case 1:
                break;

            case 2:
                break;

            case 3:
                break;

            case 4:
                //用來清除道具用的
                ArcaletItem.SetItemInstanceAttribute(ag, Playiguid, PlayitemID, "Props", "n/0;", CB_SetItemAttribute, "4");

                break;

            case 5:
                //記錄排行榜，第一次登入的人沒有必要記錄
                if (onLogin)
                {

                    // Both the kill count and the player name come from ES2 files written
                    // elsewhere.
                    int highestKill = ES2.Load<int>("Protagonist.js?tag=Highestkill", settings);

                    Debug.Log("上傳資料到排行榜:" + highestKill);

                    Debug.Log("傳送競技場資料並且記錄名字");
                    playerName = ES2.Load<string>("Online.js?tag=PlayerName", settings);
                    WriteLeaderBoard(highestKill.ToString(),playerName);
                }
                break;
        }
    }
    //清除道具回傳訊息
    void CB_SetItemAttribute(int code, object token)
    {
        if (code == 0)
        {
            // The token is the case number passed to the request, "4" for the Props reset.
            Debug.Log("寫入資料成功!! : " + token.ToString() + " Successed");
        }
        else
        {

            Debug.LogWarning("寫入資料失敗 - Error:" + code);
        }
    }
    #endregion SET ITEM ATTRIBUTE - GET ITEM ATTRIBUTE  編輯玩家資料

    //---------------------------------------------
    //排行榜  所有的程式都寫在下面
    //------------------------------------------
    #region 首頁排行榜 把玩家最高值傳到排行榜

    //升級帳戶訊息
    void ApplicationACCID(string accountInfo)
    {
        //接收到訊息後分段
        string[] parts = accountInfo.Split('/');
        // Expects "account/password/mail"; fewer than three parts makes the indexing throw, and
        // extra parts are ignored.
        str_acc = parts[0];
        str_pw = parts[1];
        str_mail = parts[2];
        Debug.Log("收到升級帳號訊息," + str_acc + "/" + str_mail);
        UpgardeSysAccount(str_acc,str_pw,str_mail);
    }//end ApplicationACCID


    //獲取自己玩家的卻排名
    void PlayerLeaderboardRank()
    {
        Debug.Log("取得玩家排名");
        // The rank comes back as data and is sent to the UI as text.
        ArcaletScore.GetPlayerRank(ag, "", 0, CB_PlayerLeaderboardRank, "ArenaRankPLAY");
    }

    void CB_PlayerLeaderboardRank(int code, object data, object token)
    {
        if (code == 0)
        {
            camera1obj.SendMessageUpwards("GetArenaRank_PLAY", data.ToString(), SendMessageOptions.DontRequireReceiver);
            
        }
        else
        {
            //排行榜 載入一個 score item rank Leaderboard
            Debug.LogWarning("負載排行榜失敗 - 錯誤：" + code);
        }
    }
    #endregion 取用排行榜 获取自己玩家的卻排名







    //-----------------------
    //記錄排行榜最高紀錄 set     相關的 Score DB access
    //-----------------------  

    #region 記錄玩家最高數據 排行榜數據存取

    //往 leaderboard 存數據  伺服器有記錄你的ID 就自動更新你的數值
    void WriteLeaderBoard(string WLB,string WLB2)
    {

        Debug.Log("存取分數" + WLB);

        // An empty name uses the overload without a note; otherwise the name becomes the entry's
        // "note", which later leaderboard rows carry.
        if (WLB2 == string.Empty)
        {
            ArcaletScore.CommitLeaderBoard(ag, "", 0, WLB, CB_WriteLeaderBoard, "ArenaRank");
        }
        else
        {
            ArcaletScore.CommitLeaderBoard(ag, "", 0, WLB, WLB2, CB_WriteLeaderBoard, "ArenaRank");
        }

    }

    void CB_WriteLeaderBoard(int code, object token)
    {
        if (code == 0)
        {
            Debug.Log("WriteLeaderBoard :(寫排行榜：) " + token.ToString() + " Successed");
        }
       
        else
        {
            Debug.Log("WriteLeaderBoard Failed - Error:(寫排行榜失敗 - 錯誤：)" + code);

        }
        
    }
    #endregion WRITE - LOAD  玩家最高數據 排行榜數據 LEADERBOARD



    #region LoadLeaderBoard  讀取排行榜 並從大到小主動排序 LeaderBoardScoreOut 獲取排行榜訊息
    void LoadLeaderBoard() //鏊取排行榜 LeaderBoardScoreOut 讀取訊息
    {
        // Requests the leaderboard; the rows arrive in CB_LoadLeaderBoard.
        ArcaletScore.GetLeaderBoard(ag, "", 0, 0, CB_LoadLeaderBoard, null);

    }
    //得到排行榜之後，把每一筆資料傳給客戶端
    void CB_LoadLeaderBoard(int code, object data, object token)
    {
        if (code == 0)
        {
            string OD;

            List<Hashtable> items = data as List<Hashtable>;
            Debug.Log("加載成功排行榜 - 排行榜次數： " + items.Count);


            int count = items.Count;
            // At most 20 rows go to the UI; with 35 returned, indices 0 to 19 are sent.
            count = Mathf.Clamp(count, 0, 20);
            for (int p = 0; p < count; p++)
            {
                Debug.Log("傳送排行榜資料:" + p);
                // Each row is sent as "index;score;note;userid", for example
                // "0;37;<note>;<userid>".
                OD = p.ToString() + ";" + items[p]["score"].ToString() + ";" + items[p]["note"].ToString() + ";" + items[p]["userid"].ToString();

                if (camera1obj == null)
                {
                    camera1obj = GameObject.Find("NGUI");

                }

                camera1obj.SendMessageUpwards("GetArenaRank", OD, SendMessageOptions.DontRequireReceiver);

            }

            // The player's own rank is requested only after all rows are sent.
            PlayerLeaderboardRank();
        }
        else
        {
            Debug.LogWarning("負載排行榜失敗 - 錯誤：" + code);
        }
    }
    #endregion LEADERBOARD





 //---這邊開始是用來造假玩家的


    #region 系統演示戰鬥 造假登入 取得系統帳戶

    void GetSysAccount_Arena()
    {

        // Each account in this chain is used for one leaderboard entry and its credentials are
        // never saved.
        ArcaletSystem.ApplyNewUser(gguid, certificate, CB_GetSysAccount_Arena, null);

    }
    //建立user帳戶
    void CB_GetSysAccount_Arena(int code, object data, object token)
    {
        if (code == 0)
        {
            Hashtable acc = data as Hashtable;

            system_acc = acc["userid"].ToString();
            system_pw = acc["passwd"].ToString();

            Debug.Log("Get Account Successed - Account:(獲取賬戶Successed - 帳號：)" + system_acc);

            // Launches with the new account at once; the credentials go only to
            // ArcaletLaunch_Arena.
            ArcaletLaunch_Arena(system_acc, system_pw);
        }
        else
        {
            Debug.LogWarning("Get Account Failed - Error:(獲取帳戶失敗 - 錯誤：)" + code);
            camera1obj.SendMessageUpwards("GETStateMessage", 2, SendMessageOptions.DontRequireReceiver);
        }
    }
    #endregion GetSysAccount  第一次使用申請為訪問帳號



    #region ArcaletLaunch_Arena 假競技場啟動

    void ArcaletLaunch_Arena(string username, string password)
    {

        // Only a completion handler is attached, so private messages and state changes on this
        // session are not handled here.
        ag = new ArcaletGame(username, password, gguid, sguid, certificate);
        ag.onCompletion += CB_ArcaletLaunch_Arena;

        ArcaletGameHasLaunched = true;


        ag.STALaunch();



    }
    //登入log  
    void CB_ArcaletLaunch_Arena(int code, ArcaletGame game)
    {

        Debug.Log("登入中");
        if (code == 0)
        {
            // ArenaDEMO picks the name for this entry; any value outside 0 to 19 leaves demoname
            // as it was.
            switch (ArenaDEMO)
            {
                case 0:
                    demoname = "NoName";
                    break;
                case 1:
                    demoname = "kkkkkkkk";
                    break;
                case 2:
                    demoname = "65872";
                    break;
                case 3:
                    demoname = "BouBou";
                    break;
                case 4:
                    demoname = "白日衣衫淨";
                    break;
                case 5:
                    demoname = "Pussycat Dolls";
                    break;
                case 6:
                    demoname = "HaHaHa";
                    break;
                case 7:
                    demoname = "BarkTar";
                    break;
                case 8:
                    demoname = "帕輪霍爾斯";
                    break;
                case 9:
                    demoname = "Thomson";
                    break;
                case 10:
                    demoname = "Nas";
                    break;
                case 11:
                    demoname = "I love cats";
                    break;
                case 12:
                    demoname = "Rain";
                    break;
                case 13:
                    demoname = "zombies";
                    break;
                case 14:
                    demoname = "MoRoom";
                    break;
                case 15:
                    demoname = "GFHSHGCVX";
                    break;
                case 16:
                    demoname = "Hello";
                    break;
                case 17:
                    demoname = "Super Cat";
                    break;
                case 18:
                    demoname = "das";
                    break;
                case 19:
                    demoname = "迪亞布羅";
                    break;
            }


            // The int overload of Random.Range excludes its upper bound, so scores run from 20 to
            // 39.
            int score = UnityEngine.Random.Range(20, 40);

            Debug.Log("分數" + score);
            WriteLeaderBoard(score.ToString(), demoname);

            // The session is disposed right after the commit is issued. The counter then advances,
            // and the chain repeats while it is below 20, so from its initial 10 it covers values
            // 10 through 19.
            ag.Dispose();
            ArenaDEMO++;
            if(ArenaDEMO < 20)
            {
            GetSysAccount_Arena();
            }
           
        }
        else
        {
            Debug.Log("Login Failed - Code:(登录失败 - 代码：)" + code);
            camera1obj.SendMessageUpwards("GETStateMessage", 2, SendMessageOptions.DontRequireReceiver);
        }
    }
    #endregion


}
