/*
 * Dialog that edits the controller modification and the connection settings. The caller fills
 * typecontr_ and Conn_ before showing it, and Load copies them into the controls. OK parses every
 * field and writes the values back only when all of them parse, then closes with DialogResult.OK,
 * so the caller reads typecontr_ and Conn_ afterwards. Cancel goes through the designer's button2
 * and leaves both untouched.
 */
using System;
using System.Net;
using System.Windows.Forms;

namespace ConfiguratorEldaza
{
    public partial class SettingsForm : Form
    {
        public typecontroller typecontr_;
        public ConnectSettings Conn_ = new ConnectSettings();

        public SettingsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Показывает настройки, переданные из главного окна.
        /// </summary>
        private void SettingsForm_Load(object sender, EventArgs e)
        {
            // Any modification other than tcrMod2 is shown as the first list entry, and saving
            // maps it back to tcrMod1.
            if (typecontr_ == typecontroller.tcrMod2)
                comboBox1.SelectedIndex = 1;
            else
                comboBox1.SelectedIndex = 0;
            // The cases follow the list order COM, Ethernet, USB; a type matching none of them
            // leaves comboBox2 with no selection.
            switch (Conn_.type)
            {
                case typeconnect.tcCOM:
                    comboBox2.SelectedIndex = 0;
                    break;
                case typeconnect.tcETH:
                    comboBox2.SelectedIndex = 1;
                    break;
                case typeconnect.tcUSB:
                    comboBox2.SelectedIndex = 2;
                    break;
            }
            textBox1.Text = Conn_.Com.port.ToString();
            textBox2.Text = Conn_.Com.speed.ToString();
            textBox3.Text = Conn_.IP.adr;
            textBox4.Text = Conn_.IP.port.ToString();
            textBox5.Text = Conn_.adr.ToString();
            textBox6.Text = Conn_.timeout.ToString();
        }

        /// <summary>
        /// Проверяет все поля; поле, которое не разбирается, называется в сообщении, и окно
        /// остается открытым. Настройки записываются в Conn_ только когда верны все поля.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            ushort comport, ipport, timeout;
            uint speed;
            byte adr;
            IPAddress ip;
            string err = null;
            // The chain stops at the first field in screen order that does not parse and puts that
            // field's label into the message, e.g. "Неверное значение: Скорость". Ports and
            // timeout must fit 0..65535, the controller address 0..255, and the speed a uint.
            if (!ushort.TryParse(textBox1.Text, out comport))
                err = label3.Text;
            else if (!uint.TryParse(textBox2.Text, out speed))
                err = label4.Text;
            else if (!IPAddress.TryParse(textBox3.Text, out ip))
                err = label5.Text;
            else if (!ushort.TryParse(textBox4.Text, out ipport))
                err = label6.Text;
            else if (!byte.TryParse(textBox5.Text, out adr))
                err = label7.Text;
            else if (!ushort.TryParse(textBox6.Text, out timeout))
                err = label8.Text;
            else
            {
                typecontr_ = comboBox1.SelectedIndex == 1 ? typecontroller.tcrMod2 : typecontroller.tcrMod1;
                // The selected index is cast straight to typeconnect, so the list order must match
                // that enum's values; Load maps the other way with explicit cases.
                Conn_.type = (typeconnect)comboBox2.SelectedIndex;
                Conn_.Com.port = comport;
                Conn_.Com.speed = speed;
                // The text is stored as typed; IPAddress.TryParse only validates it and also
                // accepts short forms such as a single number, which are kept unchanged.
                Conn_.IP.adr = textBox3.Text;
                Conn_.IP.port = ipport;
                Conn_.adr = adr;
                Conn_.timeout = timeout;
                // Setting DialogResult closes the modal dialog; on a parse error the method falls
                // through to the message and the dialog stays open.
                this.DialogResult = DialogResult.OK;
                return;
            }
            MessageBox.Show("Неверное значение: " + err);
        }
    }
}
