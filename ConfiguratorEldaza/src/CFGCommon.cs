/*
 * Holds the plain data types that the configurator passes around: register table entries, options,
 * poll groups, connection settings and write requests. It also holds archive record and column
 * types that turn raw archive values into display strings. Each ArhRecord row takes its formatting
 * rules from the ArhColumns instance in arhcols_. The column list gives the decimal places, and
 * typearh chooses between number formatting and decoding log codes through DecodeEvent or
 * DecodeAction against the JSONLog_ tables. The numbered properties each forward a fixed index to
 * a shared helper, so arhcols_, and for logs JSONLog_, must be set before any string property is
 * read.
 */
using System;
using System.Linq;
using System.Collections;

namespace ConfiguratorEldaza
{
    /// <summary>
    /// A register table entry. options and Names start as empty ArrayLists, so callers can add to
    /// them without a null check.
    /// </summary>
    internal class MyTableClass
    {
        public UInt16 reg;
        public string idx = "";
        public string type = "";
        public UInt16 pt;
        public bool readonly_;
        public bool viewreadonly_;
        public bool noconfig;
        public bool _made;
        public System.Collections.ArrayList options = new System.Collections.ArrayList();
        public System.Collections.ArrayList Names = new System.Collections.ArrayList();
        /// <summary>
        /// val has no initializer, so it stays null until assigned, unlike idx and type, which
        /// start as empty strings.
        /// </summary>
        public string val;
    }

    internal class MyTableOption
    {
        public string caption = "";
        public string value = "";
    }

    internal class MyTableName
    {
        public UInt16 reg;
        public string caption = "";
    }

    /// <summary>
    /// Both fields start null until the caller fills them.
    /// </summary>
    internal class SaveParam
    {
        public string idx;
        public string newval;
    }

    /// <summary>
    /// regs starts as an empty list; startreg and regscnt are plain values that nothing here ties
    /// to the list's contents.
    /// </summary>
    internal class PollGroup
    {
        public UInt16 startreg;
        public UInt16 regscnt;
        public System.Collections.ArrayList regs = new System.Collections.ArrayList();
    }

    /// <summary>
    /// grp is typed as object, so any value can be stored and callers must cast it when they read
    /// it back.
    /// </summary>
    internal class CollapseGroup
    {
        public object grp;
        public System.Collections.ArrayList gitems = new System.Collections.ArrayList();
    }

    /// <summary>
    /// Defaults are port 1 at 9600.
    /// </summary>
    public class ComSettings
    {
        public UInt16 port = 1;
        public UInt32 speed = 9600;
    }

    public class IPSettings
    {
        /// <summary>
        /// Defaults are this address and port 502, which are used until the caller overwrites them.
        /// </summary>
        public string adr = "192.168.1.100";
        public UInt16 port = 502;
    }

    /// <summary>
    /// type has no initializer, so it keeps its type's default value; adr, Com, IP and timeout all
    /// start with the defaults shown.
    /// </summary>
    public class ConnectSettings
    {
        public typeconnect type;
        public UInt16 adr = 1;
        public ComSettings Com = new ComSettings();
        public IPSettings IP = new IPSettings();
        public UInt16 timeout = 500;
    }

    /// <summary>
    /// value starts null and iswrite starts false until the caller sets them.
    /// </summary>
    public class WriteRegister
    {
        public UInt16 reg;
        public string type = "";
        public UInt16 pt;
        public string value;
        public bool iswrite;
    }

    public class ArhRecord
    {
        public DateTime date;
        public UInt16 valid;
        /// <summary>
        /// Fifteen slots match Value0 to Value14, and those properties pass only the indexes 0 to
        /// 14, which stay inside this array.
        /// </summary>
        public double[] values = new double[15];
        public intervalarh intarh;
        /// <summary>
        /// Both GetDateStr and GetValStr read arhcols_ without a null check, so it must be assigned
        /// before Date or any Value property is read.
        /// </summary>
        public ArhColumns arhcols_;

