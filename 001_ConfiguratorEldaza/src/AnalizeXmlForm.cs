using System;
using System.Collections;
using System.Windows.Forms;
using MBMasterNET;

namespace ConfiguratorEldaza
{
    // PLACEHOLDER until its issue fills it
    public partial class AnalizeXmlForm : Form
    {
        public ArrayList PollGroups_;
        public ArrayList retidxarr_;
        public ArrayList allreparr_;
    }
}
