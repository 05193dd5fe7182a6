/*
 * Holds one employee row and event details for a single reader event: proccessData fills it from
 * the zaposleni and sektori query plus the event array, then writes each property into a log
 * column. Every property is a plain get and set over its backing field, with no validation.
 */
using System;

namespace RVServer
{
    public class Employee
    {
        #region klasa employee
        private string _brKartice;
        private string _ime;
        private string _prezime;
        private string _sektor;
        private string _BrKarticeINT;
        private string _status;
        private DateTime _datum;
        private DateTime _vreme;
        private string _BrCitaca;
        private string _ui;
        private string _IDRadnika;
        private string _rb;


        public string BrKartice { get => _brKartice; set => _brKartice = value; }
        public string Ime { get => _ime; set => _ime = value; }
        public string Prezime { get => _prezime; set => _prezime = value; }
        public string Sektor { get => _sektor; set => _sektor = value; }
        /// <summary>
        /// proccessData fills this from zaposleni.id, not from the card number column.
        /// </summary>
        public string BrKarticeInt { get => _BrKarticeINT; set => _BrKarticeINT = value; }
        public string Status { get => _status; set => _status = value; }
        public DateTime Datum { get => _datum; set => _datum = value; }
        public DateTime Vreme { get => _vreme; set => _vreme = value; }
        public string BrCitaca { get => _BrCitaca; set => _BrCitaca = value; }
        /// <summary>
        /// Holds "1" for exit and "0" otherwise after proccessData normalises it; BrCitaca receives
        /// the same value.
        /// </summary>
        public string Ui { get => _ui; set => _ui = value; }
        public string IdRadnika { get => _IDRadnika; set => _IDRadnika = value; }
        public string Rb { get => _rb; set => _rb = value; }
        #endregion
    }
}