        /// <summary>
        /// Logs show the time to the second, daily and monthly archives show the date only, and the
        /// rest show the hour.
        /// </summary>
        private string GetDateStr()
        {
            string ret = "";
            // The archive type is tested before the interval, so log archives get seconds whatever
            // intarh holds.
            if (arhcols_.typearh == typearchive.arhEvtLog || arhcols_.typearh == typearchive.arhActLog)
            {
                ret = date.ToString("dd.MM.yyyy HH:mm:ss");
            }
            else if (intarh == intervalarh.intarhDay || intarh == intervalarh.intarhMonth)
            {
                ret = date.ToString("dd.MM.yyyy");
            }
            else
            {
                // Hourly and two-hourly archives show the hour only, with no minutes.
                ret = date.ToString("dd.MM.yyyy HH");
            }
            return ret;
        }

        /// <summary>
        /// Indexes beyond the configured columns return the text "null"; records with no valid
        /// count show blank values.
        /// </summary>
        private string GetValStr(int num)
        {
            // The check runs before the switch, so it applies to log rows too; with 3 columns
            // configured, Value3 to Value14 all return "null".
            if (num >= arhcols_.columns.Count)
            {
                return "null";
            }
            string ret = "";
            switch (arhcols_.typearh)
            {
                case typearchive.arhEvtLog:
                    // The event text comes from the code stored in values[0], so every column of
                    // an event row shows the same text.
                    ret = arhcols_.DecodeEvent(values[0]);
                    break;
                case typearchive.arhActLog:
                    // values[0] is the packed bit field, values[1] the new value and values[2] the
                    // old value; num decides which of these texts is returned.
                    ret = arhcols_.DecodeAction(values[0], values[1], values[2], num);
                    break;
                default:
                    {
                        // Only number archives check valid, so log rows are decoded even when
                        // valid is 0.
                        if (valid == 0)
                        {
                            return "";
                        }
                        // Precision comes from the column's point; for example, point 2 gives the
                        // format "F2", so 3.14159 becomes "3.14" with the current culture's
                        // decimal separator.
                        int point = ((ArhColumn)arhcols_.columns[num]).point;
                        ret = values[num].ToString("F" + point);
                        break;
                    }
            }

            return ret;
        }

        public string Date
        {
            get
            {
                return GetDateStr();
            }
        }
        /// <summary>
        /// Valid shows the raw count as a number string.
        /// </summary>
        public string Valid
        {
            get
            {
                return valid.ToString();
            }
        }
        /// <summary>
        /// Value0 to Value14 each pass a fixed column index to GetValStr.
        /// </summary>
        public string Value0
        {
            get
            {
                return GetValStr(0);
            }
        }
        public string Value1
        {
            get
            {
                return GetValStr(1);
            }
        }
        public string Value2
        {
            get
            {
                return GetValStr(2);
            }
        }
        public string Value3
        {
            get
            {
                return GetValStr(3);
            }
        }
        public string Value4
        {
            get
            {
                return GetValStr(4);
            }
        }
        public string Value5
        {
            get
            {
                return GetValStr(5);
            }
        }
        public string Value6
        {
            get
            {
                return GetValStr(6);
            }
        }
        public string Value7
        {
            get
            {
                return GetValStr(7);
            }
        }
        public string Value8
        {
            get
            {
                return GetValStr(8);
            }
        }
        public string Value9
        {
            get
            {
                return GetValStr(9);
            }
        }
        public string Value10
        {
            get
            {
                return GetValStr(10);
            }
        }
        public string Value11
        {
            get
            {
                return GetValStr(11);
            }
        }
        public string Value12
        {
            get
            {
                return GetValStr(12);
            }
        }
        public string Value13
        {
            get
            {
                return GetValStr(13);
            }
        }
        public string Value14
        {
            get
            {
                return GetValStr(14);
            }
        }
    }

    /// <summary>
    /// Describes the columns of one archive and carries the log tables that ArhRecord rows use to
    /// decode event and action codes.
    /// </summary>
    public class ArhColumns
    {
        public string caption = "";
        public bool summary = false;
        public System.Collections.ArrayList columns = new System.Collections.ArrayList();
        /// <summary>
        /// Twenty slots back RepHeader0 to RepHeader19; the entries are null until they are
        /// assigned.
        /// </summary>
        public string[] repheaders = new string[20];

