using System;
using System.Windows.Forms;

namespace ConfiguratorEldaza
{
    public partial class AboutBox1 : Form
    {
        public string swver;     //версия конфигуратора
        public string xbasever;  //версия базы регистров (XML)

        public AboutBox1()
        {
            InitializeComponent();
        }

        private void AboutBox1_Load(object sender, EventArgs e)
        {
            labelVersion.Text = "Версия ПО: " + swver;
            labelBaseVersion.Text = "Версия базы: " + xbasever;
        }
    }
}
