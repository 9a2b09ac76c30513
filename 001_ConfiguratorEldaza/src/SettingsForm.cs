using System;
using System.Collections;
using System.Windows.Forms;
using MBMasterNET;

namespace ConfiguratorEldaza
{
    // PLACEHOLDER until its issue fills it
    public partial class SettingsForm : Form
    {
        public typecontroller typecontr_;
        public ConnectSettings Conn_ = new ConnectSettings();
    }
}
