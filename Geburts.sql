-- Geburts.mdb: the day window (Geb_ini row id=1) and the people (Geburts); the build makes it with sqlite3.
CREATE TABLE Geb_ini (id INTEGER PRIMARY KEY, Vor_geb TEXT, Nach_geb TEXT);
INSERT INTO Geb_ini (id, Vor_geb, Nach_geb) VALUES (1, '3', '3');
CREATE TABLE Geburts (Nachname TEXT, Vorname TEXT, GebDatum DATETIME, Telefon TEXT, Strasse TEXT, PLZ TEXT, Ort TEXT, ID INTEGER PRIMARY KEY AUTOINCREMENT);
