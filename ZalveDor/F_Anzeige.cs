/*
 * Shows, one record at a time, the people whose birthday falls in a window of days around today.
 * The constructor reads the days before and after from a settings table, turns the window into
 * month-day keys, loads the matching rows in calendar order into a DataSet and shows the first.
 * NavigateRecords renders the row at inc: which year's birthday lies in the window, the age, and
 * whether it is past, today or ahead. The buttons and mouse wheel move inc with wrap-around, and
 * the settings menu item runs a separate program, blocking this form until it exits.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace ZalveDor
{
	public partial class F_Anzeige : Form
	{
		/// <summary>
		/// Starts cmd_fp through the shell with the given arguments; windowstyle 2 hides and 3
		/// minimizes the window, and any other value shows it normally. With WaitforExit set it
		/// loops until the process ends and returns its exit code. Otherwise, or when the start
		/// fails with a Win32Exception (after a message box), it returns 0.
		/// </summary>
		private int runcmdline(string cmd_fp, string arguments, int windowstyle, bool Createnowwindow, string Username, string password, string domain, bool WaitforExit)
		{
			ProcessStartInfo processStartInfo = new ProcessStartInfo(cmd_fp);
			if (windowstyle == 1)
			{
				processStartInfo.WindowStyle = ProcessWindowStyle.Normal;
			}
			else if (windowstyle == 2)
			{
				processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
			}
			else if (windowstyle == 3)
			{
				processStartInfo.WindowStyle = ProcessWindowStyle.Minimized;
			}
			else
			{
				processStartInfo.WindowStyle = ProcessWindowStyle.Normal;
			}
			processStartInfo.Arguments = arguments;
			if (!Createnowwindow)
			{
				processStartInfo.CreateNoWindow = false;
			}
			else
			{
				processStartInfo.CreateNoWindow = Createnowwindow;
			}
			processStartInfo.UseShellExecute = true;
			Process process;
			try
			{
				process = Process.Start(processStartInfo);
			}
			catch (Win32Exception ex)
			{
				MessageBox.Show("Fehler!\n" + ex.Message + "\nBitten Sie einen Administrator das Programm richtig einzurichten!", "VPN-Fp Main-Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return 0;
			}
			int exitCode = 0;
			if (WaitforExit)
			{
				if (!process.HasExited)
				{
					do
					{
						if (process.Responding)
						{
							// Pumping messages keeps this form repainting while the wait loop
							// runs.
							Application.DoEvents();
						}
					}
					while (!process.HasExited);
				}
				exitCode = process.ExitCode;
			}
			if (process != null)
			{
				process.Close();
			}
			return exitCode;
		}

		public F_Anzeige()
		{
			this.InitializeComponent();
			this.Text = "Geburtstagsprogramm " + "2.0.2.0" + " (C) GarsaTra 2011";
			// The database is expected next to the executable; Open below throws if it cannot be
			// opened, and nothing here catches that.
			string fileName = Application.StartupPath + "\\Geburts.mdb";
			OleDbConnectionStringBuilder oleDbConnectionStringBuilder = new OleDbConnectionStringBuilder();
			oleDbConnectionStringBuilder["Provider"] = "Microsoft.Jet.OLEDB.4.0";
			oleDbConnectionStringBuilder["Data Source"] = fileName;
			oleDbConnectionStringBuilder["Jet OLEDB:Database Password"] = "<database-password>";
			OleDbConnection oleDbConnection = new OleDbConnection(oleDbConnectionStringBuilder.ToString());
			oleDbConnection.Open();
			OleDbCommand oleDbCommand = new OleDbCommand();
			oleDbCommand.Connection = oleDbConnection;
			oleDbCommand.CommandText = "SELECT * FROM Geb_ini Where id=1;";
			OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
			if (!oleDbDataReader.HasRows)
			{
				string text = "Fehler: Keinen Datensatz in Geb_ini gefunden!";
				string caption = "Datenbank-Error: Kein Datensatz!";
				MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				// Without the day window there is nobody to look for; the form opens with its designer text.
				oleDbDataReader.Close();
				oleDbConnection.Close();
				return;
			}
			oleDbDataReader.Read();
			// Vor_geb and Nach_geb hold, as text, the number of days before and after today to
			// search; they stay strings for display and are converted where used.
			this.T_Vor_Geb = oleDbDataReader.GetString(oleDbDataReader.GetOrdinal("Vor_geb"));
			this.T_Nach_Geb = oleDbDataReader.GetString(oleDbDataReader.GetOrdinal("Nach_geb"));
			oleDbDataReader.Close();
			double nachTage = Convert.ToDouble(this.T_Nach_Geb);
			double vorTage = Convert.ToDouble(this.T_Vor_Geb);
			this.Heute = DateTime.Now;
			DateTime nachDatum = this.Heute.AddDays(nachTage);
			DateTime vorDatum = this.Heute.AddDays(-vorTage);
			string vorTag = vorDatum.ToString("dd", DateTimeFormatInfo.InvariantInfo);
			string vorMonat = vorDatum.ToString("MM", DateTimeFormatInfo.InvariantInfo);
			string nachTag = nachDatum.ToString("dd", DateTimeFormatInfo.InvariantInfo);
			string nachMonat = nachDatum.ToString("MM", DateTimeFormatInfo.InvariantInfo);
			// von and bis are month-day keys: 27 December becomes "1227". Zero-padding makes their
			// string order match the calendar order within one year.
			string von = vorMonat + vorTag;
			string bis = nachMonat + nachTag;
			// A lower upper key means the window crosses New Year. On 30.12 with 3/3 days, von is
			// "1227" and bis "0102", so the query takes 1227 to 1231 plus 0101 to 0102.
			if (Convert.ToInt32(bis) < Convert.ToInt32(von))
			{
				// The SQL builds the same key from the GebDatum text as characters 4-5 (month)
				// plus 1-2 (day), which needs dd.mm.yyyy text; sorting by it puts January rows
				// first even across New Year.
				oleDbCommand.CommandText = string.Concat(new string[]
				{
					"SELECT * FROM Geburts Where ((((Mid([GebDatum],4,2)+Mid([GebDatum],1,2))>=\"",
					von,
					"\" AND (Mid([GebDatum],4,2)+Mid([GebDatum],1,2))<=\"1231\" ) OR ((Mid([GebDatum],4,2)+Mid([GebDatum],1,2))>=\"0101\" AND (Mid([GebDatum],4,2)+Mid([GebDatum],1,2))<=\"",
					bis,
					"\"))) ORDER BY Mid(GebDatum,4,2)+Mid(GebDatum,1,2);"
				});
			}
			else
			{
				oleDbCommand.CommandText = string.Concat(new string[]
				{
					"SELECT * FROM Geburts Where (((Mid([GebDatum],4,2)+Mid([GebDatum],1,2))<=\"",
					bis,
					"\" And (Mid([GebDatum],4,2)+Mid([GebDatum],1,2))>=\"",
					von,
					"\")) ORDER BY Mid(GebDatum,4,2)+Mid(GebDatum,1,2);"
				});
			}
			this.ds = new DataSet();
			OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter(oleDbCommand.CommandText, oleDbConnection);
			OleDbCommandBuilder oleDbCommandBuilder = new OleDbCommandBuilder(oleDbDataAdapter);
			oleDbCommandBuilder.QuotePrefix = "[";
			oleDbCommandBuilder.QuoteSuffix = "]";
			// Every later step reads the result by the table name "Geburts".
			oleDbDataAdapter.Fill(this.ds, "Geburts");
			oleDbConnection.Close();
			this.MaxRows = this.ds.Tables["Geburts"].Rows.Count;
			// With no match the form keeps its designer texts.
			if (this.MaxRows <= 0)
			{
				return;
			}
			this.inc = 0;
			this.NavigateRecords();
			// With a single record the buttons have nothing to move to, so they are disabled.
			if (MaxRows != 1)
			{
				return;
			}
			b_vor.Enabled = false;
			b_zurueck.Enabled = false;
		}

		private void b_Ende_Click(object sender, EventArgs e)
		{
			Application.Exit();
		}

		/// <summary>
		/// Writes the row at inc into the labels; inc must lie in 0..MaxRows-1. All dates are
		/// measured against Heute, fixed in the constructor.
		/// </summary>
		private void NavigateRecords()
		{
			if (this.MaxRows <= 0)
			{
				return;
			}
			string wochentag = this.Heute.ToString("dddd");
			string datum = this.Heute.ToString("dd.MM.yyyy", DateTimeFormatInfo.InvariantInfo);
			this.l_Datum.Text = "Heute ist " + wochentag + ", der " + datum;
			this.l_Vorname.Text = this.ds.Tables["Geburts"].Rows[this.inc]["Vorname"].ToString();
			this.l_Nachname.Text = this.ds.Tables["Geburts"].Rows[this.inc]["Nachname"].ToString();
			this.l_Tel.Text = "Tel.: " + this.ds.Tables["Geburts"].Rows[this.inc]["Telefon"].ToString();
			this.l_Strasse.Text = this.ds.Tables["Geburts"].Rows[this.inc]["Strasse"].ToString();
			this.l_Ort.Text = this.ds.Tables["Geburts"].Rows[this.inc]["PLZ"].ToString() + " " + this.ds.Tables["Geburts"].Rows[this.inc]["Ort"].ToString();
			DateTime gebDatum = DateTime.Parse(this.ds.Tables["Geburts"].Rows[this.inc]["GebDatum"].ToString());
			string tagMonat = gebDatum.ToString("dd.MM", DateTimeFormatInfo.InvariantInfo);
			string gebDatumText = gebDatum.ToString("dd.MM.yyyy", DateTimeFormatInfo.InvariantInfo);
			string gebWochentag = gebDatum.ToString("ddddd");
			this.l_Geboren.Text = "Geboren am: " + gebWochentag + ", den " + gebDatumText;
			// A window across New Year holds days of the year before or after this one; a birthday
			// that lies outside the window in this year is the one of that year.
			int jahr = this.Heute.Year;
			// Starting from the 1st and adding days rolls 29 February into 1 March in a non-leap
			// year, where the DateTime constructor would throw: born 29.02.2000, year 2023 gives
			// 01.03.2023.
			DateTime imJahr = new DateTime(jahr, gebDatum.Month, 1).AddDays(gebDatum.Day - 1);
			// On 02.01.2024 with 3/3 days, a 31.12 birthday gives 31.12.2024, after 05.01.2024, so
			// the year becomes 2023; on 30.12.2023 a 01.01 birthday gives 01.01.2023, before
			// 27.12.2023, so 2024.
			if (imJahr > this.Heute.AddDays(Convert.ToDouble(this.T_Nach_Geb)).Date)
			{
				jahr--;
			}
			else if (imJahr < this.Heute.AddDays(-Convert.ToDouble(this.T_Vor_Geb)).Date)
			{
				jahr++;
			}
			// The age is only the difference of the calendar years, i.e. the age reached on the
			// birthday shown.
			string alter = Convert.ToString(jahr - Convert.ToInt32(gebDatum.ToString("yyyy")));
			// Without this, "29.02" in a non-leap year would make the DateTime.Parse below fail;
			// the birthday is shown on 28 February instead.
			if (tagMonat == "29.02" && !DateTime.IsLeapYear(jahr))
			{
				tagMonat = "28.02";
			}
			string geburtstag = tagMonat + "." + jahr;
			DateTime geburtstagDatum = DateTime.Parse(geburtstag);
			string geburtstagWochentag = geburtstagDatum.ToString("ddddd");
			// Comparing dates only picks green for an upcoming birthday, blue for a past one and
			// red for today.
			if (this.Heute.Date < geburtstagDatum)
			{
				this.l_Geburtstag.ForeColor = Color.Green;
				this.l_Geburtstag1.ForeColor = Color.Green;
				this.l_Geburtstag.Text = "hat am: " + geburtstagWochentag + ", den " + geburtstag;
				this.l_Geburtstag1.Text = "Geburtstag und wird " + alter + " Jahre alt!";
			}
			else if (this.Heute.Date > geburtstagDatum)
			{
				this.l_Geburtstag.ForeColor = Color.Blue;
				this.l_Geburtstag1.ForeColor = Color.Blue;
				this.l_Geburtstag.Text = "hatte am: " + geburtstagWochentag + ", den " + geburtstag;
				this.l_Geburtstag1.Text = "Geburtstag und wurde " + alter + " Jahre alt!";
			}
			else
			{
				this.l_Geburtstag.ForeColor = Color.Red;
				this.l_Geburtstag1.ForeColor = Color.Red;
				this.l_Geburtstag.Text = "hat heute " + geburtstagWochentag + ", den " + geburtstag;
				this.l_Geburtstag1.Text = "Geburtstag und wird " + alter + " Jahre alt!";
			}
			// inc is 0-based; the shown record number is 1-based.
			this.l_Datensatz.Text = "Satz: " + (this.inc + 1) + "/" + this.MaxRows;
			this.l_Einstell.Text = "Vor/nach Geburtstag suchen (Tage): " + this.T_Vor_Geb + "/" + this.T_Nach_Geb;
		}

		private void b_vor_Click(object sender, EventArgs e)
		{
			// Moves forward, wrapping from the last record to the first.
			if (this.inc < this.MaxRows - 1)
			{
				this.inc++;
			}
			else
			{
				this.inc = 0;
			}
			this.NavigateRecords();
		}

		private void b_zurueck_Click(object sender, EventArgs e)
		{
			// Moves back, wrapping to the last record; with no records inc becomes -1, which
			// NavigateRecords never reads because it returns first.
			if (this.inc > 0)
			{
				this.inc--;
			}
			else
			{
				this.inc = this.MaxRows - 1;
			}
			this.NavigateRecords();
		}

		private void endeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.b_Ende_Click(sender, e);
		}

		/// <summary>
		/// Runs the settings program from the startup folder with this form disabled until it
		/// exits; the day window and records read in the constructor are not read again here.
		/// </summary>
		private void einstellungenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string cmd_fp = Application.StartupPath + "\\ZalveDor_einstell.exe";
			base.Enabled = false;
			this.runcmdline(cmd_fp, "", 1, true, "", "", "", true);
			base.Enabled = true;
			// Switching TopMost on and off brings this form back to the front after the other
			// program closes.
			base.TopMost = true;
			base.TopLevel = true;
			base.TopMost = false;
		}

		private void F_Anzeige_MouseWheel(object sender, MouseEventArgs e)
		{
			// Positive Delta moves forward, any other value back. This works even with the buttons
			// disabled, where wrap-around keeps inc at 0 for a single record.
			if (e.Delta > 0)
			{
				this.b_vor_Click(sender, e);
			}
			else
			{
				this.b_zurueck_Click(sender, e);
			}
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && this.components != null)
				{
					this.components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// Index of the displayed row in table "Geburts".
		/// </summary>
		public int inc;

		public int MaxRows;

		public DataSet ds;

		/// <summary>
		/// Captured once when the form is built; the date line, the window and the past/today/ahead
		/// choice all use this value.
		/// </summary>
		public DateTime Heute;

		/// <summary>
		/// Days before today to search, as the text read from Geb_ini; T_Nach_Geb holds the days
		/// after.
		/// </summary>
		public string T_Vor_Geb;

		public string T_Nach_Geb;
	}
}
