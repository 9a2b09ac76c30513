using System;
using System.Collections;
using System.Windows.Forms;
using MBMasterNET;

namespace ConfiguratorEldaza
{
    // PLACEHOLDER until its issue fills it
    public partial class AboutBox1 : Form
    {
        public string swver;
        public string xbasever;
    }
}
