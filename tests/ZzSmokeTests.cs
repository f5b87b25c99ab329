using Xunit;
namespace SiServCore.Tests
{
    public class ZzSmokeTests : IClassFixture<App>
    {
        readonly App app;
        public ZzSmokeTests(App app) { this.app = app; }
        [Fact]
        public void Signup_then_mobile_call()
        {
            var token = app.NovoProfissional();
            var res = app.Post("api/mob/OSMhMob/GetOS", new { take = 10 }, token);
            Assert.False((bool)res["comErros"], (string)res["erros"]);
            Assert.NotEmpty(App.Recebidos("mail"));
        }
    }
}
