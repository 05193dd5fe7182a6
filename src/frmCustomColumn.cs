using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace RVServer
{
    /// <summary>
    /// Adds one column to the table it is given, with the typed name and the typed value in
    /// every row.
    /// </summary>
    public class frmCustomColumn : Form
    {
        private readonly DataTable _tabela;
        private readonly TextBox txtNaziv = new TextBox();
        private readonly TextBox txtVrednost = new TextBox();
        private readonly Button btnDodaj = new Button();

        public frmCustomColumn(DataTable tabela)
        {
            _tabela = tabela;
            Text = "RVAdmin - Dodaj kolonu";
            BackColor = FrmLogIn.BackgroundColor;
            ClientSize = new Size(290, 105);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Controls.Add(new Label { Text = "Naziv kolone:", Location = new Point(10, 13), AutoSize = true, ForeColor = SystemColors.ControlLightLight });
            Controls.Add(new Label { Text = "Vrednost:", Location = new Point(10, 43), AutoSize = true, ForeColor = SystemColors.ControlLightLight });
            txtNaziv.SetBounds(100, 10, 180, 20);
            txtVrednost.SetBounds(100, 40, 180, 20);
            btnDodaj.SetBounds(205, 70, 75, 23);
            btnDodaj.Text = "Dodaj";
            btnDodaj.Click += btnDodaj_Click;
            Controls.AddRange(new Control[] { txtNaziv, txtVrednost, btnDodaj });
            AcceptButton = btnDodaj;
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
