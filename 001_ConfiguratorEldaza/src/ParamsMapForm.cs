using System;
using System.Collections;
using System.Windows.Forms;
using MBMasterNET;

namespace ConfiguratorEldaza
{
    // PLACEHOLDER until its issue fills it
    public partial class ParamsMapForm : Form
    {
        public ArrayList allreparr_;
    }
}
