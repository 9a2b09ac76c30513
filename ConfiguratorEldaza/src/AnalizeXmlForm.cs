using System;
using System.Collections;
using System.Windows.Forms;

namespace ConfiguratorEldaza
{
    public partial class AnalizeXmlForm : Form
    {
        public ArrayList PollGroups_;  //группы опроса (PollGroup)
        public ArrayList retidxarr_;   //повторяющиеся тэги (MyTableClass)
        public ArrayList allreparr_;   //все регистры карты (AllTableRecord)

        public AnalizeXmlForm()
        {
            InitializeComponent();
        }

        private void AnalizeXmlForm_Load(object sender, EventArgs e)
        {
            foreach (PollGroup pgr in PollGroups_)
                dataGridView1.Rows.Add(pgr.startreg, pgr.regscnt);
            foreach (MyTableClass mt in retidxarr_)
                dataGridView2.Rows.Add(mt.idx, mt.reg, mt.type);
            dataGridView3.DataSource = allreparr_;
            tabPage1.Text = "Группы опроса (" + PollGroups_.Count + ")";
            tabPage2.Text = "Повторяющиеся тэги (" + retidxarr_.Count + ")";
            tabPage3.Text = "Все регистры (" + allreparr_.Count + ")";
        }
    }
}
