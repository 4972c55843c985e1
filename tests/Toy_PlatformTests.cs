using Prisatia;
using Xunit;

namespace Prisatia.Tests
{
    public class Toy_PlatformTests
    {
        private static readonly Toy_Platform s_platform = Toy_Platform.GetInstance();

        // (-1, "") are the values that the instance holds before Initialize.
        [Theory]
        [InlineData(-1, "")]
        [InlineData(0, "key")]
        [InlineData(1, "")]
        public void RegisterAndLoginNeedInitialize(int appId, string appKey)
        {
            s_platform.Initialize(appId, appKey);

            int calls = 0;
            s_platform.Register("name", "password", (code, message, user_name, password) => calls++);
            s_platform.Login("name", "password", (code, message, userInfo) => calls++);

            Assert.Equal(0, calls);
        }
    }
}
