/*
 * Lets the user choose, reorder and export the columns of a work table to DBF, Excel or CSV. The
 * constructor copies the table, parses the legend string into a code-to-description map, and lists
 * every column except those named 1 to 31, which it drops from the copy. btnPrikazi_Click builds
 * kopija from the checked columns and binds it to the grid. Each export handler then moves
 * kopija's columns into the grid's on-screen order with SetColumnsOrder before writing the file.
 * The export buttons stay disabled until that first display, because kopija and kolone are only
 * set there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ClosedXML.Excel;

namespace RVServer
{
    public class frmIzvozPodataka : Form
    {
        /// <summary>
        /// Maps each legend code to its description; filled by KreirajLegendu and read by
        /// kreirajListu for the list's second column.
        /// </summary>
        Dictionary<string, string> oznake = new Dictionary<string, string>();

        public frmIzvozPodataka(DataTable radnaLista, string Legenda)
        {
            InitializeComponent();
            // The copy is what gets trimmed and exported, so the caller's table keeps all its
            // columns.
            _radnaLista = radnaLista.Copy();
            this.BackColor = FrmLogIn.BackgroundColor;
            // The legend is parsed before the list is built, because each list row looks up its
            // description in oznake.
            KreirajLegendu(Legenda);
            kreirajListu(radnaLista);

        }

        /// <summary>
        /// Rebuilds the column list from scratch with every entry checked, so earlier unchecks are
        /// lost on each call.
        /// </summary>
        private void kreirajListu(DataTable radnalista)
        {
            lstZaglavlje.Items.Clear();
            lstZaglavlje.Columns.Clear();
            lstZaglavlje.Columns.Add("Oznaka", -2, HorizontalAlignment.Left);
            lstZaglavlje.Columns.Add("Opis", -2, HorizontalAlignment.Left);
            int i = 0;
            foreach (DataColumn kolona in radnalista.Columns)
            {
                int broj;
                // A failed parse leaves broj at 0, so any non-numeric name falls outside 1 to 31
                // and is listed. "5" and "31" are removed, while "0" and "32" are kept.
                int.TryParse(kolona.ColumnName, out broj);
                if (broj < 1 || broj > 31)
                {
                    string opis;
                    oznake.TryGetValue(kolona.ColumnName.Trim(), out opis);
                    // opis stays null for a code with no legend entry, which leaves the
                    // description cell blank.
                    ListViewItem lsv = new ListViewItem(new String[]{kolona.ColumnName,opis});

                    lstZaglavlje.Items.Add(lsv);
                    // i counts only the listed columns, so it matches the item index after the
                    // Clear above.
                    lstZaglavlje.Items[i].Checked = true;
                    i++;
                }
                else
                {
                    // The removal is from _radnaLista, while the loop walks the table passed in.
                    // In the constructor these are separate tables, so the enumeration is not
                    // disturbed.
                    _radnaLista.Columns.Remove(kolona.ColumnName);
                }
            }
            lstZaglavlje.CheckBoxes = true;
            lstZaglavlje.MultiSelect = true;
            lstZaglavlje.View = View.Details;
        }

        private void KreirajLegendu(string Legenda)
        {
            // The first 8 characters are cut before splitting, and a legend shorter than 8 throws
            // here.
            Legenda = Legenda.Remove(0, 8);
            string[] oznaka = Legenda.Split(new char[] { ',' });
            foreach (string s in oznaka)
            {
                // Each entry needs a '-' or reading delovi[1] throws, and a repeated code throws
                // in Add. Text after a second '-' is dropped, so "A - Absent" gives the key "A"
                // and the value "Absent".
                string[] delovi = s.Split(new char[] { '-' });
                oznake.Add(delovi[0].Trim(), delovi[1].Trim());

            }
        }

        private void btnPrikazi_Click(object sender, EventArgs e)
        {
            // Each display starts from a fresh copy, so unchecked columns are removed only from
            // kopija and can be shown again later.
            kopija = _radnaLista.Copy();
            for (int i = 0; i < lstZaglavlje.Items.Count; i++)
            {
                if (!lstZaglavlje.Items[i].Checked)
                {
                    // The item text is the column name, since kreirajListu builds each item from
                    // kolona.ColumnName.
                    kopija.Columns.Remove(lstZaglavlje.Items[i].Text);
                }

            }

            // Clearing the binding first makes the grid drop the previous copy's columns before
            // binding the new one.
            dgvPrikaz.DataSource = null;
            dgvPrikaz.DataSource = kopija;
            dgvPrikaz.AllowUserToOrderColumns = true;
            // This buffer is sized to the grid's column count and filled by the export handlers
            // with the visible columns in display order.
            kolone = new string[dgvPrikaz.ColumnCount];
            btnExportCSV.Enabled = btnExportDBF.Enabled = btnExportXLS.Enabled = true;

        }

        public void DataSetIntoDBF(string path, string fileName, DataSet dataSet)
        {
            ArrayList alTableColumnsName = new ArrayList();
            // fileName serves as the table name. Columns Ime (string) and Sati (int) give "create
            // table Izvoz ([Ime] varchar(100),[Sati] int)".
            string CreateString = "create table " + fileName + " (";
            foreach (DataColumn col in dataSet.Tables[0].Columns)
            {
                string colName = col.ColumnName;
                string colType = col.DataType.ToString();
                switch (colType)
                {
                    case "System.String":
                        colType = "varchar(100)"; break;
                    case "System.Boolean":
                        colType = "varchar(10)"; break;
                    case "System.Int32":
                        colType = "int"; break;
                    case "System.Double":
                        colType = "Double"; break;
                    case "System.DateTime":
                        colType = "TimeStamp"; break;
                }

                CreateString = CreateString + "[" + colName + "] " + colType + ",";
                alTableColumnsName.Add(colName);
            }

            // Each column appended a trailing comma, so the last one is cut before the closing
            // parenthesis.
            CreateString = CreateString.Substring(0, CreateString.Length - 1) + ")";
            // With the dBASE IV provider the Data Source is a folder, and each table in it is a
            // file in that folder.
            OleDbConnection conn = new OleDbConnection(GetConnection(path));
            OleDbCommand command = new OleDbCommand();
            command.Connection = conn;
            conn.Open();
            command.CommandText = CreateString;
            command.ExecuteNonQuery();
            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                string insertString = "insert into " + fileName + " values(";
                command.Parameters.Clear();
                for (int i = 0; i < alTableColumnsName.Count; i++)
                {
                    insertString = insertString + "?,";
                    // Every value goes in as its ToString() text, and an empty cell as NULL, which
                    // a number or date field takes. OleDb binds '?' by position, so the parameter
                    // names are not used. Parameters are cleared for each row because the same
                    // command is reused.
                    object vrednost = row[alTableColumnsName[i].ToString()];
                    command.Parameters.AddWithValue("@p" + i, vrednost == DBNull.Value ? vrednost : vrednost.ToString());
                }

                // The same trailing-comma trim as for the create statement; one '?' is written per
                // column.
                insertString = insertString.Substring(0, insertString.Length - 1) + ")";

                command.CommandText = insertString;
                command.ExecuteNonQuery();
            }

            conn.Close();
            MessageBox.Show("Uspesan izvoz fajla.", "RV Admin", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private static string GetConnection(string path)
        {
            return
                "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path + ";Extended Properties=dBASE IV;";
        }

        public static string ReplaceEscape(string str)
        {
            // Doubles each single quote, the way a quote is written inside an SQL string literal:
            // it's becomes it''s.
            str = str.Replace("'", "''");
            return str;
        }

        private void btnExportDBF_Click(object sender, EventArgs e)
        {
            // Dragging a grid column changes its DisplayIndex, not the DataTable order, so the
            // order is read from the grid and applied to kopija.
            var columns = dgvPrikaz.Columns.Cast<DataGridViewColumn>();
            var sortedCols = columns.OrderBy(c => c.DisplayIndex);
            int counter = 0;
            foreach (var col in sortedCols)
            {
                if (col.Visible)
                {
                    kolone[counter] = col.Name;
                    counter++;
                }
            }
            kopija.SetColumnsOrder(kolone);
            SaveFileDialog savefile = new SaveFileDialog();
            // set a default file name
            savefile.FileName = "Izvoz.DBF";
            savefile.Filter = "DBF files (*.DBF)|*.DBF";
            savefile.OverwritePrompt = true;
            if (savefile.ShowDialog() == DialogResult.OK)
            {
                // The file is removed first so that DataSetIntoDBF can create the table anew under
                // that name.
                if (File.Exists(savefile.FileName))
                {
                    File.Delete(savefile.FileName);
                }
                DataSet dataSet = new DataSet();
                dataSet.Tables.Add(kopija.Copy());
                // The folder and the bare file name are passed separately, because the folder is
                // the connection source and the name is the table.
                DataSetIntoDBF(Path.GetDirectoryName(savefile.FileName), Path.GetFileNameWithoutExtension(savefile.FileName), dataSet);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The grid fills the width to the right of the list. At the designer's 609 width, the
            // grid's left is 12+280+10=302 and its width is 609-302-34=273.
            dgvPrikaz.Width = (this.Width) - (lstZaglavlje.Left + lstZaglavlje.Width + 10) - 34;
            dgvPrikaz.Height = (this.Height) - 120;
            dgvPrikaz.Left = lstZaglavlje.Left + lstZaglavlje.Width + 10;
            lstZaglavlje.Height = this.Height - 120;

            // All buttons sit on one row 10 pixels below the list, and the 120 pixels kept at the
            // bottom leave room for them.
            btnExportCSV.Top = btnExportXLS.Top = btnDodaj.Top = lstZaglavlje.Height + lstZaglavlje.Top + 10;
            btnExportDBF.Top = btnPrikazi.Top = chkSve.Top = btnExportCSV.Top;
        }

        private void btnExportXLS_Click(object sender, EventArgs e)
        {
            SaveFileDialog savefile = new SaveFileDialog();
            var columns = dgvPrikaz.Columns.Cast<DataGridViewColumn>();
            var sortedCols = columns.OrderBy(c => c.DisplayIndex);
            int counter = 0;
            foreach (var col in sortedCols)
            {
                if (col.Visible)
                {
                    kolone[counter] = col.Name;
                    counter++;
                }
            }
            kopija.SetColumnsOrder(kolone);
            savefile.Filter = "Excel files (*.xlsx)|*.xlsx";
            savefile.FileName = "Izvoz RVAdmin";
            if (savefile.ShowDialog() == DialogResult.OK)
            {


                XLWorkbook workbook = new XLWorkbook();
                // Adding a DataTable writes its column names in row 1 and its rows from row 2.
                workbook.Worksheets.Add(kopija, "Izvoz RVAdmin");
                IXLWorksheet worksheet = null;
                // kolona is the worksheet column index. Data rows start at 2 because row 1 holds the
                // header.
                int kolona = 1;
                if (workbook.TryGetWorksheet("Izvoz RVAdmin", out worksheet))
                {
                    for (int i = 0; i < lstZaglavlje.Items.Count; i++)
                    {
                        // The sheet column advances only for checked items, matching how
                        // btnPrikazi_Click removed the unchecked columns from kopija.
                        if (lstZaglavlje.Items[i].Checked)
                        {
                            // The grid has no new-row line (AllowUserToAddRows is false), so
                            // RowCount equals the data rows, and rows 2 to RowCount+1 cover them
                            // all.
                            for (int j = 2; j <= dgvPrikaz.RowCount + 1; j++)
                            {
                                int broj;
                                // Cells whose text parses as a whole number are turned into
                                // numbers with format "0", so Excel treats them as numbers and not
                                // as text.
                                if (int.TryParse(worksheet.Cell(j, kolona).Value.ToString(), out broj))
                                {
                                    worksheet.Cell(j, kolona).Style.NumberFormat.Format = "0";
                                    worksheet.Cell(j, kolona).DataType = XLDataType.Number;
                                }
                            }
                            kolona++;
                        }
                    }

                }




                workbook.SaveAs(savefile.FileName);
                MessageBox.Show("Uspesan izvoz fajla.", "RV Admin", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }
        private void btnDodaj_Click(object sender, EventArgs e)
        {
            // The dialog is modal and receives _radnaLista, and the list is rebuilt afterwards so
            // that a column it added is shown.
            frmCustomColumn prozor = new frmCustomColumn(_radnaLista);
            prozor.ShowDialog();
            kreirajListu(_radnaLista);
        }

        private void btnExportCSV_Click(object sender, EventArgs e)
        {
            SaveFileDialog savefile = new SaveFileDialog();
            var columns = dgvPrikaz.Columns.Cast<DataGridViewColumn>();
            var sortedCols = columns.OrderBy(c => c.DisplayIndex);
            int counter = 0;
            foreach (var col in sortedCols)
            {
                if (col.Visible)
                {
                    kolone[counter] = col.Name;
                    counter++;
                }
            }
            kopija.SetColumnsOrder(kolone);
            savefile.Filter = "CSV files (*.csv)|*.csv";
            savefile.FileName = "Izvoz RVAdmin";
            if (savefile.ShowDialog() == DialogResult.OK)
            {
               
                var sb = new StringBuilder();

                var headers = kopija.Columns.Cast<DataColumn>();
                // Header names go through the same quoting as the values.
                sb.AppendLine(string.Join(",", headers.Select(column => PoljeCSV(column.ColumnName))));

                foreach (DataRow row in kopija.Rows)
                {
                    // Each cell is written as its ToString() text, so an empty cell becomes an
                    // empty field.
                    var fields = row.ItemArray.Select(field => PoljeCSV(field.ToString()));
                    sb.AppendLine(string.Join(",", fields));
                }

                File.WriteAllText(savefile.FileName, sb.ToString());
                MessageBox.Show("Uspesan izvoz fajla.", "RV Admin", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }

        }
        /// <summary>
        /// A field holding a comma, quote or line break is quoted, with its quotes doubled, so it
        /// stays one field.
        /// </summary>
        private static string PoljeCSV(string polje)
        {
            // a"b,c becomes "a""b,c", while abc is returned unchanged.
            return polje.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? polje : "\"" + polje.Replace("\"", "\"\"") + "\"";
        }

        private void chkSve_CheckedChanged(object sender, EventArgs e)
        {
            foreach (ListViewItem c in lstZaglavlje.Items)
            {
                // Setting Checked on each item applies the box's new state to every column at
                // once.
                c.Checked = chkSve.Checked;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The three export buttons start disabled here and are enabled by btnPrikazi_Click.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle zaglavljeStil = new DataGridViewCellStyle();
            DataGridViewCellStyle celijaStil = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmIzvozPodataka));
            this.lstZaglavlje = new ListView();
            this.btnPrikazi = new Button();
            this.btnExportDBF = new Button();
            this.btnExportXLS = new Button();
            this.btnDodaj = new Button();
            this.btnExportCSV = new Button();
            this.dgvPrikaz = new CustomDGV();
            this.chkSve = new CheckBox();
            ((ISupportInitialize)(this.dgvPrikaz)).BeginInit();
            this.SuspendLayout();
            // 
            // lstZaglavlje
            // 
            this.lstZaglavlje.FullRowSelect = true;
            this.lstZaglavlje.GridLines = true;
            this.lstZaglavlje.Location = new Point(12, 12);
            this.lstZaglavlje.Name = "lstZaglavlje";
            this.lstZaglavlje.Size = new Size(280, 382);
            this.lstZaglavlje.TabIndex = 0;
            this.lstZaglavlje.UseCompatibleStateImageBehavior = false;
            // 
            // btnPrikazi
            // 
            this.btnPrikazi.Image = RVServer.Properties.Resources.list;
            this.btnPrikazi.Location = new Point(268, 400);
            this.btnPrikazi.Name = "btnPrikazi";
            this.btnPrikazi.Size = new Size(75, 55);
            this.btnPrikazi.TabIndex = 1;
            this.btnPrikazi.Text = "Prikaži listu";
            this.btnPrikazi.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnPrikazi.UseVisualStyleBackColor = true;
            this.btnPrikazi.Click += new EventHandler(this.btnPrikazi_Click);
            // 
            // btnExportDBF
            // 
            this.btnExportDBF.Enabled = false;
            this.btnExportDBF.Image = RVServer.Properties.Resources.dbf;
            this.btnExportDBF.Location = new Point(349, 400);
            this.btnExportDBF.Name = "btnExportDBF";
            this.btnExportDBF.Size = new Size(75, 55);
            this.btnExportDBF.TabIndex = 3;
            this.btnExportDBF.Text = "Izvoz u DBF";
            this.btnExportDBF.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnExportDBF.UseVisualStyleBackColor = true;
            this.btnExportDBF.Click += new EventHandler(this.btnExportDBF_Click);
            // 
            // btnExportXLS
            // 
            this.btnExportXLS.Enabled = false;
            this.btnExportXLS.Image = RVServer.Properties.Resources.export_excel;
            this.btnExportXLS.Location = new Point(430, 400);
            this.btnExportXLS.Name = "btnExportXLS";
            this.btnExportXLS.Size = new Size(92, 55);
            this.btnExportXLS.TabIndex = 4;
            this.btnExportXLS.Text = "Izvoz u Excel";
            this.btnExportXLS.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnExportXLS.UseVisualStyleBackColor = true;
            this.btnExportXLS.Click += new EventHandler(this.btnExportXLS_Click);
            // 
            // btnDodaj
            // 
            this.btnDodaj.Image = RVServer.Properties.Resources.praznikd;
            this.btnDodaj.Location = new Point(157, 400);
            this.btnDodaj.Name = "btnDodaj";
            this.btnDodaj.Size = new Size(105, 55);
            this.btnDodaj.TabIndex = 5;
            this.btnDodaj.Text = "Dodaj kolonu";
            this.btnDodaj.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnDodaj.UseVisualStyleBackColor = true;
            this.btnDodaj.Click += new EventHandler(this.btnDodaj_Click);
            // 
            // btnExportCSV
            // 
            this.btnExportCSV.Enabled = false;
            this.btnExportCSV.Image = RVServer.Properties.Resources.csv;
            this.btnExportCSV.Location = new Point(528, 400);
            this.btnExportCSV.Name = "btnExportCSV";
            this.btnExportCSV.Size = new Size(75, 55);
            this.btnExportCSV.TabIndex = 6;
            this.btnExportCSV.Text = "Izvoz u CSV";
            this.btnExportCSV.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnExportCSV.UseVisualStyleBackColor = true;
            this.btnExportCSV.Click += new EventHandler(this.btnExportCSV_Click);
            // 
            // dgvPrikaz
            // 
            this.dgvPrikaz.AllowUserToAddRows = false;
            this.dgvPrikaz.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCellsExceptHeader;
            zaglavljeStil.Alignment = DataGridViewContentAlignment.MiddleCenter;
            zaglavljeStil.BackColor = Color.FromArgb(245, 246, 248);
            zaglavljeStil.Font = new Font("Tahoma", 7F, FontStyle.Bold);
            zaglavljeStil.WrapMode = DataGridViewTriState.True;
            this.dgvPrikaz.ColumnHeadersDefaultCellStyle = zaglavljeStil;
            this.dgvPrikaz.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            celijaStil.Alignment = DataGridViewContentAlignment.MiddleCenter;
            celijaStil.BackColor = Color.WhiteSmoke;
            celijaStil.Font = new Font("Tahoma", 8F);
            celijaStil.ForeColor = Color.Black;
            celijaStil.SelectionBackColor = SystemColors.Highlight;
            celijaStil.SelectionForeColor = SystemColors.HighlightText;
            celijaStil.WrapMode = DataGridViewTriState.False;
            this.dgvPrikaz.DefaultCellStyle = celijaStil;
            this.dgvPrikaz.Location = new Point(298, 12);
            this.dgvPrikaz.Name = "dgvPrikaz";
            this.dgvPrikaz.RowHeadersVisible = false;
            this.dgvPrikaz.Size = new Size(299, 382);
            this.dgvPrikaz.TabIndex = 2;
            // 
            // chkSve
            // 
            this.chkSve.AutoSize = true;
            this.chkSve.Checked = true;
            this.chkSve.CheckState = CheckState.Checked;
            this.chkSve.ForeColor = SystemColors.ControlLightLight;
            this.chkSve.Location = new Point(12, 400);
            this.chkSve.Name = "chkSve";
            this.chkSve.Size = new Size(139, 17);
            this.chkSve.TabIndex = 7;
            this.chkSve.Text = "Selektuj/Deselektuj sve";
            this.chkSve.UseVisualStyleBackColor = true;
            this.chkSve.CheckedChanged += new EventHandler(this.chkSve_CheckedChanged);
            // 
            // frmIzvozPodataka
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(609, 467);
            this.Controls.Add(this.chkSve);
            this.Controls.Add(this.btnExportCSV);
            this.Controls.Add(this.btnDodaj);
            this.Controls.Add(this.btnExportXLS);
            this.Controls.Add(this.btnExportDBF);
            this.Controls.Add(this.dgvPrikaz);
            this.Controls.Add(this.btnPrikazi);
            this.Controls.Add(this.lstZaglavlje);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmIzvozPodataka";
            this.Text = "RVAdmin - Izvoz podataka";
            ((ISupportInitialize)(this.dgvPrikaz)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The input copy with the 1 to 31 columns removed; kopija is rebuilt from it on each
        /// display.
        /// </summary>
        private DataTable _radnaLista;
        private DataTable kopija;
        private string[] kolone;
        private ListView lstZaglavlje;
        private Button btnPrikazi;
        private CustomDGV dgvPrikaz;
        private Button btnExportDBF;
        private Button btnExportXLS;
        private Button btnDodaj;
        private Button btnExportCSV;
        private CheckBox chkSve;
        private IContainer components = null;
    }
    public static class DataTableExtensions
    {
        /// <summary>
        /// Moves each named column, in turn, to the next position from 0. For columns A,B,C and
        /// names B,A, B goes to 0 and A to 1, giving B,A,C. Columns that are not named keep their
        /// relative order after them.
        /// </summary>
        public static void SetColumnsOrder(this DataTable table, params String[] columnNames)
        {
            Int32 columnIndex = 0;
            foreach (var columnName in columnNames)
            {
                // A name that is not in the table makes Columns[] return null, and SetOrdinal then
                // throws.
                table.Columns[columnName].SetOrdinal(columnIndex);
                columnIndex++;
            }
        }
    }
}
