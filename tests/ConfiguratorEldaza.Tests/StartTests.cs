/*
 * Drives the login dialog and the main form on the harness's single UI thread, queuing an answer
 * for each modal dialog before the step that opens it. The password dialog is checked for the
 * rights each password grants and for staying open on a wrong one. The main form is checked for
 * what its start-up shows per controller modification, for its fallback when the caption mask file
 * is missing, for cancelling at login, and for how a line group's registers and options are
 * mapped. Message boxes are closed automatically, and their texts are collected in T.Messages.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ConfiguratorEldaza.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Types the password into the dialog and presses its OK button, button1.
        /// </summary>
        static void Enter(PassForm f, string pw)
        {
            T.Ctl(f, "textBox1").Text = pw;
            T.Press(f, "button1");
        }

        [Fact]
        public void PassForm_GrantsByPassword_AndKeepsDialogOnWrongOne()
        {
            T.Ui(() =>
            {
                // The passwords are set to the harness constants so that Enter can match them.
                MySecurity sec = new MySecurity { oper = T.Oper, nalad = T.Nalad };
                foreach (string pw in new[] { T.Nalad, T.Oper })
                {
                    PassForm p = new PassForm { mysecur_ = sec };
                    bool keptOpen = false;
                    // A wrong password comes first: the dialog must still be visible with no
                    // result yet, and its message box is captured before the right password closes
                    // the dialog.
                    T.Answer<PassForm>(f => { Enter(f, "x"); keptOpen = f.Visible && f.DialogResult == DialogResult.None; Enter(f, pw); });
                    Assert.Equal(DialogResult.OK, p.ShowDialog());
                    Assert.True(keptOpen);
                    Assert.Equal(new[] { "Неверный пароль!" }, T.Messages.ToArray());
                    // Ui clears Messages only once per action, so each pass of the loop clears
                    // them itself.
                    T.Messages.Clear();
                    Assert.True(p.isoper);
                    // Both passwords give operator rights, only Nalad adds isnalad, and neither
                    // gives admin.
                    Assert.Equal(pw == T.Nalad, p.isnalad);
                    Assert.False(p.isadmin);
                }
            });
        }
    
        /// <summary>
        /// Sub-item 0 is the item's own text, so the row starts with the caption column.
        /// </summary>
        static string[] Row(ListView lv, int i)
        {
            return lv.Items[i].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(x => x.Text).ToArray();
        }

        [Theory]
        [InlineData(typecontroller.tcrMod1, "1.0", "901", "Модификация 1")]
        [InlineData(typecontroller.tcrMod2, "2.0", "2201", "Модификация 2")]
        public void Start_ShowsPasswordThenFirstGroup(typecontroller mod, string version, string netadr, string status)
        {
            T.Ui(() =>
            {
                Form1 f = T.NewForm1(mod);
                // Queued before Show because showing the form raises the password dialog; Pump
                // gives the 50 ms timer time to answer it.
                T.Answer<PassForm>(p => Enter(p, T.Nalad));
                f.Show();
                T.Pump(500);
                Assert.True(((MySecurity)T.Get(f, "mysecur")).isnalad);
                Assert.EndsWith("версия базы-" + version + "  конфигурация-", f.Text);
                ComboBox groups = (ComboBox)T.Ctl(f, "mGroupcomboBox");
                Assert.Equal("Общие", groups.SelectedItem);
                Assert.Contains("Линия 2", groups.Items.Cast<string>());
                ListView lv = (ListView)T.Ctl(f, "mSubGrouplistView");
                Assert.Equal("Контроллер", lv.Items[0].Text);
                // Row 0 is a heading with fewer columns than a data row.
                Assert.True(lv.Items[0].SubItems.Count < 4);
                // Index 2 holds the value and index 4 the tag, the same columns the mapping test
                // reads.
                Assert.Equal(new[] { "Сетевой адрес", "", netadr, "int", "NETADR", "Сетевой адрес" }, Row(lv, 1));
                Assert.Equal(status, ((StatusStrip)T.Ctl(f, "statusStrip1")).Items["typeContrtoolStripStatusLabel"].Text);
                T.Close(f);
            });
        }

        [Fact]
        public void Start_Mod2WithoutCaptionMaskFile_KeepsFullCaptions()
        {
            // The mask file is moved aside and put back in finally, so later tests find it even if
            // this one fails.
            string cap = Path.Combine(Application.StartupPath, "viewcap_eldaza_m2.jsn");
            File.Move(cap, cap + ".off");
            try
            {
                T.Ui(() =>
                {
                    // The form is never shown here, so no password dialog appears and no answer is
                    // queued.
                    Form1 f = T.NewForm1(typecontroller.tcrMod2);
                    ((ComboBox)T.Ctl(f, "mGroupcomboBox")).SelectedItem = "Компонент 1";
                    ListView lv = (ListView)T.Ctl(f, "mSubGrouplistView");
                    // Without the mask file the full caption stays, including its bracketed part.
                    Assert.Contains("Азот, %(Азот в попутном газе, %)", lv.Items.Cast<ListViewItem>().Select(i => i.Text));
                    T.Close(f);
                });
            }
            finally { File.Move(cap + ".off", cap); }
        }

        [Fact]
        public void Start_CancelAtPasswordClosesProgram()
        {
            T.Ui(() =>
            {
                Form1 f = T.NewForm1(typecontroller.tcrMod1);
                // button2 cancels the dialog.
                T.Answer<PassForm>(p => T.Press(p, "button2"));
                f.Show();
                T.Pump(500);
                // The form may be disposed or only hidden; either way it must have told its poll
                // thread to stop.
                Assert.True(f.IsDisposed || !f.Visible);
                Assert.True(f.ExitPollThread);
            });
        }

        [Fact]
        public void Map_TypebaseGroupsSuffixTagsAndReadBothOptionKinds()
        {
            T.Ui(() =>
            {
                Form1 f = T.NewForm1(typecontroller.tcrMod1);
                ((ComboBox)T.Ctl(f, "mGroupcomboBox")).SelectedItem = "Линия 2";
                ListView lv = (ListView)T.Ctl(f, "mSubGrouplistView");
                Assert.Equal("1101", Row(lv, 1)[2]);
                Assert.Equal("TYPEFLOW_2", Row(lv, 1)[4]);
                ArrayList table = (ArrayList)T.Get(f, "mytable");
                string[] tags = table.Cast<MyTableClass>().Select(m => m.idx).ToArray();
                // Every tag of the second line carries the _2 suffix.
                Assert.All(tags, t => Assert.EndsWith("_2", t));
                MyTableClass typeflow = table.Cast<MyTableClass>().First(m => m.idx == "TYPEFLOW_2");
                Assert.Equal("трубка Аннубар", ((MyTableOption)typeflow.options[1]).caption);
                MyTableClass corr = table.Cast<MyTableClass>().First(m => m.idx == "CORRON_2");
                // CORRON_2 lists options with values 0 and 4 and maps to register 1118.
                Assert.Equal(new[] { "0", "4" }, corr.options.Cast<MyTableOption>().Select(o => o.value).ToArray());
                Assert.Equal((ushort)1118, corr.reg);
                T.Close(f);
            });
        }
    }
}
