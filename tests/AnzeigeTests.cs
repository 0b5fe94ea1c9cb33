/*
 * Tests the F_Anzeige birthday display. Each test runs in its own process against a freshly built
 * Geburts.mdb. Database sets a day window (days before, days after) and the people, and the test
 * then builds the form and reads its labels by control name. Buttons are clicked with
 * PerformClick, and message boxes are answered through Boxes. Expected texts are built from
 * today's date with German weekday names, so the tests hold on any day, including across New Year
 * and in non-leap years. Shown and Birthday work out which people of ThreeInWindow the form lists
 * and on which date each birthday falls.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ZalveDor.Tests
{
    public class AnzeigeTests : FormsTest
    {
        /// <summary>
        /// Weekday names in the expected texts are German, built with this culture rather than the
        /// current one.
        /// </summary>
        private static readonly CultureInfo German = CultureInfo.GetCultureInfo("de-DE");
        /// <summary>
        /// Read once when the class loads, so every expected date is based on the same day.
        /// </summary>
        private static readonly DateTime Today = DateTime.Today;

        /// <summary>
        /// Birthdays 2 days before, on and 2 days after today fall inside a 3/3 window, while Fern
        /// and Frieda, 10 days away, fall outside it. Each entry is surname, first name and date of
        /// birth, the order Database takes.
        /// </summary>
        private static readonly object[][] ThreeInWindow =
        {
            new object[] { "Vorbei", "Vera", Today.AddDays(-2).AddYears(-40) },
            new object[] { "Heute", "Hans", Today.AddYears(-30) },
            new object[] { "Bald", "Berta", Today.AddDays(2).AddYears(-20) },
            new object[] { "Fern", "Fritz", Today.AddDays(10).AddYears(-50) },
            new object[] { "Frueh", "Frieda", Today.AddDays(-10).AddYears(-50) },
        };

        /// <summary>The people of ThreeInWindow inside the 3/3 window, in month-and-day order.</summary>
        private static object[][] Shown()
        {
            // Only month and day count because the sort uses the MMdd text. On 01.01, Vorbei's
            // 30.12 gives 1230 and sorts after Bald's 03.01, which gives 0103.
            return ThreeInWindow.Take(3).OrderBy(p => ((DateTime)p[2]).ToString("MMdd")).ToArray();
        }

        /// <summary>The birthday of ThreeInWindow within three days of today, also across New Year.</summary>
        private static DateTime Birthday(DateTime born)
        {
            // Moves the date of birth into last, this and next year and takes the first result
            // within 3 days of today. On 01.01.2025, a birth on 30.12.1985 gives 30.12.2024 for k
            // = -1, 2 days back.
            return new[] { -1, 0, 1 }.Select(k => born.AddYears(Today.Year + k - born.Year)).First(b => Math.Abs((b - Today).TotalDays) <= 3);
        }

        private static string Text(Form form, string label)
        {
            return Get<Label>(form, label).Text;
        }

        [Fact]
        public void Start_shows_the_first_person_of_the_day_window()
        {
            InOwnProcess(() =>
            {
                Database("3", "3", ThreeInWindow);
                // Constructing the form, without showing it, is enough for the labels to be filled
                // from the database.
                F_Anzeige form = new F_Anzeige();
                object[] first = Shown()[0];
                DateTime born = (DateTime)first[2];
                // The custom dd.MM.yyyy pattern writes literal dots, so only the weekday name
                // depends on the culture.
                Assert.Equal("Heute ist " + Today.ToString("dddd", German) + ", der " + Today.ToString("dd.MM.yyyy"), Text(form, "l_Datum"));
                Assert.Equal(first[1], Text(form, "l_Vorname"));
                Assert.Equal(first[0], Text(form, "l_Nachname"));
                Assert.Equal("Geboren am: " + born.ToString("dddd", German) + ", den " + born.ToString("dd.MM.yyyy"), Text(form, "l_Geboren"));
                // Phone, street and place are the fixed values Database writes for every person.
                Assert.Equal("Tel.: 0123 / 4567", Text(form, "l_Tel"));
                Assert.Equal("Hauptstraße 1", Text(form, "l_Strasse"));
                Assert.Equal("12345 Musterstadt", Text(form, "l_Ort"));
                // Only the end is checked, because the opening words depend on whether the
                // birthday is to come, today or passed.
                Assert.EndsWith(", den " + Birthday(born).ToString("dd.MM.yyyy"), Text(form, "l_Geburtstag"));
                Assert.Equal("Satz: 1/3", Text(form, "l_Datensatz"));
                Assert.Equal("Vor/nach Geburtstag suchen (Tage): 3/3", Text(form, "l_Einstell"));
            });
        }

        [Fact]
        public void Birthday_to_come_today_and_passed_have_their_colour_wording_and_age()
        {
            InOwnProcess(() =>
            {
                Database("3", "3", ThreeInWindow);
                F_Anzeige form = new F_Anzeige();
                // Shown once; b_vor then steps through the records in the order Shown() gives.
                Show(form);
                foreach (object[] person in Shown())
                {
                    DateTime born = (DateTime)person[2];
                    DateTime birthday = Birthday(born);
                    string on = birthday.ToString("dddd", German) + ", den " + birthday.ToString("dd.MM.yyyy");
                    // Age is counted from the year the birthday falls in, so a birthday passed in
                    // last year across New Year gives the age reached then.
                    int age = birthday.Year - born.Year;
                    Assert.Equal(person[1], Text(form, "l_Vorname"));
                    // A birthday to come is expected as "hat am" in green, a passed one as "hatte
                    // am" in blue, and today's as "hat heute" in red.
                    if (birthday > Today)
                    {
                        Assert.Equal("hat am: " + on, Text(form, "l_Geburtstag"));
                        Assert.Equal("Geburtstag und wird " + age + " Jahre alt!", Text(form, "l_Geburtstag1"));
                        Assert.Equal(Color.Green, Get<Label>(form, "l_Geburtstag1").ForeColor);
                    }
                    else if (birthday < Today)
                    {
                        Assert.Equal("hatte am: " + on, Text(form, "l_Geburtstag"));
                        Assert.Equal("Geburtstag und wurde " + age + " Jahre alt!", Text(form, "l_Geburtstag1"));
                        Assert.Equal(Color.Blue, Get<Label>(form, "l_Geburtstag1").ForeColor);
                    }
                    else
                    {
                        Assert.Equal("hat heute " + on, Text(form, "l_Geburtstag"));
                        // Only Hans has his birthday today, born 30 years ago.
                        Assert.Equal("Geburtstag und wird 30 Jahre alt!", Text(form, "l_Geburtstag1"));
                        Assert.Equal(Color.Red, Get<Label>(form, "l_Geburtstag1").ForeColor);
                    }
                    // Moves on for the next pass; the last click wraps to the first record.
                    Get<Button>(form, "b_vor").PerformClick();
                }
            });
        }

        [Fact]
        public void A_window_across_New_Year_takes_both_ends_in_month_and_day_order()
        {
            InOwnProcess(() =>
            {
                // From 31.12 of last year to 01.01 of next year.
                int toNewYear = (new DateTime(Today.Year, 12, 31) - Today).Days + 1;
                // Going back as many days as the day of the year reaches 31.12 of last year: on
                // 10.03 of a non-leap year that is 69 days. Going forward to 31.12 plus one
                // reaches 01.01 of next year: there 296 + 1 = 297.
                Database(Today.DayOfYear.ToString(), toNewYear.ToString(),
                    new object[] { "Silvester", "Sina", new DateTime(1980, 12, 31) },
                    new object[] { "Sommer", "Sam", new DateTime(1985, 7, 1) },
                    new object[] { "Neujahr", "Nina", new DateTime(1990, 1, 1) });
                F_Anzeige form = new F_Anzeige();
                Show(form);
                // Two records are expected, Neujahr (01.01) before Silvester (31.12) by month and
                // day, and Sommer's 01.07 is not among them.
                Assert.Equal("Satz: 1/2", Text(form, "l_Datensatz"));
                Assert.Equal("Neujahr", Text(form, "l_Nachname"));
                Get<Button>(form, "b_vor").PerformClick();
                Assert.Equal("Silvester", Text(form, "l_Nachname"));
                // With 3/3 days, on 30.12 the 01.01 to come is next year's, on 02.01 the 31.12 passed was last year's.
                form.T_Vor_Geb = form.T_Nach_Geb = "3";
                // The form's Heute and day counts are changed, and the next b_vor click is
                // expected to show its record against them. That click wraps from Silvester back
                // to Neujahr.
                form.Heute = new DateTime(Today.Year, 12, 30);
                Get<Button>(form, "b_vor").PerformClick();
                DateTime neujahr = new DateTime(Today.Year + 1, 1, 1);
                Assert.Equal("hat am: " + neujahr.ToString("dddd", German) + ", den " + neujahr.ToString("dd.MM.yyyy"), Text(form, "l_Geburtstag"));
                Assert.Equal("Geburtstag und wird " + (neujahr.Year - 1990) + " Jahre alt!", Text(form, "l_Geburtstag1"));
                // On 02.01 the next click moves to Silvester, whose birthday within 3 days lies in
                // last year.
                form.Heute = new DateTime(Today.Year, 1, 2);
                Get<Button>(form, "b_vor").PerformClick();
                DateTime silvester = new DateTime(Today.Year - 1, 12, 31);
                Assert.Equal("hatte am: " + silvester.ToString("dddd", German) + ", den " + silvester.ToString("dd.MM.yyyy"), Text(form, "l_Geburtstag"));
                Assert.Equal("Geburtstag und wurde " + (silvester.Year - 1980) + " Jahre alt!", Text(form, "l_Geburtstag1"));
            });
        }

        [Fact]
        public void A_29_02_birthday_is_shown_on_28_02_in_a_non_leap_year()
        {
            InOwnProcess(() =>
            {
                // The whole of this year.
                Database((Today.DayOfYear - 1).ToString(), (new DateTime(Today.Year, 12, 31) - Today).Days.ToString(),
                    new object[] { "Schalt", "Susi", new DateTime(2000, 2, 29) });
                // The days back to 01.01 and forward to 31.12 cover this whole year, so Susi's
                // birthday lies inside the window on any day.
                F_Anzeige form = new F_Anzeige();
                // 29.02.2000 fell on a Tuesday, hence Dienstag.
                Assert.Equal("Geboren am: Dienstag, den 29.02.2000", Text(form, "l_Geboren"));
                // In a non-leap year the birthday is expected on 28.02.
                Assert.EndsWith((DateTime.IsLeapYear(Today.Year) ? "29.02." : "28.02.") + Today.Year, Text(form, "l_Geburtstag"));
            });
        }

        [Fact]
        public void Vor_Zurueck_and_the_mouse_wheel_step_through_the_people_and_wrap()
        {
            InOwnProcess(() =>
            {
                Database("3", "3", ThreeInWindow);
                F_Anzeige form = new F_Anzeige();
                Show(form);
                // OnMouseWheel is protected, so it is called by reflection with a constructed
                // event.
                MethodInfo wheel = typeof(Control).GetMethod("OnMouseWheel", BindingFlags.NonPublic | BindingFlags.Instance);
                // A delta of 120 is one notch turned away from the user and -120 one notch toward.
                // The asserts expect the first to step forward like b_vor and the second back like
                // b_zurueck.
                Action<int> turn = delta => wheel.Invoke(form, new object[] { new MouseEventArgs(MouseButtons.None, 0, 0, 0, delta) });
                Button vor = Get<Button>(form, "b_vor"), zurueck = Get<Button>(form, "b_zurueck");
                vor.PerformClick();
                Assert.Equal("Satz: 2/3", Text(form, "l_Datensatz"));
                // From record 2, two more clicks pass record 3 and wrap to record 1.
                vor.PerformClick();
                vor.PerformClick();
                Assert.Equal("Satz: 1/3", Text(form, "l_Datensatz"));
                // b_zurueck on the first record wraps to the last.
                zurueck.PerformClick();
                Assert.Equal("Satz: 3/3", Text(form, "l_Datensatz"));
                Assert.Equal(Shown()[2][0], Text(form, "l_Nachname"));
                // From 3/3 a positive notch wraps to 1/3, and the negative notch then wraps back
                // to 3/3.
                turn(120);
                Assert.Equal("Satz: 1/3", Text(form, "l_Datensatz"));
                turn(-120);
                Assert.Equal("Satz: 3/3", Text(form, "l_Datensatz"));
            });
        }

        [Fact]
        public void One_person_disables_both_buttons_and_none_keeps_the_designer_text()
        {
            InOwnProcess(() =>
            {
                // ThreeInWindow[1] is one object[], so params wraps it and only Hans is inserted.
                Database("3", "3", ThreeInWindow[1]);
                F_Anzeige one = new F_Anzeige();
                Assert.Equal("Satz: 1/1", Text(one, "l_Datensatz"));
                // With a single record there is nothing to step to, and both buttons are expected
                // disabled.
                Assert.False(Get<Button>(one, "b_vor").Enabled);
                Assert.False(Get<Button>(one, "b_zurueck").Enabled);
                // Rebuilds the file with no people; the next form reads the new file.
                Database("3", "3");
                F_Anzeige none = new F_Anzeige();
                // With no record, the labels keep their designed text, whose counter has no colon.
                Assert.Equal("Vorname", Text(none, "l_Vorname"));
                Assert.Equal("Satz 1/1", Text(none, "l_Datensatz"));
            });
        }

        [Fact]
        public void Einstellungen_starts_the_settings_program_and_disables_the_display_until_it_ends()
        {
            InOwnProcess(() =>
            {
                Database("3", "3", ThreeInWindow);
                F_Anzeige form = new F_Anzeige();
                Show(form);
                // The display waits for the settings program without pumping messages, so it is
                // ended from another thread.
                bool disabledWhileRunning = false;
                // Polls every 200 ms, up to 100 times (about 20 seconds), for the settings
                // program. When it is found, the thread records whether the display is disabled
                // and kills the program so the display's wait ends. If the program never appears,
                // disabledWhileRunning stays false and the test fails.
                Thread closer = new Thread(() =>
                {
                    for (int i = 0; i < 100; i++)
                    {
                        Thread.Sleep(200);
                        // Matches the start path followed by a backslash and ZalveDor_einstell.exe
                        // in each process's command line.
                        Process settings = Process.GetProcesses().FirstOrDefault(p => CommandLine(p).Contains(Application.StartupPath + "\\ZalveDor_einstell.exe"));
                        if (settings != null)
                        {
                            // Read while the settings program is still running.
                            disabledWhileRunning = !form.Enabled;
                            settings.Kill();
                            return;
                        }
                    }
                });
                closer.Start();
                ((MenuStrip)Get<Control>(form, "menuStrip1")).Items["einstellungenToolStripMenuItem"].PerformClick();
                // Waits until the settings program is killed or the polling gives up, and makes
                // the thread's write to disabledWhileRunning visible here.
                closer.Join();
                Assert.True(disabledWhileRunning);
                // Once the settings program has ended, the display is expected to be enabled
                // again.
                Assert.True(form.Enabled);
            });
        }

        private static string CommandLine(Process process)
        {
            try
            {
                // cmdline separates arguments with NUL characters, and Contains still finds the
                // path inside one argument.
                return File.ReadAllText("/proc/" + process.Id + "/cmdline");
            }
            catch (IOException)
            {
                // A process that ends between listing and reading, or a missing file, yields an
                // empty text that matches nothing.
                return "";
            }
        }

        [Fact]
        public void Einstellungen_without_the_settings_program_gives_the_error_message()
        {
            InOwnProcess(() =>
            {
                Database("3", "3", ThreeInWindow);
                // Renaming the program makes its start fail. The finally block renames it back so
                // later tests in the same folder find it.
                string program = Path.Combine(Folder, "ZalveDor_einstell.exe");
                File.Move(program, program + ".weg");
                try
                {
                    F_Anzeige form = new F_Anzeige();
                    Show(form);
                    ToolStripItem menu = ((MenuStrip)Get<Control>(form, "menuStrip1")).Items["einstellungenToolStripMenuItem"];
                    // Single requires exactly one box, which is answered OK.
                    string text = Boxes(DialogResult.OK, menu.PerformClick).Single();
                    Assert.StartsWith("Fehler!\n", text);
                    // The display stays enabled after the failed start.
                    Assert.True(form.Enabled);
                }
                finally
                {
                    File.Move(program + ".weg", program);
                }
            });
        }

        [Fact]
        public void Ende_ends_the_program()
        {
            InOwnProcess(() =>
            {
                Database("3", "3", ThreeInWindow);
                F_Anzeige form = new F_Anzeige();
                // The click runs in Shown, inside the loop Application.Run starts; Run returns
                // once the form closes.
                form.Shown += delegate { Get<Button>(form, "b_Ende").PerformClick(); };
                Application.Run(form);
                Assert.True(form.IsDisposed);
            });
        }

        [Fact]
        public void Geb_ini_without_row_1_gives_the_error_message()
        {
            InOwnProcess(() =>
            {
                Database("3", "3", ThreeInWindow);
                // Removing every Geb_ini row leaves no row 1 for the form to read.
                Query("DELETE FROM Geb_ini");
                F_Anzeige form = null;
                // The box opens during construction, so the constructor itself runs inside Boxes
                // and form is assigned from the lambda.
                var texts = Boxes(DialogResult.OK, () => form = new F_Anzeige());
                Assert.Equal(new[] { "Fehler: Keinen Datensatz in Geb_ini gefunden!" }, texts);
                Show(form);
                // After the error, stepping is expected to leave the form open.
                Get<Button>(form, "b_vor").PerformClick();
                Assert.True(form.Visible);
            });
        }
    }
}
