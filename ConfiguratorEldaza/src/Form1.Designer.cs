using System.ComponentModel;
using System.Windows.Forms;

namespace ConfiguratorEldaza
{
    partial class Form1
    {
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private ListView mSubGrouplistView;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem файлToolStripMenuItem;
        private ToolStripMenuItem новыйToolStripMenuItem;
        private ToolStripMenuItem открытьToolStripMenuItem;
        private ToolStripMenuItem сохранитьToolStripMenuItem;
        private ToolStripMenuItem выходToolStripMenuItem;
        private ToolStripMenuItem операцииToolStripMenuItem;
        private ToolStripMenuItem начатьОпросToolStripMenuItem;
        private ToolStripMenuItem загрузитьВАБАКToolStripMenuItem;
        private ToolStripMenuItem загрузитьВАБАКToolStripMenuItem1;
        private ToolStripMenuItem считатьИзАБАКаToolStripMenuItem;
        private ToolStripMenuItem архивыToolStripMenuItem;
        private ToolStripMenuItem сохранитьКакToolStripMenuItem;
        private ToolStripMenuItem помощьToolStripMenuItem;
        private ToolStripMenuItem оПрограммеToolStripMenuItem;
        private ToolStripMenuItem стартToolStripMenuItem;
        private ToolStripMenuItem стопToolStripMenuItem;
        private ToolStripMenuItem настройкиToolStripMenuItem;
        private ComboBox mGroupcomboBox;
        private Label label1;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;
        private ToolStrip toolStrip1;
        private ToolStripButton СтартОпросtoolStripButton;
        private ToolStripButton СтопОпросtoolStripButton;
        private ToolStripSeparator toolStripSeparator1;
        private StatusStrip statusStrip1;
        public ToolStripStatusLabel СостояниеStatusLabel;
        public ToolStripStatusLabel ОперацииStatusLabel;
        private ToolStripMenuItem загрузитьВАбакТекущуюГруппуToolStripMenuItem;
        private ToolStripMenuItem парольToolStripMenuItem;
        private ToolStripButton ReadCfgtoolStripButton;
        private ToolStripButton WriteCfgtoolStripButton;
        private ToolStripStatusLabel typeContrtoolStripStatusLabel;
        private ToolStripMenuItem записатьВАбакДатуИВремяToolStripMenuItem;
        private ToolStripButton newcfgtoolStripButton;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton opencfgtoolStripButton;
        private ToolStripButton savecfgtoolStripButton;
        private ToolStripButton saveascfgtoolStripButton;
        private ToolStripSeparator toolStripSeparator3;
        private ColumnHeader columnHeader6;
        private ToolStripMenuItem справкаToolStripMenuItem;
        private ToolStripMenuItem EldazaStrToolStripMenuItem;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel EldazaStrStatusLabel;
        private ImageList imageList1;
        private ToolStripMenuItem анализXMLТаблицToolStripMenuItem;
        private ToolStripButton ArchivetoolStripButton;
        private ToolStripMenuItem картаПараметровToolStripMenuItem;
        
        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.mSubGrouplistView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.файлToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.новыйToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.открытьToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.сохранитьToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.сохранитьКакToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.выходToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.настройкиToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.операцииToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.начатьОпросToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.стартToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.стопToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.загрузитьВАБАКToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.загрузитьВАБАКToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.считатьИзАБАКаToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.архивыToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.загрузитьВАбакТекущуюГруппуToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.записатьВАбакДатуИВремяToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EldazaStrToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.парольToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.помощьToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.справкаToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.оПрограммеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.анализXMLТаблицToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mGroupcomboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.newcfgtoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.opencfgtoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.savecfgtoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveascfgtoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.СтартОпросtoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.СтопОпросtoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ReadCfgtoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.WriteCfgtoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ArchivetoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.ОперацииStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.СостояниеStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.EldazaStrStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.typeContrtoolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.картаПараметровToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mSubGrouplistView
            // 
            this.mSubGrouplistView.Alignment = System.Windows.Forms.ListViewAlignment.Default;
            this.mSubGrouplistView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mSubGrouplistView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mSubGrouplistView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
            this.mSubGrouplistView.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.mSubGrouplistView.FullRowSelect = true;
            this.mSubGrouplistView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.mSubGrouplistView.Location = new System.Drawing.Point(12, 91);
            this.mSubGrouplistView.MultiSelect = false;
            this.mSubGrouplistView.Name = "mSubGrouplistView";
            this.mSubGrouplistView.Size = new System.Drawing.Size(769, 467);
            this.mSubGrouplistView.SmallImageList = this.imageList1;
            this.mSubGrouplistView.TabIndex = 2;
            this.mSubGrouplistView.UseCompatibleStateImageBehavior = false;
            this.mSubGrouplistView.View = System.Windows.Forms.View.Details;
            this.mSubGrouplistView.DoubleClick += new System.EventHandler(this.mSubGrouplistView_DoubleClick);
            this.mSubGrouplistView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.mSubGrouplistView_KeyPress);
            this.mSubGrouplistView.Click += new System.EventHandler(this.mSubGrouplistView_Click);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Название";
            this.columnHeader1.Width = 400;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Значение";
            this.columnHeader2.Width = 150;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Адрес";
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Тип";
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Индекс(Tag)";
            this.columnHeader5.Width = 0;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "ch";
            this.columnHeader6.Width = 0;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "expand.bmp");
            this.imageList1.Images.SetKeyName(1, "collapse.bmp");
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.файлToolStripMenuItem,
            this.настройкиToolStripMenuItem,
            this.операцииToolStripMenuItem,
            this.парольToolStripMenuItem,
            this.помощьToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(793, 24);
            this.menuStrip1.TabIndex = 3;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // файлToolStripMenuItem
            // 
            this.файлToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.новыйToolStripMenuItem,
            this.открытьToolStripMenuItem,
            this.сохранитьToolStripMenuItem,
            this.сохранитьКакToolStripMenuItem,
            this.картаПараметровToolStripMenuItem,
            this.выходToolStripMenuItem});
            this.файлToolStripMenuItem.Name = "файлToolStripMenuItem";
            this.файлToolStripMenuItem.Size = new System.Drawing.Size(93, 20);
            this.файлToolStripMenuItem.Text = "Конфигурация";
            // 
            // новыйToolStripMenuItem
            // 
            this.новыйToolStripMenuItem.Name = "новыйToolStripMenuItem";
            this.новыйToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.новыйToolStripMenuItem.Text = "Новая";
            this.новыйToolStripMenuItem.Click += new System.EventHandler(this.новыйToolStripMenuItem_Click);
            // 
            // открытьToolStripMenuItem
            // 
            this.открытьToolStripMenuItem.Name = "открытьToolStripMenuItem";
            this.открытьToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.открытьToolStripMenuItem.Text = "Открыть";
            this.открытьToolStripMenuItem.Click += new System.EventHandler(this.открытьToolStripMenuItem_Click);
            // 
            // сохранитьToolStripMenuItem
            // 
            this.сохранитьToolStripMenuItem.Name = "сохранитьToolStripMenuItem";
            this.сохранитьToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.сохранитьToolStripMenuItem.Text = "Сохранить";
            this.сохранитьToolStripMenuItem.Click += new System.EventHandler(this.сохранитьToolStripMenuItem_Click);
            // 
            // сохранитьКакToolStripMenuItem
            // 
            this.сохранитьКакToolStripMenuItem.Name = "сохранитьКакToolStripMenuItem";
            this.сохранитьКакToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.сохранитьКакToolStripMenuItem.Text = "Сохранить как";
            this.сохранитьКакToolStripMenuItem.Click += new System.EventHandler(this.сохранитьКакToolStripMenuItem_Click);
            // 
            // выходToolStripMenuItem
            // 
            this.выходToolStripMenuItem.Name = "выходToolStripMenuItem";
            this.выходToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.выходToolStripMenuItem.Text = "Выход";
            this.выходToolStripMenuItem.Click += new System.EventHandler(this.выходToolStripMenuItem_Click);
            // 
            // настройкиToolStripMenuItem
            // 
            this.настройкиToolStripMenuItem.Name = "настройкиToolStripMenuItem";
            this.настройкиToolStripMenuItem.Size = new System.Drawing.Size(73, 20);
            this.настройкиToolStripMenuItem.Text = "Настройки";
            this.настройкиToolStripMenuItem.Click += new System.EventHandler(this.настройкиToolStripMenuItem_Click);
            // 
            // операцииToolStripMenuItem
            // 
            this.операцииToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.начатьОпросToolStripMenuItem,
            this.загрузитьВАБАКToolStripMenuItem,
            this.архивыToolStripMenuItem,
            this.загрузитьВАбакТекущуюГруппуToolStripMenuItem,
            this.записатьВАбакДатуИВремяToolStripMenuItem,
            this.EldazaStrToolStripMenuItem});
            this.операцииToolStripMenuItem.Name = "операцииToolStripMenuItem";
            this.операцииToolStripMenuItem.Size = new System.Drawing.Size(69, 20);
            this.операцииToolStripMenuItem.Text = "Операции";
            // 
            // начатьОпросToolStripMenuItem
            // 
            this.начатьОпросToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.стартToolStripMenuItem,
            this.стопToolStripMenuItem});
            this.начатьОпросToolStripMenuItem.Name = "начатьОпросToolStripMenuItem";
            this.начатьОпросToolStripMenuItem.Size = new System.Drawing.Size(241, 22);
            this.начатьОпросToolStripMenuItem.Text = "Опрос";
            // 
            // стартToolStripMenuItem
            // 
            this.стартToolStripMenuItem.Name = "стартToolStripMenuItem";
            this.стартToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.стартToolStripMenuItem.Text = "Старт";
            this.стартToolStripMenuItem.Click += new System.EventHandler(this.стартToolStripMenuItem_Click);
            // 
            // стопToolStripMenuItem
            // 
            this.стопToolStripMenuItem.Name = "стопToolStripMenuItem";
            this.стопToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.стопToolStripMenuItem.Text = "Стоп";
            this.стопToolStripMenuItem.Click += new System.EventHandler(this.стопToolStripMenuItem_Click);
            // 
            // загрузитьВАБАКToolStripMenuItem
            // 
            this.загрузитьВАБАКToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.загрузитьВАБАКToolStripMenuItem1,
            this.считатьИзАБАКаToolStripMenuItem});
            this.загрузитьВАБАКToolStripMenuItem.Name = "загрузитьВАБАКToolStripMenuItem";
            this.загрузитьВАБАКToolStripMenuItem.Size = new System.Drawing.Size(241, 22);
            this.загрузитьВАБАКToolStripMenuItem.Text = "Конфигурация";
            // 
            // загрузитьВАБАКToolStripMenuItem1
            // 
            this.загрузитьВАБАКToolStripMenuItem1.Name = "загрузитьВАБАКToolStripMenuItem1";
            this.загрузитьВАБАКToolStripMenuItem1.Size = new System.Drawing.Size(178, 22);
            this.загрузитьВАБАКToolStripMenuItem1.Text = "Записать в АБАК";
            this.загрузитьВАБАКToolStripMenuItem1.Click += new System.EventHandler(this.загрузитьВАБАКToolStripMenuItem1_Click);
            // 
            // считатьИзАБАКаToolStripMenuItem
            // 
            this.считатьИзАБАКаToolStripMenuItem.Name = "считатьИзАБАКаToolStripMenuItem";
            this.считатьИзАБАКаToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.считатьИзАБАКаToolStripMenuItem.Text = "Считать из АБАКа";
            this.считатьИзАБАКаToolStripMenuItem.Click += new System.EventHandler(this.считатьИзАБАКаToolStripMenuItem_Click);
            // 
            // архивыToolStripMenuItem
            // 
            this.архивыToolStripMenuItem.Name = "архивыToolStripMenuItem";
            this.архивыToolStripMenuItem.Size = new System.Drawing.Size(241, 22);
            this.архивыToolStripMenuItem.Text = "Считать архивы и протоколы";
            this.архивыToolStripMenuItem.Click += new System.EventHandler(this.архивыToolStripMenuItem_Click);
            // 
            // загрузитьВАбакТекущуюГруппуToolStripMenuItem
            // 
            this.загрузитьВАбакТекущуюГруппуToolStripMenuItem.Name = "загрузитьВАбакТекущуюГруппуToolStripMenuItem";
            this.загрузитьВАбакТекущуюГруппуToolStripMenuItem.Size = new System.Drawing.Size(241, 22);
            this.загрузитьВАбакТекущуюГруппуToolStripMenuItem.Text = "Записать изменения в группе";
            this.загрузитьВАбакТекущуюГруппуToolStripMenuItem.Click += new System.EventHandler(this.загрузитьВАбакТекущуюГруппуToolStripMenuItem_Click);
            // 
            // записатьВАбакДатуИВремяToolStripMenuItem
            // 
            this.записатьВАбакДатуИВремяToolStripMenuItem.Name = "записатьВАбакДатуИВремяToolStripMenuItem";
            this.записатьВАбакДатуИВремяToolStripMenuItem.Size = new System.Drawing.Size(241, 22);
            this.записатьВАбакДатуИВремяToolStripMenuItem.Text = "Настройка даты и времени";
            this.записатьВАбакДатуИВремяToolStripMenuItem.Click += new System.EventHandler(this.записатьВАбакДатуИВремяToolStripMenuItem_Click);
            // 
            // EldazaStrToolStripMenuItem
            // 
            this.EldazaStrToolStripMenuItem.Name = "EldazaStrToolStripMenuItem";
            this.EldazaStrToolStripMenuItem.Size = new System.Drawing.Size(241, 22);
            this.EldazaStrToolStripMenuItem.Text = "Cтрока описания контроллера";
            this.EldazaStrToolStripMenuItem.Click += new System.EventHandler(this.редактироватьСтрокуОписанияАбакToolStripMenuItem_Click);
            // 
            // парольToolStripMenuItem
            // 
            this.парольToolStripMenuItem.Name = "парольToolStripMenuItem";
            this.парольToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
            this.парольToolStripMenuItem.Text = "Пароль";
            this.парольToolStripMenuItem.Click += new System.EventHandler(this.парольToolStripMenuItem_Click);
            // 
            // помощьToolStripMenuItem
            // 
            this.помощьToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.справкаToolStripMenuItem,
            this.оПрограммеToolStripMenuItem,
            this.анализXMLТаблицToolStripMenuItem});
            this.помощьToolStripMenuItem.Name = "помощьToolStripMenuItem";
            this.помощьToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.помощьToolStripMenuItem.Text = "Помощь";
            // 
            // справкаToolStripMenuItem
            // 
            this.справкаToolStripMenuItem.Name = "справкаToolStripMenuItem";
            this.справкаToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.справкаToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.справкаToolStripMenuItem.Text = "Справка";
            this.справкаToolStripMenuItem.Click += new System.EventHandler(this.справкаToolStripMenuItem_Click);
            // 
            // оПрограммеToolStripMenuItem
            // 
            this.оПрограммеToolStripMenuItem.Name = "оПрограммеToolStripMenuItem";
            this.оПрограммеToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.оПрограммеToolStripMenuItem.Text = "О программе";
            this.оПрограммеToolStripMenuItem.Click += new System.EventHandler(this.оПрограммеToolStripMenuItem_Click);
            // 
            // анализXMLТаблицToolStripMenuItem
            // 
            this.анализXMLТаблицToolStripMenuItem.Name = "анализXMLТаблицToolStripMenuItem";
            this.анализXMLТаблицToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.анализXMLТаблицToolStripMenuItem.Text = "Анализ XML таблиц";
            this.анализXMLТаблицToolStripMenuItem.Click += new System.EventHandler(this.анализXMLТаблицToolStripMenuItem_Click);
            // 
            // mGroupcomboBox
            // 
            this.mGroupcomboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mGroupcomboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.mGroupcomboBox.FormattingEnabled = true;
            this.mGroupcomboBox.Location = new System.Drawing.Point(123, 60);
            this.mGroupcomboBox.MaxDropDownItems = 40;
            this.mGroupcomboBox.Name = "mGroupcomboBox";
            this.mGroupcomboBox.Size = new System.Drawing.Size(213, 21);
            this.mGroupcomboBox.TabIndex = 4;
            this.mGroupcomboBox.SelectedIndexChanged += new System.EventHandler(this.mGroupcomboBox_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Группа настроек";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "acf|*.acf|All files|*.*";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "acf|*.acf|All files|*.*";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newcfgtoolStripButton,
            this.opencfgtoolStripButton,
            this.savecfgtoolStripButton,
            this.saveascfgtoolStripButton,
            this.toolStripSeparator3,
            this.СтартОпросtoolStripButton,
            this.СтопОпросtoolStripButton,
            this.toolStripSeparator1,
            this.ReadCfgtoolStripButton,
            this.WriteCfgtoolStripButton,
            this.toolStripSeparator2,
            this.ArchivetoolStripButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(793, 25);
            this.toolStrip1.TabIndex = 6;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // newcfgtoolStripButton
            // 
            this.newcfgtoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newcfgtoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("newcfgtoolStripButton.Image")));
            this.newcfgtoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newcfgtoolStripButton.Name = "newcfgtoolStripButton";
            this.newcfgtoolStripButton.Size = new System.Drawing.Size(23, 22);
            this.newcfgtoolStripButton.Text = "Новая конфигурация";
            this.newcfgtoolStripButton.Click += new System.EventHandler(this.newcfgtoolStripButton_Click);
            // 
            // opencfgtoolStripButton
            // 
            this.opencfgtoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.opencfgtoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("opencfgtoolStripButton.Image")));
            this.opencfgtoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.opencfgtoolStripButton.Name = "opencfgtoolStripButton";
            this.opencfgtoolStripButton.Size = new System.Drawing.Size(23, 22);
            this.opencfgtoolStripButton.Text = "Открыть конфигурацию";
            this.opencfgtoolStripButton.Click += new System.EventHandler(this.opencfgtoolStripButton_Click);
            // 
            // savecfgtoolStripButton
            // 
            this.savecfgtoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.savecfgtoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("savecfgtoolStripButton.Image")));
            this.savecfgtoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.savecfgtoolStripButton.Name = "savecfgtoolStripButton";
            this.savecfgtoolStripButton.Size = new System.Drawing.Size(23, 22);
            this.savecfgtoolStripButton.Text = "Сохранить конфигурацию";
            this.savecfgtoolStripButton.Click += new System.EventHandler(this.savecfgtoolStripButton_Click);
            // 
            // saveascfgtoolStripButton
            // 
            this.saveascfgtoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveascfgtoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("saveascfgtoolStripButton.Image")));
            this.saveascfgtoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveascfgtoolStripButton.Name = "saveascfgtoolStripButton";
            this.saveascfgtoolStripButton.Size = new System.Drawing.Size(23, 22);
            this.saveascfgtoolStripButton.Text = "Сохранить как конфигурацию";
            this.saveascfgtoolStripButton.Click += new System.EventHandler(this.saveascfgtoolStripButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // СтартОпросtoolStripButton
            // 
            this.СтартОпросtoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.СтартОпросtoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("СтартОпросtoolStripButton.Image")));
            this.СтартОпросtoolStripButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.СтартОпросtoolStripButton.Name = "СтартОпросtoolStripButton";
            this.СтартОпросtoolStripButton.Size = new System.Drawing.Size(23, 22);
            this.СтартОпросtoolStripButton.Text = "запустить опрос";
            this.СтартОпросtoolStripButton.ToolTipText = "запустить опрос";
            this.СтартОпросtoolStripButton.Click += new System.EventHandler(this.СтартОпросtoolStripButton_Click);
            // 
            // СтопОпросtoolStripButton
            // 
            this.СтопОпросtoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.СтопОпросtoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("СтопОпросtoolStripButton.Image")));
            this.СтопОпросtoolStripButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.СтопОпросtoolStripButton.Name = "СтопОпросtoolStripButton";
            this.СтопОпросtoolStripButton.Size = new System.Drawing.Size(23, 22);
            this.СтопОпросtoolStripButton.Text = "Остановить опрос";
            this.СтопОпросtoolStripButton.Click += new System.EventHandler(this.СтопОпросtoolStripButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // ReadCfgtoolStripButton
            // 
            this.ReadCfgtoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ReadCfgtoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ReadCfgtoolStripButton.Image")));
            this.ReadCfgtoolStripButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ReadCfgtoolStripButton.Name = "ReadCfgtoolStripButton";
            this.ReadCfgtoolStripButton.Size = new System.Drawing.Size(23, 22);
            this.ReadCfgtoolStripButton.Text = "Считать конфигурацию из Абака";
            this.ReadCfgtoolStripButton.Click += new System.EventHandler(this.ReadCfgtoolStripButton_Click);
            // 
            // WriteCfgtoolStripButton
            // 
            this.WriteCfgtoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.WriteCfgtoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("WriteCfgtoolStripButton.Image")));
            this.WriteCfgtoolStripButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.WriteCfgtoolStripButton.Name = "WriteCfgtoolStripButton";
            this.WriteCfgtoolStripButton.Size = new System.Drawing.Size(23, 22);
            this.WriteCfgtoolStripButton.Text = "Записать конфигурацию в Абак";
            this.WriteCfgtoolStripButton.Click += new System.EventHandler(this.WriteCfgtoolStripButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // ArchivetoolStripButton
            // 
            this.ArchivetoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ArchivetoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ArchivetoolStripButton.Image")));
            this.ArchivetoolStripButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ArchivetoolStripButton.Name = "ArchivetoolStripButton";
            this.ArchivetoolStripButton.Size = new System.Drawing.Size(23, 22);
            this.ArchivetoolStripButton.Text = "Считать архивы и протоколы";
            this.ArchivetoolStripButton.Click += new System.EventHandler(this.ArchivetoolStripButton_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ОперацииStatusLabel,
            this.СостояниеStatusLabel,
            this.toolStripStatusLabel1,
            this.EldazaStrStatusLabel,
            this.typeContrtoolStripStatusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 569);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(793, 22);
            this.statusStrip1.TabIndex = 7;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // ОперацииStatusLabel
            // 
            this.ОперацииStatusLabel.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedInner;
            this.ОперацииStatusLabel.Name = "ОперацииStatusLabel";
            this.ОперацииStatusLabel.Size = new System.Drawing.Size(76, 17);
            this.ОперацииStatusLabel.Text = "нет операций";
            // 
            // СостояниеStatusLabel
            // 
            this.СостояниеStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.СостояниеStatusLabel.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.СостояниеStatusLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.СостояниеStatusLabel.Name = "СостояниеStatusLabel";
            this.СостояниеStatusLabel.Size = new System.Drawing.Size(23, 17);
            this.СостояниеStatusLabel.Text = "__";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(54, 17);
            this.toolStripStatusLabel1.Text = "описание";
            // 
            // EldazaStrStatusLabel
            // 
            this.EldazaStrStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.EldazaStrStatusLabel.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.EldazaStrStatusLabel.ForeColor = System.Drawing.Color.Green;
            this.EldazaStrStatusLabel.Name = "EldazaStrStatusLabel";
            this.EldazaStrStatusLabel.Size = new System.Drawing.Size(23, 17);
            this.EldazaStrStatusLabel.Text = "__";
            // 
            // typeContrtoolStripStatusLabel
            // 
            this.typeContrtoolStripStatusLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.typeContrtoolStripStatusLabel.Name = "typeContrtoolStripStatusLabel";
            this.typeContrtoolStripStatusLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.typeContrtoolStripStatusLabel.Size = new System.Drawing.Size(602, 17);
            this.typeContrtoolStripStatusLabel.Spring = true;
            this.typeContrtoolStripStatusLabel.Text = "тип модификации";
            this.typeContrtoolStripStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // картаПараметровToolStripMenuItem
            // 
            this.картаПараметровToolStripMenuItem.Name = "картаПараметровToolStripMenuItem";
            this.картаПараметровToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.картаПараметровToolStripMenuItem.Text = "Карта параметров";
            this.картаПараметровToolStripMenuItem.Click += new System.EventHandler(this.картаПараметровToolStripMenuItem_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(793, 591);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.mGroupcomboBox);
            this.Controls.Add(this.mSubGrouplistView);
            this.Controls.Add(this.menuStrip1);
			this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Конфигуратор ИВК АБАК";
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
