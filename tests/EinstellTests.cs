/*
 * Tests the F_Einstell settings form, which shows the day counts of Geb_ini in t_vor and t_nach
 * and every person of Geburts in dataGridView1. Each test builds Geburts.mdb through Database and
 * opens the form. It then drives the form with focus changes, cell edits and button clicks, and
 * reads the file back with Query to see what was written. Message boxes are answered through
 * Boxes, and their texts are compared with the expected wording.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZalveDor_Einstell;

namespace ZalveDor.Tests
{
    public class EinstellTests : FormsTest
    {
        /// <summary>
        /// Inserted in this order, so the IDs are Mustermann 1, Zander 2 and Müller 3, while the
        /// grid is expected to list them as Müller, Mustermann, Zander.
        /// </summary>
        private static readonly object[][] People =
        {
            new object[] { "Mustermann", "Max", new DateTime(1970, 5, 6) },
            new object[] { "Zander", "Zoe", new DateTime(1990, 9, 10) },
            new object[] { "Müller", "Maria", new DateTime(1980, 7, 8) },
        };

        /// <summary>
        /// Shows the form and processes pending messages so its start work is done before the test
        /// reads it.
        /// </summary>
        private static F_Einstell Open()
        {
            F_Einstell form = new F_Einstell();
            Show(form);
            return form;
        }

        private static DataGridView Grid(Form form)
        {
            return Get<DataGridView>(form, "dataGridView1");
        }

        /// <summary>
        /// Values of the Nachname column, top to bottom as displayed.
        /// </summary>
        private static string[] Surnames(Form form)
        {
            return Grid(form).Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["Nachname"].Value).ToArray();
        }

        /// <summary>Types text into a cell of the grid and leaves the cell.</summary>
        private static void Edit(DataGridView grid, int row, string column, string text)
        {
            // Making the cell current, typing and ending the edit runs the form's cell validation
            // and commit as a user's entry would.
            grid.CurrentCell = grid.Rows[row].Cells[column];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            grid.EndEdit();
        }

        [Fact]
        public void Start_shows_the_day_counts_and_everyone_sorted_by_surname()
        {
            InOwnProcess(() =>
            {
                Database("5", "7", People);
                F_Einstell form = Open();
                // The different counts, 5 and 7, tell t_vor from t_nach.
                Assert.Equal("5", Get<TextBox>(form, "t_vor").Text);
                Assert.Equal("7", Get<TextBox>(form, "t_nach").Text);
                // In surname order Müller, ID 3, comes first although it was inserted last.
                Assert.Equal(new[] { "Müller", "Mustermann", "Zander" }, Surnames(form));
                // GebDatum is formatted as a date only, dd.MM.yyyy.
                Assert.Equal("08.07.1980", Grid(form).Rows[0].Cells["GebDatum"].FormattedValue);
                // The key column is hidden from the user.
                Assert.False(Grid(form).Columns["ID"].Visible);
                Assert.Equal("Datensätze der Datenkank : 3", Get<Label>(form, "l_Datenbank").Text);
            });
        }

        [Fact]
        public void Leaving_a_day_count_box_writes_both_counts()
        {
            InOwnProcess(() =>
            {
                Database("3", "3", People);
                F_Einstell form = Open();
                // Setting t_nach and then focusing t_vor makes t_nach lose focus, which is
                // expected to write both boxes to row 1 of Geb_ini: 3 from t_vor and 12 from
                // t_nach.
                Get<TextBox>(form, "t_nach").Focus();
                Get<TextBox>(form, "t_nach").Text = "12";
                Get<TextBox>(form, "t_vor").Focus();
                Assert.Equal(new[] { "3|12" }, Query("SELECT Vor_geb, Nach_geb FROM Geb_ini WHERE id = 1"));
            });
        }

        [Fact]
        public void A_day_count_that_is_empty_no_number_or_0_gives_the_message_and_writes_nothing()
        {
            InOwnProcess(() =>
            {
                Database("3", "3", People);
                F_Einstell form = Open();
                TextBox vor = Get<TextBox>(form, "t_vor");
                // Empty text, text with a letter, and 0 are each expected to be refused.
                foreach (string text in new[] { "", "2a", "0" })
                {
                    vor.Focus();
                    vor.Text = text;
                    // Moving the focus away runs the check, and its box is answered OK.
                    Assert.Equal(new[] { "Bitte nur Zahlen größer 0 eingeben!" }, Boxes(DialogResult.OK, () => Get<TextBox>(form, "t_nach").Focus()));
                    // Geb_ini keeps the 3|3 from Database after every refused value.
                    Assert.Equal(new[] { "3|3" }, Query("SELECT Vor_geb, Nach_geb FROM Geb_ini WHERE id = 1"));
                }
            });
        }

        [Fact]
        public void Datensatz_hinzufuegen_saves_a_new_person_at_the_top_and_edits_it()
        {
            InOwnProcess(() =>
            {
                Database("3", "3", People);
                F_Einstell form = Open();
                // b_hinzu writes a row at once, with empty names and GebDatum 01.01.1900. The
                // expected text assumes a current culture that writes dates as dd.MM.yyyy
                // HH:mm:ss.
                Get<Button>(form, "b_hinzu").PerformClick();
                Assert.Equal(new[] { "||01.01.1900 00:00:00" }, Query("SELECT Nachname, Vorname, GebDatum FROM Geburts WHERE Nachname = ''"));
                // The empty surname puts the new row at the top.
                Assert.Equal("", Surnames(form)[0]);
                Assert.Equal("Datensätze der Datenkank : 4", Get<Label>(form, "l_Datenbank").Text);
                // The new row is left in edit mode for typing.
                Assert.True(Grid(form).IsCurrentCellInEditMode);
            });
        }

        [Fact]
        public void Changed_cells_are_saved_when_the_window_closes()
        {
            InOwnProcess(() =>
            {
                Database("3", "3", People);
                F_Einstell form = Open();
                // Row 0 is Müller in the sorted grid.
                Edit(Grid(form), 0, "Vorname", "Marie");
                Edit(Grid(form), 0, "GebDatum", "09.08.1981");
                // Closing the form writes the changed cells to Geburts.
                form.Close();
                Assert.Equal(new[] { "Marie|09.08.1981 00:00:00" }, Query("SELECT Vorname, GebDatum FROM Geburts WHERE Nachname = 'Müller'"));
            });
        }

        [Fact]
        public void A_GebDatum_that_is_no_date_gives_a_message()
        {
            InOwnProcess(() =>
            {
                Database("3", "3", People);
                F_Einstell form = Open();
                DataGridView grid = Grid(form);
                // 8.7.1980, without leading zeros, is expected to be refused with the message that
                // names the allowed range.
                Assert.Equal(new[] { "Bitte geben Sie ein gültiges Datum ein!\nDas Datum muss im Bereich\n01.01.0100 bis 01.01.10000\nliegen!" },
                    Boxes(DialogResult.OK, () => Edit(grid, 0, "GebDatum", "8.7.1980")));
                // After the message the cell stays in edit mode and keeps the typed text for
                // correction.
                Assert.True(grid.IsCurrentCellInEditMode);
                Assert.Equal("8.7.1980", grid.EditingControl.Text);
                // 31.13.1980, with month 13, gives the short message.
                Assert.Equal(new[] { "Bitte geben Sie ein gültiges Datum ein!" }, Boxes(DialogResult.OK, () => Edit(grid, 0, "GebDatum", "31.13.1980")));
            });
        }

        [Fact]
        public void Datensatz_loeschen_deletes_the_selected_person_after_asking()
        {
            InOwnProcess(() =>
            {
                Database("3", "3", People);
                F_Einstell form = Open();
                // Row 1 of the grid is Mustermann, ID 1. Answering Yes deletes it and leaves
                // Zander and Müller in ID order.
                Grid(form).Rows[1].Selected = true;
                Assert.Single(Boxes(DialogResult.Yes, Get<Button>(form, "b_löschen").PerformClick));
                Assert.Equal(new[] { "Zander", "Müller" }, Query("SELECT Nachname FROM Geburts ORDER BY ID"));
            });
        }

        [Fact]
        public void Datensatz_loeschen_without_a_selected_row_gives_the_hint()
        {
            InOwnProcess(() =>
            {
                Database("3", "3", People);
                F_Einstell form = Open();
                // With no row selected, one hint box opens and all 3 rows stay.
                Grid(form).ClearSelection();
                string text = Boxes(DialogResult.OK, Get<Button>(form, "b_löschen").PerformClick).Single();
                Assert.StartsWith("Keine Zeile zum Löschen makiert!", text);
                Assert.Equal(3, Query("SELECT ID FROM Geburts").Count);
            });
        }

        [Fact]
        public void The_Delete_key_asks_and_Nein_keeps_the_row()
        {
            InOwnProcess(() =>
            {
                Database("3", "3", People);
                F_Einstell form = new F_Einstell();
                // The key is sent from Shown, while the message loop runs that has to process it.
                form.Shown += delegate
                {
                    DataGridView grid = Grid(form);
                    grid.Rows[0].Selected = true;
                    grid.Focus();
                    // The key goes through the message loop as a pressed key does.
                    Type xplatUI = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
                    // XplatUI is internal to Mono's Windows Forms, so its four-parameter
                    // PostMessage is found by reflection; it queues a message for a window handle.
                    MethodInfo post = xplatUI.GetMethods(BindingFlags.NonPublic | BindingFlags.Static).Single(m => m.Name == "PostMessage" && m.GetParameters().Length == 4);
                    // 0x100 is WM_KEYDOWN, converted to the enum type the parameter declares, with
                    // Keys.Delete as the key code.
                    post.Invoke(null, new object[] { grid.Handle, Enum.ToObject(post.GetParameters()[1].ParameterType, 0x100), (IntPtr)Keys.Delete, IntPtr.Zero });
                    // After 2 seconds the form is closed so Application.Run returns and the
                    // asserts run.
                    Timer close = new Timer();
                    close.Interval = 2000;
                    close.Tick += delegate { form.Close(); };
                    close.Start();
                };
                // The Delete key is expected to ask once, and No keeps all 3 rows.
                Assert.Equal(new[] { "Soll die Zeile wirklich gelöscht werden?" }, Boxes(DialogResult.No, () => Application.Run(form)));
                Assert.Equal(3, Query("SELECT ID FROM Geburts").Count);
            });
        }

        [Fact]
        public void Datensatz_Suchen_selects_the_first_person_whose_surname_starts_with_the_text()
        {
            InOwnProcess(() =>
            {
                Database("3", "3", People);
                F_Einstell form = Open();
                // Mu matches Mustermann in row 1, not Müller in row 0, whose second letter is ü.
                Get<TextBox>(form, "t_sNachname").Text = "Mu";
                Get<Button>(form, "b_suchen").PerformClick();
                // The match becomes the current cell and its row is selected.
                Assert.Equal(1, Grid(form).CurrentCell.RowIndex);
                Assert.True(Grid(form).Rows[1].Selected);
                Get<TextBox>(form, "t_sNachname").Text = "Meier";
                // A surname nobody has gives one box that repeats the searched text.
                string text = Boxes(DialogResult.OK, Get<Button>(form, "b_suchen").PerformClick).Single();
                Assert.Equal("Kein übereinstimmender Nachname mit\nMeier\ngefunden!", text);
            });
        }

        [Fact]
        public void Ende_saves_and_ends_the_program()
        {
            InOwnProcess(() =>
            {
                Database("3", "3", People);
                F_Einstell form = new F_Einstell();
                form.Shown += delegate
                {
                    // Row 2 is Zander. The edit and the click run in Shown so both happen inside
                    // the message loop.
                    Edit(Grid(form), 2, "Ort", "Neustadt");
                    Get<Button>(form, "b_Ende").PerformClick();
                };
                Application.Run(form);
                // Ende is expected to save before ending, so Zander's new Ort is in the file.
                Assert.True(form.IsDisposed);
                Assert.Equal(new[] { "Neustadt" }, Query("SELECT Ort FROM Geburts WHERE Nachname = 'Zander'"));
            });
        }
    }
}
