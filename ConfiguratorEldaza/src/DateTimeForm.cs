using System;
using System.Windows.Forms;
using MBMasterNET;

namespace ConfiguratorEldaza
{
    public partial class DateTimeForm : Form
    {
        public ConnectSettings Conn_;
        public MBMaster Master_;
        public MySecurity mysecur_;
        public typecontroller typecontr_;
        public ushort startreg_;  //первый регистр часов (нумерация с 1)

        public DateTimeForm()
        {
            InitializeComponent();
        }

        private void DateTimeForm_Load(object sender, EventArgs e)
        {
            dateTimePicker1.Value = DateTime.Now;
            dateTimePicker2.Value = DateTime.Now;
        }

        /// <summary>
        /// Под Mono окна сообщений остаются во владении формы, и финализатор такого окна при
        /// завершении программы раскладывает DateTimePicker с уже освобожденным шрифтом
        /// (ArgumentException GDI+). Окна отпускаются при закрытии формы.
        /// </summary>
        private void DateTimeForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            foreach (Form f in OwnedForms)
                f.Owner = null;
        }

        /// <summary>
        /// Шесть регистров подряд: час, минута, секунда, день, месяц, год.
        /// Мастер считает регистры с нуля, поэтому начало startreg_ - 1.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (mysecur_.isnalad == false)
            {
                MessageBox.Show("Редактирование запрещено!");
                return;
            }
            DateTime dt = dateTimePicker1.Value.Date + dateTimePicker2.Value.TimeOfDay;
            ushort reg = (ushort)(startreg_ - 1);
            Master_.SetReg(reg, (ushort)dt.Hour);
            Master_.SetReg((ushort)(reg + 1), (ushort)dt.Minute);
            Master_.SetReg((ushort)(reg + 2), (ushort)dt.Second);
            Master_.SetReg((ushort)(reg + 3), (ushort)dt.Day);
            Master_.SetReg((ushort)(reg + 4), (ushort)dt.Month);
            Master_.SetReg((ushort)(reg + 5), (ushort)dt.Year);
            if (Master_.UpdateRegs((byte)Conn_.adr, reg, 6) != 0)
            {
                MessageBox.Show("Дата и время записаны в АБАК");
                this.DialogResult = DialogResult.OK;
            }
            else
                MessageBox.Show("Ошибка записи даты и времени!");
        }
    }
}
