/*
 * Shows one archive read from the controller as a report with a caption, optional header lines, a
 * grid of records and an optional totals row. The caller sets arharr_ and arhcols_ before the form
 * is shown. Load builds the columns and binds the records, and Shown then sizes the columns and
 * lines up the totals grid beneath the record grid. Header texts, column headers and totals are
 * read from ArhColumns by property name through reflection, so RepHeaderN, ColHeaderN and
 * AvgSumValN must exist for every index used.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace ConfiguratorEldaza
{
    public partial class ReportForm : Form
    {
        /// <summary>
        /// Records bound to the grid; each element must expose the Date and ValueN properties that
        /// the columns name.
        /// </summary>
        public ArrayList arharr_;
        public ArhColumns arhcols_;
        public ushort numarh_;
        public typecontroller typecontr_;

        public ReportForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Заголовок отчета - название архива и непустые строки шапки, таблица привязана к
        /// свойствам ArhRecord Date и Value0..N-1 (N - число столбцов архива), строка "Итого"
        /// со средними и суммами показывается, когда у архива есть итог.
        /// </summary>
        private void ReportForm_Load(object sender, EventArgs e)
        {
            this.Text = arhcols_.Caption;
            label1.Text = arhcols_.Caption;
            ArrayList lines = new ArrayList();
            for (int i = 0; i < arhcols_.repheaders.Length; i++)
            {
                // Строка описания контроллера дополнена нулями.
                string hdr = (Prop("RepHeader" + i) ?? "").Replace('\0', ' ').Trim();
                if (hdr != "")
                    lines.Add(hdr);
            }
            textBox1.Lines = (string[])lines.ToArray(typeof(string));
            textBox1.Visible = lines.Count > 0;

            dataGridView1.AutoGenerateColumns = false;
            dataGridView1.Columns.Add(NewColumn("Date", "Дата"));
            // The totals grid is unbound and gets one column for every column of the record grid,
            // so Shown can copy widths index by index.
            dataGridView2.Columns.Add(NewColumn("", ""));
            // One cell per archive column plus the leading label cell; with 4 columns this gives 5
            // cells: "Итого" and AvgSumVal0..3.
            object[] sumrow = new object[arhcols_.columns.Count + 1];
            sumrow[0] = "Итого";
            for (int i = 0; i < arhcols_.columns.Count; i++)
            {
                dataGridView1.Columns.Add(NewColumn("Value" + i, Prop("ColHeader" + i)));
                dataGridView2.Columns.Add(NewColumn("", ""));
                sumrow[i + 1] = Prop("AvgSumVal" + i);
            }
            // Binding comes after the columns are added, and AutoGenerateColumns is false, so only
            // these columns appear in this order.
            dataGridView1.DataSource = arharr_;
            dataGridView2.Visible = arhcols_.Summary;
            if (arhcols_.Summary)
                dataGridView2.Rows.Add(sumrow);
        }

        private string Prop(string name)
        {
            // GetProperty gives null for a name that ArhColumns lacks, and the call then throws
            // NullReferenceException; a property that is not a string throws InvalidCastException.
            return (string)typeof(ArhColumns).GetProperty(name).GetValue(arhcols_, null);
        }

        private DataGridViewTextBoxColumn NewColumn(string prop, string header)
        {
            DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
            col.DataPropertyName = prop;
            col.HeaderText = header;
            // With sorting off, rows keep the order of arharr_.
            col.SortMode = DataGridViewColumnSortMode.NotSortable;
            return col;
        }

        // Ширина столбцов по содержимому, столбцы строки итогов идут под столбцами таблицы.
        private void ReportForm_Shown(object sender, EventArgs e)
        {
            dataGridView1.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            for (int i = 0; i < dataGridView2.Columns.Count; i++)
                dataGridView2.Columns[i].Width = dataGridView1.Columns[i].Width;
            dataGridView1.ClearSelection();
            dataGridView2.ClearSelection();
        }
    }
}
