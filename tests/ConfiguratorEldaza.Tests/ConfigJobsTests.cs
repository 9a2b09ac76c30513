using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ConfiguratorEldaza.Tests
{
    /// <summary>
    /// Configuration jobs of Form1 (issue 4) through its menus, toolbar and dialogs, against the
    /// controller stand-in; then the rules they rest on. File dialogs are Mono's own
    /// (CommonDialog+DialogForm, internal): File() answers them through their name box and button.
    /// </summary>
    public class ConfigJobsTests
    {
        const BindingFlags NP = BindingFlags.NonPublic | BindingFlags.Instance;
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "cfgjobs" + Environment.TickCount);

        static void Click(Form1 f, string item) { T.Menu(f, item).PerformClick(); }
        static void Press(Form f, string button) { ((Button)T.Ctl(f, button)).PerformClick(); }
        static ListView List(Form1 f) { return (ListView)T.Ctl(f, "mSubGrouplistView"); }
        static ListViewItem Row(Form1 f, string tag) { return List(f).Items.Cast<ListViewItem>().First(i => i.SubItems.Count > 4 && i.SubItems[4].Text == tag); }
        static string Val(Form1 f, string tag) { return Row(f, tag).SubItems[1].Text; }
        static void Group(Form1 f, string caption) { ((ComboBox)T.Ctl(f, "mGroupcomboBox")).SelectedItem = caption; }
        static string Cfg(Form1 f, string tag)
        {
            foreach (object sp in (ArrayList)T.Get(f, "myconfig"))
                if ((string)T.Get(sp, "idx") == tag) return (string)T.Get(sp, "newval");
            return null;
        }

        /// <summary>Enter on the row of tag; answer (if any) handles the NewValForm.</summary>
        static void Edit(Form1 f, string tag, Action<NewValForm> answer)
        {
            foreach (ListViewItem i in List(f).Items) i.Selected = false;
            Row(f, tag).Selected = true;
            if (answer != null) T.Answer(answer);
            T.Call(f, "mSubGrouplistView_KeyPress", List(f), new KeyPressEventArgs('\r'));
        }
        static Action<NewValForm> Type(string s) { return nv => { T.Ctl(nv, "textBox1").Text = s; Press(nv, "button1"); }; }
        static Action<NewValForm> Pick(string s) { return nv => { ((ComboBox)T.Ctl(nv, "comboBox1")).SelectedItem = s; Press(nv, "button1"); }; }

        /// <summary>Answers the next showing of Mono's file dialog d with path.</summary>
        static void File(FileDialog d, string path)
        {
            System.Windows.Forms.Timer tm = new System.Windows.Forms.Timer { Interval = 50 };
            tm.Tick += (s, e) =>
            {
                Form fm = (Form)typeof(CommonDialog).GetField("form", NP).GetValue(d);
                if (fm == null || !fm.Visible) return;
                tm.Stop();
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", NP).GetValue(d)).Text = path;
                ((Button)typeof(FileDialog).GetField("openSaveButton", NP).GetValue(d)).PerformClick();
            };
            tm.Start();
        }
        static string Path_(string name) { Directory.CreateDirectory(Dir); return Path.Combine(Dir, name); }

        static ushort[] Regs(AbakController.AbakController c) { return (ushort[])T.Get(c, "regs"); }
        static float GetF(ushort[] r, int reg) { return BitConverter.ToSingle(BitConverter.GetBytes((uint)(r[reg - 1] << 16 | r[reg])), 0); }
        static void Until(Func<bool> ok) { for (int i = 0; i < 300 && !ok(); i++) T.Pump(20); Assert.True(ok()); }

        /// <summary>Runs job on a fresh Form1 against a fresh stand-in, then closes both.</summary>
        static void Job(typecontroller mod, string login, Action<Form1, AbakController.AbakController> job)
        {
            AbakController.AbakController c = T.StartController(mod == typecontroller.tcrMod2 ? "mod2" : "mod1");
            try
            {
                T.Ui(() =>
                {
                    Form1 f = T.NewForm1(mod);
                    try
                    {
                        T.Connect(f, c);
                        f.Conn.timeout = 100;
                        if (login != null) T.Login(f, login);
                        job(f, c);
                    }
                    finally { T.Close(f); }
                });
            }
            finally { c.Stop(); }
        }

        [Fact]
        public void Settings_ShownNamesBadFieldKeepsDialog_OkSavesAndSwitchesMap()
        {
            string prg = Path.Combine(Application.StartupPath, "prgsett.xml");
            string saved = System.IO.File.ReadAllText(prg);
            try
            {
                Job(typecontroller.tcrMod1, null, (f, c) =>
                {
                    string shown = null; bool kept = false;
                    T.Answer<SettingsForm>(s =>
                    {
                        shown = ((ComboBox)T.Ctl(s, "comboBox1")).Text + "|" + ((ComboBox)T.Ctl(s, "comboBox2")).Text + "|" + T.Ctl(s, "textBox3").Text + "|" + T.Ctl(s, "textBox4").Text;
                        T.Ctl(s, "textBox6").Text = "";
                        Press(s, "button1");
                        T.Ctl(s, "textBox6").Text = "700";
                        T.Ctl(s, "textBox2").Text = "96o0";
                        Press(s, "button1");
                        kept = s.Visible && s.DialogResult == DialogResult.None;
                        T.Ctl(s, "textBox2").Text = "19200";
                        ((ComboBox)T.Ctl(s, "comboBox1")).SelectedIndex = 1;
                        Press(s, "button1");
                    });
                    Click(f, "настройкиToolStripMenuItem");
                    Assert.Equal("Модификация 1|Ethernet|127.0.0.1|" + c.TcpPort, shown);
                    Assert.True(kept);
                    Assert.Equal(new[] { "Неверное значение: Таймаут, мс", "Неверное значение: Скорость" }, T.Messages.ToArray());
                    Assert.Equal(typecontroller.tcrMod2, T.Get(f, "typecontr"));
                    Assert.Contains("Компонент 1", ((ComboBox)T.Ctl(f, "mGroupcomboBox")).Items.Cast<string>());
                    Assert.Equal(700, f.Conn.timeout);
                    string x = System.IO.File.ReadAllText(prg);
                    Assert.Contains("typecontr=\"mod2\"", x);
                    Assert.Contains("speed=\"19200\"", x);
                    Assert.Contains("ipport=\"" + c.TcpPort + "\"", x);
                });
            }
            finally { System.IO.File.WriteAllText(prg, saved); }
        }

        [Fact]
        public void EditParameter_TextAndList_BadNumberSaid_ReadOnlyRefused()
        {
            Job(typecontroller.tcrMod1, T.Nalad, (f, c) =>
            {
                System.Drawing.Point at = System.Drawing.Point.Empty; string name = null; bool combo = false;
                Edit(f, "CONTRACTHOUR", nv => { at = nv.Location; name = T.Ctl(nv, "label1").Text; Type("x1")(nv); });
                Assert.Equal(new[] { "Неверный формат ввода!" }, T.Messages.ToArray());
                Assert.Null(Cfg(f, "CONTRACTHOUR"));
                Assert.Equal("Контрактный час", name);
                Assert.NotEqual(System.Drawing.Point.Empty, at);
                Edit(f, "CONTRACTHOUR", Type("007"));
                Assert.Equal("7", Val(f, "CONTRACTHOUR"));
                Assert.Equal("7", Cfg(f, "CONTRACTHOUR"));
                Edit(f, "COMSPEED", nv => { combo = T.Ctl(nv, "comboBox1").Visible && !T.Ctl(nv, "textBox1").Visible; Pick("38400")(nv); });
                Assert.True(combo);
                Assert.Equal("38400", Val(f, "COMSPEED"));
                Assert.Equal("2", Cfg(f, "COMSPEED"));
                bool shown = false;
                Edit(f, "SERNUM", nv => { shown = true; nv.DialogResult = DialogResult.Cancel; });
                T.Pump(200);
                Assert.False(shown);
            });
        }

        [Fact]
        public void ConfigFiles_NewOpenSaveSaveAs_MenuAndToolbar()
        {
            Job(typecontroller.tcrMod1, T.Nalad, (f, c) =>
            {
                FileDialog open = (FileDialog)T.Get(f, "openFileDialog1"), save = (FileDialog)T.Get(f, "saveFileDialog1");
                string a = Path_("a.acf"), b = Path_("b.acf"), d = Path_("c.acf");
                Edit(f, "CONTRACTHOUR", Type("5"));
                File(save, a); Click(f, "сохранитьToolStripMenuItem");
                Assert.EndsWith("a.acf", f.Text);
                Assert.Contains("<idx>CONTRACTHOUR</idx>", System.IO.File.ReadAllText(a));
                Click(f, "newcfgtoolStripButton");
                Assert.Equal("", Val(f, "CONTRACTHOUR"));
                Assert.EndsWith("конфигурация-", f.Text);
                File(open, a); Click(f, "открытьToolStripMenuItem");
                Assert.Equal("5", Val(f, "CONTRACTHOUR"));
                File(save, b); Click(f, "saveascfgtoolStripButton");
                Assert.EndsWith("b.acf", f.Text);
                Edit(f, "CONTRACTHOUR", Type("6"));
                Click(f, "savecfgtoolStripButton");
                Click(f, "новыйToolStripMenuItem");
                Assert.Null(Cfg(f, "CONTRACTHOUR"));
                File(open, b); Click(f, "opencfgtoolStripButton");
                Assert.Equal("6", Val(f, "CONTRACTHOUR"));
                File(save, d); Click(f, "сохранитьКакToolStripMenuItem");
                Assert.Equal(System.IO.File.ReadAllText(b), System.IO.File.ReadAllText(d));
                Assert.Contains("<newval>6</newval>", System.IO.File.ReadAllText(d));
            });
        }

        /// <summary>Also the bmask write rule on mod1: a chosen nonzero value writes the mask, the other bits stay.</summary>
        [Fact]
        public void Polling_EditedValueWrittenAndShownByNextPoll()
        {
            Job(typecontroller.tcrMod1, T.Nalad, (f, c) =>
            {
                Regs(c)[1017] = 6;
                Group(f, "Линия 1");
                Click(f, "стартToolStripMenuItem");
                Until(() => Val(f, "ALARMON_1") == "вкл" && Val(f, "ARHON_1") == "выкл");
                Edit(f, "D20_1", Type("12,5"));
                Until(() => Val(f, "D20_1") == 12.5.ToString("F3"));
                Assert.Equal(12.5f, GetF(Regs(c), 1002));
                Edit(f, "ARHON_1", Pick("вкл"));
                Until(() => Val(f, "ARHON_1") == "вкл");
                Assert.Equal(7, Regs(c)[1017]);
                Assert.Null(Cfg(f, "D20_1"));
                Click(f, "стопToolStripMenuItem");
            });
        }

        [Fact]
        public void GroupWrite_EditedValuesOfShownGroup_CountReported()
        {
            Job(typecontroller.tcrMod1, T.Nalad, (f, c) =>
            {
                Group(f, "Линия 1");
                Edit(f, "D20_1", Type("1.5"));
                Edit(f, "5_1", Pick("да"));
                Edit(f, "RESTARTCNT_1", Type("9"));
                Edit(f, "CORRON_1", Pick("вкл"));
                Click(f, "загрузитьВАбакТекущуюГруппуToolStripMenuItem");
                Assert.Equal(new[] { "Запись группы успешна.Записано 4 параметров" }, T.Messages.ToArray());
                ushort[] r = Regs(c);
                Assert.Equal(1.5f, GetF(r, 1002));
                Assert.Equal(new ushort[] { 1, 9, 4 }, new[] { r[1004], r[1018], r[1017] });
                Assert.Null(Cfg(f, "RESTARTCNT_1"));
            });
        }

        [Fact]
        public void ReadFromController_AllShown_SaveOffered()
        {
            Job(typecontroller.tcrMod1, null, (f, c) =>
            {
                Regs(c)[902] = 3; Regs(c)[1001] = 0x4120;   // CONTRACTHOUR, D20 of line 1 = 10.0
                string a = Path_("read.acf");
                T.Answer<CfgSaveDialogForm>(s => Press(s, "button1"));
                File((FileDialog)T.Get(f, "saveFileDialog1"), a);
                Click(f, "считатьИзАБАКаToolStripMenuItem");
                Assert.Equal("3", Val(f, "CONTRACTHOUR"));
                Assert.Equal(10.0.ToString("F3"), Cfg(f, "D20_1"));
                Assert.Null(Cfg(f, "SERNUM"));
                Assert.Null(Cfg(f, "POWERCNT"));
                Assert.Contains("<idx>D20_2</idx>", System.IO.File.ReadAllText(a));
                Regs(c)[902] = 4;
                T.Answer<CfgSaveDialogForm>(s => Press(s, "button2"));
                Click(f, "ReadCfgtoolStripButton");
                Assert.Equal("4", Val(f, "CONTRACTHOUR"));
                Assert.EndsWith("read.acf", f.Text);
            });
        }

        [Fact]
        public void WriteToController_NeedsAdjuster_CurrentOrFile_ReadBack()
        {
            Job(typecontroller.tcrMod1, T.Oper, (f, c) =>
            {
                Click(f, "загрузитьВАБАКToolStripMenuItem1");   // no CfgLoadDialogForm answer: shown, it would hang the test
                Assert.Equal(new[] { "Редактирование запрещено!" }, T.Messages.ToArray());
                T.Login(f, T.Nalad);
                Edit(f, "CONTRACTHOUR", Type("4"));
                T.Answer<CfgLoadDialogForm>(l => Press(l, "button1"));
                Click(f, "WriteCfgtoolStripButton");
                Assert.Contains("Все настройки записаны успешно", T.Messages);
                Assert.Equal(4, Regs(c)[902]);
                string a = Path_("w.acf");
                System.IO.File.WriteAllText(a, "<root><saveparam><idx>CONTRACTHOUR</idx><newval>11</newval></saveparam><saveparam><idx>CLKCORR</idx><newval>0.75</newval></saveparam></root>");
                T.Answer<CfgLoadDialogForm>(l => { ((RadioButton)T.Ctl(l, "radioButton2")).Checked = true; Press(l, "button1"); });
                File((FileDialog)T.Get(f, "openFileDialog1"), a);
                Click(f, "загрузитьВАБАКToolStripMenuItem1");
                Assert.Equal(0.75f, GetF(Regs(c), 1202));
                T.Answer<CfgSaveDialogForm>(s => Press(s, "button2"));
                Click(f, "считатьИзАБАКаToolStripMenuItem");
                Assert.Equal("11", Val(f, "CONTRACTHOUR"));
                Assert.Equal(0.75.ToString("F2"), Cfg(f, "CLKCORR"));
            });
        }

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
                Form1 f = T.NewForm1(typecontroller.tcrMod1);
                try
                {
                    ArrayList t = new ArrayList { Mt(20, "int", "1"), Mt(10, "int", "1"), Mt(11, "float", null), Mt(13, "bmask", "1"),
                        Mt(13, "bmask", "1"), Mt(14, "double", "1"), Mt(18, "ulong", "1"), Mt(40, "int", "1") };
                    Func<ushort, bool, string> groups = (lim, wr) =>
                    {
                        T.Call(f, "CreatePollGroups", t, wr, lim);
                        return string.Join(" ", f.PollGroups.Cast<object>().Select(g => T.Get(g, "startreg") + ":" + T.Get(g, "regscnt") + "/" + ((ArrayList)T.Get(g, "regs")).Count));
                    };
                    Assert.Equal("10:11/7 40:1/1", groups(100, false));
                    Assert.Equal("10:8/5 18:3/2 40:1/1", groups(4, false));
                    Assert.Equal("10:1/1 13:8/5 40:1/1", groups(100, true));
                }
                finally { T.Close(f); }
            });
        }

        /// <summary>mod2 shows any set masked bit as 1 (the option "вкл") and writes a chosen 1 as the mask.</summary>
        [Fact]
        public void Bmask_Mod2_ShownAsOneWrittenAsMask()
        {
            Job(typecontroller.tcrMod2, T.Nalad, (f, c) =>
            {
                Regs(c)[2331] = 2;
                Group(f, "Линия 1");
                Click(f, "стартToolStripMenuItem");
                Until(() => Val(f, "ALARMON_LINE_1") == "вкл" && Val(f, "CORRON_LINE_1") == "выкл");
                Edit(f, "CORRON_LINE_1", Pick("вкл"));
                Until(() => Val(f, "CORRON_LINE_1") == "вкл");
                Assert.Equal(6, Regs(c)[2331]);
                Click(f, "стопToolStripMenuItem");
                T.Answer<CfgSaveDialogForm>(s => Press(s, "button2"));
                Click(f, "считатьИзАБАКаToolStripMenuItem");
                Assert.Equal("вкл", Val(f, "CORRON_LINE_1"));
            });
        }

        [Fact]
        public void DecimalSeparator_CommaCulture_EditFileAndWrite()
        {
            Job(typecontroller.tcrMod1, T.Nalad, (f, c) =>
            {
                // Mono keeps Application.CurrentCulture apart from the thread's: set both, as Windows has them.
                CultureInfo was = Thread.CurrentThread.CurrentCulture, wasapp = Application.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = Application.CurrentCulture = new CultureInfo("ru-RU");
                try
                {
                    Group(f, "Сервис");
                    Edit(f, "CLKCORR", Type("2.25"));
                    Assert.Equal("2,25", Val(f, "CLKCORR"));
                    string a = Path_("ru.acf");
                    T.Set(f, "cfgfile", a);
                    T.Call(f, "SaveCfgFile");
                    Assert.Contains("<newval>2.25</newval>", System.IO.File.ReadAllText(a));
                    Click(f, "загрузитьВАбакТекущуюГруппуToolStripMenuItem");
                    Assert.Equal(2.25f, GetF(Regs(c), 1202));
                }
                finally { Thread.CurrentThread.CurrentCulture = was; Application.CurrentCulture = wasapp; }
            });
        }
    }
}
