/*
 * Stores the user's choice of configuration source in cfgfromfile and closes with OK; the caller
 * reads the field after the dialog returns.
 */
using System;
using System.Windows.Forms;

namespace ConfiguratorEldaza
{
    public partial class CfgLoadDialogForm : Form
    {
        /// <summary>
        /// Stays false if the dialog closes without the button.
        /// </summary>
        public bool cfgfromfile;

        public CfgLoadDialogForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// cfgfromfile: true - записать конфигурацию из файла, false - текущую.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            cfgfromfile = radioButton2.Checked;
            this.DialogResult = DialogResult.OK;
        }
    }
}
