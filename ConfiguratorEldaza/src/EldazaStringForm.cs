using System;
using System.Windows.Forms;
using MBMasterNET;

namespace ConfiguratorEldaza
{
    public partial class EldazaStringForm : Form
    {
        public ConnectSettings Conn_;
        public MBMaster Master_;
        public MySecurity mysecur_;
        public typecontroller typecontr_;
        public ushort startreg_;  //первый регистр строки (нумерация с 0)

        ushort strlen = 20; //длина строки описания в регистрах
        System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(1251);

        public EldazaStringForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 20 регистров по два символа (старший байт первый) в кодировке 1251, как в
        /// Form1.ConnectToController. Нулевые байты в конце отбрасываются, внутри строки
        /// показываются пробелами.
        /// </summary>
        private void EldazaStringForm_Load(object sender, EventArgs e)
        {
            if (Master_.RefreshRead(Conn_.adr, startreg_, strlen) != 2)
            {
                MessageBox.Show("Ошибка при чтении описания контроллера!");
                return;
            }
            byte[] buffer = new byte[strlen * 2];
            for (ushort i = 0; i < strlen; i++)
            {
                ushort tmpreg = Master_.GetReg((ushort)(startreg_ + i));
                buffer[i * 2] = (byte)(tmpreg >> 8);
                buffer[i * 2 + 1] = (byte)(tmpreg & 0xff);
            }
            textBox1.Text = encoding.GetString(buffer).TrimEnd('\0').Replace("\0", " ");
        }

        /// <summary>
        /// Под Mono окна сообщений остаются во владении формы, и финализатор такого окна при
        /// завершении программы раскладывает TextBox с уже освобожденным шрифтом
        /// (ArgumentException GDI+). Окна отпускаются при закрытии формы.
        /// </summary>
        private void EldazaStringForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            foreach (Form f in OwnedForms)
                f.Owner = null;
        }

        /// <summary>
        /// Записывает строку обратно тем же порядком байт, недостающие байты - нули.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (mysecur_.isnalad == false)
            {
                MessageBox.Show("Редактирование запрещено!");
                return;
            }
            byte[] buffer = new byte[strlen * 2];
            byte[] txt = encoding.GetBytes(textBox1.Text);
            Array.Copy(txt, buffer, Math.Min(txt.Length, buffer.Length));
            for (ushort i = 0; i < strlen; i++)
                Master_.SetReg((ushort)(startreg_ + i), (ushort)((buffer[i * 2] << 8) | buffer[i * 2 + 1]));
            if (Master_.UpdateRegs((byte)Conn_.adr, startreg_, strlen) != 0)
            {
                MessageBox.Show("Строка описания записана в АБАК");
                this.DialogResult = DialogResult.OK;
            }
            else
                MessageBox.Show("Ошибка записи строки описания!");
        }
    }
}
