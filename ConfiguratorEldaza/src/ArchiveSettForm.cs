using System;
using System.Collections;
using System.Windows.Forms;

namespace ConfiguratorEldaza
{
    public partial class ArchiveSettForm : Form
    {
        public ArrayList grparharr_;
        public typecontroller typecontr_;
        public ushort numarh;
        public DateTime startdate;
        public intervalarh intarh;
        public int intcount;
        public typearchive tarh;

        public ArchiveSettForm()
        {
            InitializeComponent();
        }

        private void ArchiveSettForm_Load(object sender, EventArgs e)
        {
            foreach (string cap in grparharr_)
                comboBox1.Items.Add(cap);
            if (numarh < comboBox1.Items.Count)
                comboBox1.SelectedIndex = numarh;
            else if (comboBox1.Items.Count > 0)
                comboBox1.SelectedIndex = 0;
            dateTimePicker1.Value = startdate;
            comboBox2.SelectedIndex = (int)intarh;
            numericUpDown1.Value = Math.Max(numericUpDown1.Minimum, Math.Min(numericUpDown1.Maximum, intcount));
        }

        /// <summary>
        /// Протоколы событий и действий - архивы 7 и 8 на 2 модификации и 1 и 2 на 1 модификации,
        /// тип остальных архивов задается интервалом: час и 2 часа - часовой, сутки - суточный,
        /// месяц - месячный.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            numarh = (ushort)comboBox1.SelectedIndex;
            // Архивы запрашиваются по часам: минуты и секунды отбрасываются, как в поле даты.
            startdate = dateTimePicker1.Value.Date.AddHours(dateTimePicker1.Value.Hour);
            intarh = (intervalarh)comboBox2.SelectedIndex;
            intcount = (int)numericUpDown1.Value;
            ushort evtnum = 7, actnum = 8;
            if (typecontr_ == typecontroller.tcrMod1)
            {
                evtnum = 1;
                actnum = 2;
            }
            if (numarh == evtnum)
                tarh = typearchive.arhEvtLog;
            else if (numarh == actnum)
                tarh = typearchive.arhActLog;
            else if (intarh == intervalarh.intarhDay)
                tarh = typearchive.arhSutochn;
            else if (intarh == intervalarh.intarhMonth)
                tarh = typearchive.arhMesyac;
            else
                tarh = typearchive.arh60min;
            this.DialogResult = DialogResult.OK;
        }
    }
}
