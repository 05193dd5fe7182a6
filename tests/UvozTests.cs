using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RVServer.Tests
{
    /// <summary>
    /// The import screen with two stand-in readers, 127.0.0.1 and 127.0.0.2, in a folder of the
    /// test's own (RVADMIN_READERS).
    /// </summary>
    public class UvozTests : IClassFixture<UvozTests.Ekran>
    {
        private const string Zaglavlje = "No,Pin,Card,Door,Event,Direction,Time";
        private static readonly string Citaci = Path.Combine(Path.GetTempPath(), "rvadmin-citaci");
        private readonly RvServer server;

        /// <summary>One import screen for all the tests, with the tray icon let go at the end.</summary>
        public class Ekran : IDisposable
        {
            public readonly RvServer Server;

            public Ekran()
            {
                Baza.Pripremi();
                Environment.SetEnvironmentVariable("RVADMIN_READERS", Citaci);
                Directory.CreateDirectory(Path.Combine(Citaci, "127.0.0.1"));
                Directory.CreateDirectory(Path.Combine(Citaci, "127.0.0.2"));
                var ini = new IniFile(AppDomain.CurrentDomain.BaseDirectory + "data\\config.ini");
                ini.WritePrivateProfileString("connection", "IP", "127.0.0.1,127.0.0.2");
                ini.WritePrivateProfileString("Buffer size", "buffer", "65536");
                ini.WritePrivateProfileString("Connection", "Recconect interval", "1");
                Server = new RvServer();
                Server.Show();
            }

            public void Dispose()
            {
                RvServer.RtLogTimer.Stop();
                Privatno.Polje<System.Windows.Forms.Timer>(Server, "_connectionTimer").Stop();
                Privatno.Polje<NotifyIcon>(Server, "_notIc").Dispose();
                Server.Dispose();
            }
        }

        public UvozTests(Ekran ekran)
        {
            server = ekran.Server;
            Baza.Pripremi();
            Baza.Izvrsi("delete from log where datum between '2024-05-06' and '2024-05-09'");
        }

        private static string Dogadjaj(int pin, int smer, DateTime vreme)
        {
            return "1," + pin + ",0,1,0," + smer + "," + DataManager.ConvertDateTimeToRtLog(vreme);
        }

        private static void Upisi(string citac, string tabela, params string[] redovi)
        {
            File.WriteAllLines(Path.Combine(Citaci, citac, tabela + ".csv"), redovi);
        }

        private static string[] Dani(int zaposleni)
        {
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
            var linije = (System.Collections.Generic.List<string>)Privatno.Pozovi(server, "getLog");
            Assert.Equal(Zaglavlje, linije[0]);
            Assert.Equal(8, linije.Count);
            Assert.Single(linije, l => l == Zaglavlje);

            var misc = new Misc { StringList = linije };
            misc.DateTimes.Add(new DateTime(2024, 5, 6));
            misc.DateTimes.Add(new DateTime(2024, 5, 7, 23, 59, 59));
            for (int uvoz = 0; uvoz < 2; uvoz++)
            {
                var poruke = Poruke.Odgovori(() => Privatno.Pozovi(server, "proccessData", misc));
                Assert.StartsWith("Uspesan uvoz podataka iz uredjaja! Uvezeno 8", Assert.Single(poruke));
                Assert.Equal(new[] { "2024-05-06 2024-05-06 07:00:00 2024-05-06 15:00:00 8.0000 RD" }, Dani(9001));
                Assert.Equal(new[] { "2024-05-06 2024-05-06 22:00:00 2024-05-07 06:05:00 8.0833 RD" }, Dani(9002));
                Assert.Equal(5, Baza.Upit("select * from log where datum between '2024-05-06' and '2024-05-09'").Rows.Count);
            }
        }

        [Fact]
        public void DogadjajIzRealnogLogaStizeUBazuJednom()
        {
            Assert.True(RvServer.RtLogTimer.Enabled);
            Upisi("127.0.0.2", "rtlog", Dogadjaj(9003, 0, new DateTime(2024, 5, 8, 7, 2, 0)));
            Privatno.Klik(server, "RtLogTimer_Tick");
            Privatno.Klik(server, "RtLogTimer_Tick");
            Assert.Equal(new[] { "2024-05-08 2024-05-08 07:00:00" }, Dani(9003));
            Assert.Equal(1, Baza.Upit("select * from log where IDRadnika = 9003").Rows.Count);
        }

        [Fact]
        public void BrisanjeUredjajaPrazniTransakcijePovezanihCitaca()
        {
            Upisi("127.0.0.1", "transaction", Zaglavlje, Dogadjaj(9001, 0, new DateTime(2024, 5, 6, 6, 50, 0)));
            Upisi("127.0.0.2", "transaction", Zaglavlje, Dogadjaj(9002, 0, new DateTime(2024, 5, 6, 6, 50, 0)));
            var poruke = Poruke.Odgovori(() => Privatno.Klik(server, "btnBrisanjeUredjaja_Click"), DialogResult.Yes);
            Assert.Equal("Podaci iz uređaja uspešno izbrisani!", poruke.Last());
            Assert.Equal(new[] { Zaglavlje }, File.ReadAllLines(Path.Combine(Citaci, "127.0.0.1", "transaction.csv")));
            Assert.Equal(new[] { Zaglavlje }, File.ReadAllLines(Path.Combine(Citaci, "127.0.0.2", "transaction.csv")));
        }

        [Fact]
        public void UpisKorisnikaDodajeKorisnikeIzCsvPrvomCitacu()
        {
            Upisi("127.0.0.1", "user", "Pin,Name,Card", "1,Marko,101");
            string csv = Path.Combine(Citaci, "korisnici.csv");
            File.WriteAllLines(csv, new[] { "Card,Pin,Name", "102,2,Ana", "103,3,Ivan" });
            Poruke.Odgovori(() => Privatno.Klik(server, "btnOpen_Click"), datoteka: csv);
            Assert.Equal(new[] { "Pin,Name,Card", "1,Marko,101", "2,Ana,102", "3,Ivan,103" }, File.ReadAllLines(Path.Combine(Citaci, "127.0.0.1", "user.csv")));
        }
    }
}
