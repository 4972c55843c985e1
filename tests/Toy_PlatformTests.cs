/*
 * Exercises Toy_Platform against an AccountServer started in-process on a free loopback port,
 * always through the one instance that GetInstance returns. The static constructor starts the
 * server and sets TOY_PLATFORM_SERVER_URL to its address before any test runs. Accounts then last
 * for the whole run, so each test uses its own user name and test order does not matter. Login,
 * ReLogin and Quit go through LoginAs, which re-initializes the instance with valid values before
 * registering and logging in.
 */
using System;
using System.Net;
using System.Net.Sockets;
using AccountServerStub;
using Commons.Util;
using Prisatia;
using Xunit;

namespace Prisatia.Tests
{
    // One class, so that the tests on the one shared Toy_Platform never run in parallel.
    public class Toy_PlatformTests
    {
        private static readonly Toy_Platform s_platform;

        static Toy_PlatformTests()
        {
            // Port 0 lets the operating system pick a free port. The probe is stopped at once so
            // the server can bind that same port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            new AccountServer().Start(port);
            Environment.SetEnvironmentVariable("TOY_PLATFORM_SERVER_URL", "http://127.0.0.1:" + port + "/Account/src/process/");
            s_platform = Toy_Platform.GetInstance();
        }

        // (-1, "") are the values that the instance holds before Initialize.
        [Theory]
        [InlineData(-1, "")]
        [InlineData(0, "key")]
        [InlineData(1, "")]
        public void RegisterAndLoginNeedInitialize(int appId, string appKey)
        {
            // Every row has an app id below 1 or an empty key, and the test expects neither
            // Register nor Login to call back for any of them.
            s_platform.Initialize(appId, appKey);

            int calls = 0;
            s_platform.Register("name", "password", (code, message, user_name, password) => calls++);
            s_platform.Login("name", "password", (code, message, userInfo) => calls++);

            Assert.Equal(0, calls);
        }

        [Fact]
        public void Register()
        {
            s_platform.Initialize(1, "key");

            string[] answer = null;
            s_platform.Register("register", "secret", (code, message, user_name, password) => answer = new[] { code.ToString(), user_name, password });
            // Asserting right after the call expects the callback to have run before Register
            // returned, with code 0 and the name and password passed back.
            Assert.Equal(new[] { "0", "register", "secret" }, answer);

            int again = 0;
            string againMessage = null;
            // Registering the same name again is expected to be refused with a nonzero code and a
            // message containing "taken".
            s_platform.Register("register", "secret", (code, message, user_name, password) => { again = code; againMessage = message; });
            Assert.NotEqual(0, again);
            Assert.Contains("taken", againMessage);
        }

        [Fact]
        public void FailedPostComesBackInTheResult()
        {
            HttpProcessResult result = null;
            string url = Environment.GetEnvironmentVariable("TOY_PLATFORM_SERVER_URL");

            // The server answers 404 with an empty body for any page but register.php and
            // login.php, so errorMessage starts with the status number.
            HttpUtil.httpPostSync(url + "missing.php", "{}", (r, args) => result = r, null);
            Assert.False(result.succeed);
            Assert.StartsWith("404", result.errorMessage);

            // Nothing is expected to listen on port 1, so PostAsync throws and errorMessage comes
            // from the exception instead of a status.
            HttpUtil.httpPostSync("http://127.0.0.1:1/", "{}", (r, args) => result = r, null);
            Assert.False(result.succeed);
            Assert.NotEmpty(result.errorMessage);
        }

        [Fact]
        public void Login()
        {
            UserInfo userInfo = LoginAs("login");

            Assert.Equal("login", userInfo.user);
            Assert.NotEmpty(userInfo.uid);
            Assert.NotEmpty(userInfo.session);
            Assert.NotEmpty(userInfo.key);
            Assert.True(s_platform.IsLogin());
            Assert.Equal(userInfo.uid, s_platform.GetUID());
            Assert.Equal(userInfo.session, s_platform.GetSession());

            int refused = 0;
            // A wrong password after a good login is expected to give a nonzero code and leave the
            // instance logged out.
            s_platform.Login("login", "wrong", (code, message, info) => refused = code);
            Assert.NotEqual(0, refused);
            Assert.False(s_platform.IsLogin());
        }

        [Fact]
        public void ReLogin()
        {
            UserInfo first = LoginAs("relogin");

            UserInfo again = null;
            // The server makes a new session on every login, so the second session must differ
            // from the first and replace the stored one.
            s_platform.ReLogin("relogin", "secret", (code, message, userInfo) => again = userInfo);

            Assert.NotEqual(first.session, again.session);
            Assert.Equal(again.session, s_platform.GetSession());
        }

        [Fact]
        public void Quit()
        {
            LoginAs("quit");

            s_platform.Quit();

            Assert.False(s_platform.IsLogin());
            // After Quit, the id and session are expected to be empty strings rather than null.
            Assert.Equal("", s_platform.GetUID());
            Assert.Equal("", s_platform.GetSession());
        }

        private static UserInfo LoginAs(string user_name)
        {
            // RegisterAndLoginNeedInitialize may have left invalid values on the shared instance,
            // so valid ones are set again here.
            s_platform.Initialize(1, "key");
            // The registration result is ignored, so an account that already exists still works,
            // since only the login below must give code 0.
            s_platform.Register(user_name, "secret", (code, message, name, password) => { });

            int result = -1;
            UserInfo info = null;
            s_platform.Login(user_name, "secret", (code, message, userInfo) => { result = code; info = userInfo; });
            Assert.Equal(0, result);
            return info;
        }
    }
}
