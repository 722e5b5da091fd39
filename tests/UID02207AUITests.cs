using Xunit;

namespace Ixlelin.Tests
{
    /// <summary>
    /// One test a job of the screen, through the handler and UID02207AUI, reading the page and the database.
    /// </summary>
    public class UID02207AUITests : PageTest
    {
        [Fact]
        public void OpenShowsTheFirstMemoWithItsTotals()
        {
            Open("LB-ADMIN");
            Assert.Contains("<th>Company *</th>", Html);
            Assert.Contains("id=\"btn_NEXT\"", Html);
            Assert.Contains("name=\"Txt_Quick_Lookup\"", Html);
            Assert.Contains("class=\"tab\"", Html);
            Assert.Equal(new[] { "APM1000001", "APM1000002", "APM2000001" }, GridRows());
            Assert.Equal("APM1000001", Field("Txt_APMHDTM_APM_NO"));
            Assert.Equal("1500.50", Field("Txt_VARIABLE_APM_DR_AMT"));
            Assert.Equal("450.25", Field("Txt_VARIABLE_APM_CR_AMT"));
            Assert.Equal("1050.25", Field("Txt_VARIABLE_DIFF_DET_AMT"));
            Assert.Empty(Messages());
        }
    }
}
