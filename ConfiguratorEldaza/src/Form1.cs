/*
 * Main-window logic of a configurator that reads and writes numbered registers of a controller
 * through the MBMaster library, using a register map XML chosen by the controller modification.
 * change_subgroup_view turns the selected mgroup into list rows with a parallel MyTableClass entry
 * in mytable for each row, while user edits collect in myconfig, which the Save commands write to
 * a file and Open reads back. A worker thread started in the constructor polls the PollGroups
 * built by CreatePollGroups while StatePoll is set, fills the value column and sends the one
 * pending write held in WriteReg. StopPoll must wait for that thread to acknowledge before the
 * connection or mytable is changed. Whole-configuration transfers and archive reads connect, hand
 * PollGroups, Conn and Master to exchange forms, then disconnect.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Collections;
using System.IO;

using Newtonsoft.Json;
using MBMasterNET;

namespace ConfiguratorEldaza
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Win32 list-view message numbers start at LVM_FIRST; offsets 54 and 55 are the set and
        /// get messages for the extended list-view style, used only by SetExStyles.
        /// </summary>
        const int LVM_FIRST = 0x1000;
        int LVM_SETEXTENDEDLISTVIEWSTYLE = LVM_FIRST + 54;
        int LVM_GETEXTENDEDLISTVIEWSTYLE = LVM_FIRST + 55;
        /// <summary>
        /// Extended-style bit that makes the native list view paint through an off-screen buffer.
        /// </summary>
        int LVS_EX_DOUBLEBUFFER = 0x00010000;

        /// <summary>
        /// Raw Win32 SendMessage, needed because the extended styles are not exposed as ListView
        /// properties.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int uMsg, IntPtr wParam,
        IntPtr lParam);
        /// <summary>
        /// Adds double buffering to the list view's native extended style, which cuts flicker while
        /// the poll thread rewrites cells every half timeout. Touching Handle creates the native
        /// control if it does not exist yet, so this works straight after InitializeComponent.
        /// </summary>
        public void SetExStyles()
        {
            // The current bits are read first and OR-ed with the new one, so styles already set by
            // the control, such as full-row select, stay in place.
            IntPtr styles = SendMessage(mSubGrouplistView.Handle, LVM_GETEXTENDEDLISTVIEWSTYLE, IntPtr.Zero, IntPtr.Zero);
            styles = (IntPtr)((int)styles | LVS_EX_DOUBLEBUFFER);
            SendMessage(mSubGrouplistView.Handle, LVM_SETEXTENDEDLISTVIEWSTYLE, IntPtr.Zero, styles);
        }

        /// <summary>
        /// Shown in the window title and passed to the about box.
        /// </summary>
        string gSWversion = "2.0.9";  //версия конфигуратора
        /// <summary>
        /// Document element of the loaded register map; its first child holds the mgroup and
        /// archive nodes that every lookup scans. ChangeTypeController replaces it.
        /// </summary>
        private XmlNode root;
        /// <summary>
        /// Root of the last configuration file opened; its children are saveparam elements with idx
        /// and newval.
        /// </summary>
        private XmlNode cfgroot;
        /// <summary>
        /// MyTableClass entries for the group on screen, appended in the same order as the
        /// parameter rows, so each row's tag in column 4 finds its entry here.
        /// </summary>
        private ArrayList mytable = new ArrayList();  //таблица полей
        /// <summary>
        /// SaveParam pairs of tag and value text. It survives group switches, is what Save writes
        /// and is the source of values for a full write to the controller.
        /// </summary>
        private ArrayList myconfig = new ArrayList(); //таблица изменений конфигурации
        /// <summary>
        /// Chooses the register map, view mask and log description files, the fixed start registers
        /// and whether the description string and caption masks are used.
        /// </summary>
        private typecontroller typecontr = typecontroller.tcrMod1;  //тип контроллера
        /// <summary>
        /// Null means the configuration has no file yet; SaveCfgFile then asks for a name before
        /// writing.
        /// </summary>
        string cfgfile;
        /// <summary>
        /// Scratch list of register numbers used only inside CreatePollGroups.
        /// </summary>
        ArrayList tmparr = new ArrayList();
        /// <summary>
        /// Blocks of consecutive registers. The poll thread reads them by index pollgrpnum, and the
        /// exchange and analysis forms receive this same list object.
        /// </summary>
        public ArrayList PollGroups = new ArrayList(); //группы опроса

        /// <summary>
        /// Filled only when an event or action log archive is about to be shown.
        /// </summary>
        JSONLogData JSONLog;  //описание колонок архивов операций и событий
        /// <summary>
        /// Masks that grey out registers depending on another register's shown value. It stays null
        /// if the file failed to load, and the mask part of DisableViewRegs is then skipped.
        /// </summary>
        JSONViewData JSONView;  //изменение маски просмотра
        /// <summary>
        /// Caption masks; null when the optional viewcap file is absent for the current
        /// modification.
        /// </summary>
        JSONViewData JSONViewCap;  //изменение маски просмотра подписей

        /// <summary>
        /// Cleared before each archive read and handed to the exchange form, then to the report
        /// form.
        /// </summary>
        ArrayList arharr = new ArrayList();  //массив архивов
        /// <summary>
        /// CollapseGroup records of collapsed headers with the rows removed from the list; cleared
        /// whenever the group is rebuilt.
        /// </summary>
        ArrayList clgrparr = new ArrayList(); //свернутые группы
        /// <summary>
        /// AllTableRecord list that CreateAllTable(true) appends to, so callers clear it first.
        /// </summary>
        ArrayList allreparr = new ArrayList(); //регистры для анализа xml

        /// <summary>
        /// Captions of archive nodes in document order; ReadArchives indexes it by archive number
        /// for the exchange form title.
        /// </summary>
        ArrayList grparharr = new ArrayList(); //архивные группы
        /// <summary>
        /// regbase of the group on screen; the "+N" registers in view and caption masks are
        /// resolved against it.
        /// </summary>
        ushort subgroupregbase;
        short g_groupobjnum;

        /// <summary>
        /// Remember whether Save and Save As were enabled when polling started, so StopPoll
        /// restores them as they were instead of enabling them.
        /// </summary>
        bool SaveToolStripMenuItemEnabled;
        bool SaveAsToolStripMenuItemEnabled;

        /// <summary>
        /// One connection object shared by polling, transfers, the date form and the description
        /// form; each operation connects through ConnectToController and disconnects when done.
        /// </summary>
        public MBMaster Master = new MBMaster();
        /// <summary>
        /// Connection parameters loaded from prgsett.xml, edited in the settings dialog and passed
        /// by reference to the exchange forms.
        /// </summary>
        public ConnectSettings Conn = new ConnectSettings();
        /// <summary>
        /// Single-slot write request from the UI to the poll thread: the UI fills reg, type, value
        /// and pt, then sets iswrite, and the thread clears iswrite after sending.
        /// </summary>
        WriteRegister WriteReg = new WriteRegister();

        /// <summary>
        /// Column layout, captions and report headers for the archive report; rebuilt on each
        /// archive read.
        /// </summary>
        ArhColumns arhcols = new ArhColumns();

        /// <summary>
        /// Holds the oper and nalad strings from prgsett.xml and the role flags set by the password
        /// dialog, which gate editing and the tag column.
        /// </summary>
        MySecurity mysecur = new MySecurity();
        /// <summary>
        /// Taken from the register map's version attribute, "0" when it has none.
        /// </summary>
        string gxbaseversion = "0";  //версия базы контроллера

        //параметры опроса параметров
        public int pollgrpnum = 0;  //номер текущей группы опроса
        /// <summary>
        /// Consecutive failed reads, capped at 5; reset by every successful read.
        /// </summary>
        public int mberrors = 0;    //счетчик ошибок канала
        /// <summary>
        /// True while the poll thread is issuing reads. Only StartPoll sets it, and only the poll
        /// thread clears it, after it sees StopPollCmd.
        /// </summary>
        public bool StatePoll = false; //состояние опроса (для выхода из опроса)
        /// <summary>
        /// Set when the form closes; ends the poll thread's outer loop.
        /// </summary>
        public bool ExitPollThread = false; //состояние выхода из потока
        /// <summary>
        /// True while not polling. Edits use it to choose between a local change recorded in
        /// myconfig and a live write through WriteReg.
        /// </summary>
        public bool StopPollCmd = true; //команда останова опроса
        /// <summary>
        /// Counts wraps of the group cycle: 0 becomes 1 on the first wrap, and on the second wrap
        /// it becomes 2 and the view masks are applied once. StartPoll and a successful write reset
        /// it, so masks are reapplied two full passes later.
        /// </summary>
        public int pollviewcnt = 0; //счетчик для обновления ограничений просмотра

        //==== параметры для запуска из командной строки
        public ushort arh_save_numarh = 0;
        /// <summary>
        /// These four seed the archive dialog and receive its choices at the end of ReadArchives,
        /// so the next opening starts from the previous selection.
        /// </summary>
        public DateTime arh_save_startdate = DateTime.Now;
        public intervalarh arh_save_intarh = intervalarh.intarhHour;
        public int arh_save_intcount = 1;
        //===============================================

        public Form1()
        {
            // The order matters: controls must exist before SetExStyles, and LoadPrgSettings must
            // set typecontr before ChangeTypeController picks the map file. The thread starts last
            // and only sleeps until StartPoll sets StatePoll.
            InitializeComponent();
            // Save starts enabled even with no file, because SaveCfgFile asks for a name; Save As
            // waits until a file name exists.
            сохранитьToolStripMenuItem.Enabled = true;
            savecfgtoolStripButton.Enabled = true;
            сохранитьКакToolStripMenuItem.Enabled = false;
            saveascfgtoolStripButton.Enabled = false;
            СтартОпросtoolStripButton.Enabled = true;
            стартToolStripMenuItem.Enabled = true;
            СтопОпросtoolStripButton.Enabled = false;
            стопToolStripMenuItem.Enabled = false;
            // Writing the current group needs at least one edited value in mytable, so it starts
            // disabled.
            загрузитьВАбакТекущуюГруппуToolStripMenuItem.Enabled = false;
            SetExStyles();
            // The poll thread writes list cells and status labels directly; this turns off the
            // WinForms check that would otherwise throw on cross-thread access while debugging.
            Control.CheckForIllegalCrossThreadCalls = false;
            // A missing prgsett.xml or attribute throws here, out of the constructor.
            LoadPrgSettings();
            // Loads the map, fills the group combo and builds the first group's rows.
            ChangeTypeController();
            //поток опроса контроллера
            System.Threading.Thread pollthread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(DoPollController));
            // A thread created this way is a foreground thread, so the process keeps running until
            // Form1_FormClosed sets ExitPollThread and the loop ends.
            pollthread.Start();
        }

        /// <summary>
        /// The title shows the program version, the map version and the bare file name of the
        /// configuration, or nothing after the last dash when no file is open.
        /// </summary>
        private void MainFormTextUpdate(string cfgname_)
        {
            this.Text = "Конфигуратор ИВК АБАК версия ПО-" + gSWversion + "  версия базы-" + gxbaseversion + "  конфигурация-" + cfgname_;
        }

        private void ChangeTypeController()
        {
            // Modification 1 is the default file; only tcrMod2 switches to the second map.
            string rootdoc = "regscfg_eldaza_m1.xml";
            if (typecontr == typecontroller.tcrMod2)
                rootdoc = "regscfg_eldaza_m2.xml";
            // Files are looked up next to the executable, not in the current directory.
            rootdoc = System.Windows.Forms.Application.StartupPath + "\\" + rootdoc;

            // Clearing leaves SelectedIndex at -1, so setting it to 0 below is a real change and
            // raises SelectedIndexChanged.
            mGroupcomboBox.Items.Clear();

            XmlDocument xDoc = new XmlDocument();
            // A missing or malformed map file throws here with no handler in this method.
            xDoc.Load(rootdoc);
            root = xDoc.DocumentElement;

            // Reset first so a map without a version attribute shows "0" instead of the previous
            // map's version.
            gxbaseversion = "0";
            XmlAttribute xattr;
            xattr = root.Attributes["version"];
            if (xattr != null)
                gxbaseversion = xattr.Value;

            MainFormTextUpdate("");
            // Archive captions are rebuilt from the new map so archive numbers match its archive
            // nodes.
            grparharr.Clear();
            //ищем имена групп
            foreach (XmlNode doc in root.FirstChild.ChildNodes)
            {
                // Only direct children of root.FirstChild are scanned, in document order, so combo
                // index and archive index follow the file order.
                if (doc.Name == "mgroup")
                    mGroupcomboBox.Items.Add(doc.Attributes["caption"].Value);
                if (doc.Name == "archive")
                    grparharr.Add(doc.Attributes["caption"].Value);
            }

            // Both mask files are modification specific and are reloaded with the map.
            GetViewDataFromJSON();
            GetViewCapDataFromJSON();

            // Raises SelectedIndexChanged, which rebuilds the rows; with no mgroup in the map this
            // throws because the combo is empty.
            mGroupcomboBox.SelectedIndex = 0;

            // Any other typecontr value leaves the label text unchanged.
            if (typecontr == typecontroller.tcrMod1)
                typeContrtoolStripStatusLabel.Text = "Модификация 1";
            if (typecontr == typecontroller.tcrMod2)
                typeContrtoolStripStatusLabel.Text = "Модификация 2";
        }

        /// <summary>
        /// Reads all program settings from attributes of prgsett.xml's root element. Each attribute
        /// must exist; a missing one gives a null reference and a non-numeric number makes Convert
        /// throw.
        /// </summary>
        private void LoadPrgSettings()
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(System.Windows.Forms.Application.StartupPath + "\\prgsett.xml");
            XmlNode rootpset = xDoc.DocumentElement;
            // An unrecognised typecontr text leaves the field at its initial tcrMod1.
            switch (rootpset.Attributes["typecontr"].Value)
            {
                case "mod1":
                    typecontr = typecontroller.tcrMod1;
                    break;
                case "mod2":
                    typecontr = typecontroller.tcrMod2;
                    break;
            }

            // An unrecognised typeconn text leaves Conn.type as it was.
            switch (rootpset.Attributes["typeconn"].Value)
            {
                case "com":
                    Conn.type = typeconnect.tcCOM;
                    break;
                case "ethernet":
                    Conn.type = typeconnect.tcETH;
                    break;
                case "usb":
                    Conn.type = typeconnect.tcUSB;
                    break;
            }

            // timeout is also the polling pace: the poll thread sleeps half of it between
            // requests.
            Conn.timeout = Convert.ToUInt16(rootpset.Attributes["timeout"].Value);
            Conn.adr = Convert.ToUInt16(rootpset.Attributes["adr"].Value);
            Conn.Com.port = Convert.ToUInt16(rootpset.Attributes["port"].Value);
            Conn.Com.speed = Convert.ToUInt32(rootpset.Attributes["speed"].Value);
            Conn.IP.adr = rootpset.Attributes["ipadr"].Value;
            Conn.IP.port = Convert.ToUInt16(rootpset.Attributes["ipport"].Value);
            // oper and nalad are only stored here and in SavePrgSettings; the password dialog
            // receives them through mysecur.
            mysecur.oper = rootpset.Attributes["oper"].Value;
            mysecur.nalad = rootpset.Attributes["nalad"].Value;
        }

        /// <summary>
        /// Rewrites prgsett.xml as one element whose attributes match those LoadPrgSettings reads,
        /// so the file round-trips.
        /// </summary>
        private void SavePrgSettings()
        {
            XmlDocument xDoc = new XmlDocument();
            try
            {
                // The element is built as text and parsed by LoadXml. A value holding a quote, "<"
                // or "&" makes LoadXml throw; the catch then shows the message and the old file is
                // left as it was.
                string sxdoc = "<prgsett ";
                string str = "";
                //
                switch (typecontr)
                {
                    case typecontroller.tcrMod1:
                        str = "mod1";
                        break;
                    case typecontroller.tcrMod2:
                        str = "mod2";
                        break;
                }
                // The same texts that LoadPrgSettings switches on.
                sxdoc += "typecontr='" + str + "' ";
                //
                switch (Conn.type)
                {
                    case typeconnect.tcCOM:
                        str = "com";
                        break;
                    case typeconnect.tcETH:
                        str = "ethernet";
                        break;
                    case typeconnect.tcUSB:
                        str = "usb";
                        break;
                }
                // If Conn.type matches no case, str still holds the typecontr text from the
                // previous switch.
                sxdoc += "typeconn='" + str + "' ";
                //
                str = Conn.timeout.ToString();
                sxdoc += "timeout='" + str + "' ";
                //
                str = Conn.adr.ToString();
                sxdoc += "adr='" + str + "' ";
                //
                str = Conn.Com.port.ToString();
                sxdoc += "port='" + str + "' ";
                //
                str = Conn.Com.speed.ToString();
                sxdoc += "speed='" + str + "' ";
                //
                sxdoc += "ipadr='" + Conn.IP.adr + "' ";
                //
                str = Conn.IP.port.ToString();
                sxdoc += "ipport='" + str + "' ";
                //
                sxdoc += "oper='" + mysecur.oper + "' ";
                //
                sxdoc += "nalad='" + mysecur.nalad + "' ";
                //
                sxdoc += "></prgsett>";
                //
                xDoc.LoadXml(sxdoc);
                // The whole file is overwritten with the current values.
                xDoc.Save(System.Windows.Forms.Application.StartupPath + "\\prgsett.xml");
            }
            catch (Exception e)
            {
                MessageBox.Show("Ошибка при сохранении! " + e.Message);
            }
        }

        /// <summary>
        /// Rebuilds the list and mytable for the group picked in the combo: a bold header row for
        /// each object, then one row and one MyTableClass entry for each param element. Earlier
        /// values, collapsed rows and val edits are discarded because the entries are new objects.
        /// </summary>
        private void change_subgroup_view()
        {
            // Collapsed records point at rows that are about to be thrown away, so they are
            // dropped first.
            clgrparr.Clear();  //очищаем таблицу свернутых групп
            mSubGrouplistView.Items.Clear();  //заполняем виды таблиц
            mytable.Clear(); //чистим виртуальную таблицу

            foreach (XmlNode mgroup in root.FirstChild.ChildNodes)
            {
                if (mgroup.Name == "mgroup")
                {
                    // Groups are matched by caption, so two mgroup nodes with the same caption
                    // both pass; the first stops the other only through the early return below.
                    if (mgroup.Attributes["caption"].Value != mGroupcomboBox.SelectedItem.ToString())
                        continue;
                    //читаем базовый адрес
                    ushort regbase = Convert.ToUInt16(mgroup.Attributes["regbase"].Value);
                    // Kept for the view masks, whose "+N" registers are relative to the group
                    // shown.
                    subgroupregbase = regbase;
                    // Stays null for a group without typebase, and then tags get no instance
                    // suffix.
                    string sobjnum = null;
                    //ищем группу с базой типов остальных групп
                    XmlNode msubgroup = null;
                    XmlAttribute attr_typebase;
                    // typebase names another child of the same parent whose objects serve as the
                    // layout; objnum then tells which instance this group is.
                    attr_typebase = mgroup.Attributes["typebase"];
                    if (attr_typebase != null)
                    {
                        // The layout node is found by element name among the siblings; if none
                        // matches, msubgroup stays null and the group shows no rows.
                        foreach (XmlNode msg in root.FirstChild.ChildNodes)
                        {
                            if (msg.Name == attr_typebase.Value)
                            {
                                msubgroup = msg;
                                break;
                            }
                        }
                        //ищем количество объектов в группе
                        XmlAttribute attr_objnum;
                        attr_objnum = mgroup.Attributes["objnum"];
                        // objnum is looked up only for groups with typebase.
                        if (attr_objnum != null)
                        {
                            sobjnum = attr_objnum.Value;
                            g_groupobjnum = Convert.ToInt16(sobjnum);
                        }
                    }
                    else
                        msubgroup = mgroup;
                    // Each child of the layout node is one object and gets a header row holding
                    // only the caption.
                    if (msubgroup != null)
                    {
                        //перебираем объекты
                        foreach (XmlNode objnum in msubgroup.ChildNodes)
                        {
                            //добавляем заголовок объекта
                            ListViewItem lvi = new ListViewItem(objnum.Attributes["caption"].Value);
                            // Image 0 marks an expanded object; collapse_expand_group swaps it to
                            // 1 and back.
                            lvi.ImageIndex = 0;
                            // A new bold, underlined font for each header row, in the list view's
                            // size and charset.
                            System.Drawing.Font f = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, FontStyle.Underline | FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
                            lvi.Font = f;
                            // Header rows have a single sub-item, and every routine that reads
                            // columns 2 to 5 skips rows with fewer than 4 sub-items because of
                            // that.
                            mSubGrouplistView.Items.Add(lvi);
                            //перебираем переменные объекта в группе
                            foreach (XmlNode subgroup in objnum.ChildNodes)
                            {
                                // Only param elements become rows; other children of an object are
                                // ignored.
                                if (subgroup.Name == "param")
                                {
                                    string rs = subgroup["address"].InnerText;
                                    ushort nreg;
                                    // "+N" is relative to the group's regbase and anything else is
                                    // an absolute register. With regbase 1200, "+15" gives 1215
                                    // and "40" gives 40; the ushort sum is unchecked, so it wraps
                                    // above 65535.
                                    if (string.Compare(rs, 0, "+", 0, 1) == 0)
                                    {
                                        nreg = regbase;
                                        nreg += Convert.ToUInt16(rs.Substring(1));
                                    }
                                    else
                                        nreg = Convert.ToUInt16(rs);
                                    string parmtype = subgroup["type"].InnerText;
                                    MyTableClass mt = new MyTableClass();
                                    mt.reg = nreg; mt.type = parmtype;
                                    // point holds the decimal places for float and double and the
                                    // bit mask for bmask parameters.
                                    mt.pt = Convert.ToUInt16(subgroup["point"].InnerText);
                                    //выбираем тэг
                                    XmlAttribute attr_tag = subgroup.Attributes["tag"];
                                    // A parameter without a tag stops the whole rebuild after the
                                    // message, leaving the list and mytable filled only up to this
                                    // parameter.
                                    if (attr_tag == null)
                                    {
                                        System.Windows.Forms.MessageBox.Show("Не заданы теги в конфигурации!");
                                        return;
                                    }
                                    string tagname = attr_tag.Value;
                                    if (sobjnum != null)
                                    {
                                        // Instance suffix: tag "T" in a group with objnum "3"
                                        // becomes "T_3", the form used in saved configurations.
                                        tagname += '_' + sobjnum;
                                    }
                                    mt.idx = tagname;
                                    // Columns: 0 shown name, 1 value (empty until filled), 2
                                    // register, 3 type, 4 tag, 5 original name. Column 4 is
                                    // widened only for administrators; column 5 keeps the raw name
                                    // so ChangeViewRegs can rebuild column 0 from it.
                                    string[] str = {subgroup["pName"].InnerText, "", nreg.ToString(), 
                                                parmtype, tagname, subgroup["pName"].InnerText};
                                    ListViewItem lvitem = new ListViewItem(str);
                                    //если только чтение
                                    XmlAttribute attr_readonly = subgroup.Attributes["readonly"];
                                    // The mere presence of the readonly attribute counts, whatever
                                    // its value.
                                    if (attr_readonly != null)
                                    {
                                        mt.readonly_ = true;
                                        lvitem.BackColor = System.Drawing.Color.GhostWhite;
                                    }
                                    else
                                    {
                                        mt.readonly_ = false;
                                        lvitem.BackColor = System.Drawing.Color.Honeydew;
                                    }
                                    //
                                    mSubGrouplistView.Items.Add(lvitem);
                                    //варианты значения
                                    mt.options.Clear();
                                    // Options turn stored numbers into captions for display and
                                    // captions back into numbers when edited.
                                    XmlNode option_nodes = null;
                                    //проверяем на общий тип
                                    XmlAttribute attr_opttype;
                                    // optypebase names a shared node holding the options. "//"
                                    // plus the name finds the first element of that name anywhere
                                    // in the map; if none exists, the next call throws a null
                                    // reference.
                                    attr_opttype = subgroup.Attributes["optypebase"];
                                    if (attr_opttype != null)
                                    {
                                        string sxpath = "//" + attr_opttype.Value;
                                        XmlNode opttype = root.SelectSingleNode(sxpath);
                                        option_nodes = opttype.SelectSingleNode("options");
                                    }
                                    else
                                        option_nodes = subgroup.SelectSingleNode("options");
                                    //добавляем варианты в таблицу
                                    if (option_nodes != null)
                                    {
                                        foreach (XmlNode option in option_nodes.ChildNodes)
                                        {
                                            MyTableOption to = new MyTableOption();
                                            to.caption = option.Attributes["caption"].Value;
                                            to.value = option.Attributes["value"].Value;
                                            mt.options.Add(to);
                                        }
                                    }
                                    //только чтение для регуляторов
                                    attr_readonly = subgroup.Attributes["noconfig"];
                                    // noconfig parameters can still be edited and written live,
                                    // but NewValFormExec does not record them in myconfig.
                                    if (attr_readonly != null)
                                        mt.noconfig = true;
                                    else
                                        mt.noconfig = false;

                                    //забиваем управляющий массив названия вариантов
                                    mt.Names.Clear();
                                    // Names are read from inside pName; their reg attributes use
                                    // the same "+N" rule as the address.
                                    XmlNode name_nodes = subgroup.SelectSingleNode("pName").
                                        SelectSingleNode("Names");
                                    if (name_nodes != null)
                                        foreach (XmlNode name in name_nodes.ChildNodes)
                                        {
                                            MyTableName mnm = new MyTableName();
                                            mnm.caption = name.Attributes["caption"].Value;
                                            rs = name.Attributes["reg"].Value;
                                            if (string.Compare(rs, 0, "+", 0, 1) == 0)
                                            {
                                                nreg = regbase;
                                                nreg += Convert.ToUInt16(rs.Substring(1));
                                            }
                                            else
                                                nreg = Convert.ToUInt16(rs);
                                            mnm.reg = nreg;
                                            mt.Names.Add(mnm);
                                        }

                                    // Appended after its row, keeping mytable in the order of the
                                    // parameter rows.
                                    mytable.Add(mt);
                                }
                            }
                        }
                    }
                }
            }
        }

        //подставляем значения в просмотр
        public void change_value_view(ArrayList arrview)
        {
            // Fills the value column from a list of tag/value pairs. A row whose tag is absent
            // from the list is blanked, so passing an empty list clears all values.
            foreach (ListViewItem lvitem in mSubGrouplistView.Items)
            {
                // Header rows carry no tag and are skipped.
                if (lvitem.SubItems.Count < 4) //заголовок объекта
                    continue;
                //найдем параметр в конфигурации
                string indx = lvitem.SubItems[4].Text; //читаем тэг параметра
                string xval = ""; //значение параметра
                foreach (SaveParam si in arrview)
                {
                    string oidx = si.idx; //оставляем тэг
                    // The first pair with a matching tag wins; later duplicates are ignored.
                    if (indx == oidx)
                    {
                        xval = si.newval;
                        foreach (MyTableClass mt in mytable)
                        {
                            if (mt.idx == oidx)
                            {
                                // Without options the stored text is shown as it is.
                                if (mt.options.Count <= 0)
                                    break;
                                foreach (MyTableOption mo in mt.options)
                                {
                                    // For a bmask on modification 2 any nonzero stored value is
                                    // treated as "1" before matching, so "8" shows the caption of
                                    // option "1". This runs only when options exist.
                                    if ((mt.type == "bmask") && (typecontr == typecontroller.tcrMod2))
                                        if (xval != "0")
                                            xval = "1";
                                    // A value with no matching option is shown as the raw stored
                                    // text.
                                    if (mo.value == xval)
                                    {
                                        xval = mo.caption;
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                        break;
                    }
                }
                //пишем значение в таблицу
                lvitem.SubItems[1].Text = xval;
            }

            // Both mask passes compare the shown text, so they have to run after the values are
            // filled in.
            DisableViewRegs();
            ChangeViewRegs();
        }

        /// <summary>
        /// Loads a saved configuration into myconfig and shows it. On a load error myconfig and the
        /// file name keep their old contents and false is returned. The name of a loaded file is
        /// kept for a later Save.
        /// </summary>
        private bool OpenCfgFile()
        {
            // A cancelled dialog returns false without touching anything.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                XmlDocument xDoc = new XmlDocument();
                try
                {
                    xDoc.Load(openFileDialog1.FileName);
                    cfgfile = openFileDialog1.FileName;
                    int pos;
                    pos = cfgfile.LastIndexOf("\\");
                    // Only the part after the last backslash goes into the title.
                    string tmppath = cfgfile.Substring(pos + 1);
                    MainFormTextUpdate(tmppath);
                }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Ошибка при загрузке! " + e.Message);
                    return false;
                }
                cfgroot = xDoc.DocumentElement;
                // The loaded file replaces the current edits entirely; it does not merge with
                // them.
                myconfig.Clear();
                foreach (XmlNode node in cfgroot.ChildNodes)
                {
                    SaveParam sp = new SaveParam();
                    // Every child must have idx and newval elements, otherwise a null reference is
                    // thrown after the file name was already taken over.
                    sp.idx = node["idx"].InnerText;
                    sp.newval = node["newval"].InnerText;
                    myconfig.Add(sp);
                }
                change_value_view(myconfig);
                сохранитьToolStripMenuItem.Enabled = true;
                savecfgtoolStripButton.Enabled = true;
                сохранитьКакToolStripMenuItem.Enabled = true;
                saveascfgtoolStripButton.Enabled = true;

                return true;
            }
            return false;
        }

        private void открытьToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenCfgFile();
        }

        /// <summary>
        /// While polling, polling is stopped before mytable and the rows are rebuilt, because the
        /// poll thread walks the groups' MyTableClass entries and the list rows. StartPoll then
        /// reconnects and builds groups for the new rows.
        /// </summary>
        private void mGroupcomboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (StopPollCmd == false)
            {
                StopPoll();
                change_subgroup_view();  //рассылаем по таблице
                StartPoll();
            }
            else
            {
                // When idle, saved edits are shown again and the group write is disabled, since
                // the rebuilt entries have no val.
                change_subgroup_view();  //рассылаем по таблице
                change_value_view(myconfig);
                загрузитьВАбакТекущуюГруппуToolStripMenuItem.Enabled = false;
            }
            // Focus returns to the list so Enter opens the editor straight away.
            mSubGrouplistView.Focus();
        }

        /// <summary>
        /// Opens the value editor for the selected parameter row, validates and normalises the
        /// input by type, and then either queues a live write (while polling) or records the value
        /// in myconfig and in the row's val for later writes.
        /// </summary>
        private void NewValFormExec()
        {
            if (mSubGrouplistView.SelectedItems.Count < 1)
                return;
            // A header row has fewer than 4 sub-items and is not editable; clicking it toggles
            // collapse instead.
            if (mSubGrouplistView.SelectedItems[0].SubItems.Count < 4) //попали на заголовок
                return;

            ListViewItem lvitem = mSubGrouplistView.SelectedItems[0];
            // The dialog is placed at the row: item Y inside the list plus the list's and the
            // form's location, 7 pixels in from the list's left edge.
            int itemy = lvitem.Position.Y;
            int tabx = this.mSubGrouplistView.Location.X;
            int taby = this.mSubGrouplistView.Location.Y;
            int formx = this.Location.X;
            int formy = this.Location.Y;
            Point newPt = new Point(7 + tabx + formx, itemy + taby + formy);

            NewValForm newval = new NewValForm();
            newval.locpt = newPt;
            newval.pName = lvitem.Text;
            //ищем данные в таблице
            string xidx = lvitem.SubItems[4].Text;
            // noconf and xpt stay false and 0 if no entry of mytable has the row's tag.
            bool noconf = false;
            ushort xpt = 0;
            string mytype = lvitem.SubItems[3].Text;
            foreach (MyTableClass mt in mytable)
            {
                if (mt.idx == xidx)
                {
                    // Parameters that are read-only by the map or greyed out by a view mask can be
                    // edited only by an administrator.
                    if ((mt.readonly_ == true) || (mt.viewreadonly_ == true))
                        if (mysecur.isadmin == false)
                            return;
                    newval.valtype = mt.type;
                    if (mt.options.Count > 0)
                    {
                        newval.elmtype = "combo";
                        newval.options = mt.options;
                    }
                    else
                        newval.elmtype = "text";
                    noconf = mt.noconfig;
                    xpt = mt.pt;
                    break;
                }
            }
            // Every edit needs the nalad role, even for administrators unless that flag is also
            // set.
            if (mysecur.isnalad == false)
                return;
            newval.curval = lvitem.SubItems[1].Text;
            if (newval.ShowDialog() == DialogResult.OK)
            {
                string newstr = newval.newval;
                // A combo returns an option caption, which is turned back into its option value;
                // if two options share a caption the last one wins.
                if (newval.elmtype == "combo")
                {
                    // While polling, the cell is not changed here; the poll thread shows the value
                    // once it has been written and read back.
                    if (StopPollCmd == true)
                        lvitem.SubItems[1].Text = newstr;
                    foreach (MyTableOption o in newval.options)
                    {
                        if (o.caption == newstr)
                        {
                            newstr = o.value;
                        }
                    }
                }
                else
                {
                    // Each type is parsed and written back in canonical form; a parse error shows
                    // a message and drops the edit. Types outside these four pass through
                    // unchecked.
                    switch (mytype)
                    {
                        case "int":
                            try
                            {
                                // Only the format and range are checked here. An int is normalised
                                // through ushort, so "007" is stored as "7".
                                ushort tmpint = Convert.ToUInt16(newstr);
                                // This also rejects values above 65535 and negatives, because
                                // Convert throws OverflowException, which the catch handles.
                                newstr = tmpint.ToString();
                            }
                            catch (System.Exception)
                            {
                                MessageBox.Show("Неверный формат ввода!");
                                return;
                            }
                            break;
                        case "ulong":
                            try
                            {
                                // ulong values are parsed into a 32-bit unsigned range, 0 to
                                // 4294967295.
                                uint tmpint = Convert.ToUInt32(newstr);
                                newstr = tmpint.ToString();
                            }
                            catch (System.Exception)
                            {
                                MessageBox.Show("Неверный формат ввода!");
                                return;
                            }
                            break;
                        case "float":
                            // Both separators are accepted by swapping to the current culture's
                            // one. With "," as separator, pt 2 and input "3.14159": "3,14159",
                            // then 3.14159f, then "3,14".
                            string s = System.Windows.Forms.Application.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                            if ((s == ",") && (newstr.IndexOf('.') != -1))
                                newstr = newstr.Replace(".", ",");
                            if ((s == ".") && (newstr.IndexOf(',') != -1))
                                newstr = newstr.Replace(",", ".");
                            try
                            {
                                float tmpfloat = Convert.ToSingle(newstr);
                                newstr = tmpfloat.ToString("F" + xpt);
                            }
                            catch (System.Exception)
                            {
                                MessageBox.Show("Неверный формат ввода!");
                                return;
                            }
                            break;
                        case "double":
                            // Same separator handling as float, with pt decimals kept in the text.
                            s = System.Windows.Forms.Application.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                            if ((s == ",") && (newstr.IndexOf('.') != -1))
                                newstr = newstr.Replace(".", ",");
                            if ((s == ".") && (newstr.IndexOf(',') != -1))
                                newstr = newstr.Replace(",", ".");
                            try
                            {
                                double tmpdouble = Convert.ToDouble(newstr);
                                newstr = tmpdouble.ToString("F" + xpt);
                            }
                            catch (System.Exception)
                            {
                                MessageBox.Show("Неверный формат ввода!");
                                return;
                            }
                            break;
                    }
                    // When idle, the cell shows the normalised text, e.g. "007" shows as "7".
                    if (StopPollCmd == true)
                        lvitem.SubItems[1].Text = newstr;
                }
                // Live write: all fields are set before iswrite because the poll thread checks
                // iswrite and then reads the others. An edit made before the thread sends the
                // previous one overwrites it.
                if (StopPollCmd == false) //запись в Абак еденичного регистра
                {
                    // The register comes from column 2, the number computed in
                    // change_subgroup_view.
                    ushort xreg = Convert.ToUInt16(lvitem.SubItems[2].Text);
                    WriteReg.reg = xreg;
                    WriteReg.type = mytype;
                    WriteReg.value = newstr;
                    WriteReg.pt = xpt;
                    WriteReg.iswrite = true;
                }
                else
                {
                    // noconfig parameters are kept out of the saved configuration but still get
                    // val below, so a group write sends them.
                    if (noconf == false)
                    {
                        // An existing pair for the tag is updated in place; otherwise a new pair
                        // is appended, so each tag appears once in myconfig.
                        bool isexists = false;
                        foreach (SaveParam si in myconfig)
                        {
                            if (si.idx == xidx)
                            {
                                si.newval = newstr;
                                isexists = true;
                                break;
                            }
                        }
                        if (isexists == false)
                        {
                            SaveParam mnewt = new SaveParam();
                            mnewt.idx = xidx;
                            mnewt.newval = newstr;
                            myconfig.Add(mnewt);
                        }
                    }
                    // A non-null val marks the parameter for the next group write;
                    // CreatePollGroups with forWrite skips entries whose val is null.
                    foreach (MyTableClass mt in mytable)
                    {
                        if (mt.idx == xidx)
                        {
                            mt.val = newstr;
                            загрузитьВАбакТекущуюГруппуToolStripMenuItem.Enabled = true;
                            break;
                        }
                    }
                    // The new value may switch masks on or off, so both passes run again.
                    DisableViewRegs();
                    ChangeViewRegs();
                }
            }
        }

        private void mSubGrouplistView_DoubleClick(object sender, EventArgs e)
        {
            NewValFormExec();
        }

        private void mSubGrouplistView_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter arrives as a carriage return in KeyPress.
            if (e.KeyChar == '\r')
                NewValFormExec();
        }

        /// <summary>
        /// Writes myconfig to cfgfile as a root element with one saveparam per pair. Callers set
        /// cfgfile first; any failure, including text that breaks the XML, shows a message and
        /// leaves the file unwritten.
        /// </summary>
        private void SaveToFile()
        {
            string tmp;
            XmlDocument xDoc = new XmlDocument();
            try
            {
                string sxdoc = "<root>";
                foreach (SaveParam mt in myconfig)
                {
                    sxdoc += "<saveparam>";
                    sxdoc += "<idx>" + mt.idx + "</idx>";
                    tmp = mt.newval;
                    // Decimal commas are stored as points, so saved files do not depend on the
                    // locale; the writers convert back to the current separator.
                    tmp = tmp.Replace(',', '.');
                    sxdoc += "<newval>" + tmp + "</newval>";
                    sxdoc += "</saveparam>";
                }
                sxdoc += "</root>";
                xDoc.LoadXml(sxdoc);
                xDoc.Save(cfgfile);
            }
            catch (Exception e)
            {
                MessageBox.Show("Ошибка при сохранении! " + e.Message);
            }
        }

        /// <summary>
        /// Asks for a name only when the configuration has none; after that, Save writes silently
        /// to the same file. Cancelling the dialog saves nothing.
        /// </summary>
        private void SaveCfgFile()
        {
            if (cfgfile == null)
            {
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    cfgfile = saveFileDialog1.FileName;
                    int pos;
                    pos = cfgfile.LastIndexOf("\\");
                    string tmppath = cfgfile.Substring(pos + 1);
                    MainFormTextUpdate(tmppath);
                    // Once a file name exists, Save As becomes available.
                    сохранитьКакToolStripMenuItem.Enabled = true;
                    saveascfgtoolStripButton.Enabled = true;
                }
                else
                {
                    return;
                }
            }
            SaveToFile();
        }

        private void сохранитьToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveCfgFile();
        }

        /// <summary>
        /// Starts an empty configuration; the value column is blanked because change_value_view
        /// finds no pairs.
        /// </summary>
        private void NewCfgFile()
        {
            cfgfile = null;
            MainFormTextUpdate("");
            myconfig.Clear();
            change_value_view(myconfig);
            сохранитьToolStripMenuItem.Enabled = true;
            savecfgtoolStripButton.Enabled = true;
            сохранитьКакToolStripMenuItem.Enabled = false;
            saveascfgtoolStripButton.Enabled = false;
        }

        private void новыйToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewCfgFile();
        }

        /// <summary>
        /// Always asks for a name; cancelling leaves cfgfile and the file untouched. It does not
        /// change the enabled state of the menu items.
        /// </summary>
        private void SaveAsCfgFile()
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                cfgfile = saveFileDialog1.FileName;
                int pos;
                pos = cfgfile.LastIndexOf("\\");
                string tmppath = cfgfile.Substring(pos + 1);
                MainFormTextUpdate(tmppath);
            }
            else
            {
                return;
            }
            SaveToFile();
        }

        private void сохранитьКакToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveAsCfgFile();
        }

        /// <summary>
        /// Splits the parameters' registers into read or write blocks. Registers are sorted and
        /// walked in order; a block closes at a gap or once its register count passes regspollcnt.
        /// Each PollGroup gets the first register, the counted width and the entries in address
        /// order.
        /// </summary>
        private void CreatePollGroups(ArrayList table, bool forWrite, ushort regspollcnt)
        {
            // With forWrite only parameters holding a val take part; reads use all of them.
            tmparr.Clear();
            //создаем массив регистров
            int i;
            foreach (MyTableClass mt in table)
            {
                if (forWrite ==true)
                { //пропускаем параметры без значений
                    if (mt.val == null)
                        continue;
                }
                tmparr.Add(mt.reg);
            }
            // The previous groups are discarded even if no register is found, so an empty input
            // leaves PollGroups empty.
            PollGroups.Clear();
            if (tmparr.Count == 0)
                return;
            // All elements are boxed ushort values, so the ArrayList sorts them numerically.
            tmparr.Sort();
            foreach (MyTableClass mt in table)
            {
                // _made marks entries already placed, so two parameters on the same register, such
                // as two bmask bits, each land in a block once.
                mt._made = false;
            }
            PollGroup pgr = new PollGroup();
            ushort lastreg = Convert.ToUInt16(tmparr[0]);
            string lasttype = "int";
            // curvreg is the last register number seen and curpollreg the width counted in the
            // open block.
            ushort incr, current, curvreg = 0, curpollreg = 0, nextreg;
            bool needadd = false, nextgap;
            MyTableClass curitem = (MyTableClass)table[0];
            //перебираем регистры (адресное пространство обрабатывается кусками,
            //не выходя за диапазон указанный пользователем)
            for (i = 0; i < tmparr.Count; i++)
            {
                // Worked example with int at 10, int at 11, float at 12 and int at 20 and a limit
                // of 100: widths add up to 1, 2, 4; after 12 the next register 20 is beyond 12+2,
                // so a block (10, 4) closes and block (20, 1) follows.
                current = Convert.ToUInt16(tmparr[i]);
                //находим первый неисп параметр с нужным тэгом
                foreach (MyTableClass mt in table)
                {
                    // Picks the first unplaced entry on this register; for writes, entries without
                    // val are passed over.
                    if (mt.reg == current && mt._made == false)
                    {
                        if (forWrite == true)
                        { //пропускаем параметры без значений
                            if (mt.val == null)
                                continue;
                        }
                        lasttype = mt.type;
                        curitem = mt;
                        mt._made = true;
                        break;
                    }
                }
                // Width in registers: int and bmask take 1, double takes 4, float, ulong and any
                // other type take 2.
                if ((lasttype == "int") || (lasttype == "bmask"))
                    incr = 1;
                else if (lasttype == "double")
                    incr = 4;
                else
                    incr = 2;
                
                // A repeated register adds no width, so two bmask parameters on register 30 count
                // as one register.
                if (current != curvreg)
                    curpollreg += incr;
                curvreg = current;
                pgr.regs.Add(curitem);
                // needadd is set when a block closes, so the next register becomes the start of
                // the new block.
                if (needadd == true)
                { //начало новой группы
                    lastreg = current;
                    needadd = false;
                }
                nextgap = false;
                if (i != tmparr.Count - 1)
                {
                    nextreg = Convert.ToUInt16(tmparr[i + 1]);
                    // The width of the current parameter decides whether the next register leaves
                    // a hole; registers that touch or overlap keep the block open.
                    if ((current + incr) < nextreg)
                        nextgap = true;
                }
                // The count is checked after adding, so with a limit of 100 a block closes on the
                // first register that takes it past 100 and can reach 104.
                if ((curpollreg > regspollcnt) || (nextgap == true)) //достигли конца опрашиваемой пачки регистров
                {
                    needadd = true;
                    pgr.startreg = lastreg;
                    pgr.regscnt = curpollreg;
                    PollGroups.Add(pgr);
                    curpollreg = 0;
                    pgr = new PollGroup();
                }
                else if (i == tmparr.Count - 1) //достигли конца последнего регистра
                {
                    // The last register always closes the open block, even a short one.
                    pgr.startreg = lastreg;
                    pgr.regscnt = curpollreg;
                    PollGroups.Add(pgr);
                }
            }
        }

        /// <summary>
        /// Opens the connection chosen in Conn and returns the library's result, with 0 meaning no
        /// connection. For modification 2 it also reads the controller's description string into
        /// the status bar.
        /// </summary>
        private ushort ConnectToController()
        {
            ushort cnktst = 0;
            if (Conn.type == typeconnect.tcCOM)
            {
                cnktst = Master.ConnectPort(Conn.Com.port, Conn.Com.speed);
            }
            else if (Conn.type == typeconnect.tcETH)
            {
                cnktst = Master.ConnectIP(Conn.IP.adr, Conn.IP.port);
            }
            else if (Conn.type == typeconnect.tcUSB)
            {
                cnktst = Master.ConnectUSB();
            }
            Master.TransTwoRegs(0);
            // On failure only the message is shown; the caller sees 0 and skips its work.
            if (cnktst == 0)
                MessageBox.Show("Ошибка при соединении");
            else
            {
                ushort strreg = 0; //регистр описания контроллера
                // Modification 1 has no description read; the connection result is returned at
                // once.
                if (typecontr == typecontroller.tcrMod1)
                    return cnktst;
                //
                if (typecontr == typecontroller.tcrMod2)
                {
                    // The description's register is found by tag; like every call into Master
                    // here, the register number is passed one lower than in the map.
                    strreg = GetAddressFromTag("INFO_STRING", -1);
                    strreg--;
                }

                // 20 registers give 40 bytes of text.
                ushort strlen = 20; //длина строки описания контроллера
                ushort ret;
                // Two reads are sent with half the timeout between them, and only the second
                // result is used. The code treats 2 as data received and 1 as a failed read.
                ret = Master.RefreshRead(Conn.adr, strreg, strlen);
                System.Threading.Thread.Sleep(Conn.timeout / 2);
                ret = Master.RefreshRead(Conn.adr, strreg, strlen);
                if (ret == 2)
                {
                    ushort i;
                    ushort rdreg = strreg;
                    ushort tmpreg;
                    byte[] buffer = new byte[strlen * 2];
                    byte tmpbt;
                    for (i = 0; i < strlen; i++)
                    {
                        tmpreg = Master.GetReg(rdreg);
                        // Each register gives its high byte first: 0x4142 becomes bytes 0x41,
                        // 0x42.
                        tmpbt = Convert.ToByte((tmpreg >> 8) & 0xff);
                        buffer[i * 2] = tmpbt;
                        tmpbt = Convert.ToByte((tmpreg & 0xff));
                        buffer[i * 2 + 1] = tmpbt;
                        rdreg++;
                    }
                    // Windows code page 1251 is the Cyrillic single-byte encoding.
                    System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(1251);
                    string str = encoding.GetString(buffer);
                    // Zero padding bytes become spaces for the status label.
                    str = str.Replace("\0", " ");
                    EldazaStrStatusLabel.Text = str;
                }
                // Other results leave the label unchanged.
                if (ret == 1)
                {
                    MessageBox.Show("Ошибка при чтении описания контроллера!");
                    EldazaStrStatusLabel.Text = "__";
                }
            }
            return cnktst;
        }

        /// <summary>
        /// Starts live polling of the group on screen: connects, builds read blocks of about 100
        /// registers from mytable, resets the counters, raises the flags for the poll thread and
        /// disables every command that would use the connection or replace mytable.
        /// </summary>
        private void StartPoll()
        {
            ushort cnktst = ConnectToController();
            if (cnktst > 0)
            {
                CreatePollGroups(mytable, false, 100); //создаем группы регистров для опроса
                //
                pollgrpnum = 0;  //первый опрос
                mberrors = 0;  //ошибок опроса нет
                pollviewcnt = 0;
                // StopPollCmd is cleared before StatePoll is set; in the other order the thread
                // could finish a read, still see the old stop command and drop StatePoll again.
                StopPollCmd = false;  //запускаем опрос
                StatePoll = true;
                //
                ОперацииStatusLabel.Text = "опрос запущен";
                // The state stays red until the first successful read turns it green.
                СостояниеStatusLabel.Text = "нет связи";
                СостояниеStatusLabel.ForeColor = System.Drawing.Color.Red;
                //
                СтартОпросtoolStripButton.Enabled = false;
                // Start and stop controls swap so polling cannot be started twice.
                стартToolStripMenuItem.Enabled = false;
                СтопОпросtoolStripButton.Enabled = true;
                стопToolStripMenuItem.Enabled = true;
                //
                настройкиToolStripMenuItem.Enabled = false;
                // Opening, creating and saving configurations are blocked while polling because
                // those edits take the path for the idle state.
                новыйToolStripMenuItem.Enabled = false;
                newcfgtoolStripButton.Enabled = false;
                открытьToolStripMenuItem.Enabled = false;
                opencfgtoolStripButton.Enabled = false;
                // Save's and Save As's states are remembered for StopPoll, which re-enables only
                // the ones that were on.
                if (сохранитьToolStripMenuItem.Enabled == true)
                    SaveToolStripMenuItemEnabled = true;
                else
                    SaveToolStripMenuItemEnabled = false;
                сохранитьToolStripMenuItem.Enabled = false;
                if (сохранитьКакToolStripMenuItem.Enabled == true)
                    SaveAsToolStripMenuItemEnabled = true;
                else
                    SaveAsToolStripMenuItemEnabled = false;
                сохранитьКакToolStripMenuItem.Enabled = false;
                //
                загрузитьВАБАКToolStripMenuItem1.Enabled = false;
                // Full transfers, archives, date, description and analysis all open their own
                // connection, so they stay disabled while polling holds it.
                считатьИзАБАКаToolStripMenuItem.Enabled = false;
                WriteCfgtoolStripButton.Enabled = false;
                ReadCfgtoolStripButton.Enabled = false;
                архивыToolStripMenuItem.Enabled = false;
                ArchivetoolStripButton.Enabled = false;
                загрузитьВАбакТекущуюГруппуToolStripMenuItem.Enabled = false;
                записатьВАбакДатуИВремяToolStripMenuItem.Enabled = false;
                EldazaStrToolStripMenuItem.Enabled = false;
                анализXMLТаблицToolStripMenuItem.Enabled = false;
            }
        }

        /// <summary>
        /// Ends polling. The poll thread clears StatePoll only after a read that returns nonzero,
        /// so this waits for that before closing the connection, and no request is cut off mid-way.
        /// </summary>
        private void StopPoll()
        {
            StopPollCmd = true;
            while (StatePoll == true)
            {
                // DoEvents keeps the window painting and handles queued UI events, including other
                // clicks, while waiting.
                Application.DoEvents();//ждем пока опрос остановится
            }
            Master.Disconnect();
            //
            ОперацииStatusLabel.Text = "опрос остановлен";
            // The connection state is blanked, since there is no connection now.
            СостояниеStatusLabel.Text = "";
            //
            СтартОпросtoolStripButton.Enabled = true;
            стартToolStripMenuItem.Enabled = true;
            СтопОпросtoolStripButton.Enabled = false;
            стопToolStripMenuItem.Enabled = false;
            //
            настройкиToolStripMenuItem.Enabled = true;
            новыйToolStripMenuItem.Enabled = true;
            newcfgtoolStripButton.Enabled = true;
            открытьToolStripMenuItem.Enabled = true;
            opencfgtoolStripButton.Enabled = true;
            // The save toolbar buttons are restored together with their menu items.
            if (SaveToolStripMenuItemEnabled == true)
            {
                сохранитьToolStripMenuItem.Enabled = true;
                savecfgtoolStripButton.Enabled = true;
            }
            if (SaveAsToolStripMenuItemEnabled == true)
            {
                сохранитьКакToolStripMenuItem.Enabled = true;
                saveascfgtoolStripButton.Enabled = true;
            }
            //
            загрузитьВАБАКToolStripMenuItem1.Enabled = true;
            // Also called when polling was never started; it then only disconnects and re-enables
            // the commands.
            считатьИзАБАКаToolStripMenuItem.Enabled = true;
            WriteCfgtoolStripButton.Enabled = true;
            ReadCfgtoolStripButton.Enabled = true;
            архивыToolStripMenuItem.Enabled = true;
            ArchivetoolStripButton.Enabled = true;
            записатьВАбакДатуИВремяToolStripMenuItem.Enabled = true;
            EldazaStrToolStripMenuItem.Enabled = true;
            анализXMLТаблицToolStripMenuItem.Enabled = true;
        }

        private void стартToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StartPoll();
        }

        /// <summary>
        /// Body of the polling thread. Each pass sleeps half the timeout and, while StatePoll is
        /// set, reads one block, shows its values, blinks the state label, sends a pending single
        /// write, moves on to the next block and acknowledges a stop request.
        /// </summary>
        private void DoPollController(Object param)
        {
            ushort pollres = 0;
            // isred only tracks which of the two greens the blinking label shows next.
            bool isred = false;

            DateTime tnow = DateTime.Now;
            // Ticks are 100-nanosecond units; this is the time of the last colour change.
            long tmpticks = tnow.Ticks;
            while (ExitPollThread == false)
            {
                // The sleep also runs while idle, so the thread wakes every half timeout; with a
                // timeout of 1000 it is 500 ms between requests.
                System.Threading.Thread.Sleep(Conn.timeout/2);
                if (StatePoll == true)
                {
                    // PollGroups and pollgrpnum are changed only while StatePoll is false, except
                    // for the reset after a successful write.
                    PollGroup pgr = (PollGroup)PollGroups[pollgrpnum];
                    ushort strreg = pgr.startreg;
                    strreg--;
                    // With a result of 0 neither branch below runs, the same block is retried on
                    // the next pass and a stop request waits.
                    pollres = Master.RefreshRead(Conn.adr, strreg, pgr.regscnt);

                    if (pollres == 2)
                    {
                        // Values come from the library's buffer filled by RefreshRead, addressed
                        // with the register number minus one.
                        foreach (MyTableClass mt in pgr.regs)
                        {
                            ushort mbreg = mt.reg;
                            mbreg--;
                            string stmp = "";
                            switch (mt.type)
                            {
                                case "int":
                                    ushort rtmp = Master.GetReg(mbreg);
                                    stmp = rtmp.ToString();
                                    break;
                                case "float":
                                    // float and double are shown with pt decimal places, the same
                                    // format the editor produces.
                                    float ftmp = Master.GetFloat(mbreg);
                                    stmp = ftmp.ToString("F" + mt.pt);
                                    break;
                                case "ulong":
                                    uint ultmp = Master.GetULong(mbreg);
                                    stmp = ultmp.ToString();
                                    break;
                                case "double":
                                    double dtmp = Master.GetDouble(mbreg);
                                    stmp = dtmp.ToString("F" + mt.pt);
                                    break;
                                case "bmask":
                                    // For bmask, pt is the bit mask; on modification 2 any set bit
                                    // reads as 1, matching options "0" and "1".
                                    ushort mtmp = Master.GetMaskReg(mbreg, mt.pt);
                                    if (mtmp != 0)
                                        if (typecontr == typecontroller.tcrMod2)
                                            mtmp = 1;
                                    stmp = mtmp.ToString();
                                    break;
                            }

                            // Each parameter scans the rows for its tag; rows of collapsed objects
                            // are not in the list and keep their old text.
                            foreach (ListViewItem lvitem in mSubGrouplistView.Items)
                            {
                                if (lvitem.SubItems.Count < 4) //заголовок объекта
                                    continue;
                                string indx = lvitem.SubItems[4].Text; //читаем тэг параметра
                                if (indx == mt.idx)
                                {
                                    foreach (MyTableClass mc in mytable)
                                    {
                                        if (mc.idx == indx)
                                        {
                                            if (mc.options.Count <= 0)
                                                break;
                                            foreach (MyTableOption mo in mc.options)
                                            {
                                                // A value with a matching option is shown by
                                                // caption, exactly as change_value_view does for
                                                // saved values.
                                                if (mo.value == stmp)
                                                {
                                                    stmp = mo.caption;
                                                    break;
                                                }
                                            }
                                            break;
                                        }
                                    }
                                    lvitem.SubItems[1].Text = stmp;
                                    break;
                                }
                            }
                        }
                        // Any successful read clears the error count and shows the link as up.
                        mberrors = 0;
                        СостояниеStatusLabel.Text = "есть связь";
                        tnow = DateTime.Now;
                        // 5,000,000 ticks is 0.5 s, so the label colour alternates at most twice a
                        // second while reads keep succeeding.
                        if ((tnow.Ticks - tmpticks) > 5000000) //усредненение миганий 0.5 сек
                        {
                            tmpticks = tnow.Ticks;
                            if (isred == true)
                            {
                                СостояниеStatusLabel.ForeColor = System.Drawing.Color.YellowGreen;
                                isred = false;
                            }
                            else
                            {
                                СостояниеStatusLabel.ForeColor = System.Drawing.Color.Green;
                                isred = true;
                            }
                        }
                        //если что то записать то записываем
                        if (WriteReg.iswrite == true)
                        {
                            // A pending write is sent only after a successful read, on the
                            // connection already in use.
                            string mytype = WriteReg.type;
                            ushort resreg = WriteReg.reg;
                            resreg--;
                            string voutstr = WriteReg.value;
                            ushort xpt = WriteReg.pt;
                            // Convert.ToByte throws if the device address is above 255.
                            byte myadr = Convert.ToByte(Conn.adr);
                            ushort wretval = 0;
                            switch (mytype)
                            {
                                case "int":
                                    // The texts were already validated by NewValFormExec, so these
                                    // conversions get well-formed numbers.
                                    ushort vshort = Convert.ToUInt16(voutstr);
                                    wretval = Master.WriteReg(myadr, resreg, vshort);
                                    break;
                                case "float":
                                    // The text is in the current culture's format, but the
                                    // separator is swapped again in case it holds the other one.
                                    string s = System.Windows.Forms.Application.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                                    if ((s == ",") && (voutstr.IndexOf('.') != -1))
                                        voutstr = voutstr.Replace(".", ",");
                                    if ((s == ".") && (voutstr.IndexOf(',') != -1))
                                        voutstr = voutstr.Replace(",", ".");
                                    float vfloat = Convert.ToSingle(voutstr);
                                    wretval = Master.WriteFloat(myadr, resreg, vfloat);
                                    break;
                                case "ulong":
                                    uint vuint = Convert.ToUInt32(voutstr);
                                    wretval = Master.WriteULong(myadr, resreg, vuint);
                                    break;
                                case "double":
                                    s = System.Windows.Forms.Application.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                                    if ((s == ",") && (voutstr.IndexOf('.') != -1))
                                        voutstr = voutstr.Replace(".", ",");
                                    if ((s == ".") && (voutstr.IndexOf(',') != -1))
                                        voutstr = voutstr.Replace(",", ".");
                                    double vdouble = Convert.ToDouble(voutstr);
                                    wretval = Master.WriteDouble(myadr, resreg, vdouble);
                                    break;
                                case "bmask":
                                    ushort vmask = Convert.ToUInt16(voutstr);
                                    // Any nonzero value becomes the mask itself: with pt 8, "1"
                                    // sets bit 3 and "0" clears it; WriteMaskReg gets the mask to
                                    // limit which bits change.
                                    if (vmask != 0)
                                        vmask = xpt;
                                    wretval = Master.WriteMaskReg(myadr, resreg, xpt, vmask);
                                    break;
                            }
                            // The request is cleared before the result is checked, so a failed
                            // write is not retried.
                            WriteReg.iswrite = false;
                            if (wretval == 0)
                            {
                                СостояниеStatusLabel.Text = "нет связи";
                                СостояниеStatusLabel.ForeColor = System.Drawing.Color.Red;
                            }
                            else
                            {
                                // After a good write, polling restarts from the first block and
                                // the masks are reapplied two passes later, using the new values.
                                pollviewcnt = 0;
                                pollgrpnum = 0;
                            }
                        }
                    }
                    if (pollres == 1)
                    {
                        // The label turns red only on the sixth failed read in a row; the first
                        // five only count.
                        if (mberrors < 5)
                            mberrors++;
                        else
                        {
                            СостояниеStatusLabel.Text = "нет связи";
                            СостояниеStatusLabel.ForeColor = System.Drawing.Color.Red;
                        }
                    }
                    if (pollres > 0)
                    {
                        // Blocks are visited in order and the index wraps to 0 after the last.
                        if (pollgrpnum < (PollGroups.Count - 1))
                        {
                            pollgrpnum++;
                        }
                        else
                        {
                            pollgrpnum = 0;
                            // The masks are applied on the second wrap, once every block has been
                            // shown at least once.
                            if (pollviewcnt < 1)
                                pollviewcnt++;
                            else if (pollviewcnt == 1)
                            {
                                pollviewcnt = 2;
                                DisableViewRegs();
                                ChangeViewRegs();
                            }
                        }
                    }
                    // A stop is acknowledged only after a request completed with a nonzero result,
                    // which is what StopPoll waits for.
                    if ((StopPollCmd == true) && (pollres > 0))
                        StatePoll = false;
                }
            }
        }

        /// <summary>
        /// Applies the view masks to the rows. First every row is enabled again, then for each mask
        /// whose controlling row shows the mask value, its listed registers are greyed and their
        /// entries made view-read-only. Example: register "+3" with regbase 1000 and value "0"
        /// greys "+4" when row 1003 shows "0".
        /// </summary>
        private void DisableViewRegs()
        {
            foreach (ListViewItem lvitem in mSubGrouplistView.Items)
            {
                if (lvitem.SubItems.Count < 4) //нет тэга (заголовок объекта)
                    continue;
                //найдем в таблице разрешаемый параметр
                string tg = lvitem.SubItems[4].Text;
                // Every entry loses its mask flag before the masks are applied again.
                foreach (MyTableClass itm in mytable)
                {
                    if (itm.idx == tg)
                    {
                        itm.viewreadonly_ = false;
                        // Rows that are read-only by the map keep their colour.
                        if (itm.readonly_ == true)
                            break;
                        //разрешаем конфигурацию
                        lvitem.ForeColor = System.Drawing.Color.Black;
                        break;
                    }
                }
            }
            //просматриваем все маски просмотра
            if (JSONView == null)
                return;
            // The mask part is skipped entirely when the mask file did not load.
            foreach (viewaction va in JSONView.viewactions)
            {
                int xreg = 0;
                // "+N" is relative to the group on screen, so the same mask file serves every
                // instance of a layout.
                if (string.Compare(va.register, 0, "+", 0, 1) == 0)
                    xreg = subgroupregbase + Convert.ToInt32(va.register.Substring(1));
                else
                    xreg = Convert.ToInt32(va.register);
                foreach (ListViewItem lvitem in mSubGrouplistView.Items)
                {
                    if (lvitem.SubItems.Count < 4) //нет тэга (заголовок объекта)
                        continue;
                    // Only the first row with the controlling register is considered; masks for
                    // registers not in this group do nothing.
                    int curreg = Convert.ToInt32(lvitem.SubItems[2].Text);
                    if (curreg == xreg)
                    {
                        string s = lvitem.SubItems[1].Text;
                        // The comparison uses the shown text, so for parameters with options the
                        // mask value must be the caption.
                        if (s != va.value) //не совпали значения
                            break;
                        //делаем регистры ReadOnly
                        foreach (string vd in va.disableregs)
                        {
                            // Disabled registers use the same "+N" rule as the controlling
                            // register.
                            int tmpreg = 0;
                            if (string.Compare(vd, 0, "+", 0, 1) == 0)
                                tmpreg = subgroupregbase + Convert.ToInt32(vd.Substring(1));
                            else
                                tmpreg = Convert.ToInt32(vd);
                            foreach (ListViewItem tmplv in mSubGrouplistView.Items)
                            {
                                if (tmplv.SubItems.Count < 4) //нет тэга (заголовок объекта)
                                    continue;
                                int tmpcurreg = Convert.ToInt32(tmplv.SubItems[2].Text);
                                // Only the first row with each disabled register is greyed.
                                if (tmpcurreg == tmpreg)
                                {
                                    // The grey colour is the visible sign; the flag below is what
                                    // NewValFormExec checks.
                                    tmplv.ForeColor = System.Drawing.Color.LightGray;
                                    //найдем в таблице запрещаемый параметр
                                    string tg = tmplv.SubItems[4].Text;
                                    foreach (MyTableClass itm in mytable)
                                    {
                                        if (itm.idx == tg)
                                        {
                                            //запрещаем конфигурацию
                                            itm.viewreadonly_ = true;
                                            break;
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Modification 2 only, with a caption mask file. A row's caption in column 5 has the form
        /// "A(B)". When the controlling register shows the mask value, the row is titled A.
        /// Otherwise it is titled B. An empty value, meaning nothing read, leaves the titles as they
        /// are.
        /// </summary>
        private void ChangeViewRegs()
        {
            // Modification 1 has no caption masks, and modification 2 uses them only when the
            // optional file was found.
            if ((typecontr == typecontroller.tcrMod1) || (JSONViewCap == null))
                return;
            //просматриваем маски просмотра подписей
            foreach (viewaction va in JSONViewCap.viewactions)
            {
                foreach (ListViewItem lvitem in mSubGrouplistView.Items)
                {
                    if (lvitem.SubItems.Count < 4) //нет тэга (заголовок объекта)
                        continue;
                    // Column 2 holds the computed register; a row with non-numeric text there
                    // would make Convert throw.
                    int curcapreg = Convert.ToInt32(lvitem.SubItems[2].Text);
                    int capreg = 0;
                    if (string.Compare(va.register, 0, "+", 0, 1) == 0)
                        capreg = subgroupregbase + Convert.ToInt32(va.register.Substring(1));
                    else
                        capreg = Convert.ToInt32(va.register);
                    if (curcapreg == capreg)
                    {
                        string s = lvitem.SubItems[1].Text;
                        // An empty value means nothing was read yet, so the titles are left as
                        // they are.
                        if (s == "") //ошибка чтения
                            break;
                        bool isok = false;
                        // The comparison uses the shown text, i.e. the caption for parameters with
                        // options.
                        if (s == va.value) //совпали значения
                            isok = true;
                        //перебираем все регистры в группе
                        foreach (string rg in va.disableregs)
                        {
                            foreach (ListViewItem tmplv in mSubGrouplistView.Items)
                            {
                                if (tmplv.SubItems.Count < 4) //нет тэга (заголовок объекта)
                                    continue;
                                int curreg = Convert.ToInt32(tmplv.SubItems[2].Text);
                                int tmpreg = 0;
                                if (string.Compare(rg, 0, "+", 0, 1) == 0)
                                    tmpreg = subgroupregbase + Convert.ToInt32(rg.Substring(1));
                                else
                                    tmpreg = Convert.ToInt32(rg);
                                // Every row on a listed register is retitled, not only the first.
                                if (curreg == tmpreg)
                                {
                                    // Column 5 keeps the raw name from the map, so the title can
                                    // be rebuilt any number of times. Every listed row needs both
                                    // "(" and ")" in it, otherwise Remove or Substring throws.
                                    string capstr = tmplv.SubItems[5].Text;
                                    int pos = capstr.IndexOf('(');
                                    // "Flow(Volume)" becomes "Flow" when the value matches and
                                    // "Volume" when it does not.
                                    if (isok == true) //убираем скобки
                                        capstr = capstr.Remove(pos);
                                    else //выделяем в скобки
                                    {
                                        capstr = capstr.Substring(pos + 1);
                                        int epos = capstr.IndexOf(')');
                                        capstr = capstr.Remove(epos);
                                    }
                                    tmplv.SubItems[0].Text = capstr;
                                }
                            }
                        }
                        // Only the first row with the controlling register is handled for each
                        // mask.
                        break;
                    }
                }
            }
        }

        private void стопToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StopPoll();
        }

        private void СтартОпросtoolStripButton_Click(object sender, EventArgs e)
        {
            StartPoll();
        }

        private void СтопОпросtoolStripButton_Click(object sender, EventArgs e)
        {
            StopPoll();
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The poll thread notices this after its current sleep and request and then ends.
            ExitPollThread = true;
        }

        /// <summary>
        /// Shows the settings dialog on copies of the current values, so Cancel changes nothing. OK
        /// applies them and saves them to prgsett.xml.
        /// </summary>
        private void настройкиToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SettingsForm prgsett = new SettingsForm();
            prgsett.typecontr_ = typecontr;
            prgsett.Conn_.type = Conn.type;
            prgsett.Conn_.timeout = Conn.timeout;
            prgsett.Conn_.adr = Conn.adr;
            prgsett.Conn_.Com.port = Conn.Com.port;
            prgsett.Conn_.Com.speed = Conn.Com.speed;
            prgsett.Conn_.IP.adr = Conn.IP.adr;
            prgsett.Conn_.IP.port = Conn.IP.port;
            if (prgsett.ShowDialog() == DialogResult.OK)
            {
                // A change of modification reloads the map and rebuilds the rows; myconfig is kept
                // as it is.
                if (typecontr != prgsett.typecontr_)
                {
                    typecontr = prgsett.typecontr_;
                    ChangeTypeController();
                }

                Conn.type = prgsett.Conn_.type;
                Conn.timeout = prgsett.Conn_.timeout;
                Conn.adr = prgsett.Conn_.adr;
                Conn.Com.port = prgsett.Conn_.Com.port;
                Conn.Com.speed = prgsett.Conn_.Com.speed;
                Conn.IP.adr = prgsett.Conn_.IP.adr;
                Conn.IP.port = prgsett.Conn_.IP.port;
                // Settings are saved only on OK.
                SavePrgSettings();
            }
        }

        private void выходToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Writes the edited values of the group on screen: connects, builds blocks of only the
        /// parameters with val, stages each value into the library's buffer, sends each block with
        /// UpdateRegs, stops at the first failed block, disconnects and clears every val.
        /// </summary>
        private void загрузитьВАбакТекущуюГруппуToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ushort cnktst = ConnectToController();
            if (cnktst > 0)
            {
                // Blocks contain only edited parameters, so registers between two edits are sent
                // only if they fall within a contiguous block.
                CreatePollGroups(mytable, true, 100); //создаем группы регистров для записи
                pollgrpnum = 0;  //первый опрос
                mberrors = 0;  //ошибок опроса нет
                int cnt = 0;
                // With no edited values no block exists, ret keeps 0 and the error message is
                // shown.
                ushort ret = 0;
                foreach (PollGroup pgrp in PollGroups)
                {
                    byte myadr = Convert.ToByte(Conn.adr);
                    foreach (MyTableClass mt in pgrp.regs)
                    {
                        string mytype = mt.type;
                        ushort resreg = mt.reg;
                        resreg--;
                        string voutstr = mt.val;
                        ushort xpt = mt.pt;
                        switch (mytype)
                        {
                            case "int":
                                ushort vshort = Convert.ToUInt16(voutstr);
                                // Set calls only stage values; nothing is sent until UpdateRegs
                                // for the block.
                                Master.SetReg(resreg, vshort);
                                break;
                            case "float":
                                string s = System.Windows.Forms.Application.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                                if ((s == ",") && (voutstr.IndexOf('.') != -1))
                                    voutstr = voutstr.Replace(".", ",");
                                if ((s == ".") && (voutstr.IndexOf(',') != -1))
                                    voutstr = voutstr.Replace(",", ".");
                                float vfloat = Convert.ToSingle(voutstr);
                                Master.SetFloat(resreg, vfloat);
                                break;
                            case "ulong":
                                uint vuint = Convert.ToUInt32(voutstr);
                                Master.SetULong(resreg, vuint);
                                break;
                            case "double":
                                s = System.Windows.Forms.Application.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                                if ((s == ",") && (voutstr.IndexOf('.') != -1))
                                    voutstr = voutstr.Replace(".", ",");
                                if ((s == ".") && (voutstr.IndexOf(',') != -1))
                                    voutstr = voutstr.Replace(",", ".");
                                double vdouble = Convert.ToDouble(voutstr);
                                Master.SetDouble(resreg, vdouble);
                                break;
                            case "bmask":
                                ushort vmask = Convert.ToUInt16(voutstr);
                                // As in the poll thread, a nonzero bmask value becomes the mask
                                // from pt.
                                if (vmask != 0)
                                    vmask = xpt;
                                Master.SetMaskReg(resreg, xpt, vmask);
                                break;
                        }
                        // The count includes parameters of a block that then fails to send.
                        cnt++;
                    }
                    ushort strreg = pgrp.startreg;
                    strreg--;
                    // The block's first register minus one and its counted width are sent in one
                    // request.
                    ret = Master.UpdateRegs(myadr, strreg, pgrp.regscnt);
                    if (ret == 0)
                        break;
                }
                Master.Disconnect();
                //
                foreach (MyTableClass mt in mytable)
                {
                    // Edits are cleared even after a failure, so the next group write sends only
                    // values edited after this one.
                    mt.val = null;
                }
                if (ret == 0)
                {
                    MessageBox.Show("Ошибка при записи группы!");
                    return;
                }
                else
                    MessageBox.Show("Запись группы успешна.Записано " + cnt.ToString() + " параметров");
            }
        }

        //загрузка с контроллера
        private ArrayList CreateAllTable(bool analize)
        {
            // Builds MyTableClass entries for every parameter of every mgroup. For transfers it
            // leaves out readonly and noconfig parameters; with analize it keeps them and also
            // appends one AllTableRecord per parameter to allreparr.
            ArrayList table = new ArrayList();
            foreach (XmlNode mgroup in root.FirstChild.ChildNodes)
            {
                if (mgroup.Name == "mgroup")
                {
                    //читаем базовый адрес
                    ushort regbase = Convert.ToUInt16(mgroup.Attributes["regbase"].Value);
                    string sobjnum = null;
                    //ищем группу с базой типов остальных групп
                    XmlNode msubgroup = null;
                    XmlAttribute attr_typebase;
                    attr_typebase = mgroup.Attributes["typebase"];
                    // Layout and instance number are resolved as in change_subgroup_view.
                    if (attr_typebase != null)
                    {
                        foreach (XmlNode msg in root.FirstChild.ChildNodes)
                        {
                            if (msg.Name == attr_typebase.Value)
                            {
                                msubgroup = msg;
                                break;
                            }
                        }
                        //ищем количество объектов в группе
                        XmlAttribute attr_objnum;
                        attr_objnum = mgroup.Attributes["objnum"];
                        if (attr_objnum != null)
                        {
                            sobjnum = attr_objnum.Value;
                        }
                    }
                    else
                        msubgroup = mgroup;
                    if (msubgroup != null)
                    {
                        //перебираем объекты
                        ushort resreg = 0;
                        // These locals outlive each parameter, but every field is set again before
                        // use.
                        string partype = "";
                        ushort pt = 0;
                        foreach (XmlNode objnum in msubgroup.ChildNodes)
                        {
                            //перебираем подгруппы
                            ushort regsubbase = 0;
                            XmlAttribute attr_subbase;
                            // regsubbase gives an object its own offset inside the group; the text
                            // after its first character is parsed, so "+40" gives 40. Without it
                            // the offset is 0.
                            attr_subbase = objnum.Attributes["regsubbase"];
                            if (attr_subbase != null)
                                regsubbase = Convert.ToUInt16(attr_subbase.Value.Substring(1));
                            //
                            foreach (XmlNode subgroup in objnum.ChildNodes)
                            {
                                //если только чтение или не записываемый параметр
                                XmlAttribute attr_readonly;
                                attr_readonly = subgroup.Attributes["readonly"];
                                XmlAttribute attr_noconfig;
                                attr_noconfig = subgroup.Attributes["noconfig"];
                                // Both attributes are checked only for presence; analize overrides
                                // both checks.
                                if ((attr_readonly == null) || (analize == true))
                                    if ((attr_noconfig == null) || (analize == true))
                                    { //читаем адрес
                                        string rs = subgroup["address"].InnerText;
                                        // Three address forms: "N" absolute, "+N" relative to
                                        // regbase, "++N" relative to regbase plus regsubbase. With
                                        // regbase 2000 and regsubbase "+40", "++3" gives 2043 and
                                        // "+3" gives 2003.
                                        if (string.Compare(rs, 0, "+", 0, 1) == 0)
                                        {
                                            resreg = regbase;
                                            if (string.Compare(rs.Substring(1), 0, "+", 0, 1) == 0)
                                            {
                                                resreg += regsubbase;
                                                resreg += Convert.ToUInt16(rs.Substring(2));
                                            }
                                            else
                                            {
                                                resreg = regbase;
                                                resreg += Convert.ToUInt16(rs.Substring(1));
                                            }
                                        }
                                        else
                                            resreg = Convert.ToUInt16(rs);
                                        partype = subgroup["type"].InnerText;
                                        MyTableClass mt = new MyTableClass();
                                        mt.reg = resreg; mt.type = partype;
                                        pt = Convert.ToUInt16(subgroup["point"].InnerText);
                                        mt.pt = pt;
                                        //выбираем тэг
                                        XmlAttribute attr_tag = subgroup.Attributes["tag"];
                                        // A parameter without a tag ends this object's loop, so
                                        // the rest of its parameters are left out without a
                                        // message.
                                        if (attr_tag == null)
                                        {
                                            break;
                                        }
                                        string symtag = attr_tag.Value;
                                        // Tags get the same "_objnum" suffix as on screen, so they
                                        // match saved configurations.
                                        if (sobjnum != null)
                                        {
                                            symtag += '_' + sobjnum;
                                        }
                                        mt.idx = symtag;
                                        //варианты значения
                                        mt.options.Clear();
                                        XmlNode option_nodes = null;
                                        //проверяем на общий тип
                                        XmlAttribute attr_opttype;
                                        attr_opttype = subgroup.Attributes["optypebase"];
                                        // Shared options are found as in change_subgroup_view and
                                        // throw the same way if the named node is missing.
                                        if (attr_opttype != null)
                                        {
                                            string sxpath = "//" + attr_opttype.Value;
                                            XmlNode opttype = root.SelectSingleNode(sxpath);
                                            option_nodes = opttype.SelectSingleNode("options");
                                        }
                                        else
                                            option_nodes = subgroup.SelectSingleNode("options");
                                        //добавляем варианты в таблицу
                                        string opstr = "";
                                        if (option_nodes != null)
                                        {
                                            foreach (XmlNode option in option_nodes.ChildNodes)
                                            {
                                                MyTableOption to = new MyTableOption();
                                                to.caption = option.Attributes["caption"].Value;
                                                to.value = option.Attributes["value"].Value;
                                                mt.options.Add(to);
                                                if (opstr != "")
                                                    opstr += ", ";
                                                // Builds a readable list for analysis, e.g. "0=Off,
                                                // 1=On".
                                                opstr += to.value + "=" + to.caption;
                                            }
                                        }
                                        // Added whether or not analize is set; the table is
                                        // returned either way.
                                        table.Add(mt);
                                        //если анализ XML
                                        if (analize == true)
                                        {
                                            //описание объекта
                                            AllTableRecord atr = new AllTableRecord();
                                            // Records hold text only: group caption, object
                                            // caption, parameter name and register.
                                            atr.grp = mgroup.Attributes["caption"].Value;
                                            atr.subgrp = objnum.Attributes["caption"].Value;
                                            atr.prm = subgroup["pName"].InnerText;
                                            atr.reg = resreg.ToString();
                                            //
                                            string outtype = subgroup["type"].InnerText;
                                            ushort outpoint = Convert.ToUInt16(subgroup["point"].InnerText);
                                            // Finds the highest set bit of point, scanning down
                                            // from bit 15. For point "16" (0x10) it stops with
                                            // bitnum 4, and bmask shows as "int(bit4)".
                                            ushort bitnum = 15;
                                            for (ushort bs = 0x8000; bs > 0; bs >>= 1)
                                            {
                                                if ((bs & outpoint) > 0)
                                                    break;
                                                bitnum--;
                                            }
                                            if (outtype == "bmask")
                                            {
                                                outtype = "int(bit" + bitnum.ToString() + ")";
                                            }
                                            // Other types keep their name from the map.
                                            atr.type = outtype;
                                            atr.pt = subgroup["point"].InnerText;
                                            atr.opt = opstr;
                                            atr.idx = symtag;
                                            allreparr.Add(atr);
                                        }
                                    }
                            }
                        }
                    }
                }
            }
            return table;
        }

        /// <summary>
        /// Reads the whole configuration from the controller. The exchange form gets PollGroups,
        /// whose regs are the MyTableClass objects of table, so the values it stores there are read
        /// back from table below.
        /// </summary>
        private void ReadConfigFromEldaza()
        {
            ushort cnktst = ConnectToController();
            if (cnktst > 0)
            {
                ArrayList table = CreateAllTable(false);
                // Read blocks cover every writable parameter of every group, up to about 100
                // registers each.
                CreatePollGroups(table, false, 100);

                CfgExchEldazaForm chtcfg = new CfgExchEldazaForm();
                chtcfg.Text = "Считать конфигурацию из Абака";
                chtcfg.typecontr_ = typecontr;
                chtcfg.PollGroups_ = PollGroups;
                chtcfg.Conn_ = Conn;
                chtcfg.Master_ = Master;
                chtcfg.IsWrite = false;
                if (chtcfg.ShowDialog() == DialogResult.OK)
                {
                    // On OK the read values replace the current configuration entirely, including
                    // any unsaved edits.
                    myconfig.Clear();
                    foreach (MyTableClass mt in table)
                    {
                        SaveParam mnewt = new SaveParam();
                        mnewt.idx = mt.idx;
                        mnewt.newval = mt.val;
                        myconfig.Add(mnewt);
                    }
                    //
                    change_value_view(myconfig);
                    //выводим на экран
                    CfgSaveDialogForm savedialog = new CfgSaveDialogForm();
                    // Saving asks for a new name through Save As, so the file read from the
                    // controller does not overwrite the open file without a prompt.
                    if (savedialog.ShowDialog() == DialogResult.OK)
                    {
                        SaveAsCfgFile();
                    }
                }
                // The connection is closed whether or not the read was confirmed.
                Master.Disconnect();
            }
        }

        //запись в контроллер
        private void WriteConfigToEldaza()
        {
            // Writes a whole configuration to the controller. Only the nalad role may do so; the
            // configuration comes from myconfig, optionally loaded from a file first.
            if (mysecur.isnalad == false)
            {
                MessageBox.Show("Редактирование запрещено!");
                return;
            }
            CfgLoadDialogForm loaddialog = new CfgLoadDialogForm();
            if (loaddialog.ShowDialog() == DialogResult.OK)
            {
                // When the user chooses a file, a cancelled or failed open ends the write before
                // any connection is made.
                if ((loaddialog.cfgfromfile == true) && (OpenCfgFile() == false))
                    return;
                ushort cnktst = ConnectToController();
                if (cnktst > 0)
                {
                    ArrayList table = CreateAllTable(false);
                    //ищем в таблице нужный параметр
                    foreach (MyTableClass mt in table)
                    {
                        // Values are matched by tag; if myconfig held a tag twice the last one
                        // would win.
                        foreach (SaveParam si in myconfig)
                        {
                            if (mt.idx == si.idx)
                            {
                                mt.val = si.newval;
                            }
                        }
                    }
                    // Parameters with no saved value get no val and are left out of the write
                    // blocks.
                    CreatePollGroups(table, true, 100);
                    CfgExchEldazaForm chtcfg = new CfgExchEldazaForm();
                    chtcfg.Text = "Записать конфигурацию в Абак";
                    chtcfg.PollGroups_ = PollGroups;
                    chtcfg.Conn_ = Conn;
                    chtcfg.Master_ = Master;
                    chtcfg.IsWrite = true;
                    if (chtcfg.ShowDialog() == DialogResult.OK)
                    {
                        MessageBox.Show("Все настройки записаны успешно");
                    }
                    // Disconnects whether or not the write was confirmed.
                    Master.Disconnect();
                }
            }
        }

        private void считатьИзАБАКаToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ReadConfigFromEldaza();
        }

        private void загрузитьВАБАКToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            WriteConfigToEldaza();
        }

        /// <summary>
        /// Fills arhcols' caption, summary flag and columns from the archive node whose num equals
        /// numarh, or from the layout node its typebase names. Each column takes pName, point and
        /// sumflag, where any value above 0 means true.
        /// </summary>
        private void GetArhColsFromXml(ushort numarh)
        {
            foreach (XmlNode mgroup in root.FirstChild.ChildNodes)
            {
                if (mgroup.Name == "archive")
                {
                    // Every archive node needs a numeric num attribute; the scan stops at the
                    // first match whose layout exists.
                    int xnum = Convert.ToInt32(mgroup.Attributes["num"].Value);
                    if (numarh == xnum)
                    {
                        //ищем группу записей
                        arhcols.caption = mgroup.Attributes["caption"].Value;
                        XmlNode msubgroup = null;
                        XmlAttribute attr_typebase;
                        attr_typebase = mgroup.Attributes["typebase"];
                        if (attr_typebase != null)
                        {
                            foreach (XmlNode msg in root.FirstChild.ChildNodes)
                            {
                                if (msg.Name == attr_typebase.Value)
                                {
                                    msubgroup = msg;
                                    break;
                                }
                            }
                        }
                        else
                            msubgroup = mgroup;
                        //если есть записи
                        if (msubgroup != null)
                        {
                            // The layout node must carry a numeric summary attribute.
                            int xsumflag = Convert.ToInt32(msubgroup.Attributes["summary"].Value);
                            if (xsumflag > 0)
                                arhcols.summary = true;
                            else
                                arhcols.summary = false;
                            //
                            arhcols.columns.Clear();
                            foreach (XmlNode n in msubgroup.ChildNodes)
                            {
                                ArhColumn af = new ArhColumn();
                                af.Name = n["pName"].InnerText;
                                af.point = Convert.ToInt32(n["point"].InnerText);
                                int xflag = Convert.ToInt32(n["sumflag"].InnerText);
                                if (xflag > 0)
                                    af.sumflag = true;
                                else
                                    af.sumflag = false;
                                arhcols.columns.Add(af);
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the log column descriptions for the current modification. The file is read as code
        /// page 1251 and its lines are joined without separators before deserialising, so JSON
        /// strings must not span lines. On error the message is shown and JSONLog keeps its
        /// previous value.
        /// </summary>
        private void GetLogDataFromJSON()
        {
            string JSONString = "";
            string jsonfile = "logs_eldaza_m1.jsn";
            if (typecontr == typecontroller.tcrMod2)
                jsonfile = "logs_eldaza_m2.jsn";
            jsonfile = System.Windows.Forms.Application.StartupPath + "\\" + jsonfile;
            try
            {
                using (StreamReader sr = new StreamReader(jsonfile, Encoding.GetEncoding(1251)))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                       JSONString += line;
                    }
                    JSONLog = JsonConvert.DeserializeObject<JSONLogData>(JSONString);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Same reading pattern as GetLogDataFromJSON; on error JSONView keeps its previous value,
        /// null before the first successful load.
        /// </summary>
        private void GetViewDataFromJSON()
        {
            string JSONString = "";
            string jsonfile = "view_eldaza_m1.jsn";
            if (typecontr == typecontroller.tcrMod2)
                jsonfile = "view_eldaza_m2.jsn";
            jsonfile = System.Windows.Forms.Application.StartupPath + "\\" + jsonfile;
            try
            {
                using (StreamReader sr = new StreamReader(jsonfile, Encoding.GetEncoding(1251)))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        JSONString += line;
                    }
                    JSONView = JsonConvert.DeserializeObject<JSONViewData>(JSONString);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// The caption mask file is optional: the folder's .jsn files are listed and compared with
        /// the expected full path, and a missing file is skipped without a message. JSONViewCap
        /// then keeps whatever it held.
        /// </summary>
        private void GetViewCapDataFromJSON()
        {
            string JSONString = "";
            string jsonfile = "viewcap_eldaza_m1.jsn";
            if (typecontr == typecontroller.tcrMod2)
                jsonfile = "viewcap_eldaza_m2.jsn";
            jsonfile = Path.Combine(System.Windows.Forms.Application.StartupPath, jsonfile);
            //пытаемся найти такой файл
            string[] files = Directory.GetFiles(System.Windows.Forms.Application.StartupPath, "*" + ".jsn");
            bool isFind = false;
            foreach (string file in files)
            {
                // The match must be exact, because Path.Combine builds the same form that
                // Directory.GetFiles returns for this folder.
                if (file.CompareTo(jsonfile) == 0)
                {
                    isFind = true;
                    break;
                }
            } //если не нашли то пропускаем
            if (isFind == false)
                return;
            try
            {
                using (StreamReader sr = new StreamReader(jsonfile, Encoding.GetEncoding(1251)))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        JSONString += line;
                    }
                    JSONViewCap = JsonConvert.DeserializeObject<JSONViewData>(JSONString);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// The about box shows the program and map versions.
        /// </summary>
        private void оПрограммеToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox1 about = new AboutBox1();
            about.swver = gSWversion;
            about.xbasever = gxbaseversion;
            about.ShowDialog();
        }

        private void парольToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Role flags change only on OK; Cancel keeps the current roles.
            PassForm passfrm = new PassForm();
            passfrm.mysecur_ = mysecur;
            if (passfrm.ShowDialog() == DialogResult.OK)
            {
                mysecur.isoper = passfrm.isoper;
                mysecur.isnalad = passfrm.isnalad;
                mysecur.isadmin = passfrm.isadmin;
                // Administrators see the tag column, which is kept at width 0 otherwise.
                if (mysecur.isadmin == true)
                    mSubGrouplistView.Columns[4].Width = 200;
                else
                    mSubGrouplistView.Columns[4].Width = 0;
            }
        }

        private void Form1_Shown(object sender, EventArgs e)
        {
            PassForm passfrm = new PassForm();
            passfrm.mysecur_ = mysecur;
            // Same dialog as the password menu, shown when the window first appears; cancelling it
            // closes the form, and closing also ends the poll thread.
            if (passfrm.ShowDialog() == DialogResult.OK)
            {
                mysecur.isoper = passfrm.isoper;
                mysecur.isnalad = passfrm.isnalad;
                mysecur.isadmin = passfrm.isadmin;
                if (mysecur.isadmin == true)
                    mSubGrouplistView.Columns[4].Width = 200;
                else
                    mSubGrouplistView.Columns[4].Width = 0;
            }
            else
                Close();
        }

        private void ReadCfgtoolStripButton_Click(object sender, EventArgs e)
        {
            ReadConfigFromEldaza();
        }

        private void WriteCfgtoolStripButton_Click(object sender, EventArgs e)
        {
            WriteConfigToEldaza();
        }

        /// <summary>
        /// Resolves a tag to its register. An absolute address is returned as it is. For "+N", iter
        /// -1 adds the regbase of the nearest ancestor that has one; another iter finds the mgroup
        /// whose typebase is the nearest ancestor not named msubgroup and whose objnum equals iter.
        /// Returns 0 if no param carries the tag.
        /// </summary>
        private ushort GetAddressFromTag(string stag, short iter)
        {
            ushort ret = 0;
            string sxpath;
            // Only the first param with this tag anywhere in the map is used.
            sxpath = "//param[@tag=" + "'" + stag + "'" + "]";
            XmlNode n = root.SelectSingleNode(sxpath);
            if (n != null)
            {
                string s = n.SelectSingleNode("address").InnerText;
                // Any "+" marks a relative address; the number is then read after the first
                // character.
                if (s.IndexOf('+') < 0)
                {
                    ret = Convert.ToUInt16(s);
                    return ret;
                }
                //ищем регистр базы
                ushort baserg = 0;
                for ( ; ;)
                {
                    n = n.ParentNode;
                    if (n == null)
                        break;
                    if (iter == -1)
                    {
                        // Ancestors without regbase are skipped and the walk continues upward.
                        XmlAttribute xabReg = n.Attributes["regbase"];
                        if (xabReg != null)
                        { //нашли такой параметр
                            baserg = Convert.ToUInt16(xabReg.Value);
                            break;
                        }
                        else //плохой объект
                            continue;
                    }
                    else
                    {
                        if (n.Name != "msubgroup")
                        { //нашли выше объект
                            string gtype = n.Name;
                            // Example: iter 2 and ancestor element "line" select
                            // mgroup[@typebase='line' and @objnum='2']; with regbase 3000 and
                            // address "+7" the result is 3007.
                            sxpath = "//mgroup[@typebase="
                                + "'" + gtype + "'"
                                + " and @objnum=" + "'" + iter + "'"
                                + "]";
                            XmlNode xnobj;
                            xnobj = root.SelectSingleNode(sxpath);
                            // No such mgroup gives a null reference here.
                            baserg = Convert.ToUInt16(xnobj.Attributes["regbase"].Value);
                            break;
                        }
                    }
                }
                ret = Convert.ToUInt16(s.Substring(1));
                ret += baserg;
            }
            return ret;
        }

        /// <summary>
        /// Returns the point value of the first param with the tag, or 0 when there is none.
        /// </summary>
        private ushort GetPointFromTag(string stag, short iter)
        {
            ushort ret = 0;
            string sxpath;
            sxpath = "//param[@tag=" + "'" + stag + "'" + "]";
            XmlNode n = root.SelectSingleNode(sxpath);
            if (n != null)
            {
                string s = n.SelectSingleNode("point").InnerText;
                ret = Convert.ToUInt16(s);
            }
            return ret;
        }

        /// <summary>
        /// Turns a raw register value into its option caption, looking in the param's own options
        /// or in the shared node named by optypebase. Returns an empty string when nothing matches,
        /// which callers treat as a failed read.
        /// </summary>
        private string GetCaptionFromTagValue(string stag, short iter, ushort tagvalue )
        {
            string ret = "";
            string sxpath;
            sxpath = "//param[@tag=" + "'" + stag + "'" + "]";
            XmlNode parnode = root.SelectSingleNode(sxpath);
            if (parnode != null) {
                XmlAttribute xabOpt = parnode.Attributes["optypebase"];
                XmlNode resnode = null;
                if (xabOpt == null)
                {
                    sxpath = "options/option[@value=" + "'" + tagvalue.ToString() + "'" + "]";
                    resnode = parnode.SelectSingleNode(sxpath);
                }
                else
                {
                    string basedir = xabOpt.Value;
                    // Here the shared node is searched for an option at any depth, not only under
                    // a direct options child.
                    sxpath = "//" + basedir + "//option[@value=" + "'" + tagvalue.ToString() + "'" + "]";
                    resnode = root.SelectSingleNode(sxpath);
                }
                if (resnode != null)
                {
                    XmlAttribute xabtag = resnode.Attributes["caption"];
                    if (xabtag != null)
                        ret = xabtag.Value;
                }
            }
            return ret;
        }

        /// <summary>
        /// Opens the date and time form on a fresh connection, with a fixed start register for each
        /// modification; the tag lookup runs only for any other typecontr value. The connection is
        /// closed after the form.
        /// </summary>
        private void записатьВАбакДатуИВремяToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ushort cnktst = ConnectToController();
            if (cnktst > 0)
            {
                DateTimeForm dtform = new DateTimeForm();
                dtform.typecontr_ = typecontr;
                dtform.Conn_ = Conn;
                dtform.Master_ = Master;
                dtform.mysecur_ = mysecur;
                if (typecontr == typecontroller.tcrMod1)
                    dtform.startreg_ = 909;
                else if (typecontr == typecontroller.tcrMod2)
                    dtform.startreg_ = 2208;
                else
                    dtform.startreg_ = GetAddressFromTag("HOUR", -1);
                dtform.ShowDialog();
                Master.Disconnect();
            }
            else
            {
                // Without a connection the form is not shown.
                MessageBox.Show("Нет соединения!");
            }
        }

        private void newcfgtoolStripButton_Click(object sender, EventArgs e)
        {
            NewCfgFile();
        }

        private void opencfgtoolStripButton_Click(object sender, EventArgs e)
        {
            OpenCfgFile();
        }

        private void savecfgtoolStripButton_Click(object sender, EventArgs e)
        {
            SaveCfgFile();
        }

        private void saveascfgtoolStripButton_Click(object sender, EventArgs e)
        {
            SaveAsCfgFile();
        }

        /// <summary>
        /// Starts help.chm from the current directory; a failure to start shows the system error
        /// dialog and then the exception message.
        /// </summary>
        private void справкаToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process helpproc = new System.Diagnostics.Process();
                helpproc.StartInfo.ErrorDialog = true;
                helpproc.StartInfo.FileName = "help.chm";
                helpproc.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Opens the description editor on a fresh connection. Only modification 2 gets a start
        /// register, found by tag and lowered by one like every address passed to Master; for
        /// modification 1 the form keeps its own default.
        /// </summary>
        private void редактироватьСтрокуОписанияАбакToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ushort cnktst = ConnectToController();
            if (cnktst > 0)
            {
                EldazaStringForm editstr = new EldazaStringForm();
                editstr.typecontr_ = typecontr;
                editstr.Conn_ = Conn;
                editstr.Master_ = Master;
                editstr.mysecur_ = mysecur;
                if (typecontr == typecontroller.tcrMod2)
                {
                    editstr.startreg_ = GetAddressFromTag("INFO_STRING", -1);
                    editstr.startreg_--;
                }
                editstr.ShowDialog();
                Master.Disconnect();
            }
            else
            {
                MessageBox.Show("Нет соединения!");
            }
        }

        /// <summary>
        /// Toggles an object header. Collapsing moves the rows below the header, up to the next
        /// header, into a CollapseGroup and removes them from the list. Expanding puts them back
        /// right after the header in the same order.
        /// </summary>
        private void collapse_expand_group()
        {
            //находим индекс группы
            int itemnum = this.mSubGrouplistView.SelectedItems[0].Index;
            // itemnum starts at the first row after the header; expanding inserts from there too.
            itemnum += 1;
            if (mSubGrouplistView.SelectedItems[0].ImageIndex == 0)
            {
                CollapseGroup cgrp = new CollapseGroup();
                cgrp.grp = this.mSubGrouplistView.SelectedItems[0];
                //удаляем все элементы с этим же адресом в группе
                for (; itemnum < mSubGrouplistView.Items.Count; itemnum++)
                {
                    // The next header row, with fewer than 4 sub-items, ends the object's rows.
                    if (mSubGrouplistView.Items[itemnum].SubItems.Count < 4)
                        break;
                    cgrp.gitems.Add(mSubGrouplistView.Items[itemnum]);
                }
                // Removed rows live only in clgrparr until expanded, so the poll thread, the masks
                // and change_value_view do not see them meanwhile.
                clgrparr.Add(cgrp);
                foreach (ListViewItem sitem in cgrp.gitems)
                {
                    foreach (ListViewItem titem in mSubGrouplistView.Items)
                    {
                        if (sitem == titem)
                        {
                            // Each saved row is located in the list and removed; its entry in
                            // mytable stays.
                            titem.Remove();
                            break;
                        }
                    }
                }
                // Image 1 marks the header as collapsed for the next click.
                mSubGrouplistView.SelectedItems[0].ImageIndex = 1;
            }
            else
            {//ищем группу и добавляем эементы в таблицу
                foreach (CollapseGroup ccg in clgrparr)
                {
                    // Groups are matched by the header item itself, not by caption.
                    if (ccg.grp == mSubGrouplistView.SelectedItems[0])
                    {
                        foreach (ListViewItem titem in ccg.gitems)
                        {
                            mSubGrouplistView.Items.Insert(itemnum, titem);
                            itemnum++;
                        }
                        // Removing from the list being looped over is followed at once by break,
                        // so enumeration does not continue.
                        clgrparr.Remove(ccg);
                        break;
                    }
                }
                mSubGrouplistView.SelectedItems[0].ImageIndex = 0;
            }
        }

        /// <summary>
        /// Only clicks on headers do anything; parameter rows are edited by double click or Enter.
        /// </summary>
        private void mSubGrouplistView_Click(object sender, EventArgs e)
        {
            if (mSubGrouplistView.SelectedItems[0].SubItems.Count >= 4) //клик на регистре
                return;

            // While polling, polling is stopped around the toggle because the poll thread walks
            // the list rows; StartPoll then reconnects and rebuilds its blocks.
            if (StopPollCmd == false)
            {
                StopPoll();
                collapse_expand_group();
                StartPoll();
            }
            else
                collapse_expand_group();
        }

        /// <summary>
        /// Prepares the map analysis: every parameter including read-only ones, blocks split only
        /// at gaps, and the list of parameters that share a tag with another.
        /// </summary>
        private void анализXMLТаблицToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // CreateAllTable appends to allreparr, so it is emptied first.
            allreparr.Clear();
            ArrayList table = CreateAllTable(true);
            // A limit of 65535 keeps contiguous registers in one block, so the blocks show the
            // map's contiguous ranges.
            CreatePollGroups(table, false, 65535); //создаем группы регистров для опроса
            ArrayList retidxarr = new ArrayList();
            foreach (MyTableClass mt in table)
            {
                int fndreg = 0;
                // Every pair with equal tags adds both entries: the outer one when its count
                // reaches 2, each later inner one from the first repeat. With A and B sharing a
                // tag, both are collected while A is the outer one. Contains keeps each entry
                // once.
                foreach (MyTableClass xmt in table)
                {
                    if (mt.idx == xmt.idx)
                    {
                        fndreg++;
                        if ((fndreg == 2) && (retidxarr.Contains(mt) == false))
                            retidxarr.Add(mt);
                        if ((fndreg > 1) && (retidxarr.Contains(xmt) == false))
                            retidxarr.Add(xmt);
                    }
                }
            }
            AnalizeXmlForm axf = new AnalizeXmlForm();
            ushort xmod;
            xmod = 1;
            if (typecontr == typecontroller.tcrMod2)
                xmod = 2;
            axf.Text = "Анализ XML таблиц " + xmod.ToString() + " модификации контроллера";
            axf.PollGroups_ = PollGroups;
            axf.retidxarr_ = retidxarr;
            axf.allreparr_ = allreparr;
            axf.ShowDialog();
        }

        /// <summary>
        /// Reads one value at a tag's register and returns it as text, or as its option caption
        /// when isoption is set. Returns an empty string when the read fails or no caption matches;
        /// ReadArchives stops on an empty result.
        /// </summary>
        private string ReadOptionFromController(string tagname, short iter, bool isoption)
        {
            ushort resreg = 0;
            ushort strreg, strlen, ret;
            string str = "";
            resreg = GetAddressFromTag(tagname, iter);
            resreg--;
            strreg = resreg;
            // Two registers are requested although only the first is used here.
            strlen = 2;
            ret = Master.RefreshRead(Conn.adr, strreg, strlen);
            System.Threading.Thread.Sleep(Conn.timeout / 2);
            // As in ConnectToController, two reads are sent and the second result decides.
            ret = Master.RefreshRead(Conn.adr, strreg, strlen);
            if (ret == 2)
            {
                ushort rdreg = strreg;
                ushort tmpreg;
                tmpreg = Master.GetReg(rdreg);
                if (isoption == true)
                {
                    str = GetCaptionFromTagValue(tagname, iter, tmpreg);
                    // An unmatched value is reported, and the empty string is returned.
                    if (str == "")
                        MessageBox.Show("Ошибка при чтении параметров контроллера!");
                }
                else
                    str = tmpreg.ToString();
            }
            if (ret == 1)
            {
                MessageBox.Show("Ошибка при чтении параметров контроллера!");
            }
            return str;
        }

        /// <summary>
        /// Reads a text of point registers at a tag's address, high byte first, decoded as code
        /// page 1251. Bytes that cannot be decoded become spaces; zero bytes stay as "\0"
        /// characters. Returns an empty string on failure.
        /// </summary>
        private string ReadStringFromController(string tagname, short iter)
        {
            ushort resreg = 0;
            ushort strreg, strlen, ret;
            string str = "";
            resreg = GetAddressFromTag(tagname, iter);
            resreg--;
            strreg = resreg;
            // For string parameters, point gives the length in registers, so 20 means 40
            // characters.
            strlen = GetPointFromTag(tagname, iter);
            ret = Master.RefreshRead(Conn.adr, strreg, strlen);
            System.Threading.Thread.Sleep(Conn.timeout / 2);
            ret = Master.RefreshRead(Conn.adr, strreg, strlen);
            if (ret == 2)
            {
                ushort i;
                ushort rdreg = strreg;
                ushort tmpreg;
                byte[] buffer = new byte[strlen * 2];
                byte tmpbt;
                for (i = 0; i < strlen; i++)
                {
                    tmpreg = Master.GetReg(rdreg);
                    tmpbt = Convert.ToByte((tmpreg >> 8) & 0xff);
                    buffer[i * 2] = tmpbt;
                    tmpbt = Convert.ToByte((tmpreg & 0xff));
                    buffer[i * 2 + 1] = tmpbt;
                    rdreg++;
                }
                System.Text.Encoding encoding = 
                    System.Text.Encoding.GetEncoding(1251
                    , new System.Text.EncoderReplacementFallback(" ")
                    , new System.Text.DecoderReplacementFallback(" "));
                str = encoding.GetString(buffer);
            }
            if (ret == 1)
            {
                MessageBox.Show("Ошибка при чтении параметров контроллера!");
            }
            return str;
        }

        /// <summary>
        /// Reads the two-register unsigned value at a tag's address and returns it as decimal text,
        /// or an empty string on failure.
        /// </summary>
        private string ReadULongFromController(string tagname, short iter)
        {
            ushort resreg = 0;
            ushort strreg, strlen, ret;
            uint ret2 = 0;
            string str = "";
            resreg = GetAddressFromTag(tagname, iter);
            resreg--;
            strreg = resreg;
            strlen = 2;
            ret = Master.RefreshRead(Conn.adr, strreg, strlen);
            System.Threading.Thread.Sleep(Conn.timeout / 2);
            ret = Master.RefreshRead(Conn.adr, strreg, strlen);
            if (ret == 2)
            {
                ushort rdreg = strreg;
                ret2 = Master.GetULong(rdreg);
                str = ret2.ToString();
            }
            if (ret == 1)
            {
                MessageBox.Show("Ошибка при чтении параметров контроллера!");
            }
            return str;
        }

        /// <summary>
        /// Reads the two-register float at a tag's address, formatted with the tag's point decimal
        /// places; an empty string on failure.
        /// </summary>
        private string ReadFloatFromController(string tagname, short iter)
        {
            ushort resreg = 0;
            ushort strreg, strlen, ret;
            float ret2 = 0;
            string str = "";
            resreg = GetAddressFromTag(tagname, iter);
            resreg--;
            strreg = resreg;
            strlen = 2;
            ret = Master.RefreshRead(Conn.adr, strreg, strlen);
            System.Threading.Thread.Sleep(Conn.timeout / 2);
            ret = Master.RefreshRead(Conn.adr, strreg, strlen);
            if (ret == 2)
            {
                ushort rdreg = strreg;
                ret2 = Master.GetFloat(rdreg);
                ushort xpoint;
                xpoint = GetPointFromTag(tagname, iter);
                str = ret2.ToString("F" + xpoint);
            }
            if (ret == 1)
            {
                MessageBox.Show("Ошибка при чтении параметров контроллера!");
            }
            return str;
        }

        // converts a timestamp given as days and seconds counted from 01.01.1997
        private static DateTime ConvertFromScadaPackTimestamp(uint day, uint sec)
        {
            // Example: day 10 and sec 3600 give 11.01.1997 01:00:00.
            DateTime plcTimeInEpoch = new DateTime(1997, 1, 1, 0, 0, 0, 0);
            try
            {
                plcTimeInEpoch = plcTimeInEpoch.AddDays(day);
                plcTimeInEpoch = plcTimeInEpoch.AddSeconds(sec);
            }
            catch (Exception)
            {
                // Counts too large for DateTime make AddDays or AddSeconds throw; the epoch itself
                // is returned then.
                plcTimeInEpoch = new DateTime(1997, 1, 1, 0, 0, 0, 0);
            }
            return plcTimeInEpoch;
        }

        /// <summary>
        /// Reads an archive and shows it as a report. The archive dialog chooses the archive, start
        /// date, interval and count. For modification 2 the report header is read field by field
        /// from the controller, then the exchange form reads the records and the columns are
        /// renamed, summed or averaged before the report opens.
        /// </summary>
        private void ReadArchives()
        {
            ArchiveSettForm archf = new ArchiveSettForm();
            archf.grparharr_ = grparharr;
            archf.typecontr_ = typecontr;
            archf.numarh = arh_save_numarh;
            archf.startdate = arh_save_startdate;
            archf.intarh = arh_save_intarh;
            archf.intcount = arh_save_intcount;
            // Cancelling the dialog skips the read but still stores the dialog's choices at the
            // end.
            if (archf.ShowDialog() == DialogResult.OK)
            {
                ushort cnktst = ConnectToController();
                if (cnktst > 0)
                {
                    CfgExchEldazaForm chtcfg = new CfgExchEldazaForm();
                    // The archive number indexes the archive captions in map order.
                    chtcfg.Text = "Считать " + grparharr[archf.numarh] + " из Абака";
                    chtcfg.typearh = archf.tarh;
                    chtcfg.numarh = archf.numarh;
                    chtcfg.startdate = archf.startdate;
                    chtcfg.intarh = archf.intarh;
                    chtcfg.intcount = archf.intcount;
                    chtcfg.typecontr_ = typecontr;
                    chtcfg.Conn_ = Conn;
                    chtcfg.Master_ = Master;
                    chtcfg.IsArchive = true;
                    arharr.Clear();
                    chtcfg.arharr_ = arharr;
                    chtcfg.arhcols_ = arhcols;
                    string repkotel = "";
                    string repflow = "";
                    string repdavdv = "";
                    string reppotr = "";
                    bool isdav = false;
                    string reptkevap = "";
                    string reppar = "";
                    // A fresh 20-slot header array each time; for modification 1 all slots stay
                    // null.
                    arhcols.repheaders = new string[20];
                    if (typecontr == typecontroller.tcrMod1)
                    {
                        // Modification 1 uses a fixed start register and reads no header fields.
                        chtcfg.startreg_ = 1243;
                    }
                    else if (typecontr == typecontroller.tcrMod2)
                    { //все что пишется внизу делается только из контроллера
                        chtcfg.startreg_ = 2101;
                        // Slots: 0 description, 1 serial number, 2 report time, 3 last
                        // configuration change, 4 and 5 period start and end, 6 line or component
                        // number, 7 to 19 line or component details.
                        arhcols.repheaders[0] = ReadStringFromController("INFO_STRING", -1);
                        arhcols.repheaders[1] = ReadOptionFromController("SERNUM", -1, false);
                        // Each required header read that comes back empty disconnects and returns
                        // at once, skipping the storage of dialog choices at the end.
                        if (arhcols.repheaders[1] == "")
                        {
                            Master.Disconnect();
                            return;
                        }

                        arhcols.repheaders[2] = DateTime.Now.ToString("dd.MM.yyyy HH:mm");
                        string xlsday = ReadULongFromController("LASTDAY_CFGCHANGE", -1);
                        if (xlsday == "")
                        {
                            Master.Disconnect();
                            return;
                        }
                        string xlstime = ReadULongFromController("LASTSEC_CFGCHANGE", -1);
                        if (xlstime == "")
                        {
                            Master.Disconnect();
                            return;
                        }
                        // The last change time is kept as a day count and a second count from the
                        // 1997 epoch.
                        DateTime xlsdt = ConvertFromScadaPackTimestamp(Convert.ToUInt32(xlsday), Convert.ToUInt32(xlstime));
                        // A timestamp outside the years 2011 to 2099 is shown as an empty field.
                        if ((xlsdt.Year > 2010) && (xlsdt.Year < 2100))
                            arhcols.repheaders[3] = xlsdt.ToString("dd.MM.yyyy HH:mm:ss");
                        else
                            arhcols.repheaders[3] = "";
                        DateTime locdat = archf.startdate;
                        // The period starts at midnight of the chosen date plus contract hour plus
                        // one. Start 05.03 at 14:20 with CONTRACTHOUR "10" gives 05.03 11:00.
                        locdat = locdat.Date;
                        string locstr = ReadOptionFromController("CONTRACTHOUR", -1, false);
                        if (locstr == "")
                        {
                            Master.Disconnect();
                            return;
                        }
                        locdat = locdat.AddHours(Convert.ToInt32(locstr) + 1);
                        DateTime curdate = locdat;
                        // Hourly: the header start is one hour earlier, and count days give
                        // count*24 records. Count 2 from 05.03 10 ends at 07.03 10, capped at the
                        // current time.
                        if (archf.intarh == intervalarh.intarhHour)
                        {
                            curdate = curdate.AddHours(-1);
                            arhcols.repheaders[4] = curdate.ToString("dd.MM.yyyy HH");
                            chtcfg.intcount = archf.intcount * 24;
                            curdate = curdate.AddHours(chtcfg.intcount);
                            if (curdate > DateTime.Now)
                                curdate = DateTime.Now;
                            arhcols.repheaders[5] = curdate.ToString("dd.MM.yyyy HH");
                        }
                        // Two-hourly: 12 records per day, so the end is 24 hours per requested day
                        // after the start.
                        if (archf.intarh == intervalarh.intarh2Hour)
                        {
                            curdate = curdate.AddHours(-1);
                            arhcols.repheaders[4] = curdate.ToString("dd.MM.yyyy HH");
                            chtcfg.intcount = archf.intcount * 12;
                            curdate = curdate.AddHours(chtcfg.intcount * 2);
                            if (curdate > DateTime.Now)
                                curdate = DateTime.Now;
                            arhcols.repheaders[5] = curdate.ToString("dd.MM.yyyy HH");
                        }
                        else if (archf.intarh == intervalarh.intarhDay)
                        {
                            // Daily: one record per day, with the last day start plus count minus
                            // one.
                            arhcols.repheaders[4] = curdate.ToString("dd.MM.yyyy");
                            chtcfg.intcount = archf.intcount;
                            curdate = curdate.AddDays(archf.intcount - 1);
                            if (curdate > DateTime.Now)
                                curdate = DateTime.Now;
                            arhcols.repheaders[5] = curdate.ToString("dd.MM.yyyy");
                        }
                        // The form gets the contract-hour start, not the shifted header start.
                        chtcfg.startdate = locdat;
                        if (archf.numarh < 6)
                        {
                            arhcols.repheaders[6] = (archf.numarh + 1).ToString();
                            repkotel = ReadOptionFromController("TYPEFLOW_LINE", (short)(archf.numarh + 1), true);
                            if (repkotel == "")
                            {
                                Master.Disconnect();
                                return;
                            }
                            arhcols.repheaders[7] = repkotel;
                            repflow = ReadOptionFromController("DPQ_EUNIT_LINE", (short)(archf.numarh + 1), true);
                            if (repflow == "")
                            {
                                Master.Disconnect();
                                return;
                            }
                            // These captions must match the option captions in the map exactly,
                            // since the comparison is on text.
                            if ((repkotel == "диафрагма") 
                                || (repkotel == "трубка Аннубар") || (repkotel == "труба Вентури"))
                            {
                                repdavdv = "Перепад давл";
                                isdav = true;
                                xlsday = "";
                                // Geometry and coefficient reads are not checked for failure; a
                                // failed read leaves its field empty, e.g. "D20= мм".
                                xlsday = ReadFloatFromController("IT_D20_LINE", (short)(archf.numarh + 1));
                                arhcols.repheaders[8] = "D20=" + xlsday + " мм";
                                xlsday = ReadFloatFromController("SU_d20_LINE", (short)(archf.numarh + 1));
                                arhcols.repheaders[9] = "d20=" + xlsday + " мм";
                                xlsday = ReadFloatFromController("IT_ID_A0_LINE", (short)(archf.numarh + 1));
                                arhcols.repheaders[10] = "ТПa0=" + xlsday;
                                xlsday = ReadFloatFromController("SU_ID_A0_LINE", (short)(archf.numarh + 1));
                                arhcols.repheaders[11] = "СУa0=" + xlsday;
                                xlsday = ReadFloatFromController("IT_ID_A1_LINE", (short)(archf.numarh + 1));
                                arhcols.repheaders[12] = "ТПa1=" + xlsday;
                                xlsday = ReadFloatFromController("SU_ID_A1_LINE", (short)(archf.numarh + 1));
                                arhcols.repheaders[13] = "СУa1=" + xlsday;
                                xlsday = ReadFloatFromController("IT_ID_A2_LINE", (short)(archf.numarh + 1));
                                arhcols.repheaders[14] = "ТПa2=" + xlsday;
                                xlsday = ReadFloatFromController("SU_ID_A2_LINE", (short)(archf.numarh + 1));
                                arhcols.repheaders[15] = "СУa2=" + xlsday;
                                // The extra fields are read only for the first of the three
                                // element types; the other two fill slot 16 with their subtype.
                                if (repkotel == "диафрагма")
                                {
                                    xlsday = ReadFloatFromController("IT_RSH_LINE", (short)(archf.numarh + 1));
                                    arhcols.repheaders[16] = "Rsh=" + xlsday + " мм";
                                    xlsday = ReadFloatFromController("SU_RN_LINE", (short)(archf.numarh + 1));
                                    arhcols.repheaders[17] = "rn=" + xlsday + " мм";
                                    xlsday = ReadFloatFromController("SU_TY_LINE", (short)(archf.numarh + 1));
                                    arhcols.repheaders[18] = "ty=" + xlsday + " год";
                                    xlsday = ReadOptionFromController("SU_DPMEASID_LINE", (short)(archf.numarh + 1), true);
                                    arhcols.repheaders[19] = xlsday;
                                }
                                else
                                {
                                    xlsday = ReadOptionFromController("TYPEANNVNT_LINE", (short)(archf.numarh + 1), true);
                                    arhcols.repheaders[16] = xlsday;
                                    arhcols.repheaders[17] = "";
                                    arhcols.repheaders[18] = "";
                                    arhcols.repheaders[19] = "";
                                }
                            }
                            else
                            {
                                // For other element types column 0 shows volume in cubic metres
                                // and the detail slots are empty.
                                repdavdv = "Объем в раб.у";
                                isdav = false;
                                repflow = "м3";
                                for (int i = 8; i < 20; i++)
                                {
                                    arhcols.repheaders[i] = "";
                                }
                            }
                            // The unit goes in brackets after the column name.
                            repdavdv += "[" + repflow + "]";
                            reppotr = ReadOptionFromController("P_EUNIT_LINE", (short)(archf.numarh + 1), true);
                            if (reppotr == "")
                            {
                                Master.Disconnect();
                                return;
                            }
                            // Column 1 becomes pressure with the unit read from the controller.
                            reptkevap = "Давление[" + reppotr + "]";
                        }
                        else if (archf.numarh != 7 && archf.numarh != 8 && archf.numarh >= 9 && archf.numarh <= 11)
                        {
                            // Archive numbers 9 to 11 map to components 1 to 3, passed as the
                            // instance for each lookup.
                            arhcols.repheaders[6] = (archf.numarh - 9 + 1).ToString();
                            // The gas type caption also chooses the column titles after the read.
                            reppar = ReadOptionFromController("FHP_TYPEGAS_COMP", (short)(archf.numarh - 9 + 1), true);
                            if (reppar == "")
                            {
                                Master.Disconnect();
                                return;
                            }
                            arhcols.repheaders[7] = reppar;
                            string tmpar = ReadOptionFromController("FHP_TYPEINCOMP", (short)(archf.numarh - 9 + 1), true);
                            if (tmpar == "")
                            {
                                Master.Disconnect();
                                return;
                            }
                            arhcols.repheaders[8] = tmpar;
                            tmpar = ReadOptionFromController("FHP_TYPEMETHOD_COMP", (short)(archf.numarh - 9 + 1), true);
                            if (tmpar == "")
                            {
                                Master.Disconnect();
                                return;
                            }
                            arhcols.repheaders[9] = tmpar;
                        }
                    }
                    else
                    {
                        // Any other modification takes the start register from the ARCH_DAY tag.
                        chtcfg.startreg_ = GetAddressFromTag("ARCH_DAY", -1);
                    }
                    if (chtcfg.ShowDialog() == DialogResult.OK)
                    {
                        // Columns come from the map for the archive number the form used.
                        GetArhColsFromXml(chtcfg.numarh);
                        if (repdavdv != "")
                        {
                            ((ArhColumn)(arhcols.columns[0])).Name = repdavdv;
                            // Differential pressure is averaged and volume is summed.
                            if (isdav == true)
                                ((ArhColumn)(arhcols.columns[0])).sumflag = false;
                            else
                                ((ArhColumn)(arhcols.columns[0])).sumflag = true;

                        }
                        if (reptkevap != "")
                        {
                            ((ArhColumn)(arhcols.columns[1])).Name = reptkevap;
                        }
                        // Component archives use "A(B)" column names: the "попутный" gas type
                        // picks B and drops the last column, any other type picks A. Every column
                        // name must contain the brackets.
                        if (reppar != "")
                        {
                            foreach (ArhColumn af in arhcols.columns)
                            {
                                string xncol = af.Name;
                                int spos = xncol.IndexOf('(');
                                if (reppar != "попутный")
                                    xncol = xncol.Remove(spos);
                                else
                                {
                                    xncol = xncol.Substring(spos + 1);
                                    int epos = xncol.IndexOf(')');
                                    xncol = xncol.Remove(epos);
                                }
                                af.Name = xncol;
                            }
                            if (reppar == "попутный")
                                arhcols.columns.RemoveAt(arhcols.columns.Count - 1);
                        }
                        ReportForm archview = new ReportForm();
                        archview.arharr_ = arharr;
                        archview.numarh_ = chtcfg.numarh;
                        archview.typecontr_ = typecontr;
                        // Log archives need the JSON column descriptions; data archives get a
                        // total or average per column instead.
                        switch (chtcfg.typearh)
                        {
                            case typearchive.arhEvtLog:
                            case typearchive.arhActLog:
                                GetLogDataFromJSON();
                                arhcols.JSONLog_ = JSONLog;
                                break;
                            default:
                                int idx = 0;
                                foreach (ArhColumn af in arhcols.columns)
                                {
                                    double tmpvsum;
                                    // SumVals is indexed in column order. Averaged columns divide
                                    // by SumCnt: 120 over 24 records gives 5, and with no records
                                    // the value is 0.
                                    tmpvsum = chtcfg.SumVals[idx];
                                    if (af.sumflag == false)
                                    {
                                        if (chtcfg.SumCnt > 0)
                                            tmpvsum = chtcfg.SumVals[idx] / chtcfg.SumCnt;
                                        else
                                            tmpvsum = 0;
                                    }
                                    af.AvgSumVal = tmpvsum;
                                    idx++;
                                }
                                break;
                        }
                        // The report learns the archive kind through arhcols.
                        arhcols.typearh = chtcfg.typearh;
                        archview.arhcols_ = arhcols;
                        archview.ShowDialog();
                    }
                    // The connection is closed once the report is closed or the read is cancelled.
                    Master.Disconnect();
                }
            }
            // Stored choices prefill the dialog next time; the early returns above skip this.
            arh_save_numarh = archf.numarh;
            arh_save_startdate = archf.startdate;
            arh_save_intarh = archf.intarh;
            arh_save_intcount = archf.intcount;
        }

        private void архивыToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ReadArchives();
        }

        private void ArchivetoolStripButton_Click(object sender, EventArgs e)
        {
            ReadArchives();
        }

        /// <summary>
        /// Hides parameters switched off by view masks. A hidden parameter is marked by clearing
        /// its idx. A "+" mask register stands for the indexed tags _1 to _12, and each disabled
        /// "+" register clears the indexed tag of the mask's own line.
        /// </summary>
        private void DisAllUnUseIdx(ArrayList _atrarr)
        {
            // Without view masks nothing is hidden.
            if (JSONView == null)
                return;
            foreach (AllTableRecord atr in _atrarr)
            {
                foreach (viewaction va in JSONView.viewactions)
                {
                    string rg = va.register;
                    // A "+" mask stands for 12 indexed instances, a plain one for a single tag.
                    int maxi = 1;
                    if (string.Compare(va.register, 0, "+", 0, 1) == 0)
                        maxi = 12;
                    bool isout1 = false;
                    for (int i = 0; i < maxi; i++)
                    {
                        if (string.Compare(va.register, 0, "+", 0, 1) == 0)
                            rg = va.register.Substring(1) + "_" + (i + 1).ToString();
                        if (rg == atr.idx)
                        {
                            // Values compare as shown text, so the records must already hold
                            // captions.
                            if (atr.val == va.value)
                            {
                                foreach (string vd in va.disableregs)
                                {
                                    string rgd = vd;
                                    int maxd = 1;
                                    if (string.Compare(vd, 0, "+", 0, 1) == 0)
                                        maxd = 12;
                                    bool isout = false;
                                    for (int j = 0; j < maxd; j++)
                                    {
                                        if (string.Compare(vd, 0, "+", 0, 1) == 0)
                                            rgd = vd.Substring(1) + "_" + (i + 1).ToString();
                                        foreach (AllTableRecord xatr in _atrarr)
                                        {
                                            if (rgd == xatr.idx)
                                            {
                                                // An empty idx is what the caller filters on; only
                                                // the first record with that tag is cleared.
                                                xatr.idx = "";
                                                isout = true;
                                                break;
                                            }
                                        }
                                        if (isout == true)
                                            break;
                                    }
                                }
                            }
                            // After the first record that matches the mask's tag, whatever its
                            // value, the mask is not tried again for this record.
                            isout1 = true;
                            break;
                        }
                        if (isout1 == true)
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the parameter map: every parameter from the map that has a saved value, shown
        /// with option captions, minus those that view masks switch off.
        /// </summary>
        private void картаПараметровToolStripMenuItem_Click(object sender, EventArgs e)
        {
            allreparr.Clear();
            ArrayList table = CreateAllTable(true);
            ArrayList itablevalue = new ArrayList();
            // Only parameters present in myconfig are kept; the first saved pair for a tag gives
            // the value.
            foreach (AllTableRecord itm in allreparr)
            {
                foreach (SaveParam si in myconfig)
                {
                    if (itm.idx == si.idx)
                    {
                        itm.val = si.newval;
                        itablevalue.Add(itm);
                        break;
                    }
                }
            }
            // Values become captions by the same rule as change_value_view, including the bmask
            // rule for modification 2.
            foreach (AllTableRecord itm in itablevalue)
            {
                foreach (MyTableClass mt in table)
                {
                    if (itm.idx == mt.idx)
                    {
                        if (mt.options.Count <= 0)
                            break;
                        foreach (MyTableOption mo in mt.options)
                        {
                            if ((mt.type == "bmask") && (typecontr == typecontroller.tcrMod2))
                                if (itm.val != "0")
                                    itm.val = "1";
                            if (mo.value == itm.val)
                            {
                                itm.val = mo.caption;
                                break;
                            }
                        }
                        break;
                    }
                }
            }
            // Masks run after the caption mapping because their values are matched against shown
            // captions.
            DisAllUnUseIdx(itablevalue);
            ArrayList xitablevalue = new ArrayList();
            // Records cleared by the masks are dropped before the form is shown.
            foreach (AllTableRecord ar in itablevalue)
            {
                if (ar.idx != "")
                    xitablevalue.Add(ar);
            }
            ParamsMapForm pmf = new ParamsMapForm();
            pmf.allreparr_ = xitablevalue;
            pmf.ShowDialog();
        }
    }
}
