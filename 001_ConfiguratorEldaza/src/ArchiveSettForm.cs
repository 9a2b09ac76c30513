using System;
using System.Collections;
using System.Windows.Forms;
using MBMasterNET;

namespace ConfiguratorEldaza
{
    // PLACEHOLDER until its issue fills it
    public partial class ArchiveSettForm : Form
    {
        public ArrayList grparharr_;
        public typecontroller typecontr_;
        public ushort numarh;
        public DateTime startdate;
        public intervalarh intarh;
        public int intcount;
        public typearchive tarh;
    }
}
