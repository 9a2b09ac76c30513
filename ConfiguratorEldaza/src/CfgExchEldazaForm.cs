/*
 * Runs one exchange with a controller on a worker thread while this small dialog shows progress.
 * The worker either reads configuration register groups into their rows, writes row values back
 * group by group, or steps through an archive by writing a request block and polling for the
 * answer. The caller fills the public fields before showing the form, and Load picks the worker.
 * The worker reports progress through Invoke, and timer1 closes the dialog when the thread ends:
 * OK unless ThreadError was set. The cancel button raises StopExchCmd, which the worker checks
 * after a device call, and then waits for the thread to end.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Collections;
using MBMasterNET;

namespace ConfiguratorEldaza
{
    public partial class CfgExchEldazaForm : Form
    {
        /// <summary>
        /// Holds PollGroup items; each gives startreg, regscnt and its MyTableClass rows, whose val
        /// the read fills and the write sends.
        /// </summary>
        public System.Collections.ArrayList PollGroups_;
        /// <summary>
        /// Conn_.adr is the device address. Half of Conn_.timeout is the pause before each
        /// configuration attempt, e.g. 1000 gives 500 ms.
        /// </summary>
        public ConnectSettings Conn_;
        public MBMaster Master_;
        /// <summary>
        /// IsArchive takes precedence: when it is set, IsWrite is ignored.
        /// </summary>
        public bool IsWrite = false;
        public bool IsArchive = false;
        public typecontroller typecontr_;
        /// <summary>
        /// Only arhEvtLog and arhActLog change how archive answers are parsed; every other value is
        /// read as 15 columns.
        /// </summary>
        public typearchive typearh = typearchive.arh60min;
        /// <summary>
        /// Sent in the fifth register of each archive request.
        /// </summary>
        public UInt16 numarh = 0;
        /// <summary>
        /// First date requested; the archive loop advances a copy of it and stops once that copy
        /// passes the current time.
        /// </summary>
        public DateTime startdate;
        /// <summary>
        /// Sent as its ordinal; it also picks the step between archive requests and, for
        /// intarh2Hour, the one-hour shift of record dates.
        /// </summary>
        public intervalarh intarh = intervalarh.intarhHour;
        /// <summary>
        /// Number of archive steps to make; progress is cnt * 100 / intcount.
        /// </summary>
        public int intcount = 0;
        /// <summary>
        /// Receives one ArhRecord for each archive answer that reports a nonzero valid count.
        /// </summary>
        public System.Collections.ArrayList arharr_;
        /// <summary>
        /// Attached to every ArhRecord created.
        /// </summary>
        public ArhColumns arhcols_;

        /// <summary>
        /// Running column totals over all 15-column records, with SumCnt counting those records.
        /// Nothing here resets them, so the values carry over if the form object is reused.
        /// </summary>
        public double[] SumVals = new double[15]; 
        public int SumCnt = 0;
        /// <summary>
        /// One-based number of the first request register; the request block starts one lower and
        /// the answer block six registers after that.
        /// </summary>
        public UInt16 startreg_;

        Thread th;
        /// <summary>
        /// Set by the cancel button and polled by the worker. ThreadError is set by the worker when
        /// it returns early and is read by timer1 to pick the dialog result.
        /// </summary>
        bool StopExchCmd = false;
        bool ThreadError = false;

        public CfgExchEldazaForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Spins with Application.DoEvents instead of blocking because the worker updates the
        /// progress bar through Invoke, which waits for the UI thread. A plain wait here could
        /// leave both threads waiting on each other.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            StopExchCmd = true;
            while (th.IsAlive)
            {
                Application.DoEvents();
            }
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Starts exactly one worker thread, chosen first by IsArchive and then by IsWrite. It then
        /// enables timer1, whose ticks read th.IsAlive, so the thread must exist first.
        /// </summary>
        private void CfgExchEldazaForm_Load(object sender, EventArgs e)
        {
            if (!IsArchive)
            {
                if (!IsWrite)
                {
                    th = new Thread(new ParameterizedThreadStart(DoReadCfgController));
                    th.Start();
                }
                else
                {
                    th = new Thread(new ParameterizedThreadStart(DoWriteCfgController));
                    th.Start();
                }
            }
            else
            {
                th = new Thread(new ParameterizedThreadStart(DoReadArhController));
                th.Start();
            }
            timer1.Enabled = true;
        }

        /// <summary>
        /// Reads groups in order and retries the current group until it succeeds; grpind advances
        /// only on a result of 2, so no group is skipped. A result of 1 counts as an error, and the
        /// sixth in a row ends the thread with ThreadError. A result of 0 is neither success nor
        /// error and just retries.
        /// </summary>
        private void DoReadCfgController(object param)
        {
            UInt16 result;
            int errcnt = 0;

            int grpind = 0;
            while (grpind < PollGroups_.Count)
            {
                // The pause comes before every attempt, retries included.
                System.Threading.Thread.Sleep(Conn_.timeout / 2);
                PollGroup group = (PollGroup)PollGroups_[grpind];
                UInt16 startreg = group.startreg;
                // Register numbers in the group are one-based and the device calls take them one
                // lower, so 1 becomes 0.
                startreg--;
                result = Master_.RefreshRead(Conn_.adr, startreg, group.regscnt);
                if (result == 2)
                {
                    // Each row is decoded by its type from the buffer RefreshRead just filled; an
                    // unknown type leaves an empty string in val.
                    foreach (MyTableClass row in group.regs)
                    {
                        UInt16 regaddr = row.reg;
                        regaddr--;
                        string readstr = "";
                        switch (row.type)
                        {
                            case "int":
                                UInt16 intval = Master_.GetReg(regaddr);
                                readstr = intval.ToString();
                                break;
                            case "float":
                                float floatval = Master_.GetFloat(regaddr);
                                // pt is the number of decimals, e.g. pt 2 gives "F2" and 3.14159
                                // reads as 3.14, written with the current culture's separator.
                                readstr = floatval.ToString("F" + row.pt);
                                break;
                            case "ulong":
                                UInt32 ulongval = Master_.GetULong(regaddr);
                                readstr = ulongval.ToString();
                                break;
                            case "double":
                                double doubleval = Master_.GetDouble(regaddr);
                                readstr = doubleval.ToString("F" + row.pt);
                                break;
                            case "bmask":
                                // For bmask, pt is passed as the mask. On tcrMod2 any nonzero
                                // result is reported as 1.
                                UInt16 bmaskval = Master_.GetMaskReg(regaddr, row.pt);
                                if (typecontr_ == typecontroller.tcrMod2 && bmaskval != 0)
                                {
                                    bmaskval = 1;
                                }
                                readstr = bmaskval.ToString();
                                break;
                        }
                        row.val = readstr;
                    }
                    errcnt = 0;
                    grpind++;
                    // Progress is whole percent of groups done, e.g. 3 of 12 gives 25; Invoke runs
                    // the update on the UI thread and waits for it.
                    Invoke(new MethodInvoker(() => progressBar1.Value = ((grpind * 100) / PollGroups_.Count)));
                }
                if (result == 1)
                {
                    if (errcnt < 5)
                    {
                        errcnt++;
                    }
                    else
                    {
                        MessageBox.Show("Ошибка при считывании!");
                        ThreadError = true;
                        return;
                    }
                }
                // A stop request is acted on only after a call that returned nonzero. It still
                // sets ThreadError, so the dialog closes with Cancel.
                if (StopExchCmd && result > 0)
                {
                    ThreadError = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Loads every row of a group into Master_ by type, then sends the group with UpdateRegs. A
        /// nonzero result moves on to the next group. A zero result counts as an error, and the
        /// whole group is set and sent again; the sixth failure in a row ends the thread with
        /// ThreadError. Unlike the read, a stop request is acted on after every attempt.
        /// </summary>
        private void DoWriteCfgController(object param)
        {
            UInt16 result;
            int errcnt = 0;

            int grpind = 0;
            while (grpind < PollGroups_.Count)
            {
                System.Threading.Thread.Sleep(Conn_.timeout / 2);
                PollGroup group = (PollGroup)PollGroups_[grpind];
                foreach (MyTableClass row in group.regs)
                {
                    string type = row.type;
                    UInt16 regaddr = row.reg;
                    // Same one-based to zero-based shift as on reading.
                    regaddr--;
                    string regval = row.val;
                    UInt16 point = row.pt;
                    switch (type)
                    {
                        case "int":
                            UInt16 intval = Convert.ToUInt16(regval);
                            Master_.SetReg(regaddr, intval);
                            break;
                        case "float":
                            // Convert.ToSingle parses with the current culture, so either typed
                            // separator is turned into that culture's own, e.g. "1.5" becomes
                            // "1,5" where the separator is a comma.
                            string nfs = Application.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                            if (nfs == "," && regval.IndexOf('.') != -1)
                            {
                                regval = regval.Replace(".", ",");
                            }
                            if (nfs == "." && regval.IndexOf(',') != -1)
                            {
                                regval = regval.Replace(",", ".");
                            }
                            float floatval = Convert.ToSingle(regval);
                            Master_.SetFloat(regaddr, floatval);
                            break;
                        case "ulong":
                            UInt32 ulongval = Convert.ToUInt32(regval);
                            Master_.SetULong(regaddr, ulongval);
                            break;
                        case "double":
                            string nfs2 = Application.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                            if (nfs2 == "," && regval.IndexOf('.') != -1)
                            {
                                regval = regval.Replace(".", ",");
                            }
                            if (nfs2 == "." && regval.IndexOf(',') != -1)
                            {
                                regval = regval.Replace(",", ".");
                            }
                            double doubleval = Convert.ToDouble(regval);
                            Master_.SetDouble(regaddr, doubleval);
                            break;
                        case "bmask":
                            // Any nonzero row value is sent as pt, the same mask given as the
                            // second argument, and zero is sent as 0; e.g. pt 4 with val 1 passes
                            // (4, 4).
                            UInt16 bmaskval = Convert.ToUInt16(regval);
                            if (bmaskval != 0)
                            {
                                bmaskval = point;
                            }
                            Master_.SetMaskReg(regaddr, point, bmaskval);
                            break;
                        default:
                            break;
                    }
                }
                UInt16 start = group.startreg;
                start--;
                // Convert.ToByte throws unless Conn_.adr is within 0 to 255.
                byte adr = Convert.ToByte(Conn_.adr);
                result = Master_.UpdateRegs(adr, start, group.regscnt);
                if (result > 0)
                {
                    errcnt = 0;
                    grpind++;
                    Invoke(new MethodInvoker(() => progressBar1.Value = ((grpind * 100) / PollGroups_.Count)));
                }
                if (result == 0)
                {
                    if (errcnt < 5)
                    {
                        errcnt++;
                    }
                    else
                    {
                        MessageBox.Show("Ошибка при записи!");
                        ThreadError = true;
                        return;
                    }
                }
                if (StopExchCmd)
                {
                    ThreadError = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Once the worker has ended, closes the dialog by setting DialogResult: OK when the worker
        /// finished on its own, Cancel when it set ThreadError. An archive read that stops because
        /// the date passed the current time counts as finished.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (!th.IsAlive)
            {
                if (!ThreadError)
                {
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    this.DialogResult = DialogResult.Cancel;
                }
            }
        }

        /// <summary>
        /// Each archive step has two phases. First it writes a seven-register request holding the
        /// date, hour, archive number, interval and a trailing 1; then it polls the answer block
        /// until that block reports completion. Each completed answer may add an ArhRecord to
        /// arharr_ and then moves curdate and cnt on, until cnt reaches intcount or curdate passes
        /// the current time. A zero from UpdateRegs and a 1 from RefreshRead count toward the same
        /// six-failure limit as the configuration methods.
        /// </summary>
        private void DoReadArhController(object param)
        {
            UInt16 result;
            int errcnt = 0;
            DateTime curdate = startdate;
            bool datewrite = true;

            UInt16 regaddr = 0;
            byte adr = Convert.ToByte(Conn_.adr);
            UInt16 wrstart = 0;
            UInt16 valstart = 0;
            UInt16 wrcnt = 7;
            // A 63-register answer holds the completion word, two more words and 15 doubles of
            // four registers each (3 + 15 * 4); tcrMod reads 26.
            UInt16 rdcnt = 63;
            int cnt = 0;
            if (typecontr_ == typecontroller.tcrMod)
            {
                rdcnt = 26;
            }
            else if (typecontr_ == typecontroller.tcrMod2)
            {
                rdcnt = 63;
            }
            wrstart = startreg_;
            wrstart--;
            // The answer block starts at the seventh request register; e.g. startreg_ 100 writes
            // 99 to 105 and reads from 105.
            valstart = Convert.ToUInt16(wrstart + 6);

            while (cnt < intcount)
            {
                if (datewrite)
                {
                    regaddr = wrstart;
                    UInt16 wrret = Convert.ToUInt16(curdate.Day);
                    Master_.SetReg(regaddr, wrret);
                    regaddr++;
                    wrret = Convert.ToUInt16(curdate.Month);
                    Master_.SetReg(regaddr, wrret);
                    regaddr++;
                    wrret = Convert.ToUInt16(curdate.Year);
                    if (typecontr_ == typecontroller.tcrMod)
                    {
                        // tcrMod takes a two-digit year, e.g. 2023 is sent as 23.
                        wrret = Convert.ToUInt16(wrret - 2000);
                    }
                    Master_.SetReg(regaddr, wrret);
                    regaddr++;
                    wrret = Convert.ToUInt16(curdate.Hour);
                    Master_.SetReg(regaddr, wrret);
                    regaddr++;
                    wrret = Convert.ToUInt16(numarh);
                    Master_.SetReg(regaddr, wrret);
                    regaddr++;
                    // The interval is sent as its ordinal. For tcrMod every nonzero value is
                    // lowered by one, so intarh2Hour goes as 0 like intarhHour, intarhDay (2) as 1
                    // and intarhMonth (3) as 2.
                    wrret = Convert.ToUInt16(intarh);
                    if (typecontr_ == typecontroller.tcrMod && intarh != 0)
                    {
                        wrret--;
                    }
                    Master_.SetReg(regaddr, wrret);
                    regaddr++;
                    // The seventh register is written as 1; it is also the first answer register,
                    // read back below as the completion word.
                    wrret = 1;
                    Master_.SetReg(regaddr, wrret);
                    result = Master_.UpdateRegs(adr, wrstart, wrcnt);
                    if (result == 0)
                    {
                        if (errcnt < 5)
                        {
                            errcnt++;
                        }
                        else
                        {
                            MessageBox.Show("Ошибка при считывании архивов! (при записи)");
                            ThreadError = true;
                            return;
                        }
                    }
                    else
                    {
                        errcnt = 0;
                        datewrite = false;
                        // Short pause before the first poll of the answer.
                        Thread.Sleep(100);
                    }
                }
                else
                {
                    result = Master_.RefreshRead(adr, valstart, rdcnt);
                    if (result == 0)
                    {
                        // A zero result gets a pause and another poll, without counting as an
                        // error.
                        Thread.Sleep(Conn_.timeout / 2);
                    }
                    if (result == 2)
                    {
                        errcnt = 0;
                        regaddr = valstart;
                        UInt16 complete = Master_.GetReg(regaddr);
                        // Only a completion word of 0 finishes the step; any other value leaves
                        // datewrite false, so the next pass polls again.
                        if (complete == 0)
                        {
                            regaddr++;
                            // The header layout differs: tcrMod puts the valid count right after
                            // the completion word, other types one register later.
                            if (typecontr_ != typecontroller.tcrMod)
                            {
                                regaddr++;
                            }
                            UInt16 validcnt = Master_.GetReg(regaddr);
                            regaddr++;
                            if (validcnt > 0)
                            {
                                double val;
                                byte i;
                                ArhRecord arec = new ArhRecord();

                                arec.date = curdate;
                                if (intarh == intervalarh.intarh2Hour)
                                {
                                    // For two-hour intervals the record is stamped one hour after
                                    // the requested time, e.g. a request for 10:00 is stored as
                                    // 11:00.
                                    arec.date = arec.date.AddHours(1);
                                }
                                arec.valid = validcnt;
                                arec.arhcols_ = arhcols_;
                                arec.intarh = intarh;

                                // A log archive answer holds one entry: value 0, then minutes and
                                // seconds, read as doubles and added to the requested date, then
                                // values 1 and 2.
                                if (typearh == typearchive.arhEvtLog || typearh == typearchive.arhActLog)
                                {
                                    arec.values[0] = Master_.GetDouble(regaddr);
                                    Int32 tmpint = Convert.ToInt32(Master_.GetDouble(Convert.ToUInt16(regaddr + 4)));
                                    arec.date = arec.date.AddMinutes(tmpint);
                                    tmpint = Convert.ToInt32(Master_.GetDouble(Convert.ToUInt16(regaddr + 8)));
                                    arec.date = arec.date.AddSeconds(tmpint);
                                    arec.values[1] = Master_.GetDouble(Convert.ToUInt16(regaddr + 12));
                                    arec.values[2] = Master_.GetDouble(Convert.ToUInt16(regaddr + 16));
                                }
                                else if (validcnt > 0)
                                {
                                    // Reads fifteen doubles four registers apart, the same count
                                    // as SumVals, and adds each one to the running totals.
                                    for (i = 0; i < 15; i++)
                                    {
                                        val = Master_.GetDouble(regaddr);
                                        arec.values[i] = val;
                                        regaddr = Convert.ToUInt16(regaddr + 4);
                                        SumVals[i] += val;
                                    }
                                    SumCnt++;
                                }
                                arharr_.Add(arec);
                            }
                            // Log archives step on by one hour only when an answer has no entries;
                            // otherwise the same hour is requested again, so intcount counts
                            // hours, not entries.
                            if (typearh == typearchive.arhEvtLog || typearh == typearchive.arhActLog)
                            {
                                if (validcnt == 0)
                                {
                                    curdate = curdate.AddHours(1);
                                    cnt++;
                                }
                            }
                            else
                            {
                                // Other archives move on by the interval after every completed
                                // answer, whether or not it held a record.
                                switch (intarh)
                                {
                                    case intervalarh.intarhHour:
                                        curdate = curdate.AddHours(1);
                                        break;
                                    case intervalarh.intarh2Hour:
                                        curdate = curdate.AddHours(2);
                                        break;
                                    case intervalarh.intarhDay:
                                        curdate = curdate.AddDays(1);
                                        break;
                                    case intervalarh.intarhMonth:
                                        curdate = curdate.AddMonths(1);
                                        break;
                                }
                                cnt++;
                            }
                            // Stopping at a future date returns without ThreadError, so the dialog
                            // still closes with OK; the progress bar keeps its previous value.
                            if (curdate > DateTime.Now)
                            {
                                return;
                            }
                            // For example, 6 of 24 steps shows 25.
                            Invoke(new MethodInvoker(() => progressBar1.Value = ((cnt * 100) / intcount)));
                            datewrite = true;
                        }
                    }
                    if (result == 1)
                    {
                        if (errcnt < 5)
                        {
                            errcnt++;
                        }
                        else
                        {
                            MessageBox.Show("Ошибка при считывании архивов! (при чтении)");
                            ThreadError = true;
                            return;
                        }
                    }
                    // As with configuration reads, a stop request is acted on only after a nonzero
                    // poll result; it is not checked in the request phase.
                    if (StopExchCmd && result > 0)
                    {
                        ThreadError = true;
                        return;
                    }
                }
            }
        }
    }
}
