/*
 * Checks Form1's dialogs for date and time, the description string, XML analysis, the parameter
 * map and About, plus the address and table helpers they rest on. Date, time and description go
 * through the controller object; analysis and address tests swap Form1's parsed map for the small
 * inline one. A dialog's shown state is copied out inside its queued answer, before the dialog
 * closes, and the asserts run after the menu click returns.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace ConfiguratorEldaza.Tests
{
    /// <summary>
    /// Date and time, description string, XML analysis, parameter map, about; the rules under them.
    /// </summary>
    public class DialogsTests
    {
        // A small map: relative, "++" and absolute addresses, readonly, noconfig, a repeated tag
        // and a typebase group (objnum 2).
        const string Map = @"<regscfg version='7'><regs>
<mgroup caption='Г' regbase='1000'><object caption='О' regsubbase='+20'>
<param tag='A'><pName>a</pName><address>+3</address><type>int</type><point>0</point></param>
<param tag='B'><pName>b</pName><address>++3</address><type>float</type><point>2</point></param>
<param tag='C' readonly='1'><pName>c</pName><address>50</address><type>bmask</type><point>8</point></param>
<param tag='D' noconfig='1'><pName>d</pName><address>+7</address><type>int</type><point>0</point></param>
<param tag='A'><pName>a2</pName><address>+8</address><type>int</type><point>0</point></param>
</object></mgroup>
<mgroup caption='Л2' regbase='2000' typebase='line' objnum='2'/>
<line><msubgroup caption='Л'><param tag='E'><pName>e</pName><address>+1</address><type>int</type><point>0</point></param></msubgroup></line>
</regs></regscfg>";

        /// <summary>
        /// Replaces Form1's parsed map with Map, so every method reading root sees the small map.
        /// </summary>
        static Form1 SmallMap()
        {
            Form1 f = T.NewForm1(typecontroller.tcrMod1);
            XmlDocument x = new XmlDocument();
            x.LoadXml(Map);
            T.Set(f, "root", x.DocumentElement);
            return f;
        }

        /// <summary>
        /// One string per row, cells joined by spaces; Convert.ToString turns empty cells into "".
        /// </summary>
        static string[] Rows(DataGridView g)
        {
            return g.Rows.Cast<DataGridViewRow>().Select(r => string.Join(" ", r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)))).ToArray();
        }

        [Theory]
        [InlineData(typecontroller.tcrMod1)]
        [InlineData(typecontroller.tcrMod2)]
        public void DateTime_RefusedToOperator_WrittenByAdjuster_ShownByPoll(typecontroller mod)
        {
            T.Job(mod, (f, c) =>
            {
                ToolStripItem menu = T.Menu(f, "записатьВАбакДатуИВремяToolStripMenuItem");
                T.Login(f, T.Oper);
                // The refused click never shows the dialog; this answer only stands ready in case
                // it opens.
                T.Answer<DateTimeForm>(d => { T.Press(d, "button1"); d.Close(); });
                menu.PerformClick();
                Assert.Contains("Редактирование запрещено!", T.Messages);

                T.Login(f, T.Nalad);
                // Picked so that every shown field differs from its neighbours.
                DateTime dt = new DateTime(2024, 2, 29, 13, 45, 56);
                T.Answer<DateTimeForm>(d =>
                {
                    ((DateTimePicker)T.Ctl(d, "dateTimePicker1")).Value = dt;
                    ((DateTimePicker)T.Ctl(d, "dateTimePicker2")).Value = dt;
                    T.Press(d, "button1");
                });
                menu.PerformClick();
                Assert.Contains("Дата и время записаны в АБАК", T.Messages);

                T.Menu(f, "стартToolStripMenuItem").PerformClick();
                ListView lv = (ListView)T.Ctl(f, "mSubGrouplistView");
                string[] tags = { "HOUR", "MINUTE", "SECOND", "DAY", "MONTH", "YEAR" };
                Func<string[]> shown = () => tags.Select(t => lv.Items.Cast<ListViewItem>()
                    .First(i => i.SubItems.Count > 4 && i.SubItems[4].Text == t).SubItems[1].Text).ToArray();
                // Polls for up to 50 × 100 ms until the year appears, then stops polling before
                // checking all six fields.
                for (int i = 0; i < 50 && shown()[5] != "2024"; i++)
                    T.Pump(100);
                T.Menu(f, "стопToolStripMenuItem").PerformClick();
                Assert.Equal(new[] { "13", "45", "56", "29", "2", "2024" }, shown());
            });
        }

        [Fact]
        public void DescriptionString_WrittenReadBack_AndInStatusBarOnConnect_Mod2()
        {
            T.Job(typecontroller.tcrMod2, (f, c) =>
            {
                ToolStripItem menu = T.Menu(f, "EldazaStrToolStripMenuItem");
                T.Login(f, T.Nalad);
                T.Answer<EldazaStringForm>(d => { T.Ctl(d, "textBox1").Text = "АБАК №1 узел учета"; T.Press(d, "button1"); });
                menu.PerformClick();
                Assert.Contains("Строка описания записана в АБАК", T.Messages);

                string read = null;
                T.Answer<EldazaStringForm>(d => { read = T.Ctl(d, "textBox1").Text; d.Close(); });
                // Reading first connects, and connecting reads the string again into the status
                // bar.
                menu.PerformClick(); // connects first: the status bar shows the new string
                Assert.Equal("АБАК №1 узел учета", read);
                // TrimEnd removes trailing padding the label carries.
                Assert.Equal("АБАК №1 узел учета", ((ToolStripStatusLabel)T.Get(f, "EldazaStrStatusLabel")).Text.TrimEnd());
            });
        }

        [Fact]
        public void AnalizeXml_ShowsPollGroupsRepeatedTagsAndAllRegisters()
        {
            T.Ui(() =>
            {
                Form1 f = SmallMap();
                try
                {
                    string[] g1 = null, g2 = null, g3 = null;
                    T.Answer<AnalizeXmlForm>(a =>
                    {
                        g1 = Rows((DataGridView)T.Ctl(a, "dataGridView1"));
                        g2 = Rows((DataGridView)T.Ctl(a, "dataGridView2"));
                        g3 = Rows((DataGridView)T.Ctl(a, "dataGridView3"));
                        a.Close();
                    });
                    T.Menu(f, "анализXMLТаблицToolStripMenuItem").PerformClick();
                    // Poll groups by address: 1007 and 1008 share a group, and the float B spans
                    // two registers.
                    Assert.Equal(new[] { "50 1", "1003 1", "1007 2", "1023 2", "2001 1" }, g1);
                    // Only the repeated tag A is listed, once per address.
                    Assert.Equal(new[] { "A 1003 int", "A 1008 int" }, g2);
                    // The bmask C with point 8 is shown as int(bit3); the typebase row takes the
                    // object number into its tag.
                    Assert.Equal(new[] {
                        "Г О a 1003 int 0  A", "Г О b 1023 float 2  B", "Г О c 50 int(bit3) 8  C",
                        "Г О d 1007 int 0  D", "Г О a2 1008 int 0  A", "Л2 Л e 2001 int 0  E_2" }, g3);
                }
                finally { T.Close(f); }
            });
        }

        [Fact]
        public void ParamsMap_ShowsReadConfigAsCaptions_WithoutMaskedOnes()
        {
            // Line 2's substitution flag ("+5" at 1100+5) is "да"; line 1's stays 0 = "нет", which hides 6_1.
            T.Job(typecontroller.tcrMod1, (f, c) =>
            {
                ((ushort[])T.Get(c, "regs"))[1104] = 1;
                // Cancel skips saving what was read.
                T.Answer<CfgSaveDialogForm>(d => d.DialogResult = DialogResult.Cancel);
                T.Menu(f, "считатьИзАБАКаToolStripMenuItem").PerformClick();
                ArrayList map = null;
                T.Answer<ParamsMapForm>(p => { map = p.allreparr_; p.Close(); });
                T.Menu(f, "картаПараметровToolStripMenuItem").PerformClick();
                // SingleOrDefault returns null for a tag absent from the map and throws if a tag
                // appears twice.
                Func<string, string> val = idx => map.Cast<AllTableRecord>().Where(r => r.Index == idx).Select(r => r.Value).SingleOrDefault();
                Assert.Equal("нет", val("5_1"));
                Assert.Null(val("6_1"));
                Assert.Equal("да", val("5_2"));
                Assert.Equal("0.0000", val("6_2"));
                Assert.Equal("диафрагма", val("TYPEFLOW_1"));
                Assert.Null(val("SERNUM"));   // readonly: not in the configuration
                Assert.Null(val("POWERCNT")); // noconfig
            });
        }

        [Fact]
        public void About_ShowsProgramAndMapVersions()
        {
            T.Ui(() =>
            {
                Form1 f = T.NewForm1(typecontroller.tcrMod2);
                try
                {
                    // The base version is taken from the loaded map itself, so the test holds for
                    // any map version.
                    string ver = ((XmlNode)T.Get(f, "root")).Attributes["version"].Value;
                    string sw = null, xb = null;
                    T.Answer<AboutBox1>(a => { sw = T.Ctl(a, "labelVersion").Text; xb = T.Ctl(a, "labelBaseVersion").Text; T.Press(a, "okButton"); });
                    T.Menu(f, "оПрограммеToolStripMenuItem").PerformClick();
                    Assert.Equal("Версия ПО: 2.0.9", sw);
                    Assert.Equal("Версия базы: " + ver, xb);
                }
                finally { T.Close(f); }
            });
        }

        [Fact]
        public void GetAddressFromTag_AbsoluteRegbaseObjnumUnknown()
        {
            T.Ui(() =>
            {
                Form1 f = SmallMap();
                try
                {
                    // An objnum of -1 is passed for tags outside typebase groups; the duplicate A
                    // gives its first address, and an unknown tag gives 0.
                    Assert.Equal((ushort)50, T.Call(f, "GetAddressFromTag", "C", (short)-1));
                    Assert.Equal((ushort)1003, T.Call(f, "GetAddressFromTag", "A", (short)-1));
                    Assert.Equal((ushort)2001, T.Call(f, "GetAddressFromTag", "E", (short)2));
                    Assert.Equal((ushort)0, T.Call(f, "GetAddressFromTag", "X", (short)-1));
                }
                finally { T.Close(f); }
            });
        }

        [Fact]
        public void CreateAllTable_ForConfigLeavesOutReadonlyAndNoconfig_AddsSubbaseForPlusPlus()
        {
            T.Ui(() =>
            {
                Form1 f = SmallMap();
                try
                {
                    // Cleared first, so the later Empty check proves the config table is built
                    // without filling allreparr.
                    ArrayList all = (ArrayList)T.Get(f, "allreparr");
                    all.Clear();
                    // Readonly C and noconfig D are left out, both A rows stay, and B at ++3
                    // includes the subbase.
                    ArrayList table = (ArrayList)T.Call(f, "CreateAllTable", false);
                    Assert.Equal(new[] { "A 1003", "B 1023", "A 1008", "E_2 2001" },
                        table.Cast<object>().Select(o => T.Get(o, "idx") + " " + T.Get(o, "reg")).ToArray());
                    Assert.Empty(all);
                }
                finally { T.Close(f); }
            });
        }

        [Fact]
        public void DisAllUnUseIdx_HidesByAbsoluteAndIndexedMasks()
        {
            T.Ui(() =>
            {
                Form1 f = T.NewForm1(typecontroller.tcrMod1);
                try
                {
                    // "+5" is relative, checked per index suffix, as in 5_2 hiding 6_2; "70" is
                    // absolute.
                    T.Set(f, "JSONView", new JSONViewData { viewactions = new[] {
                        new viewaction { register = "+5", value = "нет", disableregs = new[] { "+6" } },
                        new viewaction { register = "70", value = "1", disableregs = new[] { "71", "72" } } } });
                    string[][] recs = { new[] { "5_1", "да" }, new[] { "5_2", "нет" }, new[] { "5_3", "нет" },
                        new[] { "6_1", "" }, new[] { "6_2", "" }, new[] { "6_3", "" }, new[] { "6_4", "" },
                        new[] { "70", "1" }, new[] { "71", "" }, new[] { "72", "" } };
                    ArrayList arr = new ArrayList(recs.Select(r => new AllTableRecord { idx = r[0], val = r[1] }).ToArray());
                    // 5_2 and 5_3 are no, so 6_2 and 6_3 lose their idx; 6_1 stays because 5_1 is
                    // yes, 6_4 has no 5_4 to check, and 70 = 1 hides 71 and 72.
                    T.Call(f, "DisAllUnUseIdx", arr);
                    Assert.Equal(new[] { "5_1", "5_2", "5_3", "6_1", "", "", "6_4", "70", "", "" },
                        arr.Cast<AllTableRecord>().Select(r => r.idx).ToArray());
                }
                finally { T.Close(f); }
            });
        }
    }
}
