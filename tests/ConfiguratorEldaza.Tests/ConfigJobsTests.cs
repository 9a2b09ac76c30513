/*
 * Drives Form1 end to end through its menus, toolbar buttons and modal dialogs against the
 * controller object c, then checks the list view, Form1's private configuration list, saved files
 * and the controller's register array. Dialog answers must be queued before the click that opens
 * the dialog, because the dialog is modal and the click returns only after it closes. Values are
 * read back through reflection helpers (T.Get, T.Call), and files go to one temporary directory
 * shared by all tests of the class.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Abak = AbakController.AbakController;

namespace ConfiguratorEldaza.Tests
{
    /// <summary>Configuration jobs through Form1's menus, toolbar and dialogs against the stand-in; the rules under them.</summary>
    public class ConfigJobsTests
    {
        const typecontroller M1 = typecontroller.tcrMod1, M2 = typecontroller.tcrMod2;
        /// <summary>
        /// Created once per class load; the TickCount suffix keeps runs apart, and every file named
        /// through Ans lands here.
        /// </summary>
        static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "cfgjobs" + Environment.TickCount)).FullName;

        static void Click(Form1 f, string item) { T.Menu(f, item).PerformClick(); }
        static ListView List(Form1 f) { return (ListView)T.Ctl(f, "mSubGrouplistView"); }
        /// <summary>
        /// Column 4 holds the parameter tag; First throws when the shown group has no row for the
        /// tag.
        /// </summary>
        static ListViewItem Row(Form1 f, string tag) { return List(f).Items.Cast<ListViewItem>().First(i => i.SubItems.Count > 4 && i.SubItems[4].Text == tag); }
        static string Val(Form1 f, string tag) { return Row(f, tag).SubItems[1].Text; }
        static void Group(Form1 f, string g) { ((ComboBox)T.Ctl(f, "mGroupcomboBox")).SelectedItem = g; }
        /// <summary>
        /// Null means the tag has no entry in Form1's edited configuration, which is how tests tell
        /// a refused or already written edit from an accepted one.
        /// </summary>
        static string Cfg(Form1 f, string tag)
        {
            foreach (object sp in (ArrayList)T.Get(f, "myconfig"))
                if ((string)T.Get(sp, "idx") == tag) return (string)T.Get(sp, "newval");
            return null;
        }

        /// <summary>
        /// Selects only the tag's row, so the Enter key press edits that row alone; the answer is
        /// queued first because the key press opens NewValForm modally.
        /// </summary>
        static void Edit(Form1 f, string tag, Action<NewValForm> answer)
        {
            foreach (ListViewItem i in List(f).Items) i.Selected = i == Row(f, tag);
            T.Answer(answer);
            T.Call(f, "mSubGrouplistView_KeyPress", List(f), new KeyPressEventArgs('\r'));
        }
        /// <summary>
        /// Both answers close the value dialog with button1; Type fills the text box and Pick
        /// chooses from the list.
        /// </summary>
        static Action<NewValForm> Type(string s) { return nv => { T.Ctl(nv, "textBox1").Text = s; T.Press(nv, "button1"); }; }
        static Action<NewValForm> Pick(string s) { return nv => { ((ComboBox)T.Ctl(nv, "comboBox1")).SelectedItem = s; T.Press(nv, "button1"); }; }

        /// <summary>
        /// The fields are declared on CommonDialog or FileDialog themselves, so the lookup must
        /// name the declaring type, not the runtime type of d.
        /// </summary>
        static object F(Type t, object o, string name) { return t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o); }
        /// <summary>Answers Form1's next open/save dialog (Mono's, an internal form) with name in Dir.</summary>
        static string Ans(Form1 f, string dlg, string name)
        {
            FileDialog d = (FileDialog)T.Get(f, dlg + "FileDialog1");
            System.Windows.Forms.Timer tm = new System.Windows.Forms.Timer { Interval = 50 };
            tm.Tick += (s, e) =>
            {
                if (!((Form)F(typeof(CommonDialog), d, "form")).Visible) return;
                tm.Stop();
                ((ComboBox)F(typeof(FileDialog), d, "fileNameComboBox")).Text = Path.Combine(Dir, name);
                ((Button)F(typeof(FileDialog), d, "openSaveButton")).PerformClick();
            };
            tm.Start();
            return Path.Combine(Dir, name);
        }

        /// <summary>
        /// Reads the whole configuration from the controller, answering the follow-up
        /// CfgSaveDialogForm with button2.
        /// </summary>
        static void Read(Form1 f) { T.Answer<CfgSaveDialogForm>(s => T.Press(s, "button2")); Click(f, "считатьИзАБАКаToolStripMenuItem"); }
        static ushort[] Regs(Abak c) { return (ushort[])T.Get(c, "regs"); }
        /// <summary>
        /// The word at index reg-1 is the high half and the one at index reg the low half; words
        /// 0x4120 then 0 give bits 0x41200000, which is 10.0f.
        /// </summary>
        static float GetF(Abak c, int reg) { ushort[] r = Regs(c); return BitConverter.ToSingle(BitConverter.GetBytes((uint)(r[reg - 1] << 16 | r[reg])), 0); }
        /// <summary>
        /// Pumps messages for up to 300 × 20 ms, about six seconds, then asserts the condition one
        /// last time so a timeout fails the test.
        /// </summary>
        static void Until(Func<bool> ok) { for (int i = 0; i < 300 && !ok(); i++) T.Pump(20); Assert.True(ok()); }

        static void Job(typecontroller mod, string login, Action<Form1, Abak> job)
        {
            // A null login skips logging in, leaving Form1 with whatever rights it starts with.
            T.Job(mod, (f, c) => { if (login != null) T.Login(f, login); job(f, c); });
        }

        [Fact]
        public void Settings_ShownNamesBadFieldKeepsDialog_OkSavesAndSwitchesMap()
        {
            // The OK button rewrites prgsett.xml beside the program, so its text is saved here and
            // put back in finally.
            string prg = Path.Combine(Application.StartupPath, "prgsett.xml"), saved = File.ReadAllText(prg);
            try
            {
                Job(M1, null, (f, c) =>
                {
                    string shown = null; bool kept = false; Form sf = null;
                    T.Answer<SettingsForm>(s =>
                    {
                        sf = s;
                        // Captures the shown modification, connection type, address, port and
                        // timeout before anything is changed.
                        shown = string.Join("|", new[] { "comboBox1", "comboBox2", "textBox3", "textBox4", "textBox6" }.Select(n => T.Ctl(s, n).Text));
                        // An empty timeout and then a malformed baud rate must each be refused
                        // with a message while the dialog stays open; kept checks this after the
                        // second refusal.
                        T.Ctl(s, "textBox6").Text = "";
                        T.Press(s, "button1");
                        T.Ctl(s, "textBox6").Text = "700";
                        T.Ctl(s, "textBox2").Text = "96o0";
                        T.Press(s, "button1");
                        kept = s.Visible && s.DialogResult == DialogResult.None;
                        T.Ctl(s, "textBox2").Text = "19200";
                        ((ComboBox)T.Ctl(s, "comboBox1")).SelectedIndex = 1;
                        T.Press(s, "button1");
                    });
                    Click(f, "настройкиToolStripMenuItem");
                    // Mono leaves message boxes undisposed, owned by the dialog: finalized at exit after it, they crash.
                    foreach (Form o in sf.OwnedForms) o.Dispose();
                    Assert.Equal("Модификация 1|Ethernet|127.0.0.1|" + c.TcpPort + "|100", shown);
                    Assert.True(kept);
                    Assert.Equal(new[] { "Неверное значение: Таймаут, мс", "Неверное значение: Скорость" }, T.Messages);
                    // Beyond the switch itself, the new group list, the timeout on the live
                    // connection and the attributes written to the file are all checked.
                    Assert.Equal(M2, T.Get(f, "typecontr"));
                    Assert.Contains("Компонент 1", ((ComboBox)T.Ctl(f, "mGroupcomboBox")).Items.Cast<string>());
                    Assert.Equal(700, f.Conn.timeout);
                    Assert.Contains("typecontr=\"mod2\" typeconn=\"ethernet\" timeout=\"700\" adr=\"1\" port=\"1\" speed=\"19200\"", File.ReadAllText(prg));
                });
            }
            finally { File.WriteAllText(prg, saved); }
        }

        [Fact]
        public void EditParameter_TextAndList_BadNumberSaid_ReadOnlyRefused()
        {
            Job(M1, T.Nalad, (f, c) =>
            {
                string seen = null; bool shown = false;
                // "x1" is not a number and is refused; seen also proves the dialog shows the
                // parameter's caption and opens at locpt.
                Edit(f, "CONTRACTHOUR", nv => { seen = T.Ctl(nv, "label1").Text + (nv.Location == nv.locpt); Type("x1")(nv); });
                Assert.Equal(new[] { "Неверный формат ввода!" }, T.Messages);
                Assert.Equal("Контрактный часTrue", seen);
                Assert.Null(Cfg(f, "CONTRACTHOUR"));
                // A negative number is refused the same way as text.
                Edit(f, "CONTRACTHOUR", Type("-1"));
                Assert.Equal(new[] { "Неверный формат ввода!", "Неверный формат ввода!" }, T.Messages);
                // "007" is accepted and normalized to 7 both in the list and in the saved
                // configuration.
                Edit(f, "CONTRACTHOUR", Type("007"));
                Assert.Equal("7|7", Val(f, "CONTRACTHOUR") + "|" + Cfg(f, "CONTRACTHOUR"));
                // A list parameter shows the combo box instead of the text box, and its
                // configuration value is the chosen entry's index (2), not the shown text.
                Edit(f, "COMSPEED", nv => { seen = T.Ctl(nv, "comboBox1").Visible + "" + T.Ctl(nv, "textBox1").Visible; Pick("38400")(nv); });
                Assert.Equal("TrueFalse", seen);
                Assert.Equal("38400|2", Val(f, "COMSPEED") + "|" + Cfg(f, "COMSPEED"));
                // SERNUM is read-only, so the answer never runs and no dialog opens.
                Edit(f, "SERNUM", nv => { shown = true; nv.Close(); });
                Assert.False(shown);
                Group(f, "Сервис");
                // 1e39 is beyond the float range and must be refused without touching the
                // configuration.
                Edit(f, "CLKCORR", Type("1e39"));
                Assert.Equal("Неверный формат ввода!", T.Messages.Last());
                Assert.Null(Cfg(f, "CLKCORR"));
            });
        }

        [Fact]
        public void ConfigFiles_NewOpenSaveSaveAs_MenuAndToolbar()
        {
            Job(M1, T.Nalad, (f, c) =>
            {
                Edit(f, "CONTRACTHOUR", Type("5"));
                // Saving an unnamed configuration asks for a name, and the window title then
                // carries the file name.
                Ans(f, "save", "a.acf"); Click(f, "сохранитьToolStripMenuItem");
                Assert.EndsWith("a.acf", f.Text);
                // New clears both the title's file name and the shown values.
                Click(f, "newcfgtoolStripButton");
                Assert.EndsWith("конфигурация-", f.Text);
                Assert.Equal("", Val(f, "CONTRACTHOUR"));
                Ans(f, "open", "a.acf"); Click(f, "открытьToolStripMenuItem");
                Assert.Equal("5", Val(f, "CONTRACTHOUR"));
                // Save As switches the current file to b.acf, so the later plain Save writes the
                // edit 6 there.
                string b = Ans(f, "save", "b.acf"); Click(f, "saveascfgtoolStripButton");
                Assert.EndsWith("b.acf", f.Text);
                Edit(f, "CONTRACTHOUR", Type("6"));
                Click(f, "savecfgtoolStripButton");
                Click(f, "новыйToolStripMenuItem");
                Assert.Null(Cfg(f, "CONTRACTHOUR"));
                Ans(f, "open", "b.acf"); Click(f, "opencfgtoolStripButton");
                Assert.Equal("6", Val(f, "CONTRACTHOUR"));
                // c.acf saved from the reopened b.acf must match it byte for byte.
                string d = Ans(f, "save", "c.acf"); Click(f, "сохранитьКакToolStripMenuItem");
                Assert.Equal(File.ReadAllText(b), File.ReadAllText(d));
                Assert.Contains("<newval>6</newval>", File.ReadAllText(d));
                // A file that fails to load is not the one Save writes to.
                File.WriteAllText(Ans(f, "open", "bad.acf"), "<root>");
                Click(f, "открытьToolStripMenuItem");
                Assert.StartsWith("Ошибка при загрузке!", T.Messages.Last());
                Click(f, "сохранитьToolStripMenuItem");
                Assert.Equal("<root>", File.ReadAllText(Path.Combine(Dir, "bad.acf")));
                Assert.Contains("<newval>6</newval>", File.ReadAllText(d));
            });
        }

        /// <summary>And bmask on mod1: masked value shown as is (option 2), nonzero written as the mask.</summary>
        [Fact]
        public void Polling_EditedValueWrittenAndShownByNextPoll()
        {
            Job(M1, T.Nalad, (f, c) =>
            {
                // Word 1017 = 6 has the two bits that the first Until expects to see as on and
                // off.
                Regs(c)[1017] = 6;
                Group(f, "Линия 1");
                Click(f, "стартToolStripMenuItem");
                Until(() => Val(f, "ALARMON_1") == "вкл" && Val(f, "ARHON_1") == "выкл");
                // The comma is accepted as a decimal separator; the poll then shows the written
                // value with three decimals in the current culture.
                Edit(f, "D20_1", Type("12,5"));
                Until(() => Val(f, "D20_1") == 12.5.ToString("F3"));
                Assert.Equal(12.5f, GetF(c, 1002));
                // Choosing on ORs this parameter's mask into the word, so 6 becomes 7 while the
                // other bits are kept.
                Edit(f, "ARHON_1", Pick("вкл"));
                Until(() => Val(f, "ARHON_1") == "вкл");
                Assert.Equal(7, Regs(c)[1017]);
                // Stops polling so no poll is left running after the job ends.
                Click(f, "стопToolStripMenuItem");
            });
        }

        [Fact]
        public void GroupWrite_EditedValuesOfShownGroup_CountReported()
        {
            Job(M1, T.Nalad, (f, c) =>
            {
                Group(f, "Линия 1");
                // Four edits in the shown group, each written once by the group write below, which
                // reports their count.
                Edit(f, "D20_1", Type("1.5"));
                Edit(f, "5_1", Pick("да"));
                Edit(f, "RESTARTCNT_1", Type("9"));
                Edit(f, "CORRON_1", Pick("вкл"));
                Click(f, "загрузитьВАбакТекущуюГруппуToolStripMenuItem");
                Assert.Equal(new[] { "Запись группы успешна.Записано 4 параметров" }, T.Messages);
                Assert.Equal(1.5f, GetF(c, 1002));
                // 5_1 "yes" is 1, the count 9 goes to its own word, and CORRON_1 on sets its bit
                // in word 1017, giving 4.
                Assert.Equal(new ushort[] { 1, 9, 4 }, new[] { Regs(c)[1004], Regs(c)[1018], Regs(c)[1017] });
                // A written parameter leaves the edited configuration.
                Assert.Null(Cfg(f, "RESTARTCNT_1"));
                // Nothing edited since: the groups of the last write are not sent again.
                Click(f, "загрузитьВАбакТекущуюГруппуToolStripMenuItem");
                Assert.Equal(1.5f, GetF(c, 1002));
                Assert.Equal(new ushort[] { 1, 9, 4 }, new[] { Regs(c)[1004], Regs(c)[1018], Regs(c)[1017] });
            });
        }

        [Fact]
        public void ReadFromController_AllShown_SaveOffered()
        {
            Job(M1, null, (f, c) =>
            {
                // Any progress update made off the UI thread would now throw, so this read must
                // update from the UI thread.
                Control.CheckForIllegalCrossThreadCalls = true;   // progress shown from the UI thread; the next Form1 turns it off
                Regs(c)[902] = 3; Regs(c)[1001] = 0x4120;   // CONTRACTHOUR 3, D20 of line 1 10.0
                // button1 accepts the offer to save what was read, and Ans answers the file dialog
                // that follows.
                T.Answer<CfgSaveDialogForm>(s => T.Press(s, "button1"));
                string a = Ans(f, "save", "read.acf");
                Click(f, "считатьИзАБАКаToolStripMenuItem");
                Assert.Equal("3", Val(f, "CONTRACTHOUR"));
                Assert.Equal(10.0.ToString("F3"), Cfg(f, "D20_1"));
                // Read-only and noconfig parameters are shown but never put into the
                // configuration.
                Assert.Null(Cfg(f, "SERNUM") ?? Cfg(f, "POWERCNT"));   // readonly, noconfig
                Assert.Contains("<idx>D20_2</idx>", File.ReadAllText(a));
                Regs(c)[902] = 4;
                // The second read declines saving, so the title keeps the file named by the first
                // read.
                T.Answer<CfgSaveDialogForm>(s => T.Press(s, "button2"));
                Click(f, "ReadCfgtoolStripButton");
                Assert.Equal("4", Val(f, "CONTRACTHOUR"));
                Assert.EndsWith("read.acf", f.Text);
            });
        }

        [Fact]
        public void WriteToController_NeedsAdjuster_CurrentOrFile_ReadBack()
        {
            Job(M1, T.Oper, (f, c) =>
            {
                // The operator is refused before any dialog opens, which is why no
                // CfgLoadDialogForm answer is queued.
                Click(f, "загрузитьВАБАКToolStripMenuItem1");   // CfgLoadDialogForm not answered: shown, it would hang
                Assert.Equal(new[] { "Редактирование запрещено!" }, T.Messages);
                T.Login(f, T.Nalad);
                Control.CheckForIllegalCrossThreadCalls = true;
                Edit(f, "CONTRACTHOUR", Type("4"));
                // button1 with the default choice writes the current configuration.
                T.Answer<CfgLoadDialogForm>(l => T.Press(l, "button1"));
                Click(f, "WriteCfgtoolStripButton");
                Assert.Contains("Все настройки записаны успешно", T.Messages);
                Assert.Equal(4, Regs(c)[902]);
                // The file holds two saveparam entries; radioButton2 picks writing from a file
                // instead of the current configuration.
                File.WriteAllText(Ans(f, "open", "w.acf"), "<root><saveparam><idx>CONTRACTHOUR</idx><newval>11</newval></saveparam><saveparam><idx>CLKCORR</idx><newval>0.75</newval></saveparam></root>");
                T.Answer<CfgLoadDialogForm>(l => { ((RadioButton)T.Ctl(l, "radioButton2")).Checked = true; T.Press(l, "button1"); });
                Click(f, "загрузитьВАБАКToolStripMenuItem1");
                // CLKCORR is a float at words 1201 and 1202; both values then come back through a
                // full read.
                Assert.Equal(0.75f, GetF(c, 1202));
                Read(f);
                Assert.Equal("11", Val(f, "CONTRACTHOUR"));
                Assert.Equal(0.75.ToString("F2"), Cfg(f, "CLKCORR"));
            });
        }

        /// <summary>
        /// Builds Form1's internal table row by reflection, with a register, a type name and a
        /// value, the inputs CreatePollGroups groups.
        /// </summary>
        static object Mt(ushort reg, string type, string val)
        {
            object m = Activator.CreateInstance(typeof(Form1).Assembly.GetType("ConfiguratorEldaza.MyTableClass"));
            T.Set(m, "reg", reg); T.Set(m, "type", type); T.Set(m, "val", val);
            return m;
        }

        [Fact]
        public void CreatePollGroups_GapsSharedAddressesWidthsAndLimit()
        {
            T.Ui(() =>
            {
                Form1 f = T.NewForm1(M1);
                try
                {
                    // Unsorted input; two bmask rows share register 13, and the float at 11 has no
                    // value.
                    ArrayList t = new ArrayList { Mt(20, "int", "1"), Mt(10, "int", "1"), Mt(11, "float", null), Mt(13, "bmask", "1"),
                        Mt(13, "bmask", "1"), Mt(14, "double", "1"), Mt(18, "ulong", "1"), Mt(40, "int", "1") };
                    // Results print as start:register count/row count; both bmask rows are listed
                    // but register 13 counts once.
                    Func<ushort, bool, string> groups = (lim, wr) =>
                    {
                        T.Call(f, "CreatePollGroups", t, wr, lim);
                        return string.Join(" ", f.PollGroups.Cast<object>().Select(g => T.Get(g, "startreg") + ":" + T.Get(g, "regscnt") + "/" + ((ArrayList)T.Get(g, "regs")).Count));
                    };
                    // Widths follow from the spans: float 2, double 4 (14 to 17) and ulong 2 (18
                    // to 19), so 10 to 20 is 11 registers; the gap before 40 starts a new group.
                    Assert.Equal("10:11/7 40:1/1", groups(100, false));
                    // With the smaller limit, 10 to 17 stays together, 18 starts a new group, and
                    // 40 stays alone.
                    Assert.Equal("10:8/5 18:3/2 40:1/1", groups(4, false));
                    // Writing drops the valueless float, which opens a gap after 10 and makes 13
                    // the start of the next group.
                    Assert.Equal("10:1/1 13:8/5 40:1/1", groups(100, true));   // 11 has no value to write
                }
                finally { T.Close(f); }
            });
        }

        /// <summary>mod2: a set masked bit is shown as 1 (polled or read), a chosen 1 written as the mask.</summary>
        [Fact]
        public void Bmask_Mod2_ShownAsOneWrittenAsMask()
        {
            Job(M2, T.Nalad, (f, c) =>
            {
                // Word 2331 = 2 shows ALARMON on and CORRON off.
                Regs(c)[2331] = 2;
                Group(f, "Линия 1");
                Click(f, "стартToolStripMenuItem");
                Until(() => Val(f, "ALARMON_LINE_1") == "вкл" && Val(f, "CORRON_LINE_1") == "выкл");
                // Choosing on adds CORRON's mask bit, so 2 becomes 6; the read afterwards shows
                // on.
                Edit(f, "CORRON_LINE_1", Pick("вкл"));
                Until(() => Val(f, "CORRON_LINE_1") == "вкл");
                Assert.Equal(6, Regs(c)[2331]);
                Click(f, "стопToolStripMenuItem");
                Read(f);
                Assert.Equal("вкл", Val(f, "CORRON_LINE_1"));
            });
        }

        [Fact]
        public void DecimalSeparator_CommaCulture_EditFileAndWrite()
        {
            Job(M1, T.Nalad, (f, c) =>
            {
                // Mono keeps Application.CurrentCulture apart from the thread's: set both, as Windows has them.
                CultureInfo was = Thread.CurrentThread.CurrentCulture, wasapp = Application.CurrentCulture;
                // Restored in finally so later tests keep their culture.
                Thread.CurrentThread.CurrentCulture = Application.CurrentCulture = new CultureInfo("ru-RU");
                try
                {
                    Group(f, "Сервис");
                    // A dot is accepted even under ru-RU, and the value is then shown with the
                    // culture's comma.
                    Edit(f, "CLKCORR", Type("2.25"));
                    Assert.Equal("2,25", Val(f, "CLKCORR"));
                    // Setting cfgfile and calling SaveCfgFile directly skips the file dialog.
                    T.Set(f, "cfgfile", Path.Combine(Dir, "ru.acf"));
                    T.Call(f, "SaveCfgFile");
                    // The file always stores the dot form whatever the culture, and the group
                    // write sends 2.25f.
                    Assert.Contains("<newval>2.25</newval>", File.ReadAllText(Path.Combine(Dir, "ru.acf")));
                    Click(f, "загрузитьВАбакТекущуюГруппуToolStripMenuItem");
                    Assert.Equal(2.25f, GetF(c, 1202));
                }
                finally { Thread.CurrentThread.CurrentCulture = was; Application.CurrentCulture = wasapp; }
            });
        }
    }
}