        public string Caption
        {
            get
            {
                return caption;
            }
        }
        public bool Summary
        {
            get
            {
                return summary;
            }
        }
        /// <summary>
        /// Uses the same bound as GetValStr: indexes at or past columns.Count return "null".
        /// </summary>
        private string GetColHeaderStr(int num)
        {
            if (num >= columns.Count)
            {
                return "null";
            }
            return ((ArhColumn)columns[num]).Name;
        }
        /// <summary>
        /// Formats the column's AvgSumVal with that column's point, so the totals line up with the
        /// row values.
        /// </summary>
        private string GetAvgSumValStr(int num)
        {
            if (num >= columns.Count)
            {
                return "null";
            }
            int point = ((ArhColumn)columns[num]).point;
            return ((ArhColumn)columns[num]).AvgSumVal.ToString("F" + point);
        }

        /// <summary>
        /// ColHeader0 to ColHeader14 and AvgSumVal0 to AvgSumVal14 forward fixed indexes to the
        /// helpers above.
        /// </summary>
        public string ColHeader0
        {
            get
            {
                return GetColHeaderStr(0);
            }
        }
        public string ColHeader1
        {
            get
            {
                return GetColHeaderStr(1);
            }
        }
        public string ColHeader2
        {
            get
            {
                return GetColHeaderStr(2);
            }
        }
        public string ColHeader3
        {
            get
            {
                return GetColHeaderStr(3);
            }
        }
        public string ColHeader4
        {
            get
            {
                return GetColHeaderStr(4);
            }
        }
        public string ColHeader5
        {
            get
            {
                return GetColHeaderStr(5);
            }
        }
        public string ColHeader6
        {
            get
            {
                return GetColHeaderStr(6);
            }
        }
        public string ColHeader7
        {
            get
            {
                return GetColHeaderStr(7);
            }
        }
        public string ColHeader8
        {
            get
            {
                return GetColHeaderStr(8);
            }
        }
        public string ColHeader9
        {
            get
            {
                return GetColHeaderStr(9);
            }
        }
        public string ColHeader10
        {
            get
            {
                return GetColHeaderStr(10);
            }
        }
        public string ColHeader11
        {
            get
            {
                return GetColHeaderStr(11);
            }
        }
        public string ColHeader12
        {
            get
            {
                return GetColHeaderStr(12);
            }
        }
        public string ColHeader13
        {
            get
            {
                return GetColHeaderStr(13);
            }
        }
        public string ColHeader14
        {
            get
            {
                return GetColHeaderStr(14);
            }
        }
        public string AvgSumVal0
        {
            get
            {
                return GetAvgSumValStr(0);
            }
        }
        public string AvgSumVal1
        {
            get
            {
                return GetAvgSumValStr(1);
            }
        }
        public string AvgSumVal2
        {
            get
            {
                return GetAvgSumValStr(2);
            }
        }
        public string AvgSumVal3
        {
            get
            {
                return GetAvgSumValStr(3);
            }
        }
        public string AvgSumVal4
        {
            get
            {
                return GetAvgSumValStr(4);
            }
        }
        public string AvgSumVal5
        {
            get
            {
                return GetAvgSumValStr(5);
            }
        }
        public string AvgSumVal6
        {
            get
            {
                return GetAvgSumValStr(6);
            }
        }
        public string AvgSumVal7
        {
            get
            {
                return GetAvgSumValStr(7);
            }
        }
        public string AvgSumVal8
        {
            get
            {
                return GetAvgSumValStr(8);
            }
        }
        public string AvgSumVal9
        {
            get
            {
                return GetAvgSumValStr(9);
            }
        }
        public string AvgSumVal10
        {
            get
            {
                return GetAvgSumValStr(10);
            }
        }
        public string AvgSumVal11
        {
            get
            {
                return GetAvgSumValStr(11);
            }
        }
        public string AvgSumVal12
        {
            get
            {
                return GetAvgSumValStr(12);
            }
        }
        public string AvgSumVal13
        {
            get
            {
                return GetAvgSumValStr(13);
            }
        }
        public string AvgSumVal14
        {
            get
            {
                return GetAvgSumValStr(14);
            }
        }
        /// <summary>
        /// RepHeader properties read repheaders directly with no column check, so an unset slot
        /// returns null rather than the text "null".
        /// </summary>
        public string RepHeader0
        {
            get
            {
                return repheaders[0];
            }
        }
        public string RepHeader1
        {
            get
            {
                return repheaders[1];
            }
        }
        public string RepHeader2
        {
            get
            {
                return repheaders[2];
            }
        }
        public string RepHeader3
        {
            get
            {
                return repheaders[3];
            }
        }
        public string RepHeader4
        {
            get
            {
                return repheaders[4];
            }
        }
        public string RepHeader5
        {
            get
            {
                return repheaders[5];
            }
        }
        public string RepHeader6
        {
            get
            {
                return repheaders[6];
            }
        }
        public string RepHeader7
        {
            get
            {
                return repheaders[7];
            }
        }
        public string RepHeader8
        {
            get
            {
                return repheaders[8];
            }
        }
        public string RepHeader9
        {
            get
            {
                return repheaders[9];
            }
        }
        public string RepHeader10
        {
            get
            {
                return repheaders[10];
            }
        }
        public string RepHeader11
        {
            get
            {
                return repheaders[11];
            }
        }
        public string RepHeader12
        {
            get
            {
                return repheaders[12];
            }
        }
        public string RepHeader13
        {
            get
            {
                return repheaders[13];
            }
        }
        public string RepHeader14
        {
            get
            {
                return repheaders[14];
            }
        }
        public string RepHeader15
        {
            get
            {
                return repheaders[15];
            }
        }
        public string RepHeader16
        {
            get
            {
                return repheaders[16];
            }
        }
        public string RepHeader17
        {
            get
            {
                return repheaders[17];
            }
        }
        public string RepHeader18
        {
            get
            {
                return repheaders[18];
            }
        }
        public string RepHeader19
        {
            get
            {
                return repheaders[19];
            }
        }

