/*
 * Tests of the login form. Each test starts from the reset rows plus a role with report and export
 * rights and a user of that role. A test logs in by filling the private text boxes and calling the
 * load and login handlers directly. It then checks the static privilege flags, which menu form
 * opens, and the message shown for bad input.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RVServer.Tests
{
    public class PrijavaTests
    {
        public PrijavaTests()
        {
            Baza.Pripremi();
            Baza.Izvrsi("insert into roles (id, naziv, izvestaji, exportdata) values (901, 'Izvestaji', 1, 1)");
            Baza.Izvrsi("insert into `USER` (id, UN, PW, roleid) values (901, 'test', 'tajna', 901)");
        }

        /// <summary>
        /// The load handler runs before the login click, as it would when the form is shown. The
        /// form is returned neither shown nor disposed.
        /// </summary>
        private static FrmLogIn Prijavi(string korisnik, string lozinka)
        {
            var login = new FrmLogIn();
            Privatno.Polje<TextBox>(login, "txtUserName").Text = korisnik;
            Privatno.Polje<TextBox>(login, "txtPassword").Text = lozinka;
            Privatno.Pozovi(login, "frmLogIn_Load", null, System.EventArgs.Empty);
            Privatno.Klik(login, "btnLogIn_Click");
            return login;
        }

        [Fact]
        public void PravaLozinkaPostavljaPrivilegijeUlogeIOtvaraMeni()
        {
            // Set to true first, so the assertion below proves that login overwrites it from the
            // role, whose row is given no import value.
            FrmLogIn.importdata = true;
            Prijavi("test", "tajna");
            Assert.True(FrmLogIn.izvestaji);
            Assert.True(FrmLogIn.exportdata);
            Assert.False(FrmLogIn.importdata);
            Assert.Equal(Baza.Upit("select vrednost from parametri where id = 4").Rows[0][0], FrmLogIn.Osvezavanje);
            var meni = Application.OpenForms.OfType<HomeScreen>().Single();
            // Buttons are read in the menu's control order: with this role the first is disabled
            // and the other three are enabled.
            Assert.Equal(new[] { false, true, true, true }, meni.Controls.OfType<Button>().Select(b => b.Enabled));
            meni.Close();
        }

        [Fact]
        public void MeniTrakaOmogucavaStavkePoPravimaUloge()
        {
            var ini = new IniFile(System.AppDomain.CurrentDomain.BaseDirectory + "data\\config.ini");
            // The single-menu setting is switched on only around the login and switched back in
            // finally, so the other tests still get HomeScreen.
            ini.WritePrivateProfileString("Menu", "Single", "true");
            try
            {
                Prijavi("test", "tajna");
            }
            finally
            {
                ini.WritePrivateProfileString("Menu", "Single", "false");
            }
            var meni = Application.OpenForms.OfType<FrmMeni>().Single();
            Assert.Equal(new[] { false, true, true, true }, meni.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Enabled));
            meni.Close();
        }

        [Fact]
        public void PogresnaLozinkaINepostojeciKorisnikDajuSvojePoruke()
        {
            Assert.Equal(new[] { "Uneli ste pogresnu lozinku!" }, Poruke.Odgovori(() => Prijavi("test", "pogresna")));
            Assert.Equal(new[] { "Uneli ste nepostojece korisnicko ime!" }, Poruke.Odgovori(() => Prijavi("nepoznat", "tajna")));
            // Neither failed login leaves a main menu open.
            Assert.Empty(Application.OpenForms.OfType<HomeScreen>());
        }
    }
}
