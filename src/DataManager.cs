/*
 * Turns one raw reader event (a string array) into database writes. It looks up the employee,
 * appends a row to log, flips the employee's presence flag, and then opens or closes an attendance
 * row in obradjeni_dani, storing both the raw time and a time snapped to the sector's shift by
 * KorekcijaVremena. Event timestamps arrive as packed second counts that ConvertDateTimeFromRtLog
 * decodes; ConvertDateTimeToRtLog packs them the other way. proccessData, KorekcijaVremena and
 * DeleteLog each open their own connection from FrmLogIn.ConnString and report errors in a message
 * box.
 */
using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;

namespace RVServer
{
    public class DataManager
    {
        /// <summary>
        /// Longest run time seen for a proccessData call that reached the write branch. It starts
        /// at TimeSpan.Zero and only ever grows.
        /// </summary>
        public TimeSpan vremeIzvrsenja;
        /// <summary>
        /// Expects sender to be a string array where data[1] is the employee id (also stored as
        /// rb), data[5] is the direction ("1" for exit, anything else for entry) and data[6] is the
        /// packed timestamp.
        /// </summary>
        public void proccessData(object sender)
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            // The as cast yields null for anything that is not a string array, so such input is
            // silently ignored.
            string[] data = sender as string[];
            if (data != null)
            {
                Employee emp = new Employee();
                if (data[1] != "0") // if card does not exist, don't log event
                {
                    // int.Parse throws on a non-numeric timestamp here, before any connection is
                    // opened.
                    DateTime stupljen = ConvertDateTimeFromRtLog(int.Parse(data[6]));
                    MySqlConnection uvodnaKon = new MySqlConnection(FrmLogIn.ConnString);
                    uvodnaKon.Open();

                    // zaposleni.id appears three times, and both BrKarticeInt and IdRadnika take
                    // it. If several rows come back the last one wins; if none, IdRadnika stays
                    // null, nothing is written and the connection is closed.
                    MySqlCommand cd2 = new MySqlCommand("Select brojkartice,ime,prezime,sektori.Naziv as sektor,zaposleni.id,aktivan,prisutan,zaposleni.id,slika,zaposleni.id from zaposleni,sektori where zaposleni.sektorid = sektori.id and zaposleni.id=@id", uvodnaKon);
                    cd2.Parameters.AddWithValue("@id", data[1]);
                    MySqlDataReader reader = cd2.ExecuteReader();
                    while (reader.Read())
                    {
                        emp.BrKartice = reader.GetValue(0).ToString();
                        emp.Ime = reader.GetValue(1).ToString();
                        emp.Prezime = reader.GetValue(2).ToString();
                        emp.Sektor = reader.GetValue(3).ToString();
                        emp.BrKarticeInt = reader.GetValue(4).ToString();
                        emp.Status = reader.GetValue(5).ToString();
                        emp.IdRadnika = reader.GetValue(7).ToString();
                    }
                    reader.Close();

                    if (emp.IdRadnika != null)
                    {

                        // Datum and Vreme are rebuilt by parsing the current culture's short date
                        // and short time strings. Datum therefore holds the date at midnight, and
                        // Vreme holds the short-format clock time on the current day, which
                        // Convert.ToDateTime assigns to a time-only string.
                        emp.Datum = Convert.ToDateTime(stupljen.ToShortDateString());
                        emp.Vreme = Convert.ToDateTime(stupljen.ToShortTimeString());
                        emp.Rb = data[1];
                        string ui = data[5];
                        // Every direction value other than "1" is normalised to "0", and BrCitaca
                        // simply copies the result.
                        emp.Ui = ui == "1" ? ui : "0";
                        emp.BrCitaca = emp.Ui;
                        try
                        {
                            MySqlCommand komanda = uvodnaKon.CreateCommand();
                            //upisi odgovarajuci unos u log
                            komanda.CommandText = "insert into log (BrKartice,ime,prezime,sektor,BrKarticeINT,status,datum,vreme,BrCitaca,ui,IDRadnika,rb) values(@BrKartice,@ime,@prezime,@sektor,@BrKarticeINT,@status,@datum,@vreme,@BrCitaca,@ui,@IDRadnika,@rb)";
                            komanda.Parameters.AddWithValue("@BrKartice", emp.BrKartice);
                            komanda.Parameters.AddWithValue("@ime", emp.Ime);
                            komanda.Parameters.AddWithValue("@prezime", emp.Prezime);
                            komanda.Parameters.AddWithValue("@sektor", emp.Sektor);
                            komanda.Parameters.AddWithValue("@BrKarticeINT", emp.BrKarticeInt);
                            komanda.Parameters.AddWithValue("@status", emp.Status);
                            komanda.Parameters.AddWithValue("@ui", emp.Ui);
                            komanda.Parameters.AddWithValue("@datum", emp.Datum);
                            komanda.Parameters.AddWithValue("@vreme", emp.Vreme);
                            komanda.Parameters.AddWithValue("@BrCitaca", emp.BrCitaca);
                            komanda.Parameters.AddWithValue("@IDRadnika", emp.IdRadnika);
                            komanda.Parameters.AddWithValue("@rb", emp.Rb);
                            komanda.ExecuteNonQuery();
                            komanda = uvodnaKon.CreateCommand();
                            // Presence is the inverse of the direction: an exit ("1") stores
                            // prisutan 0 and an entry stores 1. This runs after the log insert on
                            // the same connection.
                            string prisutanb = emp.Ui == "1" ? "0" : "1";
                            komanda.Parameters.Clear();
                            komanda.CommandText = "update zaposleni set prisutan =@prisutan where id=@id";
                            komanda.Parameters.AddWithValue("@prisutan", prisutanb);
                            komanda.Parameters.AddWithValue("@id", emp.IdRadnika);
                            komanda.ExecuteNonQuery();

                            // The sector id is looked up by name because the employee query
                            // returned only the name. If no row matches, vremeKorigovano stays
                            // equal to the raw time.
                            cd2 = new MySqlCommand("select id from sektori where naziv = @sektor", uvodnaKon);
                            cd2.Parameters.AddWithValue("@sektor", emp.Sektor);

                            MySqlDataAdapter adapter = new MySqlDataAdapter(cd2);
                            DataTable dt = new DataTable();
                            adapter.Fill(dt);

                            DateTime vremeKorigovano = stupljen;
                            if (dt.Rows.Count > 0)
                            {
                                vremeKorigovano = KorekcijaVremena(stupljen, int.Parse(emp.Ui), (int)dt.Rows[0]["id"]);
                            }
                            // Swipes within the two minutes up to stupljen on the same date count
                            // as the same punch. Repeated swipes in that window add a log row but
                            // no new obradjeni_dani row.
                            DateTime startVreme = stupljen.AddMinutes(-2);
                            // Entry: a new open row is inserted with vremeulaska set to the raw
                            // time and korigovanovu set to the corrected time, unless a duplicate
                            // entry is found.
                            if (emp.Ui == "0")
                            {
                                MySqlCommand cdCheckIfExists = new MySqlCommand("Select id, vremeulaska from obradjeni_dani where datum ='" + stupljen.ToString("yyyy-MM-dd") + "' and time(vremeulaska) between '" + startVreme.ToString("HH:mm:ss") + "'and '" + stupljen.ToString("HH:mm:ss") + "' and zaposleniid =@id", uvodnaKon);
                                cdCheckIfExists.Parameters.AddWithValue("@id", emp.IdRadnika);
                                MySqlDataReader readerIfExists = cdCheckIfExists.ExecuteReader();
                                if (!readerIfExists.HasRows)
                                {
                                    readerIfExists.Close();
                                    komanda = uvodnaKon.CreateCommand();
                                    komanda.CommandText = "insert into obradjeni_dani(zaposleniid,datum,vremeulaska,korigovanovu) values(@idradnika,@datum,@vreme,@korigovano)";
                                    komanda.Parameters.AddWithValue("@idradnika", emp.IdRadnika);
                                    komanda.Parameters.AddWithValue("@datum", stupljen.ToString("yyyy-MM-dd"));
                                    komanda.Parameters.AddWithValue("@vreme", stupljen);
                                    komanda.Parameters.AddWithValue("@korigovano", vremeKorigovano);
                                    komanda.ExecuteNonQuery();
                                }
                                readerIfExists.Close();

                            }
                            else if (emp.Ui == "1")
                            {
                                // Exit: the duplicate check here matches on the date and time of
                                // vremeizlaska instead of datum and vremeulaska.
                                MySqlCommand cdCheckIfExists = new MySqlCommand("Select id, vremeulaska from obradjeni_dani where date(vremeizlaska) ='" + stupljen.ToString("yyyy-MM-dd") + "' and time(vremeizlaska) between '" + startVreme.ToString("HH:mm:ss") + "'and '" + stupljen.ToString("HH:mm:ss") + "' and zaposleniid =@id", uvodnaKon);
                                cdCheckIfExists.Parameters.AddWithValue("@id", emp.IdRadnika);
                                MySqlDataReader readerIfExists = cdCheckIfExists.ExecuteReader();
                                if (!readerIfExists.HasRows)
                                {
                                    readerIfExists.Close();
                                    // The search covers open rows (vremeizlaska null) dated
                                    // yesterday or today, so an entry before midnight can still be
                                    // closed after midnight. Rows are ordered by datum descending
                                    // with limit 1, which means the newest open day wins.
                                    DateTime prethodniDan = stupljen.AddDays(-1);
                                    MySqlCommand cdFindLastEntry = new MySqlCommand("Select id, korigovanovu from obradjeni_dani where datum between'" + prethodniDan.ToString("yyyy-MM-dd") + "' and '" + stupljen.ToString("yyyy-MM-dd") + "' and zaposleniid =@id and vremeizlaska is null order by datum desc limit 1", uvodnaKon);
                                    cdFindLastEntry.Parameters.AddWithValue("@id", emp.IdRadnika);
                                    MySqlDataReader readerLastEntry = cdFindLastEntry.ExecuteReader();
                                    int resId = 0;
                                    DateTime vremeUlaska = new DateTime();
                                    TimeSpan razlika = TimeSpan.Zero;
                                    if (readerLastEntry.HasRows)
                                    {
                                        while (readerLastEntry.Read())
                                        {
                                            resId = int.Parse(readerLastEntry.GetValue(0).ToString());
                                            // The entry time is taken from korigovanovu, the
                                            // corrected entry. The gap is therefore measured from
                                            // the corrected entry to the raw exit.
                                            vremeUlaska = Convert.ToDateTime(readerLastEntry.GetValue(1).ToString());
                                        }
                                        razlika = (stupljen - vremeUlaska);
                                    }
                                    readerLastEntry.Close();

                                    // Closes the open row only for a positive gap under 13 hours;
                                    // razlika stays zero when no open row exists. E.g. corrected entry
                                    // 22:00, exit 06:00 next day gives 8 h, so it closes.
                                    if ((razlika.TotalSeconds / 3600) < 13 && razlika != TimeSpan.Zero && stupljen > vremeUlaska)
                                    {
                                        cdFindLastEntry = uvodnaKon.CreateCommand();
                                        // The first update must run before the second one, because
                                        // the second reads korigovanovi. For example, korigovanovu
                                        // 07:00 and korigovanovi 15:30 give time_to_sec of 30600,
                                        // divided by 3600 to 8.5 hours, and the row is marked RD.
                                        cdFindLastEntry.CommandText = "update obradjeni_dani set vremeizlaska = @vreme, korigovanovi = @korigovano where id=@id";
                                        cdFindLastEntry.Parameters.AddWithValue("@vreme", stupljen);
                                        cdFindLastEntry.Parameters.AddWithValue("@id", resId);
                                        cdFindLastEntry.Parameters.AddWithValue("@korigovano", vremeKorigovano);
                                        cdFindLastEntry.ExecuteNonQuery();
                                        cdFindLastEntry.Parameters.Clear();
                                        cdFindLastEntry.CommandText = "update obradjeni_dani set satiukupno = time_to_sec(timediff(korigovanovi, korigovanovu)) / 3600, tipdana='RD'  where id=@id";
                                        cdFindLastEntry.Parameters.AddWithValue("@id", resId);
                                        cdFindLastEntry.ExecuteNonQuery();
                                    }
                                    else
                                    {
                                        // Reached when there is no open row, the gap is 13 hours
                                        // or more, or the exit is not later than the entry. It
                                        // inserts a row holding only exit fields and leaves
                                        // vremeulaska and korigovanovu unset.
                                        komanda = uvodnaKon.CreateCommand();
                                        komanda.CommandText = "insert into obradjeni_dani(zaposleniid,datum,vremeizlaska,korigovanovi) values(@idradnika,@datum,@vreme, @korigovano)";
                                        komanda.Parameters.AddWithValue("@idradnika", emp.IdRadnika);
                                        komanda.Parameters.AddWithValue("@datum", stupljen.ToString("yyyy-MM-dd"));
                                        komanda.Parameters.AddWithValue("@vreme", stupljen);
                                        komanda.Parameters.AddWithValue("@korigovano", vremeKorigovano);
                                        komanda.ExecuteNonQuery();
                                    }
                                }
                                readerIfExists.Close();
                            }

                        }
                        catch (Exception ex)
                        {
                            // Statements that already ran are not rolled back, since no
                            // transaction is used. A failure after the log insert leaves that log
                            // row in place.
                            MessageBox.Show("Greska pri upisu u bazu: " + ex);
                        }
                        finally
                        {
                            uvodnaKon.Close();
                            stopwatch.Stop();
                            // Keeps only the maximum elapsed time across calls.
                            if (vremeIzvrsenja < stopwatch.Elapsed)
                            {
                                vremeIzvrsenja = stopwatch.Elapsed;
                            }
                        }
                    }
                    else
                    {
                        // No employee matched the id, so nothing is written.
                        uvodnaKon.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Snaps a punch time to the sector's scheduled shift start (dogadjaj 0) or shift end (any
        /// other value) when it falls inside the tolerance window. Saturday and Sunday read their
        /// own columns. The first matching boundary is returned; otherwise, or after an error, the
        /// input time comes back unchanged.
        /// </summary>
        public static DateTime KorekcijaVremena(DateTime vreme, int dogadjaj, int sektor)
        {
            MySqlConnection konekcija = new MySqlConnection(FrmLogIn.ConnString);
            try
            {
                konekcija.Open();
                string varF;
                if (dogadjaj == 0)
                {
                    if (vreme.DayOfWeek == DayOfWeek.Saturday)
                    {
                        varF = "pocetaksub";
                    }
                    else if (vreme.DayOfWeek == DayOfWeek.Sunday)
                    {
                        varF = "pocetakned";
                    }
                    else
                    {
                        varF = "pocetak";
                    }
                }
                else
                {
                    if (vreme.DayOfWeek == DayOfWeek.Saturday)
                    {
                        varF = "krajsub";

                    }
                    else if (vreme.DayOfWeek == DayOfWeek.Sunday)
                    {
                        varF = "krajned";

                    }
                    else
                    {
                        varF = "kraj";
                    }
                }
                // The column name comes only from the six fixed names chosen above, and the sector
                // id is passed as a parameter. A sector linked to several schedules through
                // rvsektori yields several rows, which are tried in order.
                MySqlCommand cdGetTime = new MySqlCommand("SELECT " + varF + " FROM radnovreme, rvsektori where rvsektori.sektorid = @sektor and radnovreme.id = rvsektori.rvid", konekcija);
                cdGetTime.Parameters.AddWithValue("@sektor", sektor);

                MySqlDataAdapter adapter = new MySqlDataAdapter(cdGetTime);
                DataTable dt = new DataTable();
                adapter.Fill(dt);

                if (dt.Rows.Count > 0)
                {

                    foreach (DataRow r in dt.Rows)
                    {
                        // A boundary of 00:00:00 is treated as "no shift boundary for this day"
                        // and skipped.
                        if (r[varF].ToString() != "00:00:00")
                        {
                            TimeSpan ts = TimeSpan.Parse(r[varF].ToString());
                            // The boundary is placed on the punch's own date, with seconds taken
                            // from the schedule.
                            DateTime pocetakSmene = new DateTime(vreme.Year, vreme.Month, vreme.Day, ts.Hours, ts.Minutes, ts.Seconds);
                            DateTime offset;
                            if (dogadjaj == 0)
                            {
                                // The entry window runs from offsetUlaz minutes before the start
                                // to tolerancijaKas minutes after it. For example, with a start of
                                // 07:00, offsetUlaz 30 and tolerancijaKas 5, a punch at 06:45
                                // becomes 07:00 and one at 07:10 stays unchanged. Only TimeOfDay
                                // is compared.
                                offset = pocetakSmene.AddMinutes(-FrmLogIn.offsetUlaz);
                                DateTime toleranceKas = pocetakSmene.AddMinutes(FrmLogIn.tolerancijaKas);
                                if (vreme.TimeOfDay >= offset.TimeOfDay && vreme.TimeOfDay <= toleranceKas.TimeOfDay)
                                {
                                    return pocetakSmene;
                                }

                            }
                            else
                            {

                                // The exit window runs from tolerancijaKas minutes before the end
                                // to offsetIzlaz minutes after it. For example, with an end of
                                // 15:00, tolerance 5 and offsetIzlaz 60, both 14:57 and 15:40
                                // become 15:00, while 14:50 stays unchanged.
                                offset = pocetakSmene.AddMinutes(FrmLogIn.offsetIzlaz);
                                DateTime toleranceKas = pocetakSmene.AddMinutes(-FrmLogIn.tolerancijaKas);
                                if (vreme.TimeOfDay >= toleranceKas.TimeOfDay && vreme.TimeOfDay <= offset.TimeOfDay)
                                {
                                    return pocetakSmene;
                                }

                            }
                        }
                    }

                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            finally
            {
                konekcija.Close();
            }

            // Reached when there are no schedule rows, every boundary is zero, no window matched,
            // or an exception was shown.
            return vreme;
        }

        /// <summary>
        /// Decodes seconds counted from 2000-01-01 with every month taken as 31 days and every year
        /// as 12 such months. Each division keeps the fraction, and each (int) cast truncates. For
        /// example, 2707230 gives 30 s, 0 min, 8 h, day index 0 (day 1) and month index 1
        /// (February), so the result is 2000-02-01 08:00:30. A packed day past the month's real
        /// length, such as 31 for April, makes the DateTime constructor throw.
        /// </summary>
        public static DateTime ConvertDateTimeFromRtLog(double dateTimeValue)
        {
            int second = (int)dateTimeValue % 60;
            dateTimeValue /= 60;

            int minute = (int)dateTimeValue % 60;
            dateTimeValue /= 60;

            int hour = (int)dateTimeValue % 24;
            dateTimeValue /= 24;

            int day = ((int)dateTimeValue % 31) + 1;
            dateTimeValue /= 31;

            int month = ((int)dateTimeValue % 12) + 1;
            dateTimeValue /= 12;

            int year = ((int)dateTimeValue) + 2000;

            return new DateTime(year, month, day, hour, minute, second);
        }

        /// <summary>
        /// Inverse of ConvertDateTimeFromRtLog, using the same 31-day months. For 2000-02-01
        /// 08:00:30 it gives 31·86400 + 28800 + 30 = 2707230. Dates in 2067 and later exceed
        /// Int32.MaxValue.
        /// </summary>
        public static Int32 ConvertDateTimeToRtLog(DateTime dt)
        {
            return ((((dt.Year - 2000) * 12 * 31) + ((dt.Month - 1) * 31) + (dt.Day - 1)) * 86400) + dt.Hour * 60 * 60 + dt.Minute * 60 + dt.Second;
        }

        // brisanje log-a u rasponu datuma
        public void DeleteLog(DateTime startDate, DateTime endDate)
        {
            // Both date bounds are inclusive and compare only the date part, so the range is whole
            // days.
            MySqlConnection cnn = new MySqlConnection(FrmLogIn.ConnString);
            cnn.Open();
            try
            {
                MySqlCommand cd = cnn.CreateCommand();
                cd.CommandText = "delete from log where datum >='" + startDate.ToString("yyyy-MM-dd") + "' and datum <='" + endDate.ToString("yyyy-MM-dd") + "'";
                cd.ExecuteNonQuery();
                // This batch first switches the connection's default database to rvadmin. Because
                // AND binds tighter than OR, rows with a null datum are deleted whatever the
                // range, while dated rows must be in range and have tipdana ND or RD.
                cd.CommandText = "USE rvadmin; delete from obradjeni_dani where datum >='" + startDate.ToString("yyyy-MM-dd") + "' and datum <='" + endDate.ToString("yyyy-MM-dd") + "' and (tipdana = 'ND' or tipdana ='RD') or datum is null";
                cd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show("Greska prilokom brisanja log-a iz baze! " + e);
            }
            finally
            {
                cnn.Close();
            }
        }
    }
}