        /// <summary>
        /// DecodeEvent and DecodeAction both loop over these lists, so JSONLog_ and its Events and
        /// GrpActions must be set before any log row is shown.
        /// </summary>
        public JSONLogData JSONLog_;
        /// <summary>
        /// ArhRecord reads typearh to choose both the date format and the decoding branch.
        /// </summary>
        public typearchive typearh;
        
        /// <summary>
        /// Field layout: bits 0-2 are the line less one, bit 3 acknowledged, bit 4 returned to
        /// normal, and bits 5-15 the code; for example 0x0049 is code 2, acknowledged, line 2.
        /// </summary>
        public string DecodeEvent(double dBitField)
        {
            // Convert.ToUInt16 rounds the double to the nearest integer and throws
            // OverflowException for values below 0 or above 65535.
            UInt16 BitField = Convert.ToUInt16(dBitField);
            int line = (BitField & 0x0007) + 1;
            int ask = BitField & 0x0008;
            int norm = BitField & 0x0010;
            // The code takes 11 bits, so it ranges from 0 to 2047.
            int code = (BitField & 0xffe0) >> 5;
            // The no-events text is used only when the whole field is zero.
            string erstr = "Нет событий";
            if (BitField != 0)
            {
                // The unknown-event text is kept only when no entry in JSONLog_.Events matches the
                // code.
                erstr = "Неизвестное событие, код=" + code + " на линии " + line;  
            }
            // The loop also runs when BitField is 0, so an Events entry with code 0 replaces the
            // no-events text; the break means the first matching entry wins when codes repeat.
            foreach(Event ev in JSONLog_.Events)
            {
                if (code == ev.code)
                {
                    erstr = ev.caption;
                    if (ask != 0)
                    {
                        erstr = ev.ack;
                    }
                    // When both flags are set, the normal text takes precedence over the
                    // acknowledged text.
                    if (norm != 0)
                    {
                        erstr = ev.norm;
                    }
                    if (ev.viewline == 0)
                    {
                        break;
                    }
                    else
                    {
                        erstr += " на линии " + line;
                        break;
                    }
                }
            }
            return erstr;
        }

