-- RV Admin database: every table and column the program's SQL uses, and the rows it needs to
-- start. Loading it again keeps the data already there, and brings the columns of a database made
-- by an earlier version of this file to their types here.
CREATE DATABASE IF NOT EXISTS rvadmin CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
USE rvadmin;

CREATE TABLE IF NOT EXISTS sektori (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  naziv VARCHAR(100) NOT NULL,
  skraceno VARCHAR(20) NOT NULL,
  kategorija VARCHAR(20) NOT NULL DEFAULT 'sektor'
);

CREATE TABLE IF NOT EXISTS zaposleni (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  brojkartice VARCHAR(20),
  evid VARCHAR(20),
  jmbg VARCHAR(13),
  ime VARCHAR(50) NOT NULL,
  prezime VARCHAR(50) NOT NULL,
  sektorid INT NOT NULL,
  dnevnanorma INT NOT NULL DEFAULT 8,
  aktivan TINYINT(1) NOT NULL DEFAULT 1,
  prisutan TINYINT(1) NOT NULL DEFAULT 0,
  brigadno TINYINT(1) NOT NULL DEFAULT 0,
  privremenopovremeni TINYINT(1) NOT NULL DEFAULT 0,
  datumzaposlenja DATE NOT NULL,
  slika VARCHAR(255)
);

-- Shifts: start and end for workdays, Saturday and Sunday (00:00:00 means none that day), two
-- pauses for each, and whether Saturday and Sunday are worked.
CREATE TABLE IF NOT EXISTS radnovreme (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  naziv VARCHAR(50),
  pocetak TIME NOT NULL DEFAULT '00:00:00',
  kraj TIME NOT NULL DEFAULT '00:00:00',
  pocetaksub TIME NOT NULL DEFAULT '00:00:00',
  krajsub TIME NOT NULL DEFAULT '00:00:00',
  pocetakned TIME NOT NULL DEFAULT '00:00:00',
  krajned TIME NOT NULL DEFAULT '00:00:00',
  pauzap TIME NOT NULL DEFAULT '00:00:00',
  pauzak TIME NOT NULL DEFAULT '00:00:00',
  pauza2p TIME NOT NULL DEFAULT '00:00:00',
  pauza2k TIME NOT NULL DEFAULT '00:00:00',
  pauzapsub TIME NOT NULL DEFAULT '00:00:00',
  pauzaksub TIME NOT NULL DEFAULT '00:00:00',
  pauza2psub TIME NOT NULL DEFAULT '00:00:00',
  pauza2ksub TIME NOT NULL DEFAULT '00:00:00',
  pauzapned TIME NOT NULL DEFAULT '00:00:00',
  pauzakned TIME NOT NULL DEFAULT '00:00:00',
  pauza2pned TIME NOT NULL DEFAULT '00:00:00',
  pauza2kned TIME NOT NULL DEFAULT '00:00:00',
  subota TINYINT(1) NOT NULL DEFAULT 0,
  nedelja TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS rvsektori (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  rvid INT NOT NULL,
  sektorid INT NOT NULL
);

CREATE TABLE IF NOT EXISTS log (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  BrKartice VARCHAR(20),
  ime VARCHAR(50),
  prezime VARCHAR(50),
  sektor VARCHAR(100),
  BrKarticeINT VARCHAR(20),
  status VARCHAR(10),
  datum DATE,
  vreme TIME,
  BrCitaca VARCHAR(10),
  ui VARCHAR(1),
  IDRadnika INT,
  rb VARCHAR(20)
);

CREATE TABLE IF NOT EXISTS obradjeni_dani (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  zaposleniid INT NOT NULL,
  datum DATE,
  vremeulaska DATETIME,
  korigovanovu DATETIME,
  vremeizlaska DATETIME,
  korigovanovi DATETIME,
  satiukupno DECIMAL(10,4),
  tipdana VARCHAR(5)
);

-- Read by position: 0 tolerancija kasnjenja, 2 odstupanje prekovremeni, 4 offset ulaz, 5 offset
-- izlaz (minutes), 6 vikend u fond (0/1), 7 topli obrok; 1 and 3 are not read.
CREATE TABLE IF NOT EXISTS parametri (
  id INT NOT NULL PRIMARY KEY,
  naziv VARCHAR(50) NOT NULL,
  vrednost INT NOT NULL
);
INSERT IGNORE INTO parametri VALUES
  (1, 'tolerancijaKasnjenja', 5), (2, 'rezervisano1', 0), (3, 'odstupanjePrekovremeni', 15),
  (4, 'osvezavanje', 0), (5, 'offsetUlaz', 30), (6, 'offsetIzlaz', 60), (7, 'vikendUFond', 0),
  (8, 'topliObrok', 4);

CREATE TABLE IF NOT EXISTS sysparam (
  id INT NOT NULL PRIMARY KEY,
  value TINYINT(1) NOT NULL,
  source VARCHAR(255)
);
INSERT IGNORE INTO sysparam VALUES (1, 1, '');

CREATE TABLE IF NOT EXISTS roles (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  naziv VARCHAR(50) NOT NULL,
  pristutvo TINYINT(1) NOT NULL DEFAULT 0,
  rlview TINYINT(1) NOT NULL DEFAULT 0,
  rledit TINYINT(1) NOT NULL DEFAULT 0,
  importdata TINYINT(1) NOT NULL DEFAULT 0,
  zaposleniview TINYINT(1) NOT NULL DEFAULT 0,
  zaposleniedit TINYINT(1) NOT NULL DEFAULT 0,
  izvestaji TINYINT(1) NOT NULL DEFAULT 0,
  administracija TINYINT(1) NOT NULL DEFAULT 0,
  podesavanje TINYINT(1) NOT NULL DEFAULT 0,
  addusers TINYINT(1) NOT NULL DEFAULT 0,
  exportdata TINYINT(1) NOT NULL DEFAULT 0
);
INSERT IGNORE INTO roles VALUES (1, 'Administrator', 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);

CREATE TABLE IF NOT EXISTS `USER` (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  UN VARCHAR(50) NOT NULL UNIQUE,
  PW VARCHAR(100) NOT NULL,
  roleid INT NOT NULL
);
INSERT IGNORE INTO `USER` VALUES (1, 'admin', 'admin', 1);

CREATE TABLE IF NOT EXISTS praznici (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  naziv VARCHAR(100),
  pocetak DATE NOT NULL,
  kraj DATE NOT NULL
);

CREATE TABLE IF NOT EXISTS tipoviodsustva (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  naziv VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS odsustva (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  zaposleniid INT NOT NULL,
  tipodsustva INT NOT NULL,
  od DATE NOT NULL,
  `do` DATE NOT NULL,
  ukupnodana INT NOT NULL,
  napomena VARCHAR(255)
);

-- Earlier versions: log.vreme was DATETIME (the time keeps, the date goes), and
-- zaposleni.datumzaposlenja could be NULL (an employee without one stops the loading here).
ALTER TABLE log MODIFY vreme TIME;
ALTER TABLE zaposleni MODIFY datumzaposlenja DATE NOT NULL;
