/*
 * A Windows Forms report of employee absences for one year, read from MySQL and shown in a grid
 * that can be exported to PDF or Excel. On load it fills the sector, absence-type and employee
 * pickers. The "Prikaži" button builds one of two reports, chosen by the checkbox. With the
 * checkbox clear, it builds a per-sector table of absence days per month for the chosen type. With
 * it checked, it lists one employee's absences. The `evidencija` table and the grid's column
 * layout carry the last report to the exports, so changing modes clears the grid.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace RVServer
{
    public partial class frmIzvestajOdsustva : Form
    {
        /// <summary>
        /// One connection is reused by every query on the form.
        /// </summary>
        MySqlConnection con;
        /// <summary>
        /// `tipoviO` backs the absence-type combo and gains or loses its "S V I" row when the mode
        /// changes. `evidencija` holds the last built report, which the Excel export writes out as
        /// is.
        /// </summary>
        DataTable tipoviO, evidencija;
        public frmIzvestajOdsustva()
        {
            InitializeComponent();
        }

        private void frmIzvestajOdsustva_Load(object sender, EventArgs e)
        {
            BackColor = FrmLogIn.BackgroundColor;
            // The year picker runs from 2015, its designer minimum, up to the current year, and
            // starts on the current year.
            nudGodina.Maximum = DateTime.Now.Year;
            nudGodina.Value = DateTime.Now.Year;
            con = new MySqlConnection(FrmLogIn.ConnString);
            con.Open();
            MySqlCommand cmd = new MySqlCommand("SELECT id,naziv FROM sektori where kategorija='sektor'", con);
            MySqlDataAdapter ad = new MySqlDataAdapter(cmd);
            DataTable dtSektori = new DataTable();
            ad.Fill(dtSektori);

            // Appends a pseudo-sector with id 999 named "S V I". The report code detects it by its
            // text and drops the sector filter.
            dtSektori.Rows.Add("999", "S V I");
            con.Close();
            this.cbSektor.Items.Clear();
            cbSektor.DataSource = dtSektori.DefaultView;
            cbSektor.DisplayMember = "naziv";
            cbSektor.ValueMember = "id";
            // Preselects the appended all-sectors entry, so a first report covers everyone.
            cbSektor.SelectedValue = 999;
            cmd = new MySqlCommand("SELECT * FROM tipoviodsustva", con);
            ad = new MySqlDataAdapter(cmd);
            tipoviO = new DataTable();
            ad.Fill(tipoviO);
            cbTipoviOdsustva.DataSource = tipoviO;
            cbTipoviOdsustva.ValueMember = "id";
            cbTipoviOdsustva.DisplayMember = "naziv";

            // Only active employees are offered, sorted by surname and shown as "surname name".
            cmd = new MySqlCommand("SELECT id,CONCAT_WS(' ',prezime, ime) as punoime FROM zaposleni where aktivan=1 order by prezime", con);
            ad = new MySqlDataAdapter(cmd);
            DataTable zaposleni = new DataTable();
            ad.Fill(zaposleni);
            cbZaposleni.DataSource = zaposleni;
            cbZaposleni.ValueMember = "id";
            cbZaposleni.DisplayMember = "punoime";
            // The employee picker stays disabled until the checkbox switches to the individual
            // report.
            cbZaposleni.Enabled = false;
            cbZaposleni.AutoCompleteSource = AutoCompleteSource.ListItems;
            cbZaposleni.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Keeps the grid anchored 160 px from the top, filling the rest of the form's height
            // below the filter controls.
            this.dgvIzvestajOdsustva.Height = this.Height - 160;
            this.dgvIzvestajOdsustva.Top = 160;
        }

        private void btnPrikazi_Click(object sender, EventArgs e)
        {
            if (!chkIndividualni.Checked)
                OsveziOdsustva();
            else
            {
                string q;
                // In individual mode the type combo holds the extra "S V I" row, and choosing it
                // removes the type filter. Absences count toward a year by the year of their end
                // date.
                if (cbTipoviOdsustva.Text == "S V I")
                    q = "select Date(od) as Početak,Date(do) as Kraj, tipoviodsustva.naziv as Tip,ukupnodana as Ukupno, Napomena from odsustva,tipoviodsustva where zaposleniid =@id and year(do) =" +
                        nudGodina.Value + " and tipodsustva = tipoviodsustva.id";
                else
                    q = "select Date(od) as Početak,Date(do) as Kraj, tipoviodsustva.naziv as Tip,ukupnodana as Ukupno, Napomena from odsustva, tipoviodsustva where zaposleniid =@id and tipodsustva=@tip and year(do) =" +
                        nudGodina.Value + " and tipodsustva = tipoviodsustva.id";
                // The five selected columns match the five-column layout that the PDF export uses
                // in this mode.
                MySqlCommand cmd = new MySqlCommand(q, con);
                cmd.Parameters.AddWithValue("@id", cbZaposleni.SelectedValue);
                cmd.Parameters.AddWithValue("@tip", cbTipoviOdsustva.SelectedValue);
                var ad = new MySqlDataAdapter(cmd);
                evidencija = new DataTable();
                ad.Fill(evidencija);
                this.dgvIzvestajOdsustva.DataSource = null;
                dgvIzvestajOdsustva.DataSource = evidencija;
            }
        }

        private void OsveziOdsustva()
        {
            string q;
            // The all-sectors entry drops the sector condition. Unlike the employee picker, this
            // query does not filter on `aktivan`, so inactive employees are included too.
            if (cbSektor.Text == "S V I")
                q = "Select zaposleni.id, prezime, ime, sektori.naziv as Sektor from zaposleni, sektori where zaposleni.sektorid= sektori.id";
            else
                q = "Select zaposleni.id, prezime, ime, sektori.naziv as Sektor from zaposleni, sektori where zaposleni.sektorid= sektori.id and zaposleni.sektorid=@sektor";
            MySqlCommand cmd = new MySqlCommand(q, con);
            cmd.Parameters.AddWithValue("@sektor", cbSektor.SelectedValue);
            MySqlDataAdapter ad = new MySqlDataAdapter(cmd);
            DataTable zapos = new DataTable();
            ad.Fill(zapos);

            // Every column is added without a type, so all cells are strings. The Excel export
            // converts the numeric ones back.
            evidencija = new DataTable();
            evidencija.Clear();
            evidencija.Columns.Add("ID");
            evidencija.Columns.Add("Prezime");
            evidencija.Columns.Add("Ime");
            evidencija.Columns.Add("Sektor");
            // Twelve month columns are named from the text of `Months` values 1 to 12. They sit at
            // indexes 4 to 15, between the four identity columns and "Ukupno".
            for (int i = 1; i < 13; i++)
            {
                evidencija.Columns.Add(((Months)i).ToString());
            }
            evidencija.Columns.Add("Ukupno");
            foreach (DataRow row in zapos.Rows)
            {
                // Fetches this employee's absences of the chosen type whose end date falls in the
                // chosen year. Employees with none get no row in the report.
                cmd = new MySqlCommand("select * from odsustva where zaposleniid =@id and tipodsustva=@tip and year(do) =" + nudGodina.Value, con);
                cmd.Parameters.AddWithValue("@id", row["id"]);
                cmd.Parameters.AddWithValue("@tip", cbTipoviOdsustva.SelectedValue);
                ad = new MySqlDataAdapter(cmd);
                DataTable odsustva = new DataTable();
                ad.Fill(odsustva);
                if (odsustva.Rows.Count > 0)
                {
                    // 17 slots: ID, surname, name, sector, 12 months, total.
                    string[] temps = new string[17];
                    temps[0] = row["id"].ToString();
                    temps[1] = row["Prezime"].ToString();
                    temps[2] = row["ime"].ToString();
                    temps[3] = row["sektor"].ToString();
                    int suma = 0;
                    for (int j = 0; j < 12; j++)
                    {
                        DateTime mes = new DateTime((int)nudGodina.Value, j + 1, 1);
                        int suma1 = 0;
                        foreach (DataRow item in odsustva.Rows)
                        {
                            DateTime pocetak = DateTime.Parse(item["od"].ToString());
                            DateTime kraj = DateTime.Parse(item["do"].ToString());
                            // An absence that starts and ends in this month adds its stored
                            // `ukupnodana` figure. Any other absence is counted by calendar days
                            // inside the month. Only month numbers are compared here, not years.
                            if (pocetak.Month == mes.Month && kraj.Month == mes.Month)
                            {
                                suma1 += Convert.ToInt32(item["ukupnodana"]);
                            }
                            else
                            {
                                // Counts the days of this month that the absence covers.
                                DateTime p = mes;
                                // Example: an absence from 28 Jan to 3 Feb adds 4 days to January
                                // (28 to 31) and 3 to February (1 to 3), for a total of 7.
                                for (int i = 0; i < System.DateTime.DaysInMonth(mes.Year, mes.Month); i++)
                                {
                                    if (p.Date >= pocetak.Date && p.Date <= kraj.Date)
                                        suma1++;
                                    p = p.AddDays(1);
                                }
                            }
                        }
                        suma += suma1;
                        // Month j is stored at index j+4. The running total goes to the last slot
                        // after all twelve months.
                        temps[j + 4] = suma1.ToString();
                    }
                    temps[16] = suma.ToString();
                    evidencija.Rows.Add(temps);
                }
            }
            this.dgvIzvestajOdsustva.DataSource = null;
            dgvIzvestajOdsustva.DataSource = evidencija;
            // Hides the ID column, leaving the 16 visible columns that the PDF export expects in
            // this mode.
            dgvIzvestajOdsustva.Columns[0].Visible = false;
        }

        private void btnPDFExport_Click(object sender, EventArgs e)
        {
            // The column count must match the grid's visible columns: 5 for the individual report
            // and 16 for the sector report.
            int brojKolona = (chkIndividualni.Checked)?5:16;
            PdfPTable pdfTable = new PdfPTable(brojKolona);
            pdfTable.DefaultCell.Padding = 3;
            pdfTable.WidthPercentage = 99;
            pdfTable.HorizontalAlignment = Element.ALIGN_MIDDLE;
            pdfTable.DefaultCell.BorderWidth = 1;

            string naslov;
            if (chkIndividualni.Checked)
                naslov = "IZVEŠTAJ ODSUSTVA ZA ZAPOSLENOG " + cbZaposleni.Text + " U GODINI " + nudGodina.Value + " TIP ODSUSTVA  " + cbTipoviOdsustva.Text;
            else
                naslov = "IZVEŠTAJ ODSUSTVA ZA SEKTOR " + cbSektor.Text + " U GODINI " + nudGodina.Value + " TIP ODSUSTVA  " + cbTipoviOdsustva.Text;
            // The title is a borderless cell spanning all columns, so it forms the table's first
            // row.
            var naslovTabele = new PdfPCell(new Phrase(naslov, FontFactory.GetFont("Arial", "Cp1250", true, 12, iTextSharp.text.Font.BOLD)));
            naslovTabele.Colspan = brojKolona;
            naslovTabele.Border = 0;
            naslovTabele.HorizontalAlignment = Element.ALIGN_CENTER;
            pdfTable.AddCell(naslovTabele);

            string font_path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "ARIALUNI.TTF");
            // Loads Arial Unicode from the system fonts folder with Identity-H encoding, so
            // Serbian letters in headers and data render. The font file must be installed there.
            BaseFont bf = BaseFont.CreateFont(font_path, BaseFont.IDENTITY_H, false);
            iTextSharp.text.Font font = new iTextSharp.text.Font(bf, 10, iTextSharp.text.Font.NORMAL);
            
            foreach (DataGridViewColumn column in dgvIzvestajOdsustva.Columns)
            {
                if (column.Visible)
                {
                    PdfPCell cell = new PdfPCell(new Phrase(column.HeaderText, font));
                    cell.BackgroundColor = new BaseColor(240, 240, 240);
                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                    pdfTable.AddCell(cell);
                }
            }
            //celije sa podacima
            // Equal widths stand until a row gives the grid's own.
            float[] w = Enumerable.Repeat(1f, brojKolona).ToArray();
            // Repeats both the title row and the column-header row at the top of every page.
            pdfTable.HeaderRows = 2;
            foreach (DataGridViewRow row in dgvIzvestajOdsustva.Rows)
            {
                int i = 0;
                foreach (DataGridViewCell cell in row.Cells)
                {
                    if (cell.OwningColumn.Visible)
                    {
                        string value;
                        // In individual mode the first two visible columns are dates, printed as
                        // short dates without the time part.
                        if(i<2 && chkIndividualni.Checked)
                        {
                            DateTime dt=Convert.ToDateTime(cell.Value);
                            dt = dt.Date;
                            value = dt.ToShortDateString();
                        }
                        else value = cell.Value.ToString();
                        PdfPCell c = new PdfPCell(new Phrase(value, font));
                        // Each row overwrites the widths with the grid's cell widths in pixels.
                        // The last row decides the final widths, which `SetWidths` treats as
                        // relative values.
                        w[i] = cell.Size.Width;
                        i++;
                        c.HorizontalAlignment = Element.ALIGN_CENTER;
                        pdfTable.AddCell(c);
                    }
                }
            }
            pdfTable.SetWidths(w);
            SaveFileDialog saveFile = new SaveFileDialog();
            saveFile.Filter = "PDF|*.pdf";
            saveFile.FileName = naslov;
            if (saveFile.ShowDialog() == DialogResult.OK)
            {
                using (FileStream stream = new FileStream(saveFile.FileName, FileMode.Create))
                {
                    // The five-column report uses portrait A4, and the sixteen-column report uses
                    // landscape A4.
                    Document pdfDoc = new Document((chkIndividualni.Checked)?PageSize.A4:PageSize.A4.Rotate(), 10f, 10f, 15f, 10f);
                    PdfWriter.GetInstance(pdfDoc, stream);
                    pdfDoc.Open();
                    // The company logo and contact lines come from static values on `FrmLogIn`.
                    // They are printed above the table, followed by two blank paragraphs as
                    // spacing.
                    iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(FrmLogIn.Logo);
                    image.Alignment = Element.ALIGN_BOTTOM;
                    pdfDoc.Add(image);
                    pdfDoc.Add(new Paragraph(FrmLogIn.NazivFirme));
                    pdfDoc.Add(new Paragraph(FrmLogIn.Adresa));
                    pdfDoc.Add(new Paragraph(FrmLogIn.Telefon));
                    pdfDoc.Add(new Paragraph(FrmLogIn.Fax));
                    pdfDoc.Add(new Paragraph("   "));
                    pdfDoc.Add(new Paragraph("   "));

                    pdfDoc.Add(pdfTable);
                    
                    pdfDoc.Close();
                    stream.Close();
                }
                MessageBox.Show("Uspesan izvoz fajla.", "RV Admin", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void chkIndividualni_CheckedChanged(object sender, EventArgs e)
        {
            cbSektor.Enabled = !chkIndividualni.Checked;
            cbZaposleni.Enabled = chkIndividualni.Checked;
            // The grid holds the other mode's columns, which the PDF export would misread.
            dgvIzvestajOdsustva.DataSource = null;
            // Adds the "S V I" type when switching to individual mode and removes it when
            // switching back. The removal goes by position, so it relies on that row still being
            // last in `tipoviO`.
            if (chkIndividualni.Checked)
                tipoviO.Rows.Add(999, "S V I");
            else tipoviO.Rows.RemoveAt(tipoviO.Rows.Count - 1);
        }

        private void btnExcel_Click(object sender, EventArgs e)
        {
            SaveFileDialog savefileDialog = new SaveFileDialog();
            savefileDialog.Filter = "Excel files (*.xlsx)|*.xlsx";
            savefileDialog.FileName = "Izveštaj odsustva " + (chkIndividualni.Checked ? cbZaposleni.Text : cbSektor.Text);
            if (savefileDialog.ShowDialog() == DialogResult.OK)
            {
                ClosedXML.Excel.XLWorkbook wb = new ClosedXML.Excel.XLWorkbook();
                string nazivLista = "Izveštaj odsustva " + (chkIndividualni.Checked ? cbZaposleni.Text : cbSektor.Text);
                // Excel limits sheet names to 31 characters, so longer names are cut.
                if (nazivLista.Length > 31)
                {
                    nazivLista = nazivLista.Substring(0, 31);
                }
                // Writes `evidencija` itself rather than the grid, so the hidden ID column also
                // appears in the sheet. Its header goes to row 1 and its data starts at row 2.
                wb.Worksheets.Add(evidencija, nazivLista);
                ClosedXML.Excel.IXLWorksheet worksheet;
                if (wb.TryGetWorksheet(nazivLista, out worksheet))
                {
                    // Rows 1 to RowCount+1 cover the header plus every data row. The grid's column
                    // count includes hidden columns, so it equals the table's.
                    for (int i = 1; i <= dgvIzvestajOdsustva.ColumnCount; i++)
                    {
                        for (int j = 1; j <= dgvIzvestajOdsustva.RowCount + 1; j++)
                        {
                            // Cells whose text parses as an integer are turned into numbers. This
                            // converts the string-typed month counts and totals into real numbers
                            // in the sheet.
                            if (int.TryParse(worksheet.Cell(j, i).Value.ToString(), out int r))
                            {
                                worksheet.Cell(j, i).Style.NumberFormat.Format = "0";
                                worksheet.Cell(j, i).DataType = ClosedXML.Excel.XLDataType.Number;
                            }
                        }
                    }
                }
                wb.SaveAs(savefileDialog.FileName);
                MessageBox.Show("Uspesan izvoz fajla.", "RV Admin", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
