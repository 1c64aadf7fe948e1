/*
 * Drives three dialogs through their text boxes and keys, with the accounts in user.txt and the
 * chosen codes in userEntity's static fields, which the forms read and set. The password test
 * proves that a refused change leaves user.txt byte for byte as it was. The user test adds a row
 * to the list and deletes it again. The picker test checks the codes left behind once each list is
 * closed.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BRINOTRA.sys;
using BusinessLogic.Mobile.Entity;
using BusinessLogic.Mobile.PT980BLL;
using Xunit;

namespace BRINOTRA.Tests
{
    public class DialogTests
    {
        [Fact]
        public void ThePasswordChangesOnlyWithTheOldOneAndTwoEqualNewOnes()
        {
            WorkDir.Enter();
            // Raw bytes, so any rewrite of the file after a refusal fails the check.
            byte[] users = File.ReadAllBytes("user.txt");
            // The dialog changes the password of this logged-on user.
            userEntity.UID = "admin";
            using (FrmChangePass form = Ui.Show(new FrmChangePass()))
            {
                Ui.Type(form, "txtOldPwd", "0000");
                Ui.Type(form, "txtNewPwd", "5678");
                Ui.Type(form, "txtConfirmPwd", "5678");
                Assert.Contains("原密码错误!", Assert.Single(Ui.Answering(form, Keys.Enter)));
                Assert.Equal(users, File.ReadAllBytes("user.txt"));

                Ui.Press(form, Keys.Enter);
                // The old password is now right and the new one is still 5678, so only the
                // confirmation differs.
                Ui.Type(form, "txtOldPwd", "1234");
                Ui.Type(form, "txtConfirmPwd", "5679");
                Assert.Contains("两次输入的密码不一致!", Assert.Single(Ui.Answering(form, Keys.Enter)));
                Assert.Equal(users, File.ReadAllBytes("user.txt"));
                Ui.Press(form, Keys.Enter);

                Ui.Type(form, "txtConfirmPwd", "5678");
                Assert.Contains("密码修改成功!", Assert.Single(Ui.Answering(form, Keys.Enter)));
                Ui.Press(form, Keys.Enter);
            }
            // Read back through userBll, the old password no longer logs on and the new one does.
            Assert.False(new userBll().CheckUser("admin", "1234"));
            Assert.True(new userBll().CheckUser("admin", "5678"));
            WorkDir.Enter();
        }

        [Fact]
        public void AUserAddedCanLogOnUntilDeleted()
        {
            WorkDir.Enter();
            using (FrmUserManage form = Ui.Show(new FrmUserManage()))
            {
                ListView users = Ui.Get<ListView>(form, "listView1");
                // One shipped user, shown as its code and user name joined by a space.
                Assert.Equal("0001 admin", Assert.Single(users.Items.Cast<ListViewItem>()).Text);

                Ui.Type(form, "txtCode", "0002");
                Ui.Type(form, "txtUid", "lisi");
                Ui.Type(form, "txtPwd", "abc");
                Ui.Press(form, Keys.Enter);
                Assert.Equal(2, users.Items.Count);
                Assert.True(new userBll().CheckUser("lisi", "abc"));

                // Focus the list and its second row and let the queued messages run, so Delete
                // acts on that row.
                users.Focus();
                users.Items[1].Focused = true;
                Application.DoEvents();
                Ui.Press(form, Keys.Delete);
                Assert.Equal("0001 admin", Assert.Single(users.Items.Cast<ListViewItem>()).Text);
                Assert.False(new userBll().CheckUser("lisi", "abc"));
            }
            WorkDir.Enter();
        }

        [Fact]
        public void EachPickerSetsTheChosenCode()
        {
            WorkDir.Enter();
            // Cleared first, so the checks below can only pass if the pickers set them.
            userEntity.XTsp_no = "";
            userEntity.XTscu_no = "";
            using (xtPordlist products = Ui.Show(new xtPordlist()))
            {
                ListView list = Ui.Get<ListView>(products, "listView1");
                // Index 2 is the third product, and the focused row is the one Enter picks.
                Assert.Equal("P003 不锈钢螺栓 M6", list.Items[2].Text);
                list.Items[2].Focused = true;
                Ui.Press(products, Keys.Enter);
            }
            using (xtCustlist customers = Ui.Show(new xtCustlist()))
            {
                Ui.Get<ListView>(customers, "listView1").Items[1].Focused = true;
                Ui.Press(customers, Keys.Enter);
            }
            Assert.Equal("P003", userEntity.XTsp_no);
            Assert.Equal("C002", userEntity.XTscu_no);
        }
    }
}
