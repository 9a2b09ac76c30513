using System;
using System.Collections;
using System.Windows.Forms;
using MBMasterNET;

namespace ConfiguratorEldaza
{
    // PLACEHOLDER until its issue fills it
    public partial class NewValForm : Form
    {
        public System.Drawing.Point locpt;
        public string pName;
        public string valtype;
        public string elmtype;
        public ArrayList options;
        public string curval;
        public string newval;
    }
}
