using Ixlelin.Framework.Business;
using Ixlelin.UserPanel;
using Xunit;

namespace Ixlelin.Tests
{
    public class UID02207AMTests : DbTest
    {
        [Fact]
        public void RetrievesFirstLastNextPrev()
        {
            UID02207AM objLogic = Logic("ADMIN");
            XEventArgs objArgs = new XEventArgs();
            objArgs.UDEF_CODE = "FIRST";
            UID02207AE objEntity = objLogic.Retrieves(objArgs, new UID02207AE());
            Assert.Equal("APM1000001", objEntity.APM_NO);
            Assert.Equal(1500.50m, objEntity.APM_DR_AMT);
        }
    }
}
