/*
 * Shared helpers for the tests. Baza copies the program's settings where it reads them, resets a
 * fixed set of test rows and runs parameterized SQL through the program's own connection string.
 * Privatno reads private fields and calls private methods by reflection, so tests can drive forms
 * without showing or clicking them. Poruke runs an action while a background thread answers the
 * modal message boxes and file dialogs that action opens. A test usually calls Baza.Pripremi
 * first, drives a form with Privatno, and wraps any call that raises a dialog in Poruke.Odgovori.
 * Parallel runs are turned off for the assembly because every test shares one database and the
 * process-wide list of open forms.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RVServer.Tests
{
    /// <summary>
    /// The test rows in rvadmin: sectors 901 and 902 sharing shift 901 (07:00-15:00, Saturday
    /// 08:00-12:00, no Sunday), employees 9001-9003. Only rows with these ids are removed.
    /// </summary>
    internal static class Baza
    {
        /// <summary>
        /// Runs once, before any Baza member is first used, so every test that reaches the database
        /// has its settings in place.
        /// </summary>
        static Baza()
        {
            // The program's settings, the database account among them, are read from data\config.ini
            // beside it; the runner's base folder has no trailing slash, so they are put where it looks.
            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "data");
            // The overwrite flag lets a later run replace a copy left by an earlier one; File.Copy
            // throws if the source file is absent.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "config.ini"), AppDomain.CurrentDomain.BaseDirectory + "data\\config.ini", true);
            // The login form is built and disposed at once, only for what its construction does;
            // Upit later reads the static FrmLogIn.ConnString.
            new FrmLogIn().Dispose();
        }

        /// <summary>
        /// Deletes everything in the test id ranges, then inserts the fixed rows, so any number of
        /// calls leaves the same state. Rows keyed by employee id are removed before the employees,
        /// and links before the shifts and sectors they name.
        /// </summary>
        public static void Pripremi()
        {
            Izvrsi("delete from obradjeni_dani where zaposleniid between 9000 and 9999");
            Izvrsi("delete from log where IDRadnika between 9000 and 9999");
            Izvrsi("delete from odsustva where zaposleniid between 9000 and 9999");
            Izvrsi("delete from zaposleni where id between 9000 and 9999");
            Izvrsi("delete from sektori where id in (901, 902)");
            Izvrsi("delete from rvsektori where sektorid in (901, 902)");
            Izvrsi("delete from radnovreme where id in (901, 902)");
            Izvrsi("delete from tipoviodsustva where id = 901");
            Izvrsi("delete from `USER` where id = 901");
            Izvrsi("delete from roles where id = 901");
            Izvrsi("insert into sektori (id, naziv, skraceno) values (901, 'Proizvodnja', 'PRO'), (902, 'Magacin', 'MAG')");
            Izvrsi("insert into radnovreme (id, naziv, pocetak, kraj, pocetaksub, krajsub, pauzap, pauzak, subota) values (901, 'Prva', '07:00', '15:00', '08:00', '12:00', '10:00', '10:30', 1)");
            Izvrsi("insert into rvsektori (rvid, sektorid) values (901, 901), (901, 902)");
            // Employees 9001 and 9003 go to sector 901 and 9002 to sector 902, so both sectors of
            // the shared shift have someone in them.
            Izvrsi("insert into zaposleni (id, brojkartice, evid, jmbg, ime, prezime, sektorid, datumzaposlenja) values " +
                   "(9001, '1001', '11', '0101990710001', 'Marko', 'Petrović', 901, '2020-01-01'), " +
                   "(9002, '1002', '12', '0202990715002', 'Ana', 'Jovanović', 902, '2020-01-01'), " +
                   "(9003, '1003', '13', '0303990710003', 'Ivan', 'Nikolić', 901, '2020-01-01')");
        }

        /// <summary>
        /// Runs a statement only for its effect, by calling Upit and discarding the table it
        /// returns.
        /// </summary>
        public static void Izvrsi(string sql, params object[] vrednosti)
        {
            Upit(sql, vrednosti);
        }

        public static DataTable Upit(string sql, params object[] vrednosti)
        {
            using (var con = new MySqlConnection(FrmLogIn.ConnString))
            {
                var cmd = new MySqlCommand(sql, con);
                for (int i = 0; i < vrednosti.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@p" + i, vrednosti[i]);
                }
                var tabela = new DataTable();
                // The adapter opens the closed connection itself; a statement that returns no rows
                // leaves the table empty.
                new MySqlDataAdapter(cmd).Fill(tabela);
                return tabela;
            }
        }
    }

    /// <summary>
    /// Reflection helpers that reach members whatever their visibility, so tests can use the
    /// handlers and controls the forms keep private.
    /// </summary>
    internal static class Privatno
    {
        /// <summary>
        /// Instance and static, public and non-public together, so a lookup finds any member
        /// declared on the type being searched.
        /// </summary>
        private const BindingFlags Sve = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Walks from the runtime type up through its base types, because GetField on a derived
        /// type does not return a private field of its base. If no type declares the name, tip
        /// becomes null and the next lookup throws.
        /// </summary>
        public static T Polje<T>(object o, string ime)
        {
            var tip = o.GetType();
            while (tip.GetField(ime, Sve) == null)
            {
                tip = tip.BaseType;
            }
            return (T)tip.GetField(ime, Sve).GetValue(o);
        }

        /// <summary>
        /// Searches the runtime type only, by name. Two overloads with that name make GetMethod
        /// throw, and the arguments must match the parameters in number and type.
        /// </summary>
        public static object Pozovi(object o, string ime, params object[] argumenti)
        {
            return o.GetType().GetMethod(ime, Sve).Invoke(o, argumenti);
        }

        /// <summary>
        /// Calls an event handler the way a click would, with a null sender and empty event
        /// arguments.
        /// </summary>
        public static void Klik(object o, string ime)
        {
            Pozovi(o, ime, null, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Runs an action and answers every message box it opens (with the button named as the
    /// given result, or by closing it) and every file dialog (with the given file); returns the
    /// message boxes' texts.
    /// </summary>
    internal static class Poruke
    {
        /// <summary>
        /// The action blocks this thread inside a modal loop, so a separate watcher thread polls
        /// every 100 ms. Each form is handled once, tracked in vidjene, and every answer is passed
        /// to the form's own thread with BeginInvoke.
        /// </summary>
        public static List<string> Odgovori(Action akcija, DialogResult odgovor = DialogResult.OK, string datoteka = null)
        {
            var tekstovi = new List<string>();
            var vidjene = new HashSet<Form>();
            bool gotovo = false;
            var straza = new Thread(() =>
            {
                while (!Volatile.Read(ref gotovo))
                {
                    // ToList takes a snapshot, so forms that open or close during the loop do not
                    // break the enumeration.
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        // Forms are matched by runtime type name, and only once they are visible.
                        // Adding to vidjene returns false for a form already handled, which stops
                        // a second answer.
                        if (f.GetType().Name == "MessageBoxForm" && f.Visible && vidjene.Add(f))
                        {
                            lock (tekstovi) tekstovi.Add(Privatno.Polje<string>(f, "msgbox_text"));
                            // The answer is the button whose text equals the result's name; for
                            // example, DialogResult.Yes looks for a button labelled "Yes". If
                            // there is no such button, the box is closed instead.
                            var dugme = Privatno.Polje<Button[]>(f, "buttons").FirstOrDefault(b => b != null && b.Text == odgovor.ToString());
                            f.BeginInvoke((Action)(() => { if (dugme != null) dugme.PerformClick(); else f.Close(); }));
                        }
                        else if (f.GetType().Name == "DialogForm" && f.Visible && vidjene.Add(f))
                        {
                            // The form's owner field holds the dialog object. The watcher fills
                            // that object's file-name box with datoteka and presses its open/save
                            // button.
                            object dijalog = Privatno.Polje<object>(f, "owner");
                            var ime = Privatno.Polje<ComboBox>(dijalog, "fileNameComboBox");
                            var dugme = Privatno.Polje<Button>(dijalog, "openSaveButton");
                            f.BeginInvoke((Action)(() => { ime.Text = datoteka; dugme.PerformClick(); }));
                        }
                    }
                    Thread.Sleep(100);
                }
            });
            straza.Start();
            try
            {
                akcija();
            }
            finally
            {
                // Set in finally, so the watcher also stops when the action throws. The Join means
                // no answer can land after this method returns.
                Volatile.Write(ref gotovo, true);
                straza.Join();
            }
            // The texts come in the order the boxes appeared.
            return tekstovi;
        }
    }
}