        /// <summary>
        /// Field layout: bits 0-4 are the line less one, bit 5 the role, bit 6 the channel, bits
        /// 7-9 the group and bits 10-15 the code; num picks the column: 0 description, 1 source, 2
        /// new value, 3 old value.
        /// </summary>
        public string DecodeAction(double dBitField, double NewVal, double OldVal, int num)
        {
            UInt16 BitField = Convert.ToUInt16(dBitField);
            int group = (BitField & 0x0380) >> 7;
            int code = (BitField & 0xfc00) >> 10;
            int line = (BitField & 0x001f) + 1;
            string reg, line2;
            string ret = "";

            // The source column is built from bits 5 and 6 alone and never looks at JSONLog_; it
            // stays empty when the whole field is zero.
            if (num == 1)
            {
                if ((BitField & 0x0020) != 0)
                {
                    reg = "наладчик";
                }
                else
                {
                    reg = "оператор";
                }
                if ((BitField & 0x0040) != 0)
                {
                    line2 = "по модбас";
                }
                else
                {
                    line2 = "через дисплей";
                }
                if (BitField != 0)
                {
                    ret = reg + " " + line2;
                }
            }
            else
            {
                // Column 0 first gets its fallback text, which is kept unless both the group and
                // the action code match below.
                if (num == 0)
                {
                    if (BitField != 0)
                    {
                        ret = "Неизвестное событие, г=" + group + " к=" + code + " л=" + line;
                    }
                    else
                    {
                        ret = "Нет событий для журнала";
                    }
                }
                string GrpStr = "";
                foreach(GrpAction gact in JSONLog_.GrpActions)
                {
                    // GrpStr takes each group's caption as the loop advances, so it holds the
                    // matching group's caption when the codes match.
                    GrpStr = gact.caption;
                    // Only the first group whose code matches is searched, and the outer break
                    // stops there even when no action in it matches, so the fallback text is kept.
                    if (gact.code == group)
                    {
                        foreach(Action act in gact.Actions)
                        {
                            if (act.code == code)
                            {
                                // ddat stays 0 for any num other than 2 and 3, so columns 4 and
                                // above show options[0] or a zero formatted with points.
                                double ddat = 0;
                                if (num == 0)
                                {
                                    ret = act.caption + ", ";
                                    // The group caption and line are appended only when the
                                    // caption is not empty; otherwise the text ends with ", ".
                                    if (GrpStr != "")
                                    {
                                        ret += GrpStr + " " + line;
                                    }
                                }
                                else if (num == 2)
                                {
                                    ddat = NewVal;
                                }
                                else if (num == 3)
                                {
                                    ddat = OldVal;
                                }
                                if (num != 0)
                                {
                                    // A listed option turns the stored value into text by index,
                                    // otherwise points sets the decimal places, otherwise the
                                    // plain number is shown.
                                    if (act.options != null)
                                    {
                                        // Convert.ToInt32 rounds the stored value, so 1.0 selects
                                        // options[1]; the index is used as it stands.
                                        int Index = Convert.ToInt32(ddat);
                                        ret = act.options[Index];
                                    }
                                    else if (act.points != null)
                                    {
                                        // points is text; "1" gives the format "F1", so 12.34
                                        // shows as "12.3".
                                        int point = Convert.ToInt32(act.points);
                                        ret = ddat.ToString("F" + point);
                                    }
                                    else
                                    {
                                        ret = ddat.ToString();
                                    }
                                }
                                break;
                            }
                        }
                        break;
                    }
                }
            }
            return ret;
        }
    }

    /// <summary>
    /// A flat row of strings: each read-only property returns one public field unchanged.
    /// </summary>
    public class AllTableRecord
    {
        public string grp;
        public string subgrp;
        public string prm;
        public string reg;
        public string type;
        public string pt;
        public string opt;
        public string idx;
        public string val;

        public string Group
        {
            get
            {
                return grp;
            }
        }
        public string SubGroup
        {
            get
            {
                return subgrp;
            }
        }
        public string Param
        {
            get
            {
                return prm;
            }
        }
        public string Reg
        {
            get
            {
                return reg;
            }
        }
        public string Type
        {
            get
            {
                return type;
            }
        }
        public string Point
        {
            get
            {
                return pt;
            }
        }
        public string Option
        {
            get
            {
                return opt;
            }
        }
        public string Index
        {
            get
            {
                return idx;
            }
        }
        public string Value
        {
            get
            {
                return val;
            }
        }
    }

    /// <summary>
    /// point sets the decimal places for both the row values and AvgSumVal; AvgSumVal is read by
    /// GetAvgSumValStr.
    /// </summary>
    public class ArhColumn
    {
        public string Name = "";
        public int point = 0;
        public bool sumflag = false;
        public double AvgSumVal = 0;
    }

}
