using System;
using System.Collections;
using System.Windows.Forms;
using MBMasterNET;

namespace ConfiguratorEldaza
{
    // PLACEHOLDER until its issue fills it
    public partial class ReportForm : Form
    {
        public ArrayList arharr_;
        public ArhColumns arhcols_;
        public ushort numarh_;
        public typecontroller typecontr_;
    }
}
