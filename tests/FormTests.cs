/*
 * Drives the room, command-code, state and web-account screens as a user would, and checks both
 * each grid and the table behind it. A test builds its form inside UI.Run, fills controls found by
 * field name, presses buttons, then reads grid columns and pipe-joined database rows. A dialog
 * that a button opens is worked by setting UI.OnDialog before the click. Message boxes are
 * answered Yes and recorded, so refusals are checked with UI.Said.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using 金回中控服务系统;
using 金回中控服务系统.sqlUtil;

namespace Tests
{
    /// <summary>
    /// Sharing this collection with the service tests gives one database stub for the whole run,
    /// and it keeps these tests from running at the same time as those tests.
    /// </summary>
    [Collection("stand-ins")]
    public class FormTests
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so each test starts from emptied tables.
        /// </summary>
        public FormTests()
        {
            Db.Reset();
        }

        /// <summary>A null type, place or state leaves that list on its prompt row.</summary>
        private static void AddRoom(Form add, string order, string name, string type, string ip, string place = "A区", string state = "空闲")
        {
            UI.SetText(add, "pxText", order);
            UI.SetText(add, "bxbhText", name);
            UI.SetText(add, "zkipText", ip);
            // A null state picks the prompt item by its text; a text that is not in the list makes
            // UI.Choose throw.
            UI.Choose(add, "ztmcComboBox", state ?? "请选择状态名称");
            ComboBox lx = UI.Get<ComboBox>(add, "bxlxComboBox");
            // Type and place are typed, not chosen. Clearing the index first leaves only the given
            // text; null instead selects row 0 and writes that row's own text back.
            lx.SelectedIndex = type == null ? 0 : -1;
            lx.Text = type ?? lx.Text;
            ComboBox wz = UI.Get<ComboBox>(add, "bxwzComboBox");
            wz.SelectedIndex = place == null ? 0 : -1;
            wz.Text = place ?? wz.Text;
            UI.Click(add, "addBtn");
        }

        [Fact]
        public void RoomScreenAddsEditsAndDeletesThroughTheAddForm()
        {
            // This row gives the add dialog's state list the item that AddRoom picks.
            ZkSqlServer.ExecuteNonQuery("INSERT INTO BXZT (ZTBH,ZTMC) VALUES ('1','空闲')");
            UI.Run(() =>
            {
                BxxxGlForm form = new BxxxGlForm();
                form.Show();
                DataGridView dgv = UI.Get<DataGridView>(form, "dgv");
                // This is set before the click because the add button shows a modal dialog, which
                // the UI timer hands to this handler; closing the dialog lets the click return.
                UI.OnDialog = add =>
                {
                    AddRoom(add, "2", "V802", "中包", "127.0.0.3");
                    AddRoom(add, "1", "V801", "小包", "127.0.0.2");
                    add.Close();
                };
                UI.Click(form, "addBtn");
                // The rooms were added as order 2 and then 1, yet V801 comes first, so the grid is
                // sorted by order number.
                Assert.Equal(new[] { "V801", "V802" }, UI.Column(dgv, "BXBH"));
                Assert.Equal(new[] { "空闲", "空闲" }, UI.Column(dgv, "ZTMC"));
                // The state number and the last column were never typed, so the form derives or
                // fills them.
                Assert.Equal(new[] { "V801|小包|A区|127.0.0.2|1|启用", "V802|中包|A区|127.0.0.3|1|启用" },
                    Db.Rows("SELECT BXBH,BXLX,BXWZ,ZKIP,ZTBH,BXZT FROM BXXX ORDER BY OrderNumber"));

                UI.Select(dgv, 0);
                // The edit dialog opens filled from the selected row, as the address check shows,
                // and it saves with the same button name as the add dialog.
                UI.OnDialog = edit =>
                {
                    Assert.Equal("127.0.0.2", UI.Get<TextBox>(edit, "zkipText").Text);
                    UI.SetText(edit, "bxbhText", "V801A");
                    UI.Click(edit, "addBtn");
                };
                UI.Click(form, "updateBtn");
                Assert.Equal(new[] { "V801A", "V802" }, UI.Column(dgv, "BXBH"));
                // The type, left alone during the edit, keeps its value.
                Assert.Equal("小包", Db.Id("SELECT BXLX FROM BXXX WHERE BXBH = 'V801A'"));

                // No row is selected after the update, so this delete is refused; UI.Run answers
                // the next delete's confirmation with Yes.
                UI.Click(form, "delBtn");
                Assert.True(UI.Said("请选择要删除的包厢"));
                UI.Select(dgv, 1);
                UI.Click(form, "delBtn");
                Assert.Equal(new[] { "V801A" }, UI.Column(dgv, "BXBH"));
                Assert.Equal(new[] { "V801A" }, Db.Rows("SELECT BXBH FROM BXXX"));

                // Each call leaves one required list on its prompt row, so each call must give its
                // own refusal and add nothing.
                UI.OnDialog = add =>
                {
                    AddRoom(add, "3", "V803", null, "127.0.0.4");
                    AddRoom(add, "3", "V803", "大包", "127.0.0.4", place: null);
                    AddRoom(add, "3", "V803", "大包", "127.0.0.4", state: null);
                    add.Close();
                };
                UI.Click(form, "addBtn");
                Assert.True(UI.Said("包厢类型不能为空") && UI.Said("包厢位置不能为空") && UI.Said("状态名称不能为空"));
                Assert.Equal(1, (int)ZkSqlServer.ExecuteScalar("SELECT COUNT(*) FROM BXXX"));
            });
        }

        [Fact]
        public void ImportCopiesTheBackOfficeRoomsOnlyIntoAnEmptyTable()
        {
            UI.Run(() =>
            {
                BxxxGlForm form = new BxxxGlForm();
                form.Show();
                // The copies get ZTBH 1 because Db.Reset puts every back-office room in state 1.
                UI.Click(form, "importBtn");
                Assert.Equal(new[] { "V801", "V802", "V803" }, UI.Column(UI.Get<DataGridView>(form, "dgv"), "BXBH"));
                Assert.Equal(new[] { "V801|127.0.0.2|1|启用", "V802|127.0.0.3|1|启用", "V803|127.0.0.4|1|启用" },
                    Db.Rows("SELECT BXBH,ZKIP,ZTBH,BXZT FROM BXXX ORDER BY OrderNumber"));
                // Importing must not open the main service window.
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is MainForm);
                Assert.Contains("成功导入3条包厢数据", ProgramLog.Text("中控服务"));

                // A second import is refused once BXXX has rows, and the count stays at three.
                UI.Click(form, "importBtn");
                Assert.True(UI.Said("数据库的BXXX表不为空，无法使用导入功能"));
                Assert.Equal(3, (int)ZkSqlServer.ExecuteScalar("SELECT COUNT(*) FROM BXXX"));
            });
        }

        [Fact]
        public void CommandCodeScreenAddsEditsDeletesAndRefusesEmptyFields()
        {
            UI.Run(() =>
            {
                MldmForm form = new MldmForm();
                form.Show();
                DataGridView dgv = UI.Get<DataGridView>(form, "dgv");
                // The first code has spaces and lower-case letters and is stored as FB0D04D00B, so
                // the form strips the spaces and upper-cases the code.
                foreach (string[] code in new[] { new[] { "开灯", "FB 0d 04 d0 0b", "灯光场景" }, new[] { "关排风", "FB0DCC00", "排风" } })
                {
                    UI.SetText(form, "mlmcText", code[0]);
                    UI.SetText(form, "dmText", code[1]);
                    UI.Choose(form, "lxComboBox", code[2]);
                    UI.Click(form, "addBtn");
                }
                // 关排风 was added second but is listed first, matching the LXID order that the query
                // below uses.
                Assert.Equal(new[] { "关排风", "开灯" }, UI.Column(dgv, "MLMC"));
                Assert.Equal(new[] { "排风", "灯光场景" }, UI.Column(dgv, "LXMC"));
                Assert.Equal("FB0D04D00B", Db.Id("SELECT DM FROM MLDM WHERE MLMC = '开灯'"));

                UI.Select(dgv, 1);
                // Selecting a row in code raises no CellClick, so the handler is called directly
                // for column 1 of row 1 to load that row into the boxes.
                UI.Call(form, "dgv_CellClick", dgv, new DataGridViewCellEventArgs(1, 1));
                UI.SetText(form, "mlmcText", "开灯全亮");
                UI.Click(form, "updateBtn");
                Assert.Equal(new[] { "关排风|FB0DCC00|排风", "开灯全亮|FB0D04D00B|灯光场景" },
                    Db.Rows("SELECT A.MLMC,A.DM,B.LXMC FROM MLDM A LEFT JOIN MLLX B ON A.LXID = B.ID ORDER BY A.LXID"));

                UI.Select(dgv, 0);
                UI.Click(form, "delBtn");
                Assert.Equal(new[] { "开灯全亮" }, UI.Column(dgv, "MLMC"));

                // The code box still holds a code, so the first add is refused for the empty name
                // alone; the second add has a name but leaves the type list on its prompt item.
                UI.SetText(form, "mlmcText", "");
                UI.Click(form, "addBtn");
                UI.SetText(form, "mlmcText", "空调开");
                UI.Choose(form, "lxComboBox", "选择类型");
                UI.Click(form, "addBtn");
                Assert.True(UI.Said("名称不能为空") && UI.Said("请选择类型"));
                Assert.Equal(1, (int)ZkSqlServer.ExecuteScalar("SELECT COUNT(*) FROM MLDM"));
            });
        }

        [Fact]
        public void StateScreenKeepsEachStatesCommandsInOrder()
        {
            // The codes are inserted directly with type ids 4, 3 and 2, so the state screen has
            // commands to offer.
            foreach (string[] code in new[] { new[] { "开灯", "FB0D04D00B", "4" }, new[] { "开空调", "FB0D00008E", "3" }, new[] { "开排风", "FB0DCC00", "2" } })
            {
                ZkSqlServer.ExecuteNonQuery("INSERT INTO MLDM (MLMC,DM,LXID) VALUES (@MLMC,@DM,@LXID)",
                    new SqlParameter("@MLMC", code[0]), new SqlParameter("@DM", code[1]), new SqlParameter("@LXID", code[2]));
            }
            UI.Run(() =>
            {
                ZtmlForm form = new ZtmlForm();
                form.Show();
                // The first click has a number but no name and is refused; together the three
                // clicks may leave only one state row.
                UI.SetText(form, "ztbhText", "2");
                UI.Click(form, "ztAddBtn");
                UI.SetText(form, "ztmcText", "使用中");
                UI.Click(form, "ztAddBtn");
                Assert.True(UI.Said("状态名称不能为空"));
                UI.SetText(form, "ztbhText", "2");
                UI.Click(form, "ztAddBtn");
                Assert.Equal(new[] { "2|使用中" }, Db.Rows("SELECT ZTBH,ZTMC FROM BXZT"));

                // Each entry is type, command, SX and SJ, with SX given as 2, 3, 1. UI.Choose also
                // calls the type list's SelectionChangeCommitted handler, as a user's choice
                // would.
                foreach (string[] command in new[] { new[] { "空调", "开空调", "2", "1" }, new[] { "排风", "开排风", "3", "2" }, new[] { "灯光场景", "开灯", "1", "0" } })
                {
                    UI.Choose(form, "lxComboBox", command[0]);
                    UI.Choose(form, "mlComboBox", command[1]);
                    UI.SetText(form, "sxText", command[2]);
                    UI.SetText(form, "sjText", command[3]);
                    UI.Click(form, "mlAddBtn");
                }
                DataGridView mlDgv = UI.Get<DataGridView>(form, "mlDgv");
                // The grid follows SX, not the order of insertion: 开灯, with SX 1 and SJ 0, comes
                // first.
                Assert.Equal(new[] { "开灯", "开空调", "开排风" }, UI.Column(mlDgv, "MLMC"));
                Assert.Equal(new[] { "0", "1", "2" }, UI.Column(mlDgv, "SJ"));

                // Two refusals follow: first the command list left on its prompt item, then a
                // command chosen with the SJ box emptied.
                UI.Choose(form, "mlComboBox", "选择命令");
                UI.Click(form, "mlAddBtn");
                UI.Choose(form, "mlComboBox", "开灯");
                UI.SetText(form, "sjText", "");
                UI.Click(form, "mlAddBtn");
                Assert.True(UI.Said("请选择命令") && UI.Said("时间不能为空"));

                // Row 2 is 开排风, which moves from SX 3 to SX 4 with SJ 5; row 0, 开灯, is then
                // deleted.
                UI.Select(mlDgv, 2);
                UI.SetText(form, "sxText", "4");
                UI.SetText(form, "sjText", "5");
                UI.Click(form, "mlUpdateBtn");
                UI.Select(mlDgv, 0);
                UI.Click(form, "mlDelBtn");
                Assert.Equal(new[] { "开空调|2|1", "开排风|4|5" },
                    Db.Rows("SELECT B.MLMC,A.SX,A.SJ FROM ZTML A LEFT JOIN MLDM B ON A.MLID = B.ID ORDER BY A.SX"));

                // Deleting the only state also removes its ZTML rows.
                UI.Click(form, "ztDelBtn");
                Assert.Empty(Db.Rows("SELECT * FROM BXZT"));
                Assert.Empty(Db.Rows("SELECT * FROM ZTML"));
            });
        }

        [Fact]
        public void WebAccountsAreAddedRefusedAndSwitchedOnAndOff()
        {
            UI.Run(() =>
            {
                LoginForm form = new LoginForm();
                form.Show();
                DataGridView dgv = UI.Get<DataGridView>(form, "dgv");
                // The grid and the table list the two accounts in the order they were added, each
                // with an enabled status the test never typed.
                foreach (string[] user in new[] { new[] { "13800000001", "pw1", "张三", "员工" }, new[] { "13800000002", "pw2", "李四", "管理员" } })
                {
                    UI.SetText(form, "zhText", user[0]);
                    UI.SetText(form, "mmText", user[1]);
                    UI.SetText(form, "xmText", user[2]);
                    UI.Choose(form, "qxComboBox", user[3]);
                    UI.Click(form, "addBtn");
                }
                Assert.Equal(new[] { "13800000001", "13800000002" }, UI.Column(dgv, "ZH"));
                Assert.Equal(new[] { "13800000001|pw1|张三|员工|启用", "13800000002|pw2|李四|管理员|启用" },
                    Db.Rows("SELECT ZH,MM,XM,QX,ZT FROM YHXX ORDER BY ID"));

                // The password box is not set here, so this refusal relies on the form having
                // emptied it after the last successful add.
                UI.SetText(form, "zhText", "13800000003");
                UI.Click(form, "addBtn");
                // An existing account with a password is refused as a duplicate; then disabling is
                // tried with no row selected.
                UI.SetText(form, "zhText", "13800000001");
                UI.SetText(form, "mmText", "x");
                UI.Click(form, "addBtn");
                UI.Click(form, "tyBtn");
                Assert.True(UI.Said("密码不能为空") && UI.Said("账号已存在") && UI.Said("请选择账号"));
                Assert.Equal(2, (int)ZkSqlServer.ExecuteScalar("SELECT COUNT(*) FROM YHXX"));

                // Only the second account's status changes, and that row is selected again before
                // it is enabled.
                UI.Select(dgv, 1);
                UI.Click(form, "tyBtn");
                Assert.Equal(new[] { "启用", "停用" }, UI.Column(dgv, "ZT"));
                UI.Select(dgv, 1);
                UI.Click(form, "qyBtn");
                Assert.Equal("启用", Db.Id("SELECT ZT FROM YHXX WHERE ZH = '13800000002'"));
            });
        }
    }
}
