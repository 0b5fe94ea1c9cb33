using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalveDor
{
    public partial class F_Anzeige : Form
    {
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(F_Anzeige));
            this.l_Datum = new Label();
            this.l_Vorname = new Label();
            this.l_Tel = new Label();
            this.l_Geboren = new Label();
            this.l_Strasse = new Label();
            this.l_Ort = new Label();
            this.menuStrip1 = new MenuStrip();
            this.einstellungenToolStripMenuItem = new ToolStripMenuItem();
            this.l_Geburtstag = new Label();
            this.b_vor = new Button();
            this.b_Ende = new Button();
            this.l_Geburtstag1 = new Label();
            this.b_zurueck = new Button();
            this.l_Datensatz = new Label();
            this.l_Einstell = new Label();
            this.l_Nachname = new Label();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();

            // l_Datum
            this.l_Datum.Font = new Font("Times New Roman", 19.8f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.l_Datum.ForeColor = Color.Blue;
            this.l_Datum.Location = new Point(0, 28);
            this.l_Datum.Name = "l_Datum";
            this.l_Datum.Size = new Size(591, 56);
            this.l_Datum.TabIndex = 0;
            this.l_Datum.Text = "Heute ist Sonntag, der 07.08.2011";
            this.l_Datum.TextAlign = ContentAlignment.MiddleCenter;

            // l_Vorname
            this.l_Vorname.Font = new Font("Times New Roman", 19.8f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.l_Vorname.ForeColor = Color.Black;
            this.l_Vorname.Location = new Point(0, 84);
            this.l_Vorname.Name = "l_Vorname";
            this.l_Vorname.Size = new Size(589, 44);
            this.l_Vorname.TabIndex = 1;
            this.l_Vorname.Text = "Vorname";
            this.l_Vorname.TextAlign = ContentAlignment.MiddleCenter;

            // l_Tel
            this.l_Tel.Font = new Font("Times New Roman", 13.8f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.l_Tel.ForeColor = Color.Black;
            this.l_Tel.Location = new Point(0, 210);
            this.l_Tel.Name = "l_Tel";
            this.l_Tel.Size = new Size(589, 35);
            this.l_Tel.TabIndex = 3;
            this.l_Tel.Text = "Tel.: 01111 / 77777";
            this.l_Tel.TextAlign = ContentAlignment.MiddleCenter;

            // l_Geboren
            this.l_Geboren.Font = new Font("Times New Roman", 16.2f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.l_Geboren.ForeColor = Color.Red;
            this.l_Geboren.Location = new Point(0, 173);
            this.l_Geboren.Name = "l_Geboren";
            this.l_Geboren.Size = new Size(589, 35);
            this.l_Geboren.TabIndex = 4;
            this.l_Geboren.Text = "Geboren am: Mittwoch, den 09.08.1994";
            this.l_Geboren.TextAlign = ContentAlignment.MiddleCenter;

            // l_Strasse
            this.l_Strasse.Font = new Font("Times New Roman", 13.8f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.l_Strasse.ForeColor = Color.Black;
            this.l_Strasse.Location = new Point(0, 245);
            this.l_Strasse.Name = "l_Strasse";
            this.l_Strasse.Size = new Size(589, 35);
            this.l_Strasse.TabIndex = 5;
            this.l_Strasse.Text = "Straße";
            this.l_Strasse.TextAlign = ContentAlignment.MiddleCenter;

            // l_Ort
            this.l_Ort.Font = new Font("Times New Roman", 13.8f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.l_Ort.ForeColor = Color.Black;
            this.l_Ort.Location = new Point(0, 280);
            this.l_Ort.Name = "l_Ort";
            this.l_Ort.Size = new Size(589, 35);
            this.l_Ort.TabIndex = 6;
            this.l_Ort.Text = "Plz Ort";
            this.l_Ort.TextAlign = ContentAlignment.MiddleCenter;

            // menuStrip1
            this.menuStrip1.Items.AddRange(new ToolStripItem[] { this.einstellungenToolStripMenuItem });
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(591, 28);
            this.menuStrip1.TabIndex = 7;
            this.menuStrip1.Text = "menuStrip1";

            // einstellungenToolStripMenuItem
            this.einstellungenToolStripMenuItem.Name = "einstellungenToolStripMenuItem";
            this.einstellungenToolStripMenuItem.Size = new Size(109, 24);
            this.einstellungenToolStripMenuItem.Text = "Einstellungen";
            this.einstellungenToolStripMenuItem.Click += new EventHandler(this.einstellungenToolStripMenuItem_Click);

            // l_Geburtstag
            this.l_Geburtstag.Font = new Font("Times New Roman", 16.2f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.l_Geburtstag.ForeColor = Color.Green;
            this.l_Geburtstag.Location = new Point(0, 325);
            this.l_Geburtstag.Name = "l_Geburtstag";
            this.l_Geburtstag.Size = new Size(589, 35);
            this.l_Geburtstag.TabIndex = 8;
            this.l_Geburtstag.Text = "hat am: Dienstag, den 09.08.2011";
            this.l_Geburtstag.TextAlign = ContentAlignment.MiddleCenter;

            // b_vor
            this.b_vor.Font = new Font("Arial Narrow", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.b_vor.Location = new Point(212, 417);
            this.b_vor.Name = "b_vor";
            this.b_vor.Size = new Size(148, 42);
            this.b_vor.TabIndex = 2;
            this.b_vor.Text = "Vor";
            this.b_vor.UseVisualStyleBackColor = true;
            this.b_vor.Click += new EventHandler(this.b_vor_Click);

            // b_Ende
            this.b_Ende.Font = new Font("Arial Narrow", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.b_Ende.Location = new Point(409, 417);
            this.b_Ende.Name = "b_Ende";
            this.b_Ende.Size = new Size(156, 42);
            this.b_Ende.TabIndex = 0;
            this.b_Ende.Text = "Ende";
            this.b_Ende.UseVisualStyleBackColor = true;
            this.b_Ende.Click += new EventHandler(this.b_Ende_Click);

            // l_Geburtstag1
            this.l_Geburtstag1.Font = new Font("Times New Roman", 16.2f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.l_Geburtstag1.ForeColor = Color.Green;
            this.l_Geburtstag1.Location = new Point(0, 360);
            this.l_Geburtstag1.Name = "l_Geburtstag1";
            this.l_Geburtstag1.Size = new Size(589, 35);
            this.l_Geburtstag1.TabIndex = 11;
            this.l_Geburtstag1.Text = "Geburtstag und wird 17 Jahre alt!";
            this.l_Geburtstag1.TextAlign = ContentAlignment.MiddleCenter;

            // b_zurueck
            this.b_zurueck.Font = new Font("Arial Narrow", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.b_zurueck.Location = new Point(25, 417);
            this.b_zurueck.Name = "b_zurueck";
            this.b_zurueck.Size = new Size(142, 42);
            this.b_zurueck.TabIndex = 1;
            this.b_zurueck.Text = "Zurück";
            this.b_zurueck.UseVisualStyleBackColor = true;
            this.b_zurueck.Click += new EventHandler(this.b_zurueck_Click);

            // l_Datensatz
            this.l_Datensatz.Font = new Font("Times New Roman", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.l_Datensatz.ForeColor = Color.Black;
            this.l_Datensatz.Location = new Point(2, 462);
            this.l_Datensatz.Name = "l_Datensatz";
            this.l_Datensatz.Size = new Size(165, 35);
            this.l_Datensatz.TabIndex = 13;
            this.l_Datensatz.Text = "Satz 1/1";
            this.l_Datensatz.TextAlign = ContentAlignment.MiddleLeft;

            // l_Einstell
            this.l_Einstell.Font = new Font("Times New Roman", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.l_Einstell.ForeColor = Color.Black;
            this.l_Einstell.Location = new Point(169, 462);
            this.l_Einstell.Name = "l_Einstell";
            this.l_Einstell.Size = new Size(417, 35);
            this.l_Einstell.TabIndex = 14;
            this.l_Einstell.Text = "Vor/nach Geburtstag suchen (Tage): 3/3";
            this.l_Einstell.TextAlign = ContentAlignment.MiddleRight;

            // l_Nachname
            this.l_Nachname.Font = new Font("Times New Roman", 19.8f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.l_Nachname.ForeColor = Color.Black;
            this.l_Nachname.Location = new Point(0, 128);
            this.l_Nachname.Name = "l_Nachname";
            this.l_Nachname.Size = new Size(589, 44);
            this.l_Nachname.TabIndex = 15;
            this.l_Nachname.Text = "Nachname";
            this.l_Nachname.TextAlign = ContentAlignment.MiddleCenter;

            // Form
            this.AutoScaleDimensions = new SizeF(8f, 16f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(591, 498);
            this.Controls.Add(this.l_Nachname);
            this.Controls.Add(this.l_Einstell);
            this.Controls.Add(this.l_Datensatz);
            this.Controls.Add(this.b_zurueck);
            this.Controls.Add(this.l_Geburtstag1);
            this.Controls.Add(this.b_Ende);
            this.Controls.Add(this.b_vor);
            this.Controls.Add(this.l_Geburtstag);
            this.Controls.Add(this.l_Ort);
            this.Controls.Add(this.l_Strasse);
            this.Controls.Add(this.l_Geboren);
            this.Controls.Add(this.l_Tel);
            this.Controls.Add(this.l_Vorname);
            this.Controls.Add(this.l_Datum);
            this.Controls.Add(this.menuStrip1);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "F_Anzeige";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Geburtstagsprogramm V2.0 (C) GarsaTra 2011";
            this.MouseWheel += new MouseEventHandler(this.F_Anzeige_MouseWheel);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label l_Datum;

        private Label l_Vorname;

        private Label l_Tel;

        private Label l_Geboren;

        private Label l_Strasse;

        private Label l_Ort;

        private MenuStrip menuStrip1;

        private ToolStripMenuItem einstellungenToolStripMenuItem;

        private Label l_Geburtstag;

        private Button b_vor;

        private Button b_Ende;

        private Label l_Geburtstag1;

        private Button b_zurueck;

        private Label l_Datensatz;

        private Label l_Einstell;

        private Label l_Nachname;

        private IContainer components = null;
    }
}
