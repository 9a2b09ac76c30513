/*
 * Checks an entered password against the two held in mysecur_ and reports the granted rights
 * through isoper and isnalad, closing with OK on a match.
 */
using System;
using System.Windows.Forms;

namespace ConfiguratorEldaza
{
    public partial class PassForm : Form
    {
        public MySecurity mysecur_;
        public bool isoper = false;
        public bool isnalad = false;
        public bool isadmin = false;

        public PassForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Пароль наладчика дает права наладчика и оператора, пароль оператора - только оператора.
        /// Пароля администратора в настройках нет, поэтому isadmin не устанавливается.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Both flags are cleared first, so a later attempt never keeps rights from an earlier
            // match.
            isoper = false;
            isnalad = false;
            // nalad is compared first, so if both passwords are equal the fuller rights are
            // granted.
            if (textBox1.Text == mysecur_.nalad)
            {
                isnalad = true;
                isoper = true;
            }
            else if (textBox1.Text == mysecur_.oper)
            {
                isoper = true;
            }
            else
            {
                MessageBox.Show("Неверный пароль!");
                // On a wrong password the field is cleared and the dialog stays open for another
                // try.
                textBox1.Text = "";
                textBox1.Focus();
                return;
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
