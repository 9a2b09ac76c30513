/*
 * xUnit tests for reading archives and logs end to end against the AbakController simulation, and
 * for decoding log records directly. The end-to-end tests click the archive menu item, fill the
 * archive dialog and capture what ReportForm displays into a Rep. Expected values come from
 * AbakController's rule that column c of archive a holds a + c + (day + hour) % 4, with the day
 * and hour taken from the request block. The other tests build ArhColumns by hand with a small
 * event and action table and check DecodeEvent, DecodeAction and ArhRecord's formatted properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace ConfiguratorEldaza.Tests
{
    public class ArchiveTests
    {
        // What ReportForm showed: caption, header lines, column headers, rows, the "Итого" row (null when hidden).
        class Rep { public string Caption; public string[] Lines, Cols, Sum; public string[][] Rows; }

        /// <summary>
        /// Convert.ToString turns a null cell value into an empty string, so blank cells compare as
        /// "".
        /// </summary>
        static string Cell(DataGridViewCell c) { return Convert.ToString(c.Value); }

        // Операции > Считать архивы и протоколы, the dialog answered; kept gets what it showed at first.
        static Rep Read(Form1 f, int numarh, intervalarh intarh, int count, DateTime start, System.Action<object[]> kept = null)
        {
            // r stays null when no ReportForm appears, which the cancel test relies on.
            Rep r = null;
            T.Answer<ArchiveSettForm>(a =>
            {
                ComboBox arh = (ComboBox)T.Ctl(a, "comboBox1"), ia = (ComboBox)T.Ctl(a, "comboBox2");
                DateTimePicker dt = (DateTimePicker)T.Ctl(a, "dateTimePicker1");
                NumericUpDown cnt = (NumericUpDown)T.Ctl(a, "numericUpDown1");
                // kept receives the archive index, start time, interval index and count as the
                // dialog opened, before this handler overwrites them.
                kept?.Invoke(new object[] { arh.SelectedIndex, dt.Value, ia.SelectedIndex, cnt.Value });
                arh.SelectedIndex = numarh;
                dt.Value = start;
                // The interval list index is taken as the intervalarh value cast to int.
                ia.SelectedIndex = (int)intarh;
                cnt.Value = count;
                T.Press(a, "button1");
            });
            T.Answer<ReportForm>(rf =>
            {
                DataGridView g = (DataGridView)T.Ctl(rf, "dataGridView1"), s = (DataGridView)T.Ctl(rf, "dataGridView2");
                // Lines is an empty array when ReportForm hid its header box, so a report without
                // header lines passes Assert.Empty.
                r = new Rep
                {
                    Caption = T.Ctl(rf, "label1").Text,
                    Lines = T.Ctl(rf, "textBox1").Visible ? ((TextBox)T.Ctl(rf, "textBox1")).Lines : new string[0],
                    Cols = g.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToArray(),
                    Rows = g.Rows.Cast<DataGridViewRow>().Select(w => w.Cells.Cast<DataGridViewCell>().Select(Cell).ToArray()).ToArray(),
                    Sum = s.Visible ? s.Rows[0].Cells.Cast<DataGridViewCell>().Select(Cell).ToArray() : null,
                };
                rf.Close();
            });
            T.Menu(f, "архивыToolStripMenuItem").PerformClick();
            return r;
        }

        static void Write(Form1 f, AbakController.AbakController ctl, ushort reg, ushort val)
        {
            // Each write opens its own connection to the TCP port and closes it afterwards, and
            // the write must return a nonzero result.
            f.Master.ConnectIP("127.0.0.1", (ushort)ctl.TcpPort);
            Assert.NotEqual(0, f.Master.WriteReg(1, reg, val));
            f.Master.Disconnect();
        }

        /// <summary>
        /// Formats a value the way the expected report text does, fixed-point with pt decimals in
        /// the current culture; V(2.5, 3) gives 2.500 with the culture's decimal separator.
        /// </summary>
        static string V(double v, int pt) { return v.ToString("F" + pt); }

        [Fact]
        public void Mod1_HoursDaysMonths_KeepChoices_SumsAndAverages()
        {
            T.Job(typecontroller.tcrMod1, (f, ctl) =>
            {
                Control.CheckForIllegalCrossThreadCalls = true;   // progress shown from the UI thread; the next Form1 turns it off
                // The start is at 05:00, so hour 5 enters every value: on day 12, b = (12 + 5) % 4
                // = 1 and the first row reads 1.000, 2.000, 3.0000, 4.00.
                DateTime st = DateTime.Now.AddMonths(-3).Date.AddHours(5);
                Rep r = Read(f, 0, intervalarh.intarhHour, 3, st);
                Assert.Equal("Архив расхода", r.Caption);
                Assert.Empty(r.Lines);
                Assert.Equal(new[] { "Дата", "Объем, м3", "Масса, т", "Давление, МПа", "Температура, °С" }, r.Cols);
                Assert.Equal(3, r.Rows.Length);
                for (int i = 0; i < 3; i++)
                {
                    DateTime d = st.AddHours(i);
                    // Each hourly record moves the hour by one, so b changes from row to row; the
                    // column offsets 0..3 come from archive 0 plus the column index.
                    int b = (d.Day + d.Hour) % 4;
                    Assert.Equal(new[] { d.ToString("dd.MM.yyyy HH"), V(b, 3), V(1 + b, 3), V(2 + b, 4), V(3 + b, 2) }, r.Rows[i]);
                }
                // Volume and mass are summed, pressure and temperature averaged.
                double[] sum = new double[4];
                foreach (string[] row in r.Rows)
                    for (int c = 0; c < 4; c++)
                        sum[c] += double.Parse(row[c + 1]);
                // The averaged columns divide by the 3 rows read; the summed ones are plain totals
                // of the displayed, already rounded cells.
                Assert.Equal(new[] { "Итого", V(sum[0], 3), V(sum[1], 3), V(sum[2] / 3, 4), V(sum[3] / 3, 2) }, r.Sum);

                foreach (intervalarh ia in new[] { intervalarh.intarhDay, intervalarh.intarhMonth })
                {
                    object[] kept = null;
                    r = Read(f, 0, ia, 2, st, k => kept = k);
                    // The dialog must reopen with the previous archive, start time and count (3
                    // after the hourly read, 2 after the daily one); the expected interval index
                    // is 0 before the daily read and 2 before the monthly one.
                    Assert.Equal(new object[] { 0, st, ia == intervalarh.intarhDay ? 0 : 2, ia == intervalarh.intarhDay ? 3m : 2m }, kept);
                    DateTime d2 = ia == intervalarh.intarhDay ? st.AddDays(1) : st.AddMonths(1);
                    Assert.Equal(new[] { st.ToString("dd.MM.yyyy"), d2.ToString("dd.MM.yyyy") }, r.Rows.Select(x => x[0]));
                    // The second daily or monthly record keeps the 05:00 hour of st, so its volume
                    // is (day + 5) % 4.
                    Assert.Equal(V((d2.Day + 5) % 4, 3), r.Rows[1][1]);
                }
            });
        }

        [Fact]
        public void Mod2_LineBranchesAndComponentGasType()
        {
            T.Job(typecontroller.tcrMod2, (f, ctl) =>
            {
                byte[] info = Encoding.GetEncoding(1251).GetBytes("АБАК тест".PadRight(40, '\0'));
                // 40 bytes become 20 registers from 1999, high byte first. The zero padding is
                // what ReportForm turns into spaces and trims, so the first header line reads
                // "АБАК тест".
                for (int i = 0; i < 20; i++)
                    Write(f, ctl, (ushort)(1999 + i), (ushort)(info[i * 2] << 8 | info[i * 2 + 1]));
                // SERNUM, CONTRACTHOUR, line 2 трубка Аннубар, line 3 счетчик, component 2 попутный
                foreach (ushort[] w in new[] { new ushort[] { 2203, 1234 }, new ushort[] { 2202, 10 }, new ushort[] { 2350, 1 }, new ushort[] { 2400, 3 }, new ushort[] { 2650, 1 } })
                    Write(f, ctl, w[0], w[1]);
                DateTime st = DateTime.Now.AddDays(-5).Date;

                Rep r = Read(f, 0, intervalarh.intarhDay, 2, st);
                Assert.Equal("Архив линии 1", r.Caption);
                // r.Lines[2] is compared with itself, so the third header line is not pinned down
                // here.
                Assert.Equal(new[] { "АБАК тест", "1234", r.Lines[2], st.ToString("dd.MM.yyyy"), st.AddDays(1).ToString("dd.MM.yyyy"),
                    "1", "диафрагма", "D20=" + V(0, 3) + " мм" }, r.Lines.Take(8));
                Assert.Contains("Rsh=" + V(0, 3) + " мм", r.Lines);
                Assert.Contains("угловой", r.Lines);
                Assert.Equal(new[] { "Дата", "Перепад давл[кПа]", "Давление[МПа]", "Температура, °С", "Объем при с.у., м3", "Масса, т" }, r.Cols);
                // Records start an hour after the contract hour; the differential pressure is averaged.
                int b0 = (st.Day + 11) % 4, b1 = (st.AddDays(1).Day + 11) % 4;
                Assert.Equal(V((b0 + b1) / 2.0, 3), r.Sum[1]);
                // Standard-condition volume is column 3, so the total is (3 + b0) + (3 + b1) = b0
                // + b1 + 6.
                Assert.Equal(V(b0 + b1 + 6, 3), r.Sum[4]);

                // The next report shows only its own header lines, none left from the line archive.
                Rep line1 = r;
                r = Read(f, 9, intervalarh.intarhDay, 1, st);
                Assert.Equal(new[] { "Дата", "Плотность, кг/м3", "Азот, %", "Диоксид углерода, %", "Теплота сгорания, МДж/м3" }, r.Cols);
                Assert.Contains("природный", r.Lines);
                // Lines from the seventh onward must share nothing with the line archive's lines,
                // so a later report shows no header left over from an earlier one.
                Assert.Empty(r.Lines.Skip(6).Intersect(line1.Lines.Skip(6)));

                r = Read(f, 1, intervalarh.intarhDay, 1, st);
                Assert.Contains("трубка Аннубар", r.Lines);
                Assert.Contains("Аннубар 485", r.Lines);
                Assert.DoesNotContain(r.Lines, l => l.StartsWith("Rsh="));

                r = Read(f, 2, intervalarh.intarhDay, 1, st);
                Assert.Contains("счетчик", r.Lines);
                Assert.DoesNotContain(r.Lines, l => l.StartsWith("D20="));
                Assert.Equal("Объем в раб.у[м3]", r.Cols[1]);
                // With one row, the total of the summed column equals that row's value.
                Assert.Equal(r.Rows[0][1], r.Sum[1]);

                r = Read(f, 10, intervalarh.intarhDay, 1, st);
                Assert.Equal(new[] { "Дата", "Плотность попутного, кг/м3", "Азот попутного, %", "Диоксид углерода попутного, %" }, r.Cols);
                Assert.Contains("попутный", r.Lines);
                // Archive 10, column 0, at 11:00 gives 10 + (day + 11) % 4, shown with four
                // decimals.
                Assert.Equal(V(10 + (st.Day + 11) % 4, 4), r.Rows[0][1]);
            });
        }

        [Theory]
        [InlineData(typecontroller.tcrMod1, 1, 2)]
        [InlineData(typecontroller.tcrMod2, 7, 8)]
        public void Logs_DecodedByLogTexts(typecontroller mod, int evt, int act)
        {
            T.Job(mod, (f, ctl) =>
            {
                // mod1 reads the count in hours, mod2 in days from the contract hour + 1 (here 01:00).
                DateTime st = DateTime.Now.AddDays(-2).Date.AddHours(1);
                Rep r = Read(f, evt, mod == typecontroller.tcrMod1 ? intervalarh.intarhHour : intervalarh.intarhDay, 1, st);
                Assert.Equal(new[] { "Дата", "Событие" }, r.Cols);
                Assert.Null(r.Sum);
                // Column 0 of archive evt gives the event code, and columns 1 and 2 give the
                // minute and second offsets. E.g. mod1, evt 1, day 12: b = 1 and code = 2, so the
                // time is 01:03:04, the acknowledge bit 8 is clear, and the line is (2 & 7) + 1 =
                // 3.
                int b = (st.Day + 1) % 4, code = evt + b;
                DateTime d = st.AddMinutes(evt + 1 + b).AddSeconds(evt + 2 + b);
                string text = (code & 8) != 0 ? "Авария датчика давления квитирована" : "Авария датчика давления";
                Assert.Equal(new[] { new[] { d.ToString("dd.MM.yyyy HH:mm:ss"), text + " на линии " + ((code & 7) + 1) } }, r.Rows);

                r = Read(f, act, intervalarh.intarhDay, 1, st);
                code = act + b;
                Assert.Equal("Протокол действий", r.Caption);
                // A small code lands in group 0, so the line number printed is code + 1.
                Assert.Equal("Давление подстановки, Линия " + (code + 1), r.Rows[0][1]);
                Assert.Equal("оператор через дисплей", r.Rows[0][2]);
                Assert.Equal(V(act + 3 + b, 2), r.Rows[0][3]);
            });
        }

        [Fact]
        public void Cancel_StopsRead_SilentController_Fails()
        {
            T.Job(typecontroller.tcrMod1, (f, ctl) =>
            {
                T.Answer<CfgExchEldazaForm>(c => T.Press(c, "button1"));
                // The read asks for 500 hourly records from 30 days back; pressing button1 of the
                // exchange dialog stops it, no report opens and Read returns null, while arharr
                // keeps whatever had arrived, at most 100 records.
                Assert.Null(Read(f, 0, intervalarh.intarhHour, 500, DateTime.Now.AddDays(-30)));
                Assert.InRange(((ArrayList)T.Get(f, "arharr")).Count, 0, 100);

                f.Conn.adr = 2;   // the stand-in answers only address 1
                Read(f, 0, intervalarh.intarhHour, 3, DateTime.Now.AddDays(-1));
                Assert.Contains(T.Messages, m => m.StartsWith("Ошибка при считывании архивов!"));
                // A read that fails with an error leaves the record list empty, not partly filled.
                Assert.Empty((ArrayList)T.Get(f, "arharr"));
            });
        }

        /// <summary>
        /// Builds columns with the given decimal points per column and a log table: event 2 shows
        /// its line, event 3 does not, group 0 has a plain action, and group 1 has actions with
        /// options, with their own points, and with neither.
        /// </summary>
        static ArhColumns Cols(typearchive t, params int[] points)
        {
            ArhColumns ac = new ArhColumns { typearh = t };
            foreach (int p in points)
                ac.columns.Add(new ArhColumn { Name = "c", point = p });
            ac.JSONLog_ = new JSONLogData
            {
                Events = new List<Event> { new Event { code = 2, caption = "Авария", ack = "Квит", norm = "Норма", viewline = 1 },
                    new Event { code = 3, caption = "Рестарт", ack = "", norm = "", viewline = 0 } },
                GrpActions = new List<GrpAction> { new GrpAction { code = 0, caption = "", Actions = new List<Action> { new Action { code = 1, caption = "Сброс" } } },
                    new GrpAction { code = 1, caption = "Линия", Actions = new List<Action> {
                        new Action { code = 2, caption = "Тип", options = new List<string> { "нет", "да" } },
                        new Action { code = 3, caption = "Давление", points = "1" },
                        new Action { code = 4, caption = "Дата" } } } },
            };
            return ac;
        }

        [Fact]
        public void DecodeEvent_Branches()
        {
            ArhColumns ac = Cols(typearchive.arhEvtLog, 0);
            Assert.Equal("Нет событий", ac.DecodeEvent(0));
            Assert.Equal("Авария на линии 2", ac.DecodeEvent(2 << 5 | 1));
            Assert.Equal("Квит на линии 3", ac.DecodeEvent(2 << 5 | 8 | 2));
            Assert.Equal("Норма на линии 1", ac.DecodeEvent(2 << 5 | 16 | 8));
            Assert.Equal("Рестарт", ac.DecodeEvent(3 << 5 | 4));
            Assert.Equal("Неизвестное событие, код=9 на линии 8", ac.DecodeEvent(9 << 5 | 7));
        }

        [Fact]
        public void DecodeAction_Branches()
        {
            ArhColumns ac = Cols(typearchive.arhActLog, 0, 0, 2, 2);
            // f = 2 << 10 | 1 << 7 | 4 = 2180.
            int f = 2 << 10 | 1 << 7 | 4;   // code 2 of group 1, line 5
            Assert.Equal("Тип, Линия 5", ac.DecodeAction(f, 1, 0, 0));
            // Action 2 has options, so the value columns print an option by index: 1 in column 2
            // gives "да" and 0 in column 3 gives "нет".
            Assert.Equal("да", ac.DecodeAction(f, 1, 0, 2));
            Assert.Equal("нет", ac.DecodeAction(f, 1, 0, 3));
            // With group 0's empty caption, the text keeps its trailing comma and space.
            Assert.Equal("Сброс, ", ac.DecodeAction(1 << 10 | 4, 0, 0, 0));
            // Action 3 carries its own points "1", so 2.25 is printed with one decimal although
            // column 2 has two.
            Assert.Equal(V(2.25, 1), ac.DecodeAction(3 << 10 | 1 << 7, 2.25, 0, 2));
            // Action 4 has neither options nor points, so the value is printed with plain
            // ToString.
            Assert.Equal(2.5.ToString(), ac.DecodeAction(4 << 10 | 1 << 7, 0, 2.5, 3));
            Assert.Equal("Неизвестное событие, г=1 к=9 л=1", ac.DecodeAction(9 << 10 | 1 << 7, 0, 0, 0));
            Assert.Equal("Нет событий для журнала", ac.DecodeAction(0, 0, 0, 0));
            // With the 0x60 bits set, column 1 names the Modbus adjuster as the source, and
            // without them the display operator; a zero record gives an empty source.
            Assert.Equal("наладчик по модбас", ac.DecodeAction(f | 0x60, 0, 0, 1));
            Assert.Equal("оператор через дисплей", ac.DecodeAction(f, 0, 0, 1));
            Assert.Equal("", ac.DecodeAction(0, 0, 0, 1));
        }

        [Fact]
        public void ArhRecord_DateFormatsAndBlankInvalidRecords()
        {
            DateTime d = new DateTime(2024, 3, 5, 7, 8, 9);
            // Column 0 has 2 decimals and column 1 has none; there is no third column.
            ArhRecord r = new ArhRecord { date = d, valid = 1, arhcols_ = Cols(typearchive.arh60min, 2, 0), intarh = intervalarh.intarhHour };
            r.values[0] = 1.234;
            r.values[1] = 7;
            // Hourly records show the date with the hour, and a value index past the columns
            // prints "null".
            Assert.Equal(new[] { "05.03.2024 07", V(1.23, 2), "7", "null" }, new[] { r.Date, r.Value0, r.Value1, r.Value2 });
            r.intarh = intervalarh.intarhDay;
            Assert.Equal("05.03.2024", r.Date);
            r.valid = 0;
            // An invalid record blanks its values but still shows its date.
            Assert.Equal(new[] { "", "" }, new[] { r.Value0, r.Value1 });
            r.arhcols_ = Cols(typearchive.arhEvtLog, 0);
            // Event-log records show the time down to seconds, whatever the interval.
            Assert.Equal("05.03.2024 07:08:09", r.Date);
        }
    }
}
