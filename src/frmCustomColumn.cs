using System;
using System.Data;
using System.Windows.Forms;

namespace RVServer
{
    /// <summary>
    /// Adds one column to the table it is given, with the typed name and the typed value in
    /// every row.
    /// </summary>
    public partial class frmCustomColumn : Form
    {
        private readonly DataTable _tabela;

        public frmCustomColumn(DataTable tabela)
        {
            InitializeComponent();
            _tabela = tabela;
            BackColor = FrmLogIn.BackgroundColor;
        }

        private void btnDodaj_Click(object sender, EventArgs e)
        {
            string naziv = txtNaziv.Text.Trim();
            if (naziv == "" || _tabela.Columns.Contains(naziv))
            {
                MessageBox.Show("Unesite naziv kolone koja ne postoji.", "RV Admin", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            _tabela.Columns.Add(naziv);
            foreach (DataRow row in _tabela.Rows)
            {
                row[naziv] = txtVrednost.Text;
            }
            Close();
        }
    }
}
