/*
 * Bridges the game and the Android activity that handles account login and in-app payment. Login
 * and Pay call same-named methods on Unity's current activity. Results come back as single-string
 * calls to the Event methods, which store the member id on login success and raise static events.
 * A reported purchase is parsed and saved to a local XML backup, then posted with a hash to the
 * game's web service. The backup is deleted only when the service answers 0, 1 or 2, so
 * CheckExistOrder and ReSend can repost anything left over.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class MPlay168Connector : MonoBehaviour
{
    /// <summary>
    /// The long-lived instance created by Start. It stays null until the first Start on the
    /// matching build kind.
    /// </summary>
    private static MPlay168Connector mConnector;
    /// <summary>
    /// Member id from the last login success, empty until one arrives.
    /// </summary>
    private static string mMemberId = string.Empty;

    public static MPlay168Connector Connector
    {
        get
        {
            return mConnector;
        }
    }

    public static string memberId
    {
        get
        {
            return mMemberId;
        }
    }

    /// <summary>
    /// These events are static, so subscriptions outlive any one component. Start subscribes the
    /// payment-success, payment-failure and login-failure handlers, and nothing in this class
    /// subscribes to OnLoginSuccess.
    /// </summary>
    public static event Action<string> OnLoginSuccess;
    public static event Action<string> OnLoginFail;
    public static event Action<string> OnPaySuccess;
    public static event Action<string> OnPayFail;

    void Start()
    {
        // On any other build kind the component removes itself and nothing is wired up.
        if (DefineCenter.sDefineKind != eDefineKind.Puzzle_Android_TWPlay168)
        {
            Destroy(this);
            return;
        }
        // The first qualifying Start builds a new GameObject with its own copy of this component,
        // hooks the handlers, then destroys the calling component. When the copy's Start runs,
        // mConnector is already set, so it skips this block and stays as the connector.
        if (mConnector == null)
        {
            mConnector = new GameObject("Play168Connector").AddComponent<MPlay168Connector>();
            OnPaySuccess += ProcessPay;
            OnLoginFail += Play168LoginFail;
            OnPayFail += PayFailed;
            Destroy(this);
        }
    }

    public static void Login()
    {
        // The using blocks dispose the Java class and activity references after the single call.
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                Debug.Log("Go Login");
                currentActivity.Call("Login", string.Empty);
            }
        }
    }

    public static void Pay(string productName, string productInfo, string productCode, float price, string dollarType, string orderId)
    {
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // The arguments reach the activity's Pay method in this order, with price passed
                // as a float.
                currentActivity.Call("Pay", productName, productInfo, productCode, price, dollarType, orderId);
            }
        }
    }

    public void LoginSuccessEvent(string iMessage)
    {
        Debug.Log("LoginSuccess: " + iMessage);
        // Stored before the event is raised, so handlers can already read memberId.
        mMemberId = iMessage;

        if (OnLoginSuccess != null)
        {
            OnLoginSuccess(iMessage);
        }

        Debug.Log("MemberId:= " + mMemberId);
    }

    public void LoginFailEvent(string iMessage)
    {
        Debug.Log("LoginFail: " + iMessage);

        if (OnLoginFail != null)
        {
            OnLoginFail(iMessage);
        }
    }

    public void PaySuccessEvent(string iMessage)
    {
        Debug.Log("PaySuccess: " + iMessage);
        if (OnPaySuccess != null)
        {
            OnPaySuccess(iMessage);
        }
    }  

    public void PayFailEvent(string iMessage)
    {
        Debug.Log("PayFail: " + iMessage);

        if (OnPayFail != null)
        {
            OnPayFail(iMessage);
        }
    }

    public void PayFailed(string iMessage)
    {
        // Handler on OnPayFail. It ignores the message text and shows a fixed failure notice.
        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200605),TUITextManager.Self.GetUIText(100009), null);
    }

    //確認儲存檔是否空存在
    public bool CheckExistOrder()
    {
        // Reads the backup that ProcessOrder writes before posting. An order id that is null or
        // empty counts as no pending order.
        Play168Order aLocalPlay168Order = XmlSaveLoad<Play168Order>.LoadXml("Play168OrderBack.xml");
        if (aLocalPlay168Order.orderId == string.Empty || aLocalPlay168Order.orderId == null)
        {
            return false;
        }
        return true;
    }

    public void ReSend()
    {
        MGameSys.DoStartCoroutine(ProcessUnfinishedPay());
    }

    public IEnumerator ProcessUnfinishedPay()
    {
        Play168Order aOrder = new Play168Order();
        aOrder = XmlSaveLoad<Play168Order>.LoadXml("Play168OrderBack.xml");

        // Only an exactly empty order id clears the backup and stops. Any other loaded order is
        // reposted with notices on.
        if (aOrder.orderId == string.Empty)
        {
            XmlSaveLoad<Play168Order>.DeleteXML("Play168OrderBack.xml");
            yield break;
        }

        yield return MGameSys.DoStartCoroutine(ProcessOrder(aOrder, true));
    }

    public void ProcessPay(string iMessage)
    {
        Play168Order aOrder = new Play168Order();

        // Needs at least six comma-separated fields in a fixed order; shorter messages are dropped
        // and extra fields are ignored. For example, "A1,T9,True,CARD,150,3" gives order A1, trans
        // T9, itemChange true, pay name CARD, amount 150.0 and payment id 3.
        string[] aOrderData = iMessage.Split(',');

        if (aOrderData.Length < 6)
        {
            return;
        }
        //透過split拆解來的資料
        aOrder.orderId = aOrderData[0];
        aOrder.transId = aOrderData[1];
        // Compared lower-cased, so True and TRUE count as true and any other text as false.
        aOrder.itemChange = (aOrderData[2].ToLower()) == "true" ? true : false;
        aOrder.payName = aOrderData[3];
        aOrder.amount = Convert.ToDouble(aOrderData[4]);
        aOrder.paymentId = Convert.ToInt32(aOrderData[5]);
        //自行填寫
        aOrder.packageName = "android.play168.puzzle";

        MGameSys.DoStartCoroutine(ProcessOrder(aOrder, true));
    }

    public IEnumerator ProcessOrder(Play168Order iOrder, bool iNotify)
    {
        // Saved before the request so the order survives a failed or interrupted post. The result
        // branches below decide whether to delete it again.
        XmlSaveLoad<Play168Order>.SaveXML("Play168OrderBack.xml", iOrder);   //儲存xml

        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200604), string.Empty, null);
        //加密字串
        string aOrderJson = Newtonsoft.Json.JsonConvert.SerializeObject(iOrder);
        string aJson = aOrderJson;
        string aKey = "YOUR_PAY_HASH_KEY";
        string aUid = GManData.mPlayer.ManID.ToString();
        // The server number is the player id modulo 100: ManID 12345 gives "45", ManID 7 gives
        // "7".
        string aServerno = (GManData.mPlayer.ManID % 100).ToString();
        string aFlow = GManData.mDBID.ToString();
        // The hash input joins uid, server number, flow id, JSON and key with no separators, in
        // that order. Changing the order of any part changes the hash.
        string aHash = (aUid + aServerno + aFlow + aJson + aKey).ToMD5().ToLower();

        string aUrl = CSystem.WebServiceURL;
        Debug.Log(aUrl);
        Debug.Log("uid=" + aUid + "&serverno=" + aServerno + "&flow=" + aFlow + "&message=" + aJson + "&hash=" + aHash);

        // Passing a body makes this a POST of uid, serverno, flow, message and hash fields.
        WWW aWWW = new WWW(aUrl, Extension.ToByteArray("uid=" + aUid + "&serverno=" + aServerno + "&flow=" + aFlow + "&message=" + aJson + "&hash=" + aHash));

        Debug.Log(aWWW.url);

        // Yielding the WWW resumes the coroutine once the request has finished.
        yield return aWWW;

        // On a network error the backup file is kept, so the order can be reposted later.
        if (aWWW.error != null && aWWW.error != string.Empty)
        {
            if (iNotify)
            {
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200596), TUITextManager.Self.GetUIText(100009), null);
            }
            if (aWWW.error == "couldn't connect to host")
            {
                Debug.Log(aWWW.error);
            }
            else
            {
                Debug.Log(aWWW.error);
            }
            yield break;
        }

        // An empty reply, or one starting with '<', is treated as carrying no result code.
        // Short-circuit evaluation keeps Substring from running on an empty string. With notices
        // off, this branch does nothing and the backup stays.
        if (aWWW.text == string.Empty || aWWW.text.Substring(0, 1) == "<")
        {
            if (iNotify)
            {
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200058), TUITextManager.Self.GetUIText(100009), null);
                Debug.Log("訊息是空的");
                yield break;
            }
        }
        else
        {
            //api回傳result
            string aResult = aWWW.text;

            // Per the log texts, 0 succeeds, 1 is bad purchase data, 2 is an existing order, 3 is
            // maintenance and 4 is a failed top-up. Codes 0, 1 and 2 delete the backup, while 3
            // and 4 keep it for a retry.
            switch (aResult)
            {
                case "0":
                    Debug.Log("Suscess0");
                    if (iNotify)
                    {
                        // Both branches ask the server for fresh currency. With notices on, the
                        // request uses the HP_SP kind.
                        GMsgCommon.Send_GetPlayerData_Msg(PlayerNetCmd.GET_MONEY, (Byte)(PlayerNetCmd.eGetMoney.eGM_Get_Diamond_Gift_HP_SP), true);
                    }
                    else
                    {
                        GMsgCommon.Send_GetPlayerData_Msg(PlayerNetCmd.GET_MONEY, (Byte)(PlayerNetCmd.eGetMoney.eGM_Get_Diamond_Gift), true);
                    }
                    XmlSaveLoad<Play168Order>.DeleteXML("Play168OrderBack.xml");
                    yield break;
                case "1":
                    Debug.Log("1: 購買資料有誤");
                    if (iNotify)
                    {
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200058), TUITextManager.Self.GetUIText(100009), null);
                    }
                    XmlSaveLoad<Play168Order>.DeleteXML("Play168OrderBack.xml");
                    yield break;
                case "2":
                    Debug.Log("2: 此訂單已存在");
                    if (iNotify)
                    {
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200399), TUITextManager.Self.GetUIText(100009), null);
                    }
                    XmlSaveLoad<Play168Order>.DeleteXML("Play168OrderBack.xml");
                    // An order the service already has still triggers a currency refresh after the
                    // backup is removed.
                    GMsgCommon.Send_GetPlayerData_Msg(PlayerNetCmd.GET_MONEY, (Byte)(PlayerNetCmd.eGetMoney.eGM_Get_Diamond_Gift), true);
                    yield break;
                case "3":
                    Debug.Log("3: 伺服器維護中");
                    if (iNotify)
                    {
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200058), TUITextManager.Self.GetUIText(100009), null);
                    }
                    yield break;
                case "4":
                    Debug.Log("4: 儲值失敗");
                    if (iNotify)
                    {
                        // With notices on, the connection is closed before the failure message is
                        // shown.
                        TConnectManager.Self.Close();
                        MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200058), TUITextManager.Self.GetUIText(100009), null);
                    }
                    yield break;
            }

            // Any other reply is shown in front of the failure text, and currency is refreshed.
            // The backup is kept.
            if (iNotify)
            {
                MInfoBox.Self.ShowMessage(aResult + TUITextManager.Self.GetUIText(200058), TUITextManager.Self.GetUIText(100009), null);
            }
            GMsgCommon.Send_GetPlayerData_Msg(PlayerNetCmd.GET_MONEY, (Byte)(PlayerNetCmd.eGetMoney.eGM_Get_Diamond_Gift), true);
        }
    }

    private void Play168LoginFail(string iMessage)
    {
        // The second comma field holds the error code. Messages with fewer than two fields, and
        // codes not listed such as E004 or E005, show nothing.
        string[] aMessage = iMessage.Split(new char[] { ',' });
        if (aMessage.Length < 2)
        {
            return;
        }
        switch (aMessage[1])
        {
            case "E001":
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200597), TUITextManager.Self.GetUIText(100009), null);
                break;
            case "E002":
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200598), TUITextManager.Self.GetUIText(100009), null);
                break;
            case "E003":
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200599), TUITextManager.Self.GetUIText(100009), null);
                break;
            case "E006":
            case "E007":
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200600), TUITextManager.Self.GetUIText(100009), null);
                break;
            case "E008":
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200601), TUITextManager.Self.GetUIText(100009), null);
                break;
            case "E009":
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200602), TUITextManager.Self.GetUIText(100009), null);
                break;
            case "E010":
                MInfoBox.Self.ShowMessage(TUITextManager.Self.GetUIText(200603), TUITextManager.Self.GetUIText(100009), null);
                break;
        }
    }

    /// <summary>
    /// The JSON sent to the web service uses these field names, and ProcessOrder also writes this
    /// struct to the XML backup.
    /// </summary>
    public struct Play168Order
    {
        public string packageName;
        public string orderId;  //玩家訂單流水號
        public string transId;
        public bool itemChange;  //true: 成功的購買交易，false: 取消/伺服器回應失敗（如:交易逾時）
        public string payName;//付款方式，值為：[ "NTL_MOLPAY_BANK", "NTL_MOLPAY_INET",  "NTL_PAY78_BILL",  "NTL_PAY78_CVS_BARCODE", "NTL_PAY78_CVS_CODE",  "NTL_SPCASH_BILL",
         //"NTL_CASH_CARD",  "NTL_MOL_ASIAPAY"]八種支付方式之一
        public double amount;   //實際金額
        public int paymentId;   //購買紅利折抵依據
    }
}
