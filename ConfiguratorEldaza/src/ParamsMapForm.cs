/*
 * Shows configuration parameters in a read-only grid; the caller must assign allreparr_ before
 * showing the form, because Load binds it and counts its items.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace ConfiguratorEldaza
{
    public partial class ParamsMapForm : Form
    {
        public ArrayList allreparr_;  //параметры конфигурации со значениями (AllTableRecord)

        public ParamsMapForm()
        {
            InitializeComponent();
        }

        private void ParamsMapForm_Load(object sender, EventArgs e)
        {
            dataGridView1.DataSource = allreparr_;
            this.Text = "Карта параметров (" + allreparr_.Count + ")";
        }
    }
}
