/*
 * Reads settings from data\config.ini under the application folder into static fields, builds the
 * MySQL connection string, and loads timing parameters from the parametri table. The login button
 * checks the user name and password against the USER table, then copies the role's permission
 * flags from roles into static booleans that other forms can read. On success it opens either
 * FrmMeni or HomeScreen, depending on the Single menu setting, hides itself, and closes when that
 * window closes. The constructor must set ConnString before OsveziParametre or switchServiceState
 * can run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using System.Data;
using System.Drawing;

using System.IO;

namespace RVServer
{
    public partial class FrmLogIn : Form
    {
        public static string Ip;
        public static int Buffersize = 1;
        /// <summary>
        /// Reader addresses taken from the comma-separated connection IP value, trimmed and
        /// deduplicated; the list is static, so building the form again adds only addresses not yet
        /// present.
        /// </summary>
        public static List<string> IpAddresses = new List<string>();
        public static int RecconectInterval = 5000;

        public static int offsetUlaz;
        public static int offsetIzlaz;
        public static int tolerancijaKas;
        public static bool vikendUFond;
        public static Double OdstupanjePrekovremeni;

        public static int Osvezavanje;
        public static int TopliObrok;

        public static string NazivFirme;
        public static string Adresa;
        public static string Telefon;
        public static string Fax;
        public static string Logo;

        private static bool _singleMenu = false;

        public static Color BackgroundColor;

        private MySqlConnection _con;
        private MySqlConnection _con1;

        public static bool pristutvo = false;
        public static bool rlview = false;
        public static bool rledit = false;
        public static bool importdata = false;
        public static bool zaposleniview = false;
        public static bool zaposleniedit = false;
        public static bool izvestaji = false;
        public static bool administracija = false;
        public static bool podesavanje = false;
        public static bool addusers = false;
        public static bool exportdata = false;

        public FrmLogIn()
        {
            // The data folder must exist before the ini file path is used; CreateDirectory does
            // nothing if it is already there.
            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "data");

            string configPath = AppDomain.CurrentDomain.BaseDirectory + "data\\config.ini";
            var ini = new IniFile(configPath);

            Ip = ini.GetPrivateProfileString("Database", "IP", "localhost");
            BackgroundColor = ColorTranslator.FromHtml(ini.GetPrivateProfileString("Color", "Background", "#45AED1"));
            ConnString = "server=" + Ip + ";database=rvadmin;user id=" + ini.GetPrivateProfileString("Database", "User", "") + ";password=" + ini.GetPrivateProfileString("Database", "Password", "") + ";";
            
            InitializeComponent();
            
            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "data");

            #region Load Reader Settings
            var ip = ini.GetPrivateProfileString("connection", "IP", "");
            foreach (var i in ip.Split(','))
            {
                if (!String.IsNullOrWhiteSpace(i) && !IpAddresses.Contains(i.Trim()))
                {
                    IpAddresses.Add(i.Trim());
                }
            }

            // Both keys default to 0 when missing, which replaces the initial values 1 and 5000.
            Buffersize = ini.GetPrivateProfileInt("Buffer size", "buffer", 0);
            // The interval is configured in minutes, so a value of 2 becomes 120000 milliseconds.
            RecconectInterval = ini.GetPrivateProfileInt("Connection", "Recconect interval", 0)*60000;
            #endregion

            // Only the exact lowercase text "true" turns the single menu on; "True" leaves it off.
            _singleMenu = ini.GetPrivateProfileString("Menu", "Single", "false") == "true";
            NazivFirme = ini.GetPrivateProfileString("Company", "Name", "");
            Adresa = ini.GetPrivateProfileString("Company", "Address", "");
            Telefon = ini.GetPrivateProfileString("Company", "Phone", "");
            Fax = ini.GetPrivateProfileString("Company", "Fax", "");
            // With no Logo key this is just the data folder path.
            Logo = AppDomain.CurrentDomain.BaseDirectory + "data\\" + ini.GetPrivateProfileString("Company", "Logo", "");

            // Opens a database connection, so constructing the form throws if the database cannot
            // be reached.
            OsveziParametre();

        }

        public static string ConnString { get; set; }

        public static bool SingleMenu
        {
            get { return _singleMenu; }
        }

        /// <summary>
        /// Reads every row of parametri and picks values by row position, always from column index
        /// 2, so the row order the query returns decides which value lands in which field; fewer
        /// than eight rows makes the indexing throw.
        /// </summary>
        public static void OsveziParametre()
        {

            MySqlConnection myConnection = new MySqlConnection(ConnString);
            myConnection.Open();

            MySqlCommand command = new MySqlCommand("SELECT * FROM parametri", myConnection);
            MySqlDataAdapter adapter = new MySqlDataAdapter(command);
            DataTable parametri = new DataTable();
            adapter.Fill(parametri);
            myConnection.Close();

            offsetUlaz = int.Parse(parametri.Rows[4][2].ToString());
            offsetIzlaz = int.Parse(parametri.Rows[5][2].ToString());
            tolerancijaKas = int.Parse(parametri.Rows[0][2].ToString());
            // The direct casts here and below need the column to hold Int32 values; any nonzero
            // value counts weekends into the fund.
            vikendUFond = ((int)parametri.Rows[6][2] != 0);
            // Stored in minutes and turned into hours, e.g. 90 becomes 1.5.
            OdstupanjePrekovremeni = Convert.ToDouble(parametri.Rows[2][2])/60;
            Osvezavanje = (int) parametri.Rows[3][2];
            TopliObrok = (int)parametri.Rows[7][2];


        }

        /// <summary>
        /// The update has no WHERE, so every row of sysparam gets the new state and source label.
        /// Errors are shown in a message box instead of being thrown, and finally closes the
        /// connection either way.
        /// </summary>
        public static void switchServiceState(Boolean active, String source)
        {
            MySqlConnection myConnection = new MySqlConnection(ConnString);
            try
            {
                String sourceMachine = Environment.MachineName;
                myConnection.Open();
                MySqlCommand command = new MySqlCommand("Update sysparam set value=@state, source=@source", myConnection);
                command.Parameters.AddWithValue("@state", active);
                command.Parameters.AddWithValue("@source", "PC : " + sourceMachine + " Source : " + source);
                command.ExecuteNonQuery();

            }  
                    
            catch (Exception ex)
            {
                MessageBox.Show("Greska prilikom izmene statusa servisa! " + ex.Message);
            }
            finally
            {
                myConnection.Close();
            }

        }

        private void frmLogIn_Load(object sender, EventArgs e)
        {
            BackColor = BackgroundColor;
            // One connection per form load, reused for every login attempt; btnLogIn_Click opens
            // and closes it.
            _con = new MySqlConnection(ConnString);
            AcceptButton = btnLogIn;
        }

        /// <summary>
        /// Runs both when the form is shown and when it is hidden, so focus returns to the user
        /// name field whenever it reappears.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            txtUserName.Focus();
            Refresh();
            BringToFront();

        }

        private void btnLogIn_Click(object sender, EventArgs e)
        {
            string pw = "";
            int role = 0;

            // Left open until the end of this method.
            _con.Open();
            MySqlCommand cmd = _con.CreateCommand();
            cmd.CommandText = "SELECT * FROM USER WHERE UN=@un";
            cmd.Parameters.AddWithValue("@un", txtUserName.Text);
            MySqlDataReader dr = cmd.ExecuteReader();
            if (dr.HasRows)
            {
                // If several rows share the user name, the last row's password and role are kept.
                while (dr.Read())
                {
                    pw = dr.GetValue(2).ToString(); //iscitano je uneta sifra
                    role = dr.GetInt32(3); // izvlaci id Role nakon logina
                }
                // Exact, case-sensitive comparison with column 2 of the user row.
                if (txtPassword.Text == pw) // usao je u if ako je sifra dobra
                {

                    //dupla konekcija ka bazi
                    _con1 = new MySqlConnection(ConnString);
                    _con1.Open();

                    cmd = _con1.CreateCommand();
                    // role is an int read from the user row, so this yields, for example, "SELECT
                    // * FROM roles WHERE id=3".
                    cmd.CommandText = "SELECT * FROM roles WHERE id=" + role; // privilegije koje se vezu za ID roles
                    MySqlDataReader dr1 = cmd.ExecuteReader();

                    if (dr1.HasRows)
                    {
                        while (dr1.Read())
                        {
                            // Columns 2 through 12 map in order to the permission flags; if no
                            // role row matches, the flags keep the values from the previous login.
                            pristutvo = dr1.GetBoolean(2); // poverovo se privilegije
                            rlview = dr1.GetBoolean(3);
                            rledit = dr1.GetBoolean(4);
                            importdata = dr1.GetBoolean(5);
                            zaposleniview = dr1.GetBoolean(6);
                            zaposleniedit = dr1.GetBoolean(7);
                            izvestaji = dr1.GetBoolean(8);
                            administracija = dr1.GetBoolean(9);
                            podesavanje = dr1.GetBoolean(10);
                            addusers = dr1.GetBoolean(11);
                            exportdata = dr1.GetBoolean(12);


                        }
                    }

                    // The role reader and second connection are closed before the menu opens.
                    dr1.Close();
                    _con1.Close(); 
                    if (SingleMenu)
                    {
                        var menu = new FrmMeni();
                        // Closing the menu window closes this hidden login form as well.
                        menu.Closed += (o, args) => Close();
                        menu.Show();
                    }

                    else
                    {
                        var menu = new HomeScreen();
                        menu.Closed += (o, args) => Close();
                        menu.Show();
                    }

                    // Cleared before hiding so the fields are empty if the form is shown again.
                    txtPassword.Clear();
                    txtUserName.Clear();
                    Hide();
                }

                else // else ako je sifra pogresna
                {
                    MessageBox.Show("Uneli ste pogresnu lozinku!");
                    txtPassword.Clear();
                    txtPassword.Focus();
                }
            }

            else // else za proveru korisnickog imena
            {
                // An unknown user name clears both fields, while a wrong password clears only the
                // password.
                MessageBox.Show("Uneli ste nepostojece korisnicko ime!", "Evidencija prisustva", MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                txtPassword.Clear();
                txtUserName.Clear();
                txtUserName.Focus();
            }

            // Reached on every path that does not throw, leaving _con ready to open again for the
            // next attempt.
            _con.Close();
        }
    }
}
