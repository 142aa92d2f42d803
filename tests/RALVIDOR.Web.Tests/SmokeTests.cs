using Xunit;
namespace RALVIDOR.Web.Tests
{
    [Collection("site")]
    public class SmokeTests
    {
        private readonly Site site;
        public SmokeTests(Site siteParam) { site = siteParam; }

        [Fact]
        public void Smoke()
        {
            Assert.Equal(Site.Code, site.Get<string>("api/v1.0/systembase/get/get_CurrentlyActiveEventCode"));
        }
    }
}
