/*
 * Plain data holders: MySecurity keeps two strings and three role flags that default to empty and
 * false, and JSONViewData holds viewaction items that each name a register, a value and registers
 * to disable.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace ConfiguratorEldaza
{
    public class MySecurity
    {
        public string oper = "";
        public string nalad = "";
        public bool isnalad = false;
        public bool isoper = false;
        public bool isadmin = false;
    }

    public class viewaction
    {
        public string register { get; set; }
        public string value { get; set; }
        public IList<string> disableregs { get; set; }
    }

    public class JSONViewData
    {
        public IList<viewaction> viewactions { get; set; }
    }
}
