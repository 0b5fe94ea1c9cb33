/*
 * Runs each test in a child mono process started from this test assembly, and gives the tests
 * helpers to build and read Geburts.mdb, find controls and answer message boxes. In the runner,
 * InOwnProcess starts the child with the test class and method names. The child's Main sets
 * inOwnProcess and invokes that method, whose InOwnProcess call then runs the test body directly.
 * Parallel runs are turned off because every test rewrites the same Geburts.mdb in the output
 * folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZalveDor.Tests
{
    /// <summary>
    /// The forms find Geburts.mdb and the settings program beside the running executable, so each
    /// test runs in a process of its own started from this test assembly, in its output folder.
    /// </summary>
    public abstract class FormsTest
    {
        /// <summary>
        /// Set only by Main, so it is true only in a child process.
        /// </summary>
        private static bool inOwnProcess;

        public static int Main(string[] args)
        {
            inOwnProcess = true;
            try
            {
                // args[0] is the full name of the test class and args[1] its method, run on a new
                // instance.
                Type test = Type.GetType(args[0], true);
                test.GetMethod(args[1]).Invoke(Activator.CreateInstance(test), null);
                return 0;
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
                return 1;
            }
        }

        protected void InOwnProcess(Action test, [CallerMemberName] string name = "")
        {
            if (inOwnProcess)
            {
                test();
                return;
            }
            // name comes from CallerMemberName, so the child receives the calling test method's
            // name.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(Folder, "ZalveDor.Tests.exe") + "\" " + GetType().FullName + " " + name);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.WorkingDirectory = Folder;
            using (Process process = Process.Start(start))
            {
                // Output is read while the child runs so that a full pipe cannot block it.
                Task<string> output = process.StandardOutput.ReadToEndAsync();
                // After 120 seconds the child is killed; the second wait lets the exit code be
                // read.
                if (!process.WaitForExit(120000))
                    process.Kill();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, output.Result);
            }
        }

        protected static string Folder
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        /// <summary>
        /// Makes Geburts.mdb from the shipped schema, with the day window and the people given
        /// (surname, first name, date of birth).
        /// </summary>
        protected static void Database(string vor, string nach, params object[][] people)
        {
            string file = Path.Combine(Folder, "Geburts.mdb");
            // Rebuilt for every test from the schema script.
            File.Delete(file);
            using (SqliteConnection db = new SqliteConnection("Data Source=" + file))
            {
                db.Open();
                new SqliteCommand(File.ReadAllText(Path.Combine(Folder, "Geburts.sql")), db).ExecuteNonQuery();
                Execute(db, "UPDATE Geb_ini SET Vor_geb = @p0, Nach_geb = @p1 WHERE id = 1", vor, nach);
                // Every person gets the same phone, street, postcode and place.
                foreach (object[] person in people)
                    Execute(db, "INSERT INTO Geburts (Nachname, Vorname, GebDatum, Telefon, Strasse, PLZ, Ort) VALUES (@p0, @p1, @p2, '0123 / 4567', 'Hauptstraße 1', '12345', 'Musterstadt')", person);
            }
        }

        private static void Execute(SqliteConnection db, string sql, params object[] values)
        {
            SqliteCommand command = new SqliteCommand(sql, db);
            // Values bind by position to @p0, @p1 and so on.
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("@p" + i, values[i]);
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// The rows of a query on Geburts.mdb, each as one text with its values joined by '|'.
        /// </summary>
        protected static List<string> Query(string sql)
        {
            List<string> rows = new List<string>();
            using (SqliteConnection db = new SqliteConnection("Data Source=" + Path.Combine(Folder, "Geburts.mdb")))
            {
                db.Open();
                using (SqliteDataReader reader = new SqliteCommand(sql, db).ExecuteReader())
                {
                    while (reader.Read())
                        rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(i => Convert.ToString(reader.GetValue(i)))));
                }
            }
            return rows;
        }

        /// <summary>
        /// Runs act and answers every message box it opens with answer; returns what they said.
        /// </summary>
        protected static List<string> Boxes(DialogResult answer, Action act)
        {
            List<string> texts = new List<string>();
            // A Windows Forms timer ticks only while a message loop runs, here the modal loop of
            // each box that act opens.
            using (Timer timer = new Timer())
            {
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    // Boxes are found by class name and read through the private msgbox_text
                    // field; setting DialogResult closes the box with answer.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                    {
                        texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        box.DialogResult = answer;
                    }
                };
                timer.Start();
                act();
            }
            return texts;
        }

        protected static T Get<T>(Form form, string name) where T : Control
        {
            // Searches all nested controls, and Single fails unless exactly one control has the
            // name.
            return (T)form.Controls.Find(name, true).Single();
        }

        protected static void Show(Form form)
        {
            form.Show();
            // Processes pending messages so the form's start work is done before the test goes on.
            Application.DoEvents();
        }
    }
}
