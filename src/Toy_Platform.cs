/*
 * Registers and logs in accounts against the server, and keeps the app credentials and the
 * logged-in user's state. Initialize must supply a positive app id and a non-empty key first;
 * until then Register, Login and ReLogin log an error and return without ever calling the
 * listener. Each request serializes a payload object, posts it to a Config URL, and hands the
 * listener and payload to a private callback inside an object array. The login callback sets or
 * clears m_UserInfo, which drives IsLogin, GetUID and GetSession.
 */
using System;
using Commons.Util;

namespace Prisatia
{
    /// <summary>
    /// Code is -1 for a transport or parse failure and otherwise is the server's code; userInfo is
    /// null unless the code is 0.
    /// </summary>
    public delegate void LoginListener(int code, string message, UserInfo userInfo);
    /// <summary>
    /// Echoes the submitted user name and password back with the server's code and message.
    /// </summary>
    public delegate void RegisterListener(int code, string message, string user_name, string password);

    public class Toy_Platform : Singleton<Toy_Platform>
    {
        /// <summary>
        /// -1 and the empty key mean not initialized, so CheckInitialize fails until Initialize
        /// replaces both.
        /// </summary>
        private int m_appId = -1;
        private string m_appKey = "";

        /// <summary>
        /// Null means logged out; only a login response with code 0 sets it, while Quit, ReLogin
        /// and any other parsed code clear it.
        /// </summary>
        private UserInfo m_UserInfo = null;



        ///////////////////////////////////////////////////////////
        //初始化
        //
        public void Initialize( int appId, string appKey )
        {
            // Nothing is validated here; bad values surface later when CheckInitialize runs.
            m_appId = appId;
            m_appKey = appKey;
        }



        ///////////////////////////////////////////////////////////
        //UserInfo
        //
        public string GetUID()
        {
            // An empty string, not null, signals that no user is logged in.
            if (m_UserInfo == null)
            { return ""; }

            return m_UserInfo.uid;
        }

        public string GetSession()
        {
            if (m_UserInfo == null)
            { return ""; }

            return m_UserInfo.session;
        }



        ///////////////////////////////////////////////////////////
        //判断登录 
        //
        public bool IsLogin()
        {
            return m_UserInfo != null;
        }



        ///////////////////////////////////////////////////////////
        //退出
        //
        public void Quit()
        {
            m_UserInfo = null;
        }




        ///////////////////////////////////////////////////////////
        //初始化检查
        //
        private bool CheckInitialize()
        {
            // For example, Initialize(0, "k") still fails here because the id must be above zero.
            if( (m_appId <= 0) || string.IsNullOrEmpty(m_appKey))
            {
                Logger.error("请先初始化数据");
                return false;
            }

            return true;
        }



        ///////////////////////////////////////////////////////////
        //注册
        //
        public void Register(string user_name, string password, RegisterListener listener)
        {
            if (CheckInitialize() == false)
            { return; }

            AccountRegister jsonObject = new AccountRegister(user_name, password);

            string serverUrl = Config.REGISTER_URL;
            string requestData = JsonUtil.ObjectToJson(jsonObject);

            // The callback unpacks by position, so the listener must stay at index 0 and the
            // payload at index 1.
            object[] args = new object[] { listener, jsonObject };

            // 执行请求
            HttpUtil.httpPostSync(serverUrl, requestData, OnRegisterListener, args);
        }

        private void OnRegisterListener(HttpProcessResult result, object args)
        {
            object[] datas = (object[])args;

            // With a null listener the response is dropped without being read.
            RegisterListener listener = (RegisterListener)datas[0];
            if (listener == null)
            { return; }

            AccountRegister jsonObject = (AccountRegister)datas[1];

            if (result.succeed == false)
            {
                // A transport failure reports -1 with the HTTP error text.
                listener(-1, result.errorMessage, jsonObject.user_name, jsonObject.password);

                return;
            }

            string responseData = HttpUtil.toString(result);

            // 解析json返回信息
            try
            {
                // Registration never changes m_UserInfo, whatever code comes back.
                AccountResult accountResult = JsonUtil.JsonToObject<AccountResult>(responseData);

                listener(accountResult.code, accountResult.message, jsonObject.user_name, jsonObject.password);
            }
            catch (Exception)
            {
                // An unparseable body is passed back raw as the message, with code -1.
                listener(-1, responseData, jsonObject.user_name, jsonObject.password);
            }
        }




        ///////////////////////////////////////////////////////////
        //ReLogin
        //      重新登陆
        //
        public void ReLogin(string user_name, string password, LoginListener listener)
        {
            if (CheckInitialize() == false)
            { return; }

            // Clearing happens only after the initialization check passes, so a failed check
            // leaves the current session intact.
            m_UserInfo = null;

            Login(user_name, password, listener);
        }


        ///////////////////////////////////////////////////////////
        //Login 
        //      登陆
        //
        public void Login(string user_name, string password, LoginListener listener)
        {
            if (CheckInitialize() == false)
            { return; }

            // Unlike registration, login also sends the app id and key given to Initialize.
            AccountLogin jsonObject = new AccountLogin(user_name, password, m_appId, m_appKey);

            string serverUrl = Config.LOGIN_URL;
            string requestData = JsonUtil.ObjectToJson(jsonObject);

            object[] args = new object[] { listener, jsonObject };

            // 执行请求
            HttpUtil.httpPostSync(serverUrl, requestData, OnLoginListener, args);
        }

        private void OnLoginListener(HttpProcessResult result, object args)
        {
            object[] datas = (object[])args;

            LoginListener listener = (LoginListener)datas[0];
            if (listener == null)
            { return; }

            AccountLogin jsonObject = (AccountLogin)datas[1];

            if (result.succeed == false)
            {
                // A transport failure leaves any existing m_UserInfo unchanged.
                listener(-1, result.errorMessage, null);

                return;
            }

            string responseData = HttpUtil.toString(result);

            // 解析json返回信息
            try
            {
                AccountLoginResult accountLoginResult = JsonUtil.JsonToObject<AccountLoginResult>(responseData);

                // The user name comes from the submitted request, not from the response; for
                // example, code 1 discards the previous session.
                m_UserInfo = accountLoginResult.code == 0 ? new UserInfo(jsonObject.user_name, accountLoginResult.uid, accountLoginResult.session, accountLoginResult.key) : null;

                // The listener receives the same instance that is now stored, or null when the
                // code is not 0.
                listener(accountLoginResult.code, accountLoginResult.message, m_UserInfo);
            }
            catch (Exception)
            {
                // If parsing throws, m_UserInfo keeps its previous value.
                listener(-1, responseData, null);
            }
        }
    }
}
