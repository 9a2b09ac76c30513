using System;
using System.Collections;
using System.Windows.Forms;
using MBMasterNET;

namespace ConfiguratorEldaza
{
    // PLACEHOLDER until its issue fills it
    public partial class DateTimeForm : Form
    {
        public ConnectSettings Conn_;
        public MBMaster Master_;
        public MySecurity mysecur_;
        public typecontroller typecontr_;
        public ushort startreg_;
    }
}
