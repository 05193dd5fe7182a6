/*
 * Tests of the device import screen, RvServer, against reader folders under the temp directory
 * that hold CSV tables such as transaction, rtlog and user. A class fixture builds and shows one
 * screen for all tests, after Podesi points RVADMIN_READERS at those folders, disconnects both
 * readers and writes the screen's settings. Each test resets the rows and the log days it uses,
 * writes events with Upisi and Dogadjaj, and drives private handlers through Privatno. It answers
 * dialogs through Poruke and reads the results back from obradjeni_dani and log.
 * PokretanjeServeraTests builds its own screens to cover first start and stop. Both classes write
 * back the sysparam value they found.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using RVServer.Data;
using Xunit;

namespace RVServer.Tests
{
    /// <summary>
    /// The import screen with two stand-in readers, 127.0.0.1 and 127.0.0.2, in a folder of the
    /// test's own (RVADMIN_READERS).
    /// </summary>
    public class UvozTests : IClassFixture<UvozTests.Ekran>
    {
        /// <summary>
        /// Header of a transaction table; Dogadjaj fills the columns in this order.
        /// </summary>
        private const string Zaglavlje = "No,Pin,Card,Door,Event,Direction,Time";
        /// <summary>
        /// Each reader's files live in a subfolder of this one named by the reader's address.
        /// </summary>
        internal static readonly string Citaci = Path.Combine(Path.GetTempPath(), "rvadmin-citaci");
        private readonly RvServer server;

        /// <summary>One import screen for all the tests; sysparam is left as it was found.</summary>
        public class Ekran : IDisposable
        {
            public readonly RvServer Server;
            /// <summary>
            /// Read when the fixture is built, before any test runs, so Dispose can write it back.
            /// </summary>
            private readonly object sysparam = Baza.Upit("select value from sysparam").Rows[0][0];

            public Ekran()
            {
                Baza.Pripremi();
                // Two readers, a buffer size of 65536 and a reconnect interval of 1.
                Podesi("127.0.0.1,127.0.0.2", "65536", "1");
                Server = new RvServer();
                Server.Show();
            }

            public void Dispose()
            {
                Server.Dispose();
                Baza.Izvrsi("update sysparam set value = @p0", sysparam);
            }
        }

        /// <summary>
        /// The readers' folders, not connected, and the import screen's settings in
        /// data\config.ini.
        /// </summary>
        internal static void Podesi(string ip, string bafer, string interval)
        {
            // The variable is set before any reader is touched, so the connections made afterwards
            // look in these folders.
            Environment.SetEnvironmentVariable("RVADMIN_READERS", Citaci);
            foreach (string citac in new[] { "127.0.0.1", "127.0.0.2" })
            {
                Directory.CreateDirectory(Path.Combine(Citaci, citac));
                // Both readers start disconnected, so whatever connects next does so from this
                // settings file.
                DeviceCommunicator.Instance.DiscconectFromDevice(citac);
            }
            var ini = new IniFile(AppDomain.CurrentDomain.BaseDirectory + "data\\config.ini");
            ini.WritePrivateProfileString("connection", "IP", ip);
            ini.WritePrivateProfileString("Buffer size", "buffer", bafer);
            ini.WritePrivateProfileString("Connection", "Recconect interval", interval);
        }

        public UvozTests(Ekran ekran)
        {
            server = ekran.Server;
            // xUnit runs this constructor before every test, so each test gets the same rows even
            // though the screen is shared.
            Baza.Pripremi();
            // Also clears log rows of other cards on these days, because the import test counts
            // every log row in this range.
            Baza.Izvrsi("delete from log where datum between '2024-05-06' and '2024-05-09'");
        }

        private static string Dogadjaj(int pin, int smer, DateTime vreme)
        {
            // Builds one row in the column order of Zaglavlje: record 1, the pin, card 0, door 1,
            // event 0, the direction and the encoded time. For example, pin 9001 with direction 0
            // gives "1,9001,0,1,0,0," followed by the time from
            // DataManager.ConvertDateTimeToRtLog.
            return "1," + pin + ",0,1,0," + smer + "," + DataManager.ConvertDateTimeToRtLog(vreme);
        }

        private static void Upisi(string citac, string tabela, params string[] redovi)
        {
            // Replaces the whole table file, so rows from earlier tests never remain.
            File.WriteAllLines(Path.Combine(Citaci, citac, tabela + ".csv"), redovi);
        }

        private static string[] Dani(int zaposleni)
        {
            // Each processed day becomes one space-joined string of date, corrected in and out,
            // total hours and day type, in insertion order. MySQL's concat_ws skips NULL columns,
            // so a day without an out time gives a shorter string.
            return Baza.Upit("select concat_ws(' ', datum, korigovanovu, korigovanovi, satiukupno, tipdana) from obradjeni_dani where zaposleniid = @p0 order by id", zaposleni)
                .Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray();
        }

        [Fact]
        public void SinhronizacijaUvoziDogadjajeObaCitacaIstoPriPonovnomUvozu()
        {
            Upisi("127.0.0.1", "transaction", Zaglavlje,
                Dogadjaj(9001, 0, new DateTime(2024, 5, 6, 6, 50, 0)),
                Dogadjaj(9001, 0, new DateTime(2024, 5, 6, 6, 51, 0)),
                Dogadjaj(9001, 1, new DateTime(2024, 5, 6, 15, 20, 0)),
                Dogadjaj(9001, 0, new DateTime(2024, 5, 9, 7, 0, 0)));
            Upisi("127.0.0.2", "transaction", Zaglavlje,
                Dogadjaj(9002, 0, new DateTime(2024, 5, 6, 22, 0, 0)),
                Dogadjaj(9002, 1, new DateTime(2024, 5, 7, 6, 5, 0)));
            // The lines come from the screen's private getLog; DateTimes holds the start and end
            // of the import range.
            var misc = new Misc { StringList = (System.Collections.Generic.List<string>)Privatno.Pozovi(server, "getLog") };
            // A short line is skipped, and the range it would have stopped is still imported.
            misc.StringList.Insert(1, "9,9001");
            // The range runs from the start of the first day to the last second of the next one,
            // so the event three days later falls outside it.
            misc.DateTimes.Add(new DateTime(2024, 5, 6));
            misc.DateTimes.Add(new DateTime(2024, 5, 7, 23, 59, 59));
            // The import runs twice, and the same results are expected both times, which shows a
            // repeated import adds no duplicate days or log rows.
            for (int uvoz = 0; uvoz < 2; uvoz++)
            {
                var poruke = Poruke.Odgovori(() => Privatno.Pozovi(server, "proccessData", misc));
                Assert.StartsWith("Uspesan uvoz podataka iz uredjaja! Uvezeno 9", Assert.Single(poruke));
                // The two entries at 06:50 and 06:51 and the exit at 15:20 become one day set to
                // the shift's 07:00 to 15:00, which is 8 hours.
                Assert.Equal(new[] { "2024-05-06 2024-05-06 07:00:00 2024-05-06 15:00:00 8.0000 RD" }, Dani(9001));
                // The night from 22:00 to 06:05 gives 8 h 5 min, or 8 + 5/60 = 8.0833.
                Assert.Equal(new[] { "2024-05-06 2024-05-06 22:00:00 2024-05-07 06:05:00 8.0833 RD" }, Dani(9002));
                // Five rows: three of 9001's events and both of 9002's fall inside the range.
                Assert.Equal(5, Baza.Upit("select * from log where datum between '2024-05-06' and '2024-05-09'").Rows.Count);
            }
        }

        [Fact]
        public void UvozIzMenijaPrikazujeOtvoreniEkranKojiUpisujeRealniLogJednom()
        {
            using (var meni = new HomeScreen())
            {
                Privatno.Klik(meni, "btnUvozPodataka_Click");
                // A second click must not open another screen; the assertion below shows the
                // fixture's screen is the one reused.
                Privatno.Klik(meni, "btnUvozPodataka_Click");
            }
            Assert.Same(server, Application.OpenForms.OfType<RvServer>().Single());
            // The settings dialog, opened and closed twice, leaves each timer one handler.
            for (int i = 0; i < 2; i++)
            {
                Privatno.Klik(server, "btnIpAddress_Click");
                Application.OpenForms.OfType<ConnParams>().Single().Close();
            }
            // Tick is read as the event's backing field; a single delegate in it means reopening
            // the dialog added no duplicate handler.
            Assert.Single(Privatno.Polje<EventHandler>(RvServer.RtLogTimer, "Tick").GetInvocationList());
            Assert.Single(Privatno.Polje<EventHandler>(Privatno.Polje<Timer>(server, "_connectionTimer"), "Tick").GetInvocationList());
            // Events of a card that matches no employee write nothing and keep no connection open.
            int Veze() => Convert.ToInt32(Baza.Upit("show status like 'Threads_connected'").Rows[0][1]);
            int veze = Veze();
            // Pin 9999 lies in the test range, but Pripremi inserts no employee with it.
            Upisi("127.0.0.1", "rtlog", Enumerable.Range(0, 5).Select(i => Dogadjaj(9999, 0, new DateTime(2024, 5, 8, 7, i, 0))).ToArray());
            Privatno.Klik(server, "RtLogTimer_Tick");
            // Allows one connection of slack either way, since the count includes short-lived
            // connections.
            Assert.InRange(Veze(), veze - 1, veze + 1);
            Upisi("127.0.0.2", "rtlog", Dogadjaj(9003, 0, new DateTime(2024, 5, 8, 7, 2, 0)));
            Privatno.Klik(server, "RtLogTimer_Tick");
            // Only the in time is present, because concat_ws drops the NULL out columns. The 07:02
            // event is set to the shift start of 07:00, while the log below keeps 07:02.
            Assert.Equal(new[] { "2024-05-08 2024-05-08 07:00:00" }, Dani(9003));
            Assert.Equal(new object[] { new TimeSpan(7, 2, 0) }, Baza.Upit("select vreme from log where IDRadnika = 9003").Rows.Cast<DataRow>().Select(r => r[0]));
        }

        [Fact]
        public void IzgubljeniCitacSePonovoPovezujeIUvoziRealniLog()
        {
            // Removing the second reader's folder makes that reader unreachable on the next tick.
            Directory.Delete(Path.Combine(Citaci, "127.0.0.2"), true);
            Privatno.Klik(server, "RtLogTimer_Tick");
            Assert.False(DeviceCommunicator.Instance.IsConnected("127.0.0.2"));
            Assert.True(DeviceCommunicator.Instance.IsConnected("127.0.0.1"));
            // A reconnect attempt while the folder is still missing must leave the reader
            // disconnected.
            Privatno.Klik(server, "_connectionTimer_Tick");
            Assert.False(DeviceCommunicator.Instance.IsConnected("127.0.0.2"));

            Directory.CreateDirectory(Path.Combine(Citaci, "127.0.0.2"));
            Upisi("127.0.0.2", "rtlog", Dogadjaj(9003, 0, new DateTime(2024, 5, 8, 7, 2, 0)));
            // The reconnect tick has to come before the rtlog tick for the event to be read.
            Privatno.Klik(server, "_connectionTimer_Tick");
            Privatno.Klik(server, "RtLogTimer_Tick");
            Assert.Equal(new[] { "2024-05-08 2024-05-08 07:00:00" }, Dani(9003));
        }

        [Fact]
        public void RTLogCuvaJedanCsvSaJednimZaglavljemIRedovimaObaCitaca()
        {
            string prvi = Dogadjaj(9001, 0, new DateTime(2024, 5, 6, 6, 50, 0)), drugi = Dogadjaj(9002, 0, new DateTime(2024, 5, 6, 7, 0, 0));
            Upisi("127.0.0.1", "transaction", Zaglavlje, prvi);
            Upisi("127.0.0.2", "transaction", Zaglavlje, drugi);
            string csv = Path.Combine(Citaci, "RTLog.csv");
            // Deleted first, so the assertion reads only what this run writes.
            File.Delete(csv);
            Poruke.Odgovori(() => Privatno.Klik(server, "btnRTLog_Click"), datoteka: csv);
            // The header appears once and the first reader's rows come before the second's; the
            // final empty element means the file ends with one blank line.
            Assert.Equal(new[] { Zaglavlje, prvi, drugi, "" }, File.ReadAllLines(csv));
        }

        [Fact]
        public void BackupBazeSeUcitavaUPraznuBazuSaIstimRedovima()
        {
            string sql = Path.Combine(Citaci, "backup.sql");
            File.Delete(sql);
            Poruke.Odgovori(() => Privatno.Klik(server, "btnBackupBaze_Click"), datoteka: sql);
            // The copy database is dropped first, so a copy left by a failed run does not break
            // the create.
            Baza.Izvrsi("drop database if exists rvadmin_kopija");
            Baza.Izvrsi("create database rvadmin_kopija");
            // The same connection string with only the database name changed, so the dump loads
            // into the empty copy.
            using (var con = new MySqlConnection(FrmLogIn.ConnString.Replace("database=rvadmin;", "database=rvadmin_kopija;")))
            {
                new MySqlScript(con, File.ReadAllText(sql)).Execute();
            }
            foreach (DataRow tabela in Baza.Upit("show tables").Rows)
            {
                // CHECKSUM TABLE returns the table name and checksum, so column 1 is compared
                // table by table over every table in rvadmin.
                Assert.Equal(Baza.Upit("checksum table rvadmin.`" + tabela[0] + "`").Rows[0][1], Baza.Upit("checksum table rvadmin_kopija.`" + tabela[0] + "`").Rows[0][1]);
            }
            Baza.Izvrsi("drop database rvadmin_kopija");
        }

        [Fact]
        public void BrisanjeUredjajaPrazniTransakcijePovezanihCitaca()
        {
            Upisi("127.0.0.1", "transaction", Zaglavlje, Dogadjaj(9001, 0, new DateTime(2024, 5, 6, 6, 50, 0)));
            Upisi("127.0.0.2", "transaction", Zaglavlje, Dogadjaj(9002, 0, new DateTime(2024, 5, 6, 6, 50, 0)));
            // Yes answers the confirmation; the success text is the last box shown.
            var poruke = Poruke.Odgovori(() => Privatno.Klik(server, "btnBrisanjeUredjaja_Click"), DialogResult.Yes);
            Assert.Equal("Podaci iz uređaja uspešno izbrisani!", poruke.Last());
            // Only the header remains in each connected reader's table.
            Assert.Equal(new[] { Zaglavlje }, File.ReadAllLines(Path.Combine(Citaci, "127.0.0.1", "transaction.csv")));
            Assert.Equal(new[] { Zaglavlje }, File.ReadAllLines(Path.Combine(Citaci, "127.0.0.2", "transaction.csv")));
        }

        [Fact]
        public void UpisKorisnikaDodajeKorisnikeIzCsvPrvomCitacu()
        {
            Upisi("127.0.0.1", "user", "Pin,Name,Card", "1,Marko,101");
            string csv = Path.Combine(Citaci, "korisnici.csv");
            // The input file puts the columns in a different order from the reader's table.
            File.WriteAllLines(csv, new[] { "Card,Pin,Name", "102,2,Ana", "103,3,Ivan" });
            Poruke.Odgovori(() => Privatno.Klik(server, "btnOpen_Click"), datoteka: csv);
            // The new rows are appended in the reader's column order: "102,2,..." becomes
            // "2,...,102". Only the first reader receives them.
            Assert.Equal(new[] { "Pin,Name,Card", "1,Marko,101", "2,Ana,102", "3,Ivan,103" }, File.ReadAllLines(Path.Combine(Citaci, "127.0.0.1", "user.csv")));
            // With no reader configured the file goes nowhere.
            var citaci = RvServer.IpAddresses.ToList();
            // Cleared to cover the case with no reader configured; the call only has to finish
            // without throwing. The list is restored in finally for the later tests.
            RvServer.IpAddresses.Clear();
            try
            {
                Poruke.Odgovori(() => Privatno.Klik(server, "btnOpen_Click"), datoteka: csv);
            }
            finally
            {
                RvServer.IpAddresses.AddRange(citaci);
            }
        }
    }

    /// <summary>
    /// The import screen's first start and its stop, each on a screen of its own; sysparam is
    /// left as it was found.
    /// </summary>
    public class PokretanjeServeraTests : IDisposable
    {
        /// <summary>
        /// xUnit builds this class for every test, so each test reads the value before it runs and
        /// Dispose restores it.
        /// </summary>
        private readonly object sysparam = Baza.Upit("select value from sysparam").Rows[0][0];

        public void Dispose()
        {
            Baza.Izvrsi("update sysparam set value = @p0", sysparam);
        }

        [Fact]
        public void PrvoPokretanjeCuvaPodesavanjaUredjajaIPovezujeCitace()
        {
            // An empty reader list and zero buffer and interval, with the static list cleared,
            // give the screen a first start.
            UvozTests.Podesi("", "0", "0");
            RvServer.IpAddresses.Clear();
            RvServer server = null;
            // The constructor itself shows the prompt, so the screen is assigned inside the
            // answered action.
            Assert.Equal(new[] { "Molimo uradite inicijalna podesavanja!" }, Poruke.Odgovori(() => server = new RvServer()));
            using (server)
            {
                var podesavanja = Application.OpenForms.OfType<ConnParams>().Single();
                // The entry contains a space after the comma; the saved setting below has it
                // removed.
                Privatno.Polje<TextBox>(podesavanja, "txtIP").Text = "127.0.0.1, 127.0.0.2";
                Privatno.Polje<NumericUpDown>(podesavanja, "nudBuffer").Value = 65536;
                Privatno.Polje<NumericUpDown>(podesavanja, "nudInterval").Value = 2;
                Privatno.Klik(podesavanja, "btnSacuvaj_Click");
                // All three saved settings are read back as one string, so a single assertion
                // covers them.
                Assert.Equal("127.0.0.1,127.0.0.2|65536|2", RvServer.IniFile.GetPrivateProfileString("connection", "IP", "") + "|" +
                    RvServer.IniFile.GetPrivateProfileString("Buffer size", "buffer", "") + "|" + RvServer.IniFile.GetPrivateProfileString("Connection", "Recconect interval", ""));
                Assert.True(DeviceCommunicator.Instance.IsConnected("127.0.0.1") && DeviceCommunicator.Instance.IsConnected("127.0.0.2"));
                Assert.True(RvServer.RtLogTimer.Enabled);
            }
        }

        [Fact]
        public void ZaustaviServerIzMenijaIkoneOdvajaCitaceIZaustavljaCitanje()
        {
            UvozTests.Podesi("127.0.0.1", "65536", "1");
            var server = new RvServer();
            server.Show();
            Assert.True(DeviceCommunicator.Instance.IsConnected("127.0.0.1"));
            // The stop command is the third item of the tray icon's menu, and it is passed to the
            // handler as its sender.
            var zaustavi = Privatno.Polje<ContextMenuStrip>(server, "_cmStrip").Items[2];
            Poruke.Odgovori(() => Privatno.Pozovi(server, "ContextMenuClick", zaustavi, EventArgs.Empty), DialogResult.Yes);
            Assert.True(server.IsDisposed);
            Assert.False(DeviceCommunicator.Instance.IsConnected("127.0.0.1"));
            // After a stop, sysparam holds 1.
            Assert.Equal(1, Convert.ToInt32(Baza.Upit("select value from sysparam").Rows[0][0]));
            Assert.False(RvServer.RtLogTimer.Enabled || Privatno.Polje<Timer>(server, "_connectionTimer").Enabled);
        }
    }
}
