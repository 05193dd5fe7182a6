using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace RVServer.Tests
{
    public class IzvozTests
    {
        [Fact]
        public void IzvozUCsvIDbfPisePrikazaneKoloneURedosleduPrikaza()
        {
            var lista = new DataTable();
            foreach (string kolona in new[] { "ID", "Prezime", "1", "2", "SUMA" })
            {
                lista.Columns.Add(kolona);
            }
            lista.Rows.Add("9001", "Petrović", "8", "", "8");
            lista.Rows.Add("9002", "Jovanović, \"Ana\"", "", "2", "2");
            string folder = Path.Combine(Path.GetTempPath(), "rvadmin-izvoz");
            Directory.CreateDirectory(folder);
            File.Delete(Path.Combine(folder, "Izvoz.DBF"));

            using (var forma = new frmIzvozPodataka(lista, "Legenda: ID - Sifra, Prezime - Prezime zaposlenog, SUMA - Ukupno"))
            {
                forma.Show();
                var zaglavlje = Privatno.Polje<ListView>(forma, "lstZaglavlje");
                Assert.Equal(new[] { "ID Sifra", "Prezime Prezime zaposlenog", "SUMA Ukupno" },
                    zaglavlje.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text));
                zaglavlje.Items[0].Checked = false;
                Privatno.Klik(forma, "btnPrikazi_Click");
                // Prezime dragged behind SUMA in the preview.
                Privatno.Polje<CustomDGV>(forma, "dgvPrikaz").Columns["Prezime"].DisplayIndex = 2;
                string csv = Path.Combine(folder, "Izvoz.csv");
                File.Delete(csv);
                Assert.Equal(new[] { "Uspesan izvoz fajla." }, Poruke.Odgovori(() => Privatno.Klik(forma, "btnExportCSV_Click"), datoteka: csv));
                // A field with a comma or a quote is quoted, with its quotes doubled.
                Assert.Equal(new[] { "SUMA,Prezime", "8,Petrović", "2,\"Jovanović, \"\"Ana\"\"\"" }, File.ReadAllLines(csv));
                Assert.Equal(new[] { "Uspesan izvoz fajla." }, Poruke.Odgovori(() => Privatno.Klik(forma, "btnExportDBF_Click"), datoteka: Path.Combine(folder, "Izvoz.DBF")));
            }

            byte[] dbf = File.ReadAllBytes(Path.Combine(folder, "Izvoz.DBF"));
            int zapisa = BitConverter.ToInt32(dbf, 4), zaglavljeDuzina = BitConverter.ToInt16(dbf, 8), zapisDuzina = BitConverter.ToInt16(dbf, 10);
            var polja = Enumerable.Range(0, (zaglavljeDuzina - 33) / 32).Select(i => 32 + 32 * i).ToArray();
            Assert.Equal(new[] { "SUMA", "PREZIME" }, polja.Select(p => Encoding.ASCII.GetString(dbf, p, 11).TrimEnd('\0')));
            var zapisi = new List<string>();
            for (int i = 0; i < zapisa; i++)
            {
                // Each record starts with its deletion flag, then the fields at their lengths.
                int pocetak = zaglavljeDuzina + i * zapisDuzina + 1;
                var vrednosti = new List<string>();
                foreach (int p in polja)
                {
                    vrednosti.Add(Encoding.GetEncoding(1250).GetString(dbf, pocetak, dbf[p + 16]).Trim());
                    pocetak += dbf[p + 16];
                }
                zapisi.Add(string.Join(" ", vrednosti));
            }
            Assert.Equal(new[] { "8 Petrović", "2 Jovanović, \"Ana\"" }, zapisi);
        }
    }
}
