/*
 * Edits a Jet OLE DB birthday database that sits in the program's start folder: two boxes hold the
 * days before and after a birthday from row id=1 of Geb_ini, and a grid shows the Geburts table.
 * The constructor reads the two day values, fills the shared DataSet ds through adapter da and
 * binds the grid to the table's sorted view via source1. Adding, deleting, the Ende button and
 * closing the window end in fp_speichern, which writes pending changes back and reloads the table.
 * Leaving a day box with a valid number writes both day values to Geb_ini over a separate,
 * short-lived connection.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Data.OleDb;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace ZalveDor_Einstell
{
    public class F_Einstell : Form
    {
        public int inc;
        /// <summary>
        /// Row count of Geburts after the last save and reload in fp_speichern; the constructor
        /// does not set it.
        /// </summary>
        public int MaxRows;
        /// <summary>
        /// Holds the Geburts table that the grid binding, the search and fp_speichern all use, so
        /// it has to stay the same DataSet object for source1 to keep its binding.
        /// </summary>
        public DataSet ds;
        /// <summary>
        /// Adapter whose select query loads Geburts; fp_speichern attaches a command builder to it
        /// so that Update can write inserts, edits and deletes.
        /// </summary>
        public OleDbDataAdapter da;
        public OleDbCommand cmd;
        public OleDbConnection db;
        /// <summary>
        /// Sits between the grid and the table's DefaultView; Find on it returns positions in the
        /// sorted view, which are also the grid's row indices.
        /// </summary>
        public BindingSource source1;
        private Button b_Ende;
        private Button b_löschen;
        private Button b_hinzu;
        private Label l_Datenbank;
        private Label l_Tage;
        private TextBox t_nach;
        private Label label2;
        private Button b_suchen;
        private Label l_Nachname;
        private TextBox t_sNachname;
        private TextBox t_vor;
        private DataGridView dataGridView1;
        private System.ComponentModel.Container components;

        public F_Einstell()
        {
            // If any step fails, the form is disposed and the exception goes on to the caller, so
            // no half-built window is left behind.
            try
            {
                this.InitializeComponent();
                // The same connection string is built again in both Validating handlers, which
                // open their own connections.
                string fileName = Application.StartupPath + "\\Geburts.mdb";
                OleDbConnectionStringBuilder connectionStringBuilder = new OleDbConnectionStringBuilder();
                connectionStringBuilder["Provider"] = "Microsoft.Jet.OLEDB.4.0";
                connectionStringBuilder["Data Source"] = fileName;
                connectionStringBuilder["Jet OLEDB:Database Password"] = "<DB_PASSWORD>";
                OleDbConnection oleDbConnection = new OleDbConnection(connectionStringBuilder.ToString());
                // This connection is left open and is used by adapter da for every later load and
                // save.
                oleDbConnection.Open();
                OleDbCommand oleDbCommand = new OleDbCommand();
                this.cmd = oleDbCommand;
                oleDbCommand.Connection = oleDbConnection;
                // Geb_ini holds the settings in a single row with id=1.
                this.cmd.CommandText = "SELECT * FROM Geb_ini Where id=1;";
                OleDbDataReader oleDbDataReader = this.cmd.ExecuteReader();
                // A missing settings row is reported to the user here.
                if (!oleDbDataReader.HasRows)
                {
                    string text = "Fehler: Keinen Datensatz in Geb_ini gefunden!";
                    string caption = "Datenbank-Error: Kein Datensatz!";
                    MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                oleDbDataReader.Read();
                this.Text = "Einstellungen für ZalveDor Version:" + "1.0.0.85";
                // Vor_geb and Nach_geb are shown as read; they are checked only when the user
                // leaves one of the boxes.
                string vorGeb = oleDbDataReader.GetString(oleDbDataReader.GetOrdinal("Vor_geb"));
                string nachGeb = oleDbDataReader.GetString(oleDbDataReader.GetOrdinal("Nach_geb"));
                this.t_vor.Text = vorGeb;
                this.t_nach.Text = nachGeb;
                oleDbDataReader.Close();
                string selectCommandText = "SELECT  Nachname, Vorname, GebDatum, Telefon, Strasse, PLZ, Ort, ID FROM Geburts order by Nachname, Vorname;";
                this.ds = new DataSet();
                OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter(selectCommandText, oleDbConnection);
                this.da = oleDbDataAdapter;
                // FillSchema gives the DataTable the column types and key from the database before
                // any rows are loaded.
                oleDbDataAdapter.FillSchema(this.ds, SchemaType.Mapped, "Geburts");
                this.da.Fill(this.ds, "Geburts");
                // The grid shows this view, so grid row indices follow the Nachname order, not the
                // order of the query.
                this.ds.Tables["Geburts"].DefaultView.Sort = "Nachname";
                this.source1 = new BindingSource();
                this.source1.DataSource = this.ds.Tables["Geburts"].DefaultView;
                this.dataGridView1.DataSource = this.source1;
                // ID stays in the table as the eighth column (index 7), which the delete and
                // search code read.
                this.dataGridView1.Columns["ID"].Visible = false;
                this.l_Datenbank.Text = "Datensätze der Datenkank : " + this.ds.Tables["Geburts"].Rows.Count;
            }
            catch
            {
                // Disposes the form and its controls before the exception is rethrown.
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Disposes the designer component container if one was created; Dispose calls it.
        /// </summary>
        private void DisposeComponents()
        {
            System.ComponentModel.Container container = this.components;
            if (container != null)
                ((IDisposable)container).Dispose();
        }

        /// <summary>
        /// Creates, places and styles the controls and wires their events; the constructor calls it
        /// first because every later step uses these controls.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle gridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle gridViewCellStyle2 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(F_Einstell));
            this.dataGridView1 = new DataGridView();
            this.b_Ende = new Button();
            this.b_löschen = new Button();
            this.b_hinzu = new Button();
            this.l_Datenbank = new Label();
            this.l_Tage = new Label();
            this.t_vor = new TextBox();
            this.t_nach = new TextBox();
            this.label2 = new Label();
            this.b_suchen = new Button();
            this.l_Nachname = new Label();
            this.t_sNachname = new TextBox();
            ((System.ComponentModel.ISupportInitialize)this.dataGridView1).BeginInit();
            this.SuspendLayout();
            this.dataGridView1.AllowDrop = true;
            // Mono's grid cannot size AllCells columns with the new-row line; rows are added by b_hinzu.
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView1.AutoSizeRowsMode =         DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView1.BackgroundColor =                               Color.White;
            gridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            gridViewCellStyle1.BackColor = SystemColors.Control;
            gridViewCellStyle1.Font =                            new Font("Arial", 10.8f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            gridViewCellStyle1.ForeColor = SystemColors.WindowText;
            gridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            gridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            gridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = gridViewCellStyle1;
            this.dataGridView1.ColumnHeadersHeightSizeMode =                         DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            gridViewCellStyle2.BackColor = SystemColors.Window;
            gridViewCellStyle2.Font =                            new Font("Arial", 10.2f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            gridViewCellStyle2.ForeColor = SystemColors.ControlText;
            gridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            gridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            gridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle =                            gridViewCellStyle2;
            this.dataGridView1.Location = new Point(3, 74);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 24;
            this.dataGridView1.Size =                            new Size(1144, 500);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellValidating += new DataGridViewCellValidatingEventHandler(this.dataGridView1_CellValidating);
            this.dataGridView1.DataError += new DataGridViewDataErrorEventHandler(this.dataGridView1_DataError);
            this.dataGridView1.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.dataGridView1_DataBindingComplete);
            this.dataGridView1.UserDeletingRow += new DataGridViewRowCancelEventHandler(this.dataGridView1_UserDeletingRow);
            this.b_Ende.Font =                            new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.b_Ende.Location =                            new Point(983, 580);
            this.b_Ende.Name = "b_Ende";
            this.b_Ende.Size =                            new Size(150, 65);
            this.b_Ende.TabIndex = 6;
            this.b_Ende.Text = "Ende";
            this.b_Ende.UseVisualStyleBackColor = true;
            this.b_Ende.Click += new EventHandler(this.b_Ende_Click);
            this.b_löschen.Font =                            new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.b_löschen.Location =                            new Point(741, 580);
            this.b_löschen.Name = "b_löschen";
            this.b_löschen.Size =                            new Size(150, 65);
            this.b_löschen.TabIndex = 8;
            this.b_löschen.Text = "Datensatz löschen";
            this.b_löschen.UseVisualStyleBackColor = true;
            this.b_löschen.Click +=                              new EventHandler(this.b_löschen_Click);
            this.b_hinzu.Font =                            new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.b_hinzu.Location =                            new Point(563, 580);
            this.b_hinzu.Name = "b_hinzu";
            this.b_hinzu.Size =                            new Size(150, 65);
            this.b_hinzu.TabIndex = 7;
            this.b_hinzu.Text = "Datensatz hinzufügen";
            this.b_hinzu.UseVisualStyleBackColor = true;
            this.b_hinzu.Click += new EventHandler(this.b_hinzu_Click);
            this.l_Datenbank.AutoSize = true;
            this.l_Datenbank.Font =                            new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.l_Datenbank.Location = new Point(12, 580);
            this.l_Datenbank.Name = "l_Datenbank";
            this.l_Datenbank.Size =                            new Size(308, 24);
            this.l_Datenbank.TabIndex = 5;
            this.l_Datenbank.Text = "Datensätze der Datenbank (80):";
            this.l_Tage.AutoSize = true;
            this.l_Tage.Font =                            new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.l_Tage.Location = new Point(15, 12);
            this.l_Tage.Name = "l_Tage";
            this.l_Tage.Size = new Size(365, 24);
            this.l_Tage.TabIndex = 7;
            this.l_Tage.Text = "Anzahl der Tage vor dem Geburtstag:";
            this.t_vor.BackColor =                              Color.FromArgb(255, 255, 192);
            this.t_vor.Font =                            new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.t_vor.Location = new Point(419, 12);
            this.t_vor.Name = "t_vor";
            this.t_vor.Size = new Size(70, 30);
            this.t_vor.TabIndex = 2;
            this.t_vor.Text = "3";
            this.t_vor.TextAlign =                              HorizontalAlignment.Right;
            this.t_vor.Validating +=                                new CancelEventHandler(this.t_vor_Validating);
            this.t_nach.BackColor =                              Color.FromArgb(255, 255, 192);
            this.t_nach.Font =                            new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.t_nach.Location = new Point(419, 38);
            this.t_nach.Name = "t_nach";
            this.t_nach.Size = new Size(70, 30);
            this.t_nach.TabIndex = 3;
            this.t_nach.Text = "3";
            this.t_nach.TextAlign =                              HorizontalAlignment.Right;
            this.t_nach.Validating +=                                new CancelEventHandler(this.t_nach_Validating);
            this.label2.AutoSize = true;
            this.label2.Font =                            new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.label2.Location = new Point(15, 41);
            this.label2.Name = "label2";
            this.label2.Size =                            new Size(380, 24);
            this.label2.TabIndex = 9;
            this.label2.Text = "Anzahl der Tage nach dem Geburtstag:";
            this.b_suchen.Font =                            new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.b_suchen.Location = new Point(983, 3);
            this.b_suchen.Name = "b_suchen";
            this.b_suchen.Size = new Size(150, 65);
            this.b_suchen.TabIndex = 5;
            this.b_suchen.Text = "Datensatz Suchen";
            this.b_suchen.UseVisualStyleBackColor = true;
            this.b_suchen.Click += new EventHandler(this.b_suchen_Click);
            this.l_Nachname.AutoSize = true;
            this.l_Nachname.Font =                            new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.l_Nachname.Location = new Point(587, 32);
            this.l_Nachname.Name = "l_Nachname";
            this.l_Nachname.Size =                            new Size(116, 24);
            this.l_Nachname.TabIndex = 13;
            this.l_Nachname.Text = "Nachname:";
            this.t_sNachname.BackColor =                              Color.FromArgb(255, 255, 192);
            this.t_sNachname.Font =                            new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.t_sNachname.Location = new Point(718, 29);
            this.t_sNachname.Name = "t_sNachname";
            this.t_sNachname.Size =                            new Size(227, 30);
            this.t_sNachname.TabIndex = 4;
            this.t_sNachname.TextAlign = HorizontalAlignment.Right;
            this.AutoScaleDimensions =                          new SizeF(120f, 120f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.BackColor = Color.White;
            this.ClientSize = new Size(1156, 657);
            this.Controls.Add((Control)this.t_sNachname);
            this.Controls.Add((Control)this.l_Nachname);
            this.Controls.Add((Control)this.b_suchen);
            this.Controls.Add((Control)this.t_nach);
            this.Controls.Add((Control)this.label2);
            this.Controls.Add((Control)this.t_vor);
            this.Controls.Add((Control)this.l_Tage);
            this.Controls.Add((Control)this.l_Datenbank);
            this.Controls.Add((Control)this.b_hinzu);
            this.Controls.Add((Control)this.b_löschen);
            this.Controls.Add((Control)this.b_Ende);
            this.Controls.Add((Control)this.dataGridView1);
            this.Icon =     ((Icon)componentResourceManager.GetObject("$this.Icon"));
            this.Name = "F_Einstell";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Einstellungen für ZalveDor";
            this.FormClosed += new FormClosedEventHandler(this.F_Einstell_FormClosed);
            ((System.ComponentModel.ISupportInitialize)this.dataGridView1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Writes the grid's pending changes to the database before the application ends.
        /// </summary>
        private void b_Ende_Click(object sender, EventArgs e)
        {
            this.fp_speichern();
            Application.Exit();
        }

        /// <summary>
        /// Deletes exactly one selected row after a yes/no question and saves at once; zero or
        /// several selected rows only bring a hint.
        /// </summary>
        private void b_löschen_Click(object sender, EventArgs e)
        {
            int count = this.dataGridView1.SelectedRows.Count;
            if (count == 1)
            {
                string text = "Soll(en) wirklich " + count + " Zeile(n) gelöscht werden?";
                string caption = "Zeile Löschen";
                if (MessageBox.Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
                {
                    // Reads the record's key from the hidden ID column, cell index 7 by the
                    // select's column order.
                    int id = Convert.ToInt32(this.dataGridView1.SelectedRows[0].Cells[7].Value.ToString());
                    // Find gives the position in the sorted view, so the row is taken from the view.
                    int rowIndex = this.source1.Find("ID", id);
                    ((DataRowView)this.source1[rowIndex]).Row.Delete();
                    // Saving writes the delete to the database and reloads the table, which also
                    // updates the row count label.
                    this.fp_speichern();
                }
            }
            else if (count > 1)
            {
                MessageBox.Show("Mehrere Zeilen zum Löschen makiert!\nZum Löschen darf immer nur eine Zeile makiert sein!", "Mehrere Zeilen!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBox.Show("Keine Zeile zum Löschen makiert!\n(Sie makieren eine Zeile indem Sie ganz links auf die Zeile klicken (>).)", "Keine Zeile!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Adds a placeholder row, saves it at once, then puts the first grid cell into edit mode.
        /// </summary>
        private void b_hinzu_Click(object sender, EventArgs e)
        {
            // The three values fill the first three columns in order, Nachname, Vorname and
            // GebDatum; the other columns keep their defaults.
            this.ds.Tables["Geburts"].Rows.Add(new object[3]
            {
                "",
                "",
                "01.01.1900"
            });
            // An empty Nachname sorts ahead of any non-empty one, so the new row stands near the
            // top and editing starts at column 0 of row 0.
            this.dataGridView1.CurrentCell = this.dataGridView1[0, 0];
            this.dataGridView1[0, 0].Selected = true;
            // Saving before the edit stores the placeholder row; what the user types into it is
            // written by the next save.
            this.fp_speichern();
            this.dataGridView1.BeginEdit(true);
        }

        /// <summary>
        /// Finds every row whose Nachname starts with the typed text and selects the one that
        /// stands highest in the grid.
        /// </summary>
        private void b_suchen_Click(object sender, EventArgs e)
        {
            int firstRow = 0;
            // Single quotes are doubled so the text stays inside the filter's string literal; Like
            // with a trailing % matches a prefix, e.g. "Mü" finds "Müller".
            string filterExpression = "Nachname Like '" + this.t_sNachname.Text.Replace("'", "''") + "%'";
            DataRow[] dataRowArray = this.ds.Tables["Geburts"].Select(filterExpression);
            int treffer = dataRowArray.Length;
            int index = 0;
            // Each hit's ID is looked up in source1 to get its view position, and the smallest one
            // wins; hits at view rows 12 and 5 give firstRow 5.
            if (0 < treffer)
            {
                do
                {
                    int id = Convert.ToInt32(dataRowArray[index][7].ToString());
                    int rowIndex = this.source1.Find("ID", id);
                    if (index == 0)
                    {
                        firstRow = rowIndex;
                    }
                    else if (rowIndex < firstRow)
                        firstRow = rowIndex;
                    ++index;
                }
                while (index < treffer);
                if (treffer > 0)
                {
                    this.dataGridView1.CurrentCell = this.dataGridView1[0, 0];
                    this.dataGridView1[0, firstRow].Selected = true;
                    this.dataGridView1.Rows[firstRow].Selected = true;
                    // Making the found row's cell current brings that row into view.
                    this.dataGridView1.CurrentCell = this.dataGridView1[0, firstRow];
                    return;
                }
            }

            // An empty search box matches every non-null Nachname, so for it this message appears
            // only when no such row exists.
            MessageBox.Show("Kein übereinstimmender Nachname mit\n" + this.t_sNachname.Text + "\ngefunden!", "Kein Nachname gefunden!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Lets a grid-side delete go ahead only on Yes; No cancels it. A row deleted this way
        /// reaches the database with the next fp_speichern.
        /// </summary>
        private void dataGridView1_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            string text = "Soll die Zeile wirklich gelöscht werden?";
            string caption = "Zeile Löschen";
            if (MessageBox.Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
                return;
            e.Cancel = true;
        }

        /// <summary>
        /// Mono's grid deletes the selected rows on the Delete key without raising UserDeletingRow,
        /// so the form asks first and keeps the key from the grid when the answer is No.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Delete && this.dataGridView1.Focused && this.dataGridView1.SelectedRows.Count > 0)
            {
                // Only the first selected row is passed on; the handler asks the same question
                // whatever the row is.
                DataGridViewRowCancelEventArgs e = new DataGridViewRowCancelEventArgs(this.dataGridView1.SelectedRows[0]);
                this.dataGridView1_UserDeletingRow(this.dataGridView1, e);
                if (e.Cancel)
                    return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Runs when the after-birthday box loses focus; a whole number above 0 is saved to Geb_ini
        /// row id=1 together with the current text of the before-birthday box.
        /// </summary>
        private void t_nach_Validating(object sender, CancelEventArgs e)
        {
            // Nur_Zahlen runs before TryParse so a non-digit string never reaches it; a digit
            // string too large for int is refused like one that is no number.
            if (this.t_nach.Text.Length == 0 || !this.Nur_Zahlen(this.t_nach.Text) || !int.TryParse(this.t_nach.Text, out int tage) || tage <= 0)
            {
                MessageBox.Show("Bitte nur Zahlen größer 0 eingeben!", "Keine Zahl", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // Cancelling keeps the focus in the box; moving it back by hand would validate the
                // box it was going to, and that would write this value.
                e.Cancel = true;
            }
            else
            {
                // Opens its own connection and closes it at the end, apart from the grid's open
                // connection.
                string fileName = Application.StartupPath + "\\Geburts.mdb";
                OleDbConnectionStringBuilder connectionStringBuilder = new OleDbConnectionStringBuilder();
                connectionStringBuilder["Provider"] = "Microsoft.Jet.OLEDB.4.0";
                connectionStringBuilder["Data Source"] = fileName;
                connectionStringBuilder["Jet OLEDB:Database Password"] = "<DB_PASSWORD>";
                OleDbConnection oleDbConnection = new OleDbConnection(connectionStringBuilder.ToString());
                oleDbConnection.Open();
                string selectCommandText = "SELECT * FROM Geb_ini Where id=1;";
                DataSet dataSet = new DataSet();
                OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter(selectCommandText, oleDbConnection);
                oleDbDataAdapter.Fill(dataSet, "Geb_ini");
                // The command builder gives the adapter an UPDATE command derived from the select;
                // the brackets quote the table and column names.
                OleDbCommandBuilder oleDbCommandBuilder = new OleDbCommandBuilder(oleDbDataAdapter);
                oleDbCommandBuilder.QuotePrefix = "[";
                oleDbCommandBuilder.QuoteSuffix = "]";
                // Both boxes' texts are written, so saving from either box stores both values.
                dataSet.Tables["Geb_ini"].Rows[0]["Vor_Geb"] = this.t_vor.Text;
                dataSet.Tables["Geb_ini"].Rows[0]["Nach_Geb"] = this.t_nach.Text;
                oleDbDataAdapter.Update(dataSet, "Geb_ini");
                dataSet.Tables["Geb_ini"].Clear();
                oleDbConnection.Close();
            }
        }

        /// <summary>
        /// Same check and the same save as t_nach_Validating, run when the before-birthday box
        /// loses focus.
        /// </summary>
        private void t_vor_Validating(object sender, CancelEventArgs e)
        {
            if (this.t_vor.Text.Length == 0 || !this.Nur_Zahlen(this.t_vor.Text) || !int.TryParse(this.t_vor.Text, out int tage) || tage <= 0)
            {
                MessageBox.Show("Bitte nur Zahlen größer 0 eingeben!", "Keine Zahl", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                e.Cancel = true;
            }
            else
            {
                string fileName = Application.StartupPath + "\\Geburts.mdb";
                OleDbConnectionStringBuilder connectionStringBuilder = new OleDbConnectionStringBuilder();
                connectionStringBuilder["Provider"] = "Microsoft.Jet.OLEDB.4.0";
                connectionStringBuilder["Data Source"] = fileName;
                connectionStringBuilder["Jet OLEDB:Database Password"] = "<DB_PASSWORD>";
                OleDbConnection oleDbConnection = new OleDbConnection(connectionStringBuilder.ToString());
                oleDbConnection.Open();
                string selectCommandText = "SELECT * FROM Geb_ini Where id=1;";
                DataSet dataSet = new DataSet();
                OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter(selectCommandText, oleDbConnection);
                oleDbDataAdapter.Fill(dataSet, "Geb_ini");
                OleDbCommandBuilder oleDbCommandBuilder = new OleDbCommandBuilder(oleDbDataAdapter);
                oleDbCommandBuilder.QuotePrefix = "[";
                oleDbCommandBuilder.QuoteSuffix = "]";
                dataSet.Tables["Geb_ini"].Rows[0]["Vor_Geb"] = this.t_vor.Text;
                dataSet.Tables["Geb_ini"].Rows[0]["Nach_Geb"] = this.t_nach.Text;
                oleDbDataAdapter.Update(dataSet, "Geb_ini");
                dataSet.Tables["Geb_ini"].Clear();
                oleDbConnection.Close();
            }
        }

        /// <summary>
        /// Shows the date message for every data error the grid raises, whatever its cause;
        /// handling the event keeps the grid's own error dialog from appearing.
        /// </summary>
        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show("Bitte geben Sie ein gültiges Datum ein!", "Ungültiges Datum", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Mono binds the grid anew when its handle is made, with every column shown and sized to its
        /// header; the ID column stays hidden and the columns fit all cells each time.
        /// </summary>
        private void dataGridView1_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            this.dataGridView1.Columns["ID"].Visible = false;
            this.dataGridView1.AutoResizeColumns();
        }

        /// <summary>
        /// Closing the window in any way saves the grid's pending changes.
        /// </summary>
        private void F_Einstell_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.fp_speichern();
        }

        /// <summary>
        /// Returns true when each character is a decimal digit by char.IsDigit, which also accepts
        /// digits of other scripts; an empty string yields true, so callers test the length first.
        /// </summary>
        private bool Nur_Zahlen(string t)
        {
            for (int i = 0; i < t.Length; ++i)
            {
                if (!char.IsDigit(t, i))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Writes all pending inserts, edits and deletes of Geburts, then reloads the table and
        /// updates MaxRows and the count label.
        /// </summary>
        private void fp_speichern()
        {
            // A new builder is attached to da on each call; Update takes its INSERT, UPDATE and
            // DELETE commands from it, with bracket-quoted names.
            OleDbCommandBuilder oleDbCommandBuilder = new OleDbCommandBuilder(this.da)        ;
            oleDbCommandBuilder.QuotePrefix = "[";
            oleDbCommandBuilder.QuoteSuffix = "]";
            // Ends the edit of the current row, whose changed cells are otherwise not yet in the table.
            this.source1.EndEdit();
            this.da.Update(this.ds, "Geburts");
            // Clearing and refilling replaces the rows with what the database now holds, and the
            // bound grid follows through the view.
            this.ds.Tables["Geburts"].Clear();
            this.da.Fill(this.ds, "Geburts");
            int count = this.ds.Tables["Geburts"].Rows.Count;
            this.MaxRows = count;
            this.l_Datenbank.Text = "Datensätze der Datenkank : " + count;
        }

        /// <summary>
        /// Checks only GebDatum cells: the text must be 10 characters long, with a year of at least
        /// 100 in characters 7 to 10; 24.12.1985 passes, while 24.12.85 and 01.01.0099 fail. Day
        /// and month are left to the grid's own conversion.
        /// </summary>
        private void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (this.dataGridView1.Columns[e.ColumnIndex].Name != "GebDatum")
                return;
            // Mono hands the parsed date in e.FormattedValue; the check is on the text as typed.
            string formattedValue = this.dataGridView1[e.ColumnIndex, e.RowIndex].EditedFormattedValue.ToString();
            // Nur_Zahlen runs before Convert.ToInt32, so the conversion only ever sees four
            // digits, which cannot overflow.
            if (!(formattedValue == string.Empty) && formattedValue.Length == 10 &&                this.Nur_Zahlen(formattedValue.Substring(6, 4)) && Convert.ToInt32(formattedValue.Substring(6, 4)) >= 100)
                return;
            MessageBox.Show("Bitte geben Sie ein gültiges Datum ein!\nDas Datum muss im Bereich\n01.01.0100 bis 01.01.10000\nliegen!", "Ungültiges Datum", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            // Cancelling keeps the cell in edit mode until a valid date is typed.
            e.Cancel = true;
        }

        /// <summary>
        /// When disposing is true, disposes the component container first; the finally makes the
        /// form's own dispose run even if that step throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
                base.Dispose(false);
        }
    }
}
