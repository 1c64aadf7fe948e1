/*
 * Logs on twice through the form. A wrong password gives one message, leaves userEntity.XTST_NO
 * empty and clears the password box. The right one opens the menu, copies txtst_no into XTST_NO,
 * clears the password again and keeps the logon form shown.
 */
using System.Windows.Forms;
using BusinessLogic.Mobile.Entity;
using Xunit;

namespace BRINOTRA.Tests
{
    public class LogonTests
    {
        [Fact]
        public void TheShippedAccountOpensTheMenuAndAWrongPasswordIsRefused()
        {
            WorkDir.Enter();
            // Emptied first, so both checks of XTST_NO show what the logon itself did.
            userEntity.XTST_NO = "";
            using (FrmLogon logon = Ui.Show(new FrmLogon()))
            {
                Ui.Type(logon, "txtUid", "admin");
                Ui.Type(logon, "txtPwd", "9999");
                Ui.Type(logon, "txtst_no", "A01");
                string refused = Assert.Single(Ui.Answering(logon, Keys.Enter));
                Assert.Contains("用户名或密码错误!", refused);
                Assert.Equal("", userEntity.XTST_NO);
                Assert.Equal("", Ui.Text(logon, "txtPwd"));
                Ui.Press(logon, Keys.Enter);

                Ui.Type(logon, "txtPwd", "1234");
                string menu = Assert.Single(Ui.Answering(logon, Keys.Enter));
                Assert.StartsWith("FrmMain:", menu);
                Assert.Equal("A01", userEntity.XTST_NO);
                Assert.Equal("", Ui.Text(logon, "txtPwd"));
                Assert.True(logon.Visible);
            }
        }
    }
}
