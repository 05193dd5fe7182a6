/*
 * A Windows Forms report that lists late arrivals for a date range, filtered either by sector (or
 * all sectors) or by one employee, read from MySQL and shown in a grid with Excel and PDF export.
 * The Load handler creates the shared connection, fills both combo boxes and the sector id-to-name
 * map, so it must run before any search. ObradaKasnjenja then walks every day and every selected
 * active employee, compares the first 'RD' record's corrected entry time with the sector's shift
 * start, and adds matching rows to the shared kasnjenja table. The Excel export writes that table
 * and the PDF export reads the grid, so both reflect the last search.
 */
namespace RVServer
{
    using ClosedXML.Excel;
    using iTextSharp.text;
    using iTextSharp.text.pdf;
    using MySql.Data.MySqlClient;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class frmKasnjenja : Form
    {
        /// <summary>
        /// Created in the Load handler from FrmLogIn.ConnString and shared by Load and
        /// ObradaKasnjenja, which open it for their queries and close it afterwards.
        /// </summary>
        private MySqlConnection con;
        /// <summary>
        /// Holds the SQL text of the most recent query built in ObradaKasnjenja.
        /// </summary>
        private string komanda;
        private DateTime odDatuma;
        private DateTime doDatuma;
        /// <summary>
        /// Report rows built by ObradaKasnjenja, bound to the grid and written by the Excel export;
        /// it has no columns until the first search.
        /// </summary>
        private DataTable kasnjenja;
        /// <summary>
        /// Sector id to name map filled at load, including the synthetic 999 entry, and used to
        /// label each report row.
        /// </summary>
        private Dictionary<int, string> NaziviSektora;
        /// <summary>
        /// Records the grid's Top position at load time.
        /// </summary>
        private int vrh;
        private ComboBox cbSektor;
        private DateTimePicker dtpOd;
        private DateTimePicker dtpDo;
        private CheckBox chkSektor;
        private ComboBox cbZaposleni;
        private CheckBox chkZaposleni;
        private DataGridView dgvKasnjenja;
        private Button btnPrikazi;
        private Button btnExportPDF;
        private Button btnExcel;
        private Label label1;
        private Label label2;
        private IContainer components = null;
        public frmKasnjenja()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Builds a workbook with one sheet from kasnjenja, named after the chosen employee or
        /// sector, and converts integer-looking cells to numbers before saving.
        /// </summary>
        private void btnExcel_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Excel files (*.xlsx)|*.xlsx";
            saveFileDialog.FileName = "Izveštaj kašnjenja " + (this.chkZaposleni.Checked ? this.cbZaposleni.Text : this.cbSektor.Text);
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                XLWorkbook workbook = new XLWorkbook();
                string nazivLista = "Izveštaj kašnjenja " + (this.chkZaposleni.Checked ? this.cbZaposleni.Text : this.cbSektor.Text);
                // Excel limits sheet names to 31 characters, so a longer name is cut to that
                // length here and the same truncated name is used for the lookup below.
                if (nazivLista.Length > 31)
                {
                    nazivLista = nazivLista.Substring(0, 31);
                }
                workbook.Worksheets.Add(this.kasnjenja, nazivLista);
                IXLWorksheet worksheet = null;
                if (workbook.TryGetWorksheet(nazivLista, out worksheet))
                {
                    int col = 1;
                    // Scans each grid column over rows 1 to RowCount + 1, which covers the header
                    // row plus every data row.
                    while (col <= this.dgvKasnjenja.ColumnCount)
                    {
                        int row = 1;
                        while (row <= (this.dgvKasnjenja.RowCount + 1))
                        {
                            int n;
                            // A cell whose text parses as an integer, such as "42", gets format
                            // "0" and Number type; time strings such as "00:12:00" fail the parse
                            // and stay as text.
                            if (int.TryParse(worksheet.Cell(row, col).Value.ToString(), out n))
                            {
                                worksheet.Cell(row, col).Style.NumberFormat.Format = "0";
                                worksheet.Cell(row, col).DataType = XLDataType.Number;
                            }
                            row++;
                        }
                        col++;
                    }
                }
                workbook.SaveAs(saveFileDialog.FileName);
                MessageBox.Show("Uspesan izvoz fajla.", "RV Admin", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Builds a seven-column PDF table from the visible grid columns and rows, then asks for a
        /// file and writes a page with logo, company details and the table; the table is built
        /// before the dialog opens, even if it is then cancelled.
        /// </summary>
        private void btnExportPDF_Click(object sender, EventArgs e)
        {
            PdfPTable table = new PdfPTable(7);
            table.DefaultCell.Padding = 3f;
            table.WidthPercentage = 99f;
            table.HorizontalAlignment = Element.ALIGN_MIDDLE;
            table.DefaultCell.BorderWidth = 1f;
            // A title cell spanning all seven columns forms the first table row.
            PdfPCell naslovTabele = new PdfPCell(new Phrase("IZVEŠTAJ KAŠNJENJA ZA PERIOD " + this.dtpOd.Value.Date.ToShortDateString() + " do " + this.dtpDo.Value.Date.ToShortDateString() + " ZA SEKTOR: " + this.cbSektor.Text + "\n", FontFactory.GetFont("Arial", "Cp1250", true, 16f, iTextSharp.text.Font.ITALIC)));
            naslovTabele.Colspan = 7;
            naslovTabele.Border = 0;
            naslovTabele.HorizontalAlignment = Element.ALIGN_CENTER;
            table.AddCell(naslovTabele);
            // The font comes from ARIALUNI.TTF in the system Fonts folder with Identity-H
            // encoding, so letters such as š and č in the data render correctly.
            string path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "ARIALUNI.TTF");
            BaseFont bf = BaseFont.CreateFont(path, BaseFont.IDENTITY_H, false);
            iTextSharp.text.Font font = new iTextSharp.text.Font(bf, 10f, iTextSharp.text.Font.NORMAL);
            foreach (DataGridViewColumn column in this.dgvKasnjenja.Columns)
            {
                if (column.Visible)
                {
                    PdfPCell cell = new PdfPCell(new Phrase(column.HeaderText, font));
                    cell.BackgroundColor = new BaseColor(240, 240, 240);
                    cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                    table.AddCell(cell);
                }
            }
            // Equal widths stand until a row gives the grid's own.
            float[] widths = new float[] { 1f, 1f, 1f, 1f, 1f, 1f, 1f };
            // The title row and the header row count as header rows, so iText repeats both at the
            // top of every page.
            table.HeaderRows = 2;
            foreach (DataGridViewRow row in this.dgvKasnjenja.Rows)
            {
                int i = 0;
                foreach (DataGridViewCell cell in row.Cells)
                {
                    if (cell.OwningColumn.Visible)
                    {
                        PdfPCell c = new PdfPCell(new Phrase(cell.Value.ToString(), font));
                        // Each data row overwrites the widths with its cells' pixel widths, so the
                        // last row's widths are used; SetWidths treats them as proportions, not
                        // absolute sizes.
                        widths[i] = cell.Size.Width;
                        i++;
                        c.VerticalAlignment = Element.ALIGN_CENTER;
                        table.AddCell(c);
                    }
                }
            }
            table.SetWidths(widths);
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "PDF|*.pdf";
            // Short date strings may contain slashes, which are not allowed in file names, so they
            // are replaced with dots.
            saveFileDialog.FileName = string.Concat("IZVEŠTAJ KAŠNJENJA ZA PERIOD ", this.dtpOd.Value.Date.ToShortDateString(), " do ", this.dtpDo.Value.Date.ToShortDateString(), "ZA SEKTOR - ", this.cbSektor.Text).Replace('/', '.');
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                using (FileStream stream = new FileStream(saveFileDialog.FileName, FileMode.Create))
                {
                    // A4 page with left, right, top and bottom margins of 10, 10, 15 and 10
                    // points.
                    iTextSharp.text.Document document = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4, 10f, 10f, 15f, 10f);
                    PdfWriter.GetInstance(document, stream);
                    document.Open();
                    iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(FrmLogIn.Logo);
                    image.Alignment = Element.ALIGN_BOTTOM;
                    document.Add(image);
                    document.Add(new iTextSharp.text.Paragraph(FrmLogIn.NazivFirme));
                    document.Add(new iTextSharp.text.Paragraph(FrmLogIn.Adresa));
                    document.Add(new iTextSharp.text.Paragraph(FrmLogIn.Telefon));
                    document.Add(new iTextSharp.text.Paragraph(FrmLogIn.Fax));
                    // Two blank paragraphs leave space between the company details and the table.
                    document.Add(new iTextSharp.text.Paragraph("   "));
                    document.Add(new iTextSharp.text.Paragraph("   "));
                    document.Add(table);
                    document.Close();
                    stream.Close();
                }
                MessageBox.Show("Uspesan izvoz fajla.", "RV Admin", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void btnPrikazi_Click(object sender, EventArgs e)
        {
            this.ObradaKasnjenja();
        }

        private void chkSektor_CheckedChanged(object sender, EventArgs e)
        {
            // Setting chkZaposleni raises its handler, which sets chkSektor back to the value it
            // already has, so no further event fires; the two boxes end up with exactly one
            // checked and only its combo box enabled.
            this.chkZaposleni.Checked = this.cbZaposleni.Enabled = !this.chkSektor.Checked;
            this.cbSektor.Enabled = this.chkSektor.Checked;
        }

        private void chkZaposleni_CheckedChanged(object sender, EventArgs e)
        {
            // Mirror of chkSektor_CheckedChanged; checking Zaposleni unchecks Sektori, disables
            // the sector list and enables the employee list.
            this.chkSektor.Checked = this.cbSektor.Enabled = !this.chkZaposleni.Checked;
            this.cbZaposleni.Enabled = this.chkZaposleni.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Loads sectors and active employees into the combo boxes, builds NaziviSektora and turns
        /// on sector filtering by default.
        /// </summary>
        private void frmKasnjenja_Load(object sender, EventArgs e)
        {
            this.NaziviSektora = new Dictionary<int, string>();
            this.BackColor = FrmLogIn.BackgroundColor;
            this.con = new MySqlConnection(FrmLogIn.ConnString);
            this.con.Open();
            MySqlCommand selectCommand = new MySqlCommand("SELECT id,naziv FROM sektori where kategorija='sektor'", this.con);
            DataTable sektori = new DataTable();
            new MySqlDataAdapter(selectCommand).Fill(sektori);
            // A synthetic row with id 999 and name "S V I" is appended and selected below;
            // ObradaKasnjenja recognizes it by its text and queries all sectors.
            sektori.Rows.Add(new object[] { "999", "S V I" });
            this.con.Close();
            this.cbSektor.Items.Clear();
            this.cbSektor.DataSource = sektori.DefaultView;
            this.cbSektor.DisplayMember = "naziv";
            this.cbSektor.ValueMember = "id";
            this.cbSektor.SelectedValue = 999;
            foreach (DataRow row in sektori.Rows)
            {
                // The cast to int requires the id column to hold integers; the appended "999" is
                // stored in that column's type when the row is added.
                this.NaziviSektora.Add((int) row["id"], row["naziv"].ToString());
            }
            selectCommand = new MySqlCommand("SELECT id,CONCAT_WS(' ',prezime, ime) as punoime FROM zaposleni where aktivan=1 order by prezime", this.con);
            DataTable zaposleni = new DataTable();
            // The connection was closed above; the adapter's Fill opens a closed connection for
            // the query and closes it again.
            new MySqlDataAdapter(selectCommand).Fill(zaposleni);
            this.cbZaposleni.DataSource = zaposleni;
            this.cbZaposleni.ValueMember = "id";
            this.cbZaposleni.DisplayMember = "punoime";
            // Checking Sektori raises chkSektor_CheckedChanged, which unchecks Zaposleni and sets
            // which combo box is enabled; both lists are bound by this point.
            this.chkSektor.Checked = true;
            this.con.Close();
            this.kasnjenja = new DataTable();
            this.vrh = this.dgvKasnjenja.Top;
            this.cbZaposleni.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.cbZaposleni.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        }

        /// <summary>
        /// Creates and places the controls, docks the grid at the bottom and wires the checkbox,
        /// button and Load events.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmKasnjenja));
            this.cbSektor = new ComboBox();
            this.dtpOd = new DateTimePicker();
            this.dtpDo = new DateTimePicker();
            this.chkSektor = new CheckBox();
            this.cbZaposleni = new ComboBox();
            this.chkZaposleni = new CheckBox();
            this.dgvKasnjenja = new DataGridView();
            this.btnPrikazi = new Button();
            this.btnExportPDF = new Button();
            this.btnExcel = new Button();
            this.label1 = new Label();
            this.label2 = new Label();
            ((ISupportInitialize)this.dgvKasnjenja).BeginInit();
            base.SuspendLayout();
            this.cbSektor.FormattingEnabled = true;
            this.cbSektor.Location = new Point(91, 59);
            this.cbSektor.Name = "cbSektor";
            this.cbSektor.Size = new Size(121, 21);
            this.cbSektor.TabIndex = 3;
            this.dtpOd.Location = new Point(12, 32);
            this.dtpOd.Name = "dtpOd";
            this.dtpOd.Size = new Size(132, 20);
            this.dtpOd.TabIndex = 4;
            this.dtpDo.Location = new Point(175, 33);
            this.dtpDo.Name = "dtpDo";
            this.dtpDo.Size = new Size(132, 20);
            this.dtpDo.TabIndex = 4;
            this.chkSektor.AutoSize = true;
            this.chkSektor.ForeColor = SystemColors.ControlLightLight;
            this.chkSektor.Location = new Point(12, 61);
            this.chkSektor.Name = "chkSektor";
            this.chkSektor.Size = new Size(59, 17);
            this.chkSektor.TabIndex = 5;
            this.chkSektor.Text = "Sektori";
            this.chkSektor.UseVisualStyleBackColor = true;
            this.chkSektor.CheckedChanged += new EventHandler(this.chkSektor_CheckedChanged);
            this.cbZaposleni.FormattingEnabled = true;
            this.cbZaposleni.Location = new Point(91, 86);
            this.cbZaposleni.Name = "cbZaposleni";
            this.cbZaposleni.Size = new Size(121, 21);
            this.cbZaposleni.TabIndex = 6;
            this.chkZaposleni.AutoSize = true;
            this.chkZaposleni.ForeColor = SystemColors.ControlLightLight;
            this.chkZaposleni.Location = new Point(12, 88);
            this.chkZaposleni.Name = "chkZaposleni";
            this.chkZaposleni.Size = new Size(72, 17);
            this.chkZaposleni.TabIndex = 5;
            this.chkZaposleni.Text = "Zaposleni";
            this.chkZaposleni.UseVisualStyleBackColor = true;
            this.chkZaposleni.CheckedChanged += new EventHandler(this.chkZaposleni_CheckedChanged);
            this.dgvKasnjenja.AllowUserToDeleteRows = false;
            this.dgvKasnjenja.AllowUserToResizeColumns = false;
            this.dgvKasnjenja.AllowUserToResizeRows = false;
            this.dgvKasnjenja.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.dgvKasnjenja.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvKasnjenja.Dock = DockStyle.Bottom;
            this.dgvKasnjenja.EnableHeadersVisualStyles = false;
            this.dgvKasnjenja.Location = new Point(0, 113);
            this.dgvKasnjenja.Name = "dgvKasnjenja";
            this.dgvKasnjenja.Size = new Size(600, 305);
            this.dgvKasnjenja.TabIndex = 7;
            this.btnPrikazi.Image = Properties.Resources.pretraga;
            this.btnPrikazi.Location = new Point(313, 12);
            this.btnPrikazi.Name = "btnPrikazi";
            this.btnPrikazi.Size = new Size(87, 40);
            this.btnPrikazi.TabIndex = 8;
            this.btnPrikazi.Text = "Prikazi";
            this.btnPrikazi.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnPrikazi.UseVisualStyleBackColor = true;
            this.btnPrikazi.Click += new EventHandler(this.btnPrikazi_Click);
            this.btnExportPDF.Image = Properties.Resources.export;
            this.btnExportPDF.Location = new Point(313, 63);
            this.btnExportPDF.Name = "btnExportPDF";
            this.btnExportPDF.Size = new Size(87, 42);
            this.btnExportPDF.TabIndex = 9;
            this.btnExportPDF.Text = "Export PDF";
            this.btnExportPDF.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnExportPDF.UseVisualStyleBackColor = true;
            this.btnExportPDF.Click += new EventHandler(this.btnExportPDF_Click);
            this.btnExcel.Image = Properties.Resources.export_excel;
            this.btnExcel.Location = new Point(406, 63);
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new Size(87, 42);
            this.btnExcel.TabIndex = 10;
            this.btnExcel.Text = "Export Excel";
            this.btnExcel.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnExcel.UseVisualStyleBackColor = true;
            this.btnExcel.Click += new EventHandler(this.btnExcel_Click);
            this.label1.AutoSize = true;
            this.label1.ForeColor = SystemColors.ControlLightLight;
            this.label1.Location = new Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Size = new Size(62, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Od datuma:";
            this.label2.AutoSize = true;
            this.label2.ForeColor = SystemColors.ControlLightLight;
            this.label2.Location = new Point(172, 16);
            this.label2.Name = "label2";
            this.label2.Size = new Size(62, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Do datuma:";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(600, 418);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.btnExcel);
            base.Controls.Add(this.btnExportPDF);
            base.Controls.Add(this.btnPrikazi);
            base.Controls.Add(this.dgvKasnjenja);
            base.Controls.Add(this.cbZaposleni);
            base.Controls.Add(this.chkZaposleni);
            base.Controls.Add(this.chkSektor);
            base.Controls.Add(this.dtpDo);
            base.Controls.Add(this.dtpOd);
            base.Controls.Add(this.cbSektor);
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.Name = "frmKasnjenja";
            this.Text = "Izveštaj kašnjenja";
            base.Load += new EventHandler(this.frmKasnjenja_Load);
            ((ISupportInitialize)this.dgvKasnjenja).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Runs the report: picks the employees for the current filter, then checks every day from
        /// dtpOd to dtpDo for each of them and rebuilds kasnjenja and the grid from the results.
        /// </summary>
        private void ObradaKasnjenja()
        {
            try
            {
                this.con.Open();
                if (this.chkSektor.Checked)
                {
                    // The "S V I" entry selects every active employee; any other sector filters by
                    // its id, and the employee filter matches one id.
                    if (this.cbSektor.Text == "S V I")
                    {
                        this.komanda = "SELECT id,Prezime,Ime,sektorid,dnevnanorma FROM zaposleni where aktivan = 1 order by Prezime asc";
                    }
                    else
                    {
                        this.komanda = "SELECT id,Prezime,Ime, sektorid, dnevnanorma FROM zaposleni where aktivan = 1 and sektorid = @sektor order by Prezime asc";
                    }
                }
                else
                {
                    this.komanda = "SELECT id,Prezime,Ime, sektorid, dnevnanorma FROM zaposleni where aktivan = 1 and id = @zaposleni order by Prezime asc";
                }
                MySqlCommand command = new MySqlCommand(this.komanda, this.con);
                // Both parameters are always added; each query uses only the one it names.
                command.Parameters.AddWithValue("@sektor", this.cbSektor.SelectedValue);
                command.Parameters.AddWithValue("@zaposleni", this.cbZaposleni.SelectedValue);
                DataTable radnici = new DataTable();
                command.ExecuteNonQuery();
                new MySqlDataAdapter(command).Fill(radnici);
                // Rows and columns are cleared and rebuilt on every run, so repeated searches do
                // not accumulate rows.
                this.kasnjenja.Clear();
                this.kasnjenja.Columns.Clear();
                this.kasnjenja.Columns.Add("Datum");
                this.kasnjenja.Columns.Add("Prezime");
                this.kasnjenja.Columns.Add("Ime");
                this.kasnjenja.Columns.Add("Sektor");
                this.kasnjenja.Columns.Add("Početak smene");
                this.kasnjenja.Columns.Add("Vreme ulaska");
                this.kasnjenja.Columns.Add("Kašnjenje");
                // Both ends are cut to midnight and the loop includes both, so the 3rd to the 5th
                // gives three days; if the start is after the end, the loop does not run and the
                // grid comes out empty.
                DateTime poslednjiDan = Convert.ToDateTime(this.dtpDo.Value.Date.ToString("yyyy-MM-dd"));
                for (DateTime dan = Convert.ToDateTime(this.dtpOd.Value.Date.ToString("yyyy-MM-dd")); dan <= poslednjiDan; dan = dan.AddDays(1.0))
                {
                    foreach (DataRow row in radnici.Rows)
                    {
                        // Only the earliest 'RD' record of the day, by id, is checked; an employee
                        // with no such record that day gets no row.
                        this.komanda = "select datum,korigovanovu from obradjeni_dani where  datum = @datum and zaposleniid = @zaposleni and tipdana='RD' order by id asc limit 1";
                        command = new MySqlCommand(this.komanda, this.con);
                        command.Parameters.AddWithValue("@datum", dan.ToString("yyyy-MM-dd"));
                        command.Parameters.AddWithValue("@zaposleni", row["id"]);
                        DataTable zapisi = new DataTable();
                        new MySqlDataAdapter(command).Fill(zapisi);
                        if (zapisi.Rows.Count > 0)
                        {
                            // A sector can have several shift rows; each is tested separately, so
                            // one entry can produce a row for each shift whose window it falls in.
                            command = new MySqlCommand("select pocetak, pauzaP,pocetaksub,pauzapsub,pocetakned,pauzapned from radnovreme,rvsektori where rvsektori.sektorid = @sektor and rvsektori.rvid = radnovreme.id ", this.con);
                            command.Parameters.AddWithValue("@sektor", row["sektorid"]);
                            DataTable smene = new DataTable();
                            new MySqlDataAdapter(command).Fill(smene);
                            foreach (DataRow zapis in zapisi.Rows)
                            {
                                string[] noviRed = new string[7];
                                DateTime vremeUlaska;
                                // A corrected entry that is null or not a valid date-time is
                                // skipped.
                                if (DateTime.TryParse(zapis["korigovanovu"].ToString(), out vremeUlaska))
                                {
                                    foreach (DataRow smena in smene.Rows)
                                    {
                                        DateTime datum = Convert.ToDateTime(zapis["datum"].ToString());
                                        // Saturday uses pocetaksub, Sunday pocetakned and every
                                        // other day pocetak.
                                        TimeSpan ts = (datum.DayOfWeek == DayOfWeek.Saturday) ? ((TimeSpan) smena["pocetaksub"]) : ((datum.DayOfWeek == DayOfWeek.Sunday) ? ((TimeSpan) smena["pocetakned"]) : ((TimeSpan) smena["pocetak"]));
                                        // The window opens FrmLogIn.tolerancijaKas minutes after
                                        // the shift start on the record's date.
                                        DateTime pocetakKasnjenja = new DateTime(datum.Year, datum.Month, datum.Day, ts.Hours, ts.Minutes, ts.Seconds).AddMinutes(FrmLogIn.tolerancijaKas);
                                        DateTime krajKasnjenja = pocetakKasnjenja.AddHours(2.0);
                                        // Only entries strictly after start plus tolerance and
                                        // strictly before two hours later are listed. With start
                                        // 07:00 and tolerance 10, 07:10 itself is not late, 07:11
                                        // to 09:09 is, and 09:10 or later is left out. Whole dates
                                        // are compared, so a window past midnight stays whole.
                                        if ((vremeUlaska > pocetakKasnjenja) && (vremeUlaska < krajKasnjenja))
                                        {
                                            noviRed[0] = pocetakKasnjenja.Date.ToShortDateString();
                                            noviRed[1] = row["prezime"].ToString();
                                            noviRed[2] = row["ime"].ToString();
                                            // A sector id missing from NaziviSektora makes this
                                            // indexer throw, which ends the run in the catch block
                                            // below.
                                            noviRed[3] = this.NaziviSektora[(int) row["sektorid"]];
                                            noviRed[4] = ts.ToString();
                                            noviRed[5] = vremeUlaska.TimeOfDay.ToString();
                                            // The delay is measured from the shift start, not from
                                            // the tolerance; entry 07:25:30 against start 07:00:00
                                            // gives 00:25:30.
                                            noviRed[6] = (vremeUlaska.TimeOfDay - ts).ToString();
                                            this.kasnjenja.Rows.Add(noviRed);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Setting the source to null first makes the grid rebind and rebuild its columns
                // from the rebuilt table.
                this.dgvKasnjenja.DataSource = null;
                this.dgvKasnjenja.DataSource = this.kasnjenja;
                this.dgvKasnjenja.AllowUserToAddRows = false;
                this.dgvKasnjenja.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
                this.dgvKasnjenja.RowHeadersVisible = false;
            }
            catch (Exception exception)
            {
                // Any database or lookup error is shown as a message; the finally block closes the
                // connection either way.
                MessageBox.Show(exception.Message);
            }
            finally
            {
                this.con.Close();
            }
        }

        /// <summary>
        /// Keeps the grid 160 pixels from the top and makes it fill the rest of the form's height
        /// after every resize.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.dgvKasnjenja.Height = base.Height - 160;
            this.dgvKasnjenja.Top = 160;
        }
    }
}
