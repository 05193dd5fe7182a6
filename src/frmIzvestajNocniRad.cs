/*
 * Builds a monthly report of night-work hours (22:00 to 06:00) for active employees, read from
 * MySQL, and shows it in a grid with one column per day of the month. ObradaListe loads the
 * employees of the chosen sector, or of every sector except EXT, and then queries each employee's
 * processed days one day at a time. It adds up the night portion of each arrival and departure
 * pair, adds a break length from getBreakDuration, and keeps only employees with a positive total.
 * The resulting _radnaLista and _daniUMesecu are read later by the Excel export and the data
 * export, so ObradaListe must run first. The Load handler fills the sector list and selects the
 * current month and year.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using ClosedXML.Excel;
namespace RVServer
{
    public partial class frmIzvestajNocniRad : Form
    {
        private Dictionary<string, string> BojeOdsustva = new Dictionary<string, string>();
        /// <summary>
        /// Table bound to the grid and passed to both exports. A full refresh rebuilds it as six
        /// fixed columns, one column per day and SUMA, and every column holds strings.
        /// </summary>
        private DataTable _radnaLista;
        /// <summary>
        /// Number of days in the selected month. It sets both the number of day columns and the
        /// range of columns that the Excel export converts to numbers.
        /// </summary>
        private int _daniUMesecu;
        private IContainer components = null;
        /// <summary>
        /// Connection shared by ObradaListe and the Load handler. getBreakDuration opens a separate
        /// connection of its own.
        /// </summary>
        private MySqlConnection _con;
        private ContextMenuStrip _cmsDani;
        private bool _racunovodstvo;
        private string _izvestaj;
        /// <summary>
        /// Grid position of the first selected cell, saved before a refresh so the selection can be
        /// put back afterwards.
        /// </summary>
        private int selektovanRed;
        private int selektovanaKol; 

        public frmIzvestajNocniRad()
        {
            InitializeComponent();
        }
        //OBRADA LISTE
        public void ObradaListe(bool fullRefresh = true)
        {
            // The position is read before the data source is cleared, because unbinding empties
            // the selection.
            if (dgvDani.SelectedCells.Count > 0)
            {
                selektovanRed = dgvDani.SelectedCells[0].RowIndex;
                selektovanaKol = dgvDani.SelectedCells[0].ColumnIndex;
            }

            dgvDani.RowHeadersVisible = false;
            // The combo items run from January at index 0, so with no month selected the index is
            // -1, month becomes 0 and the DateTime constructor throws.
            int month=cbMesec.SelectedIndex+1;
            int year=Convert.ToInt16(nudGodina.Value);
            DateTime date=new DateTime(year,(month),1);
            _daniUMesecu = DateTime.DaysInMonth(date.Year, date.Month);

            dgvDani.DataSource = null;
            dgvDani.SuspendLayout();
            try
            {
                _con = new MySqlConnection(FrmLogIn.ConnString);
                _con.Open();
                //CITANJE SVIH PRAZNIKA ZA ODREDJENI MESEC I GODINU
                MySqlCommand selectCommand = new MySqlCommand("select pocetak,kraj from praznici where month(pocetak)=@mesec and year(pocetak) = @godina or month(kraj)=@mesec and year(kraj) = @godina", _con);
                // The query returns holidays that start or end in the chosen month and year,
                // because AND binds tighter than OR.
                selectCommand.Parameters.AddWithValue("@mesec", month);
                selectCommand.Parameters.AddWithValue("@godina", year);
                DataTable praznici = new DataTable();
                selectCommand.ExecuteNonQuery();
                MySqlDataAdapter adapter = new MySqlDataAdapter(selectCommand);
                adapter.Fill(praznici);
                // The check uses the display text. The extra "S V I" entry added in Load carries
                // id 999, but that id is never sent to the query.
                if (cbSektor.Text == "S V I")
                {
                    selectCommand = new MySqlCommand(
                        "SELECT zaposleni.id as id,evid, jmbg, Prezime,Ime,sektori.skraceno as Sektor, sektori.id as idSektora, dnevnanorma,brigadno, privremenopovremeni, datumzaposlenja FROM zaposleni,sektori where aktivan = 1 and zaposleni.sektorid = sektori.id and sektori.skraceno != 'EXT' order by Prezime asc, zaposleni.id asc", _con);
                }
                else
                {
                    selectCommand = new MySqlCommand(
                        "SELECT zaposleni.id as id,evid, jmbg, Prezime,Ime,sektori.skraceno as Sektor, sektori.id as idSektora, dnevnanorma,brigadno, privremenopovremeni, datumzaposlenja FROM zaposleni,sektori where aktivan = 1 and sektorid = @sektorid and zaposleni.sektorid = sektori.id order by Prezime asc, zaposleni.id asc", _con);
                    selectCommand.Parameters.AddWithValue("@sektorid", cbSektor.SelectedValue);
                }
                DataTable radnici = new DataTable();

                adapter = new MySqlDataAdapter(selectCommand);
                adapter.Fill(radnici);
                // With fullRefresh false the existing table and its columns are kept, and only one
                // employee is processed and appended below.
                if (fullRefresh)
                {
                    _radnaLista = new DataTable();
                    _radnaLista.Clear();
                    _radnaLista.Columns.Add("ID");
                    _radnaLista.Columns.Add("EVID");
                    _radnaLista.Columns.Add("JMBG");
                    _radnaLista.Columns.Add("Prezime");
                    _radnaLista.Columns.Add("Ime");
                    _radnaLista.Columns.Add("Sektor");
                    for (var m = 1; m <= _daniUMesecu; m++)
                    {
                        _radnaLista.Columns.Add(m.ToString());
                    }
                    _radnaLista.Columns.Add("SUMA");
                }
                try
                {
                    int i = 0;
                    // i counts positions in the employee query result, not rows of the grid.
                    foreach (DataRow row in radnici.Rows)
                    {
                        //UPDATE ONLY THE SELECTED ROW LIST
                        if (fullRefresh || selektovanRed == i)
                        {
                            // Layout of one output row: indexes 0 to 5 hold ID, EVID, JMBG,
                            // Prezime, Ime and Sektor, then one slot per day from index 6, and
                            // SUMA last. For example, 30 days give 37 slots.
                            object[] element = new object[_daniUMesecu + 7];
                            string[] daniUMesecu = new string[_daniUMesecu + 2];
                            element[0] = row["id"].ToString();
                            element[1] = row["evid"].ToString();
                            element[2] = row["jmbg"].ToString();
                            element[3] = row["Prezime"].ToString();
                            element[4] = row["Ime"].ToString();
                            element[5] = row["sektor"].ToString();
                            int idSektora = int.Parse(row["idsektora"].ToString());
                            bool pripravnik = (bool)row["privremenopovremeni"];
                            bool brigadnoRadno = (bool)row["brigadno"];
                            DateTime datumZaposlenja = Convert.ToDateTime(row["datumzaposlenja"].ToString());

                            daniUMesecu[0] = row["Prezime"].ToString();
                            daniUMesecu[1] = row["id"].ToString();

                            int dnevnaNorma = int.Parse(row["dnevnanorma"].ToString());

                            //Init
                            string zaposleniID = row["id"].ToString();
                            int danUNedelji = 0;
                            int suma = 0;

                            // The query finds the weekend working flags of the work schedule
                            // linked to the employee's sector.
                            selectCommand = new MySqlCommand("SELECT radnovreme.subota,radnovreme.nedelja FROM radnovreme, rvsektori, zaposleni where zaposleni.id = @zaposleniID and rvsektori.sektorid = zaposleni.sektorid and radnovreme.id = rvsektori.rvid", _con);
                            selectCommand.Parameters.AddWithValue("@zaposleniID", zaposleniID);
                            DataTable workingWeekends = new DataTable();
                            selectCommand.ExecuteNonQuery();
                            adapter = new MySqlDataAdapter(selectCommand);
                            adapter.Fill(workingWeekends);
                            // Both flags start true and are ANDed over every schedule row, so a
                            // day counts as working only if all rows allow it, and with no rows
                            // both stay true.
                            Boolean workOnSaturday = true;
                            Boolean workOnSunday = true;
                            //Check if it should work on saturday or sunday
                            foreach (DataRow rowWeek in workingWeekends.Rows)
                            {
                                workOnSaturday = workOnSaturday && (bool)rowWeek["subota"];
                                workOnSunday = workOnSunday && (bool)rowWeek["nedelja"];
                            }

                            // date was moved forward by the previous employee's day loop, so it is
                            // reset to the 1st here.
                            date = new DateTime(year, (month), 1);

                            for (int j = 0; j < _daniUMesecu; j++)
                            {
                                string stanjeRada = "";
                                //UZ OBRADU
                                string danPre = date.ToString("yyyy-MM-dd");
                                // A record belongs to this day if it is dated today and the
                                // arrival is not between 00:00 and 06:00, or if the arrival falls
                                // between 00:00 and 06:00 of the next day. For example, an arrival
                                // at 02:00 on the 5th is counted on the 4th. BETWEEN includes both
                                // ends, so 06:00:00 itself counts as early.
                                string danPosle = date.AddDays(1).ToString("yyyy-MM-dd");
                                selectCommand = new MySqlCommand("SELECT satiukupno,tipdana,korigovanovi,korigovanovu FROM obradjeni_dani where (datum = @danPre and korigovanovu not between @danPrePocetak and @danPreKraj or korigovanovu between @danPoslePocetak and @danPosleKraj) and zaposleniid = @zaposleniID", _con);
                                selectCommand.Parameters.AddWithValue("@danPre", danPre);
                                selectCommand.Parameters.AddWithValue("@danPrePocetak", danPre + " 00:00:00");
                                selectCommand.Parameters.AddWithValue("@danPreKraj", danPre + " 06:00:00");
                                selectCommand.Parameters.AddWithValue("@danPoslePocetak", danPosle + " 00:00:00");
                                selectCommand.Parameters.AddWithValue("@danPosleKraj", danPosle + " 06:00:00");
                                selectCommand.Parameters.AddWithValue("@zaposleniID", zaposleniID);
                                DataTable workedToday = new DataTable();
                                adapter = new MySqlDataAdapter(selectCommand);
                                adapter.Fill(workedToday);
                                double trajanjeNocnogRada = 0;
                                string trajanjeNocnogRadaDisplay;
                                int brojRedova=0;
                                double pauzaNocne=0;
                                // With no records the cell stays blank and the day adds nothing.
                                if (workedToday.Rows.Count > 0)
                                {
                                    bool zavrseno = true;
                                    //loop za arhivske podatke
                                    foreach (DataRow rowWorked in workedToday.Rows)
                                    {
                                        // The break length is looked up only from the first
                                        // record's arrival time and the weekday of the report day,
                                        // even when the day has several records.
                                        if (!DBNull.Value.Equals(rowWorked["korigovanovu"]) && brojRedova == 0)
                                        {
                                            pauzaNocne = getBreakDuration(date.DayOfWeek, idSektora, Convert.ToDateTime(rowWorked["korigovanovu"]));
                                        }
                                        brojRedova++;
                                        // A record without a total marks the day as unfinished,
                                        // and one such record is enough to turn zavrseno false for
                                        // the rest of the day.
                                        if (!DBNull.Value.Equals(rowWorked["satiukupno"]))
                                        {
                                            if (!DBNull.Value.Equals(rowWorked["korigovanovu"]) && !DBNull.Value.Equals(rowWorked["korigovanovi"]))
                                            {
                                                DateTime vremeDolaska=DateTime.Parse(rowWorked["korigovanovu"].ToString());
                                                DateTime vremeOdlaska= DateTime.Parse(rowWorked["korigovanovi"].ToString());
                                                // Shift across midnight: the evening part runs from
                                                // the arrival to midnight, or counts a full 2 hours
                                                // if the arrival was before 22:00, and the morning
                                                // part runs from midnight to the departure, capped
                                                // at 6 hours. For example, 21:00 to 05:30 the next
                                                // day gives 2 + 5.5 = 7.5.
                                                if (vremeDolaska.Date != vremeOdlaska.Date)
                                                {
                                                    if (vremeDolaska >= new DateTime(vremeDolaska.Year, vremeDolaska.Month, vremeDolaska.Day, 22, 0, 0))
                                                        trajanjeNocnogRada += ((new DateTime(vremeOdlaska.Year, vremeOdlaska.Month, vremeOdlaska.Day, 0, 0, 0) - vremeDolaska).TotalMinutes) / 60.0;
                                                    else
                                                        trajanjeNocnogRada += 2;
                                                    if (vremeOdlaska <= new DateTime(vremeOdlaska.Year, vremeOdlaska.Month, vremeOdlaska.Day, 6, 0, 0))
                                                        trajanjeNocnogRada += ((vremeOdlaska - new DateTime(vremeOdlaska.Year, vremeOdlaska.Month, vremeOdlaska.Day, 0, 0, 0)).TotalMinutes) / 60.0; 
                                                    else
                                                        trajanjeNocnogRada += 6;
                                                }

                                                // These two checks run for every record, same-day or
                                                // not. For example, 14:00 to 23:30 on one day adds
                                                // 1.5 here, and 04:00 to 12:00 adds 2 in the check
                                                // below.
                                                if (vremeOdlaska > new DateTime(vremeOdlaska.Year, vremeOdlaska.Month, vremeOdlaska.Day, 22, 0, 0))
                                                {
                                                    if (vremeDolaska < new DateTime(vremeOdlaska.Year, vremeOdlaska.Month, vremeOdlaska.Day, 22, 0, 0))
                                                        trajanjeNocnogRada += ((vremeOdlaska - new DateTime(vremeOdlaska.Year, vremeOdlaska.Month, vremeOdlaska.Day, 22, 0, 0)).TotalMinutes)/60.0;
                                                    else
                                                        trajanjeNocnogRada += ((vremeOdlaska - vremeDolaska).TotalMinutes) / 60.0;
                                                }
                                                if (vremeDolaska <= (new DateTime(vremeDolaska.Year, vremeDolaska.Month, vremeDolaska.Day, 6, 0, 0)))
                                                {
                                                    if (vremeOdlaska <= (new DateTime(vremeDolaska.Year, vremeDolaska.Month, vremeDolaska.Day, 6, 0, 0)))
                                                        trajanjeNocnogRada += ((vremeOdlaska - vremeDolaska).TotalMinutes) / 60.0;
                                                    else
                                                        trajanjeNocnogRada += ((new DateTime(vremeDolaska.Year, vremeDolaska.Month, vremeDolaska.Day, 6, 0, 0) - vremeDolaska).TotalMinutes) / 60.0;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            zavrseno = false;
                                        }
                                        // Each record overwrites the day code, so the last record
                                        // of the day wins.
                                        daniUMesecu[j + 2] = zavrseno ? rowWorked["tipdana"].ToString() : "ND";
                                    }
                                    //PRIKAZ CASOVA NOCNOG RADA
                                    trajanjeNocnogRadaDisplay = trajanjeNocnogRada > 1 ? (zavrseno ? trajanjeNocnogRada.ToString("N0") : "*") : "";
                                    //NEZAVRSEN DAN SE NE RACUNA
                                    trajanjeNocnogRada = zavrseno ? trajanjeNocnogRada : 0;
                                }
                                else
                                {
                                    trajanjeNocnogRadaDisplay = "";
                                }
                                // The break is added only when the night hours exceed one hour.
                                // The displayed cell was set above, before the break was added, so
                                // it excludes the break while SUMA includes it.
                                if (trajanjeNocnogRada > 1)
                                {
                                    trajanjeNocnogRada += pauzaNocne;
                                }
                                else
                                {
                                    trajanjeNocnogRada = 0;
                                }
                                // A fractional part no larger than the configured tolerance is
                                // dropped. For example, with a tolerance of 0.25, 7.2 becomes 7.
                                if ((trajanjeNocnogRada - Math.Floor(trajanjeNocnogRada)) <= FrmLogIn.OdstupanjePrekovremeni)
                                {
                                    trajanjeNocnogRada = Math.Floor(trajanjeNocnogRada);
                                }
                                // The cast truncates any fraction that is left, so 7.9 adds 7 to
                                // the sum.
                                suma += (int)trajanjeNocnogRada;
                                element[j + 6] = trajanjeNocnogRadaDisplay;
                                date = date.AddDays(1);
                            }
                            // The total is stored as a number, but the column is a string column,
                            // so it ends up as text in the table.
                            element[_daniUMesecu + 6] = suma;
                            // Employees with no night hours in the month get no row at all.
                            if (suma > 0)
                            {
                                _radnaLista.Rows.Add(element);
                            }
                        }
                        i++;
                        }
                    }
                    catch (Exception ex)
                    {
                        // An error here stops processing of the remaining employees, and the rows
                        // already added are still shown.
                        MessageBox.Show("Greska pri obradi radne liste! " + ex.Message+ex.Source+ex.Data);
                    }
                }
                finally
                {
                   // Errors raised before the loop, such as a failed Open, are not caught here;
                   // this block only closes the connection and the error reaches the caller.
                   _con.Close();
                }
            dgvDani.DataSource = _radnaLista;
            // The ID, EVID and JMBG columns stay in the table for the exports but are hidden in
            // the grid.
            dgvDani.Columns[0].Visible = false;
            dgvDani.Columns[1].Visible = dgvDani.Columns[2].Visible = false;
            dgvDani.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            // The saved position may be out of range after the rebuild. Hidden cells are skipped
            // because the grid does not accept an invisible cell as the current cell.
            if (dgvDani.RowCount > selektovanRed && dgvDani.ColumnCount > selektovanaKol)
            {
                if (dgvDani.Rows[selektovanRed].Cells[selektovanaKol].Visible)
                {
                    dgvDani.CurrentCell = dgvDani.Rows[selektovanRed].Cells[selektovanaKol];
                }
            }
            // Sorting is turned off so the rows keep the order in which they were built, by
            // surname and then id.
            foreach (DataGridViewColumn column in dgvDani.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            dgvDani.ResumeLayout();
        }

        /// <summary>
        /// Returns the break length in hours for the sector's schedule whose start to end range
        /// contains the time of day of vreme. The columns used depend on whether the day is
        /// Saturday, Sunday or a weekday. If several schedules match, the last one wins; if none
        /// match, or the query fails, the result is 0.
        /// </summary>
        private double getBreakDuration(DayOfWeek dan, int sektorID, DateTime vreme)
        {
            double retVal = 0;
            MySqlConnection con = new MySqlConnection(FrmLogIn.ConnString);
            MySqlCommand selectCommand;
            switch (dan)
            {
                case DayOfWeek.Saturday:
                    // trajanje is the sum of the two break intervals, each converted from seconds
                    // to hours. For example, a break from 12:00 to 12:30 with an empty second
                    // break gives 0.5.
                    selectCommand = new MySqlCommand("SELECT pocetak,kraj,time_to_sec(timediff(pauzaksub,pauzapsub))/3600 + time_to_sec(timediff(pauza2ksub,pauza2psub))/3600 as trajanje FROM radnovreme, rvsektori where rvsektori.sektorid = @sektorID and rvsektori.rvid = radnovreme.id", con);
                    break;
                case DayOfWeek.Sunday:
                    selectCommand = new MySqlCommand("SELECT pocetak,kraj,time_to_sec(timediff(pauzakned,pauzapned))/3600 + time_to_sec(timediff(pauza2kned,pauza2pned))/3600 as trajanje FROM radnovreme, rvsektori where rvsektori.sektorid = @sektorID and rvsektori.rvid = radnovreme.id", con);
                    break;
                default:
                    selectCommand = new MySqlCommand("SELECT pocetak,kraj,time_to_sec(timediff(pauzak,pauzap))/3600 + time_to_sec(timediff(pauza2k,pauza2p))/3600 as trajanje FROM radnovreme, rvsektori where rvsektori.sektorid = @sektorID and rvsektori.rvid = radnovreme.id", con);
                    break;
            }
            selectCommand.Parameters.AddWithValue("@sektorID", sektorID);
            try
            {
                con.Open();
                DataTable shifts = new DataTable();
                selectCommand.ExecuteNonQuery();
                MySqlDataAdapter adapter = new MySqlDataAdapter(selectCommand);
                adapter.Fill(shifts);
                // The casts to TimeSpan expect pocetak and kraj to come back as TIME values.
                foreach (DataRow row in shifts.Rows)
                {
                    TimeSpan pocetak = (TimeSpan)row["pocetak"], kraj = (TimeSpan)row["kraj"];
                    // A shift that ends before it starts runs past midnight: it holds what is at or
                    // after its start, or at or before its end.
                    if (pocetak <= kraj ? (vreme.TimeOfDay >= pocetak && vreme.TimeOfDay <= kraj) : (vreme.TimeOfDay >= pocetak || vreme.TimeOfDay <= kraj))
                    {
                        // The comparisons include both ends, so an arrival exactly at the start or
                        // end of a schedule still matches.
                        retVal=Convert.ToDouble(row["trajanje"]);
                    }
                }

            }
            catch (Exception e)
            {
                MessageBox.Show("Greska prilikom izracunavanja vremena pauze!" + e.Message);
            }
            finally
            {
                con.Close();
            }
            return retVal;
        }

        private void btnPrikazi_Click(object sender, EventArgs e)
        {
            ObradaListe();
        }

        private void frmIzvestajNocniRad_Load(object sender, EventArgs e)
        {
            BackColor = FrmLogIn.BackgroundColor;
            btnIzvoz.Enabled = FrmLogIn.exportdata;
            // On first load the month combo has no selection yet, so this call is normally skipped
            // and the grid stays empty until Prikazi is clicked.
            if (cbMesec.Text != "")
            {
                ObradaListe();
            }
            // The upper bound is raised to the current year before that year is put into the
            // control.
            nudGodina.Maximum = DateTime.Now.Year;
            nudGodina.Text = DateTime.Now.Year.ToString();
            cbMesec.SelectedIndex = DateTime.Now.Month - 1;
            _con = new MySqlConnection(FrmLogIn.ConnString);
            _con.Open();
            MySqlCommand selectCommand = new MySqlCommand("SELECT id,naziv FROM sektori where kategorija = 'sektor'", _con);
            MySqlDataAdapter adapter = new MySqlDataAdapter(selectCommand);
            DataTable sektori = new DataTable();
            adapter.Fill(sektori);
            _con.Close();
            // An extra entry for all sectors, with id 999, is added after the query so that it
            // appears last in the list.
            sektori.Rows.Add(999, "S V I");
            // The items are cleared while the combo is still unbound; once DataSource is set, the
            // list can no longer be changed through Items.
            cbSektor.Items.Clear();
            cbSektor.DataSource = sektori.DefaultView;
            cbSektor.DisplayMember = "naziv";
            cbSektor.ValueMember = "id";
            // Setting the text selects the matching "S V I" entry, so the all-sectors branch of
            // ObradaListe is used by default.
            cbSektor.Text = "S V I";       
            dgvDani.AllowUserToAddRows = false;
            DoubleBuffered = true;
       
            // These styles repeat the grid styles set in the designer, and they add automatic row
            // heights.
            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle cellDefaultStyle = new DataGridViewCellStyle();
            columnHeaderStyle.BackColor = Color.FromArgb(245, 246, 248);
            columnHeaderStyle.Font = new System.Drawing.Font("Tahoma", 7, FontStyle.Bold);
            columnHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeaderStyle.WrapMode = DataGridViewTriState.True;

            dgvDani.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            cellDefaultStyle.BackColor = Color.WhiteSmoke;
            cellDefaultStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            cellDefaultStyle.Font = new System.Drawing.Font("Tahoma", 8f, FontStyle.Regular);
            cellDefaultStyle.ForeColor = System.Drawing.Color.Black;

            dgvDani.DefaultCellStyle = cellDefaultStyle;
            dgvDani.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCellsExceptHeader;
            dgvDani.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
        }

        #region Export
        private void btnExportXLS_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "Excel files (*.xlsx)|*.xlsx";
            saveFileDialog1.FileName = "Izvestaj nocnih sati "+cbMesec.Text+" SEKTOR - " + cbSektor.Text;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                using (var wb = new XLWorkbook())
                {
                    // ClosedXML writes the string columns of the table as text cells, with the
                    // column names in row 1.
                    wb.Worksheets.Add(_radnaLista, "Izvestaj nocnih sati "+cbMesec.Text);
                    //KOREKCIJA DA BUDU NUMERIC VALUES
                    IXLWorksheet ws = null;
                    if (wb.TryGetWorksheet("Izvestaj nocnih sati " + cbMesec.Text, out ws))
                    {
                        // Worksheet columns are numbered from 1, so columns 1 to 6 hold the fixed
                        // fields, the day columns start at 7 and SUMA is at 7 + days - 1. For
                        // example, 31 days give SUMA in column 37, and the loop also touches
                        // column 38, one past it.
                        for (int col = 7; col <= _daniUMesecu + 7; col++)
                        {
                            // Data starts in row 2, under the header. The grid's row count is used
                            // because it matches the number of table rows.
                            for (int row = 2; row <= dgvDani.RowCount + 1; row++)
                            {
                                int n;
                                // Only cells that parse as whole numbers become numeric. Blank
                                // cells and "*" for unfinished days stay text.
                                if (int.TryParse(ws.Cell(row, col).Value.ToString(), out n))
                                {
                                    ws.Cell(row, col).Style.NumberFormat.Format = "0";
                                    ws.Cell(row, col).DataType = XLDataType.Number;
                                }

                            }
                        }
                    }
                    wb.SaveAs(saveFileDialog1.FileName);
                    MessageBox.Show("Uspesan izvoz fajla.", "RV Admin", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Opens the data export with the shown work list; the legend describes its columns.
        /// </summary>
        private void btnIzvoz_Click(object sender, EventArgs e)
        {
            // Before any report has been built the table is null, and nothing opens.
            if (_radnaLista != null)
            {
                new frmIzvozPodataka(_radnaLista, "Legenda: ID - Sifra zaposlenog, EVID - Evidencioni broj, JMBG - Maticni broj, Prezime - Prezime, Ime - Ime, Sektor - Sektor, SUMA - Ukupno nocnih sati").Show();
            }
        }

        #endregion

        private void frmIzvestajNocniRad_Resize(object sender, EventArgs e)
        {
            // The grid follows the form's outer size with fixed margins. For example, a form 850
            // wide gives a grid 816 wide, and the top is moved to 130, below the sector controls.
            dgvDani.Width = this.Width - 34;
            dgvDani.Height = this.Height - 175;
            dgvDani.Top = 130;
        }

    }

}
