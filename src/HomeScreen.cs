using System;
using System.Drawing;
using System.Windows.Forms;

namespace RVServer
{
    /// <summary>
    /// The main menu: one button per screen, enabled by the logged-in role's privileges.
    /// </summary>
    public class HomeScreen : Form
    {
        /// <summary>The screens both main menus open: caption, privilege, and how to make it.</summary>
        internal static readonly Tuple<string, Func<bool>, Func<Form>>[] Ekrani =
        {
            Tuple.Create("Uvoz podataka", (Func<bool>)(() => FrmLogIn.importdata), (Func<Form>)(() => new RvServer())),
            Tuple.Create("Izveštaj noćnih sati", (Func<bool>)(() => FrmLogIn.izvestaji), (Func<Form>)(() => new frmIzvestajNocniRad())),
            Tuple.Create("Izveštaj odsustva", (Func<bool>)(() => FrmLogIn.izvestaji), (Func<Form>)(() => new frmIzvestajOdsustva())),
            Tuple.Create("Izveštaj kašnjenja", (Func<bool>)(() => FrmLogIn.izvestaji), (Func<Form>)(() => new frmKasnjenja()))
        };

        public HomeScreen()
        {
            Text = "RV Admin";
            BackColor = FrmLogIn.BackgroundColor;
            ClientSize = new Size(220, 20 + 40 * Ekrani.Length);
            for (int i = 0; i < Ekrani.Length; i++)
            {
                var ekran = Ekrani[i];
                var button = new Button { Text = ekran.Item1, Enabled = ekran.Item2(), Location = new Point(10, 10 + 40 * i), Size = new Size(200, 32) };
                button.Click += (o, e) => ekran.Item3().Show();
                Controls.Add(button);
            }
        }
    }
}
