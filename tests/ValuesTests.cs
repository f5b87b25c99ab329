/*
 * Checks the values endpoints: the list must equal a fixed 32-character hex string followed by
 * "value2", and item 5 must return "value" read as raw text.
 */
using System.Linq;
using System.Net.Http;
using Xunit;

namespace SiServCore.Tests
{
    public class ValuesTests : IClassFixture<App>
    {
        readonly App app;
        public ValuesTests(App app) { this.app = app; }

        [Fact]
        public void Values_answer_the_md5_hex_of_value1_and_value2()
        {
            var lista = app.Get("api/values").Select(t => (string)t).ToArray();
            Assert.Equal(new[] { "9946687e5fa0dab5993ededddb398d2e", "value2" }, lista);
            Assert.Equal("value", app.Text(new HttpRequestMessage(HttpMethod.Get, "api/values/5")));
        }
    }
}
