using System;
using System.Windows.Forms;

namespace ConfiguratorEldaza
{
    /// <summary>
    /// Спрашивает, сохранить ли считанную конфигурацию в файл: Да - OK, Нет - Cancel.
    /// </summary>
    public partial class CfgSaveDialogForm : Form
    {
        public CfgSaveDialogForm()
        {
            InitializeComponent();
        }
    }
}
