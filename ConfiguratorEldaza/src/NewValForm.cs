using System;
using System.Collections;
using System.Windows.Forms;

namespace ConfiguratorEldaza
{
    public partial class NewValForm : Form
    {
        public System.Drawing.Point locpt;
        public string pName;
        public string valtype;
        public string elmtype;
        public ArrayList options;
        public string curval;
        public string newval;

        public NewValForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Окно ставится рядом с выбранной строкой. Для "combo" показывается список подписей
        /// вариантов с выбранным текущим значением, для "text" - поле с текущим значением.
        /// Проверка введенного значения делается в главном окне.
        /// </summary>
        private void NewValForm_Load(object sender, EventArgs e)
        {
            this.Location = locpt;
            label1.Text = pName;
            if (elmtype == "combo")
            {
                textBox1.Visible = false;
                foreach (MyTableOption o in options)
                {
                    comboBox1.Items.Add(o.caption);
                }
                comboBox1.SelectedIndex = comboBox1.Items.IndexOf(curval);
                comboBox1.Select();
            }
            else
            {
                comboBox1.Visible = false;
                textBox1.Text = curval;
                textBox1.SelectAll();
                textBox1.Select();
            }
        }

        /// <summary>
        /// Если в списке ничего не выбрано, значение не меняется (Отмена).
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (elmtype == "combo")
            {
                if (comboBox1.SelectedIndex < 0)
                {
                    this.DialogResult = DialogResult.Cancel;
                    return;
                }
                newval = comboBox1.SelectedItem.ToString();
            }
            else
                newval = textBox1.Text;
            this.DialogResult = DialogResult.OK;
        }
    }
}
