/*
 * Runs one betting session in a form. The init group's inputs are parsed into the manag object and
 * one grid row is created per event. ricalcola_f then reads the Quota column back into manag to
 * show the total yield and the next stake. Each outcome picked in the Esito column updates the
 * counters Ev_disputati and Ev_presi, the bankroll and the next stake, and opens only the
 * following row's Esito cell. Correggi steps one outcome back, Reset clears everything, and the
 * two up-downs resize the plan. salva appends each row and a header as encrypted MM elements, and
 * apri restores them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace MM_Diff
{
    /// <summary>
    /// The code treats row index Ev_disputati as the next event to play and the rows above it as
    /// played, so the grid and the manag counters must always change together.
    /// </summary>
    public class MM_singolo : Form
    {
        private IContainer components;
        /// <summary>
        /// Enabled only while a session is on screen, from avvia_f or apri until reset_f.
        /// </summary>
        private GroupBox grpb_azioni;
        /// <summary>
        /// Read-only counter texts, rebuilt from Ev_disputati and Ev_presi after outcomes and
        /// undos.
        /// </summary>
        private TextBox txtPersi;
        private TextBox txtPresi;
        private Label lbl_ev_tot_mod;
        /// <summary>
        /// Read-only, so the user changes it only by arrow steps. Its ValueChanged listener is
        /// attached only once a session exists.
        /// </summary>
        private NumericUpDown numUD_tot;
        private Label lbl_ev_att_mod;
        private NumericUpDown numUD_attesi;
        private Button butt_reset;
        private Button butt_correct;
        private Button butt_ricalcola;
        private Label lbl_resa;
        private TextBox txt_resa;
        private DataGridView dataGridView1;
        private GroupBox grpb_init;
        private TextBox txt_quotamedia;
        private RadioButton rb_quotediv;
        private RadioButton rb_quoteug;
        private Button butt_avvia;
        private TextBox txt_cassainiz;
        private Label lbl_ev_attesi;
        private TextBox txt_ev_tot;
        private Label lbl_ev_tot;
        private TextBox txt_ev_attesi;
        private Label lbl_cassa_iniz;
        /// <summary>
        /// Column order fixes the cell indexes used throughout: 0 number, 1 description, 2 odd, 3
        /// outcome, 4 stake, 5 return, 6 bankroll.
        /// </summary>
        private DataGridViewTextBoxColumn Event;
        private DataGridViewTextBoxColumn Descrizione;
        private DataGridViewTextBoxColumn Quota;
        /// <summary>
        /// The code compares the chosen item literally with "Vinta", "Persa" and the empty string.
        /// </summary>
        private DataGridViewComboBoxColumn Esito;
        private DataGridViewTextBoxColumn Puntata;
        private DataGridViewTextBoxColumn Vincita;
        private DataGridViewTextBoxColumn Cass;

        /// <summary>
        /// Standard designer disposal: contained components are released only on an explicit
        /// dispose, then the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout with the grid hidden and both up-downs disabled with a maximum of
        /// 2000. Number, Esito, stake, return and bankroll columns are read-only, so only
        /// Descrizione and Quota are typed freely; the code opens single Esito cells by setting
        /// their ReadOnly to false.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpb_azioni = new System.Windows.Forms.GroupBox();
            this.txtPersi = new System.Windows.Forms.TextBox();
            this.txtPresi = new System.Windows.Forms.TextBox();
            this.lbl_ev_tot_mod = new System.Windows.Forms.Label();
            this.numUD_tot = new System.Windows.Forms.NumericUpDown();
            this.lbl_ev_att_mod = new System.Windows.Forms.Label();
            this.numUD_attesi = new System.Windows.Forms.NumericUpDown();
            this.butt_reset = new System.Windows.Forms.Button();
            this.butt_correct = new System.Windows.Forms.Button();
            this.butt_ricalcola = new System.Windows.Forms.Button();
            this.lbl_resa = new System.Windows.Forms.Label();
            this.txt_resa = new System.Windows.Forms.TextBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Event = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Descrizione = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Quota = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Esito = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Puntata = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Vincita = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Cass = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grpb_init = new System.Windows.Forms.GroupBox();
            this.txt_quotamedia = new System.Windows.Forms.TextBox();
            this.rb_quotediv = new System.Windows.Forms.RadioButton();
            this.rb_quoteug = new System.Windows.Forms.RadioButton();
            this.butt_avvia = new System.Windows.Forms.Button();
            this.txt_cassainiz = new System.Windows.Forms.TextBox();
            this.lbl_ev_attesi = new System.Windows.Forms.Label();
            this.txt_ev_tot = new System.Windows.Forms.TextBox();
            this.lbl_ev_tot = new System.Windows.Forms.Label();
            this.txt_ev_attesi = new System.Windows.Forms.TextBox();
            this.lbl_cassa_iniz = new System.Windows.Forms.Label();
            this.grpb_azioni.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUD_tot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUD_attesi)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.grpb_init.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpb_azioni
            // 
            this.grpb_azioni.Controls.Add(this.txtPersi);
            this.grpb_azioni.Controls.Add(this.txtPresi);
            this.grpb_azioni.Controls.Add(this.lbl_ev_tot_mod);
            this.grpb_azioni.Controls.Add(this.numUD_tot);
            this.grpb_azioni.Controls.Add(this.lbl_ev_att_mod);
            this.grpb_azioni.Controls.Add(this.numUD_attesi);
            this.grpb_azioni.Controls.Add(this.butt_reset);
            this.grpb_azioni.Controls.Add(this.butt_correct);
            this.grpb_azioni.Controls.Add(this.butt_ricalcola);
            this.grpb_azioni.Controls.Add(this.lbl_resa);
            this.grpb_azioni.Controls.Add(this.txt_resa);
            this.grpb_azioni.Location = new System.Drawing.Point(296, 9);
            this.grpb_azioni.Name = "grpb_azioni";
            this.grpb_azioni.Size = new System.Drawing.Size(365, 144);
            this.grpb_azioni.TabIndex = 13;
            this.grpb_azioni.TabStop = false;
            this.grpb_azioni.Text = "Azioni";
            // 
            // txtPersi
            // 
            this.txtPersi.BackColor = System.Drawing.Color.Orange;
            this.txtPersi.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPersi.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtPersi.Location = new System.Drawing.Point(97, 107);
            this.txtPersi.Name = "txtPersi";
            this.txtPersi.ReadOnly = true;
            this.txtPersi.Size = new System.Drawing.Size(85, 20);
            this.txtPersi.TabIndex = 15;
            this.txtPersi.Text = "Persi: ";
            // 
            // txtPresi
            // 
            this.txtPresi.BackColor = System.Drawing.Color.GreenYellow;
            this.txtPresi.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPresi.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtPresi.Location = new System.Drawing.Point(6, 107);
            this.txtPresi.Name = "txtPresi";
            this.txtPresi.ReadOnly = true;
            this.txtPresi.Size = new System.Drawing.Size(85, 20);
            this.txtPresi.TabIndex = 14;
            this.txtPresi.Text = "Vinti:";
            // 
            // lbl_ev_tot_mod
            // 
            this.lbl_ev_tot_mod.AutoSize = true;
            this.lbl_ev_tot_mod.Location = new System.Drawing.Point(12, 49);
            this.lbl_ev_tot_mod.Name = "lbl_ev_tot_mod";
            this.lbl_ev_tot_mod.Size = new System.Drawing.Size(37, 13);
            this.lbl_ev_tot_mod.TabIndex = 13;
            this.lbl_ev_tot_mod.Text = "Eventi";
            // 
            // numUD_tot
            // 
            this.numUD_tot.BackColor = System.Drawing.SystemColors.Window;
            this.numUD_tot.Enabled = false;
            this.numUD_tot.Location = new System.Drawing.Point(105, 46);
            this.numUD_tot.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numUD_tot.Name = "numUD_tot";
            this.numUD_tot.ReadOnly = true;
            this.numUD_tot.Size = new System.Drawing.Size(77, 20);
            this.numUD_tot.TabIndex = 12;
            // 
            // lbl_ev_att_mod
            // 
            this.lbl_ev_att_mod.AutoSize = true;
            this.lbl_ev_att_mod.Location = new System.Drawing.Point(12, 75);
            this.lbl_ev_att_mod.Name = "lbl_ev_att_mod";
            this.lbl_ev_att_mod.Size = new System.Drawing.Size(33, 13);
            this.lbl_ev_att_mod.TabIndex = 11;
            this.lbl_ev_att_mod.Text = "Attesi";
            // 
            // numUD_attesi
            // 
            this.numUD_attesi.BackColor = System.Drawing.SystemColors.Window;
            this.numUD_attesi.Enabled = false;
            this.numUD_attesi.Location = new System.Drawing.Point(105, 72);
            this.numUD_attesi.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numUD_attesi.Name = "numUD_attesi";
            this.numUD_attesi.ReadOnly = true;
            this.numUD_attesi.Size = new System.Drawing.Size(77, 20);
            this.numUD_attesi.TabIndex = 10;
            // 
            // butt_reset
            // 
            this.butt_reset.Location = new System.Drawing.Point(257, 79);
            this.butt_reset.Name = "butt_reset";
            this.butt_reset.Size = new System.Drawing.Size(102, 24);
            this.butt_reset.TabIndex = 9;
            this.butt_reset.Text = "Reset";
            this.butt_reset.UseVisualStyleBackColor = true;
            this.butt_reset.Click += new System.EventHandler(this.butt_reset_Click);
            // 
            // butt_correct
            // 
            this.butt_correct.Location = new System.Drawing.Point(257, 49);
            this.butt_correct.Name = "butt_correct";
            this.butt_correct.Size = new System.Drawing.Size(102, 24);
            this.butt_correct.TabIndex = 8;
            this.butt_correct.Text = "Correggi";
            this.butt_correct.UseVisualStyleBackColor = true;
            this.butt_correct.Click += new System.EventHandler(this.butt_correct_Click);
            // 
            // butt_ricalcola
            // 
            this.butt_ricalcola.Location = new System.Drawing.Point(257, 17);
            this.butt_ricalcola.Name = "butt_ricalcola";
            this.butt_ricalcola.Size = new System.Drawing.Size(102, 24);
            this.butt_ricalcola.TabIndex = 7;
            this.butt_ricalcola.Text = "Calcola";
            this.butt_ricalcola.UseVisualStyleBackColor = true;
            this.butt_ricalcola.Click += new System.EventHandler(this.butt_ricalcola_Click);
            // 
            // lbl_resa
            // 
            this.lbl_resa.AutoSize = true;
            this.lbl_resa.Location = new System.Drawing.Point(12, 22);
            this.lbl_resa.Name = "lbl_resa";
            this.lbl_resa.Size = new System.Drawing.Size(61, 13);
            this.lbl_resa.TabIndex = 4;
            this.lbl_resa.Text = "Resa totale";
            // 
            // txt_resa
            // 
            this.txt_resa.BackColor = System.Drawing.SystemColors.Window;
            this.txt_resa.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_resa.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txt_resa.Location = new System.Drawing.Point(105, 19);
            this.txt_resa.Name = "txt_resa";
            this.txt_resa.ReadOnly = true;
            this.txt_resa.Size = new System.Drawing.Size(77, 20);
            this.txt_resa.TabIndex = 0;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Event,
            this.Descrizione,
            this.Quota,
            this.Esito,
            this.Puntata,
            this.Vincita,
            this.Cass});
            this.dataGridView1.Location = new System.Drawing.Point(12, 170);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersWidth = 5;
            this.dataGridView1.Size = new System.Drawing.Size(652, 293);
            this.dataGridView1.TabIndex = 12;
            this.dataGridView1.Visible = false;
            this.dataGridView1.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridView1_CellBeginEdit);
            this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            // 
            // Event
            // 
            this.Event.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Event.HeaderText = "N° Evento";
            this.Event.Name = "Event";
            this.Event.ReadOnly = true;
            this.Event.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Event.Width = 62;
            // 
            // Descrizione
            // 
            this.Descrizione.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Descrizione.HeaderText = "Descrizione";
            this.Descrizione.Name = "Descrizione";
            this.Descrizione.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Descrizione.Width = 275;
            // 
            // Quota
            // 
            this.Quota.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Quota.HeaderText = "Quota";
            this.Quota.Name = "Quota";
            this.Quota.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Quota.Width = 50;
            // 
            // Esito
            // 
            this.Esito.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Esito.HeaderText = "Esito";
            this.Esito.Items.AddRange(new object[] {
            "",
            "Vinta",
            "Persa"});
            this.Esito.Name = "Esito";
            this.Esito.ReadOnly = true;
            this.Esito.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Esito.Width = 60;
            // 
            // Puntata
            // 
            this.Puntata.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Puntata.HeaderText = "Puntata";
            this.Puntata.Name = "Puntata";
            this.Puntata.ReadOnly = true;
            this.Puntata.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Puntata.Width = 60;
            // 
            // Vincita
            // 
            this.Vincita.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Vincita.HeaderText = "Vincita";
            this.Vincita.Name = "Vincita";
            this.Vincita.ReadOnly = true;
            this.Vincita.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Vincita.Width = 60;
            // 
            // Cass
            // 
            this.Cass.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Cass.HeaderText = "Cassa";
            this.Cass.Name = "Cass";
            this.Cass.ReadOnly = true;
            this.Cass.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Cass.Width = 60;
            // 
            // grpb_init
            // 
            this.grpb_init.Controls.Add(this.txt_quotamedia);
            this.grpb_init.Controls.Add(this.rb_quotediv);
            this.grpb_init.Controls.Add(this.rb_quoteug);
            this.grpb_init.Controls.Add(this.butt_avvia);
            this.grpb_init.Controls.Add(this.txt_cassainiz);
            this.grpb_init.Controls.Add(this.lbl_ev_attesi);
            this.grpb_init.Controls.Add(this.txt_ev_tot);
            this.grpb_init.Controls.Add(this.lbl_ev_tot);
            this.grpb_init.Controls.Add(this.txt_ev_attesi);
            this.grpb_init.Controls.Add(this.lbl_cassa_iniz);
            this.grpb_init.Location = new System.Drawing.Point(12, 9);
            this.grpb_init.Name = "grpb_init";
            this.grpb_init.Size = new System.Drawing.Size(278, 144);
            this.grpb_init.TabIndex = 11;
            this.grpb_init.TabStop = false;
            this.grpb_init.Text = "Impostazioni iniziali";
            // 
            // txt_quotamedia
            // 
            this.txt_quotamedia.Enabled = false;
            this.txt_quotamedia.Location = new System.Drawing.Point(207, 46);
            this.txt_quotamedia.Name = "txt_quotamedia";
            this.txt_quotamedia.Size = new System.Drawing.Size(59, 20);
            this.txt_quotamedia.TabIndex = 9;
            // 
            // rb_quotediv
            // 
            this.rb_quotediv.AutoSize = true;
            this.rb_quotediv.Location = new System.Drawing.Point(151, 75);
            this.rb_quotediv.Name = "rb_quotediv";
            this.rb_quotediv.Size = new System.Drawing.Size(121, 17);
            this.rb_quotediv.TabIndex = 8;
            this.rb_quotediv.TabStop = true;
            this.rb_quotediv.Text = "Quote iniziali diverse";
            this.rb_quotediv.UseVisualStyleBackColor = true;
            this.rb_quotediv.CheckedChanged += new System.EventHandler(this.rb_quotediv_CheckedChanged);
            // 
            // rb_quoteug
            // 
            this.rb_quoteug.AutoSize = true;
            this.rb_quoteug.Location = new System.Drawing.Point(151, 23);
            this.rb_quoteug.Name = "rb_quoteug";
            this.rb_quoteug.Size = new System.Drawing.Size(115, 17);
            this.rb_quoteug.TabIndex = 7;
            this.rb_quoteug.TabStop = true;
            this.rb_quoteug.Text = "Quote iniziali uguali";
            this.rb_quoteug.UseVisualStyleBackColor = true;
            this.rb_quoteug.CheckedChanged += new System.EventHandler(this.rb_quoteug_CheckedChanged);
            // 
            // butt_avvia
            // 
            this.butt_avvia.Location = new System.Drawing.Point(16, 98);
            this.butt_avvia.Name = "butt_avvia";
            this.butt_avvia.Size = new System.Drawing.Size(250, 37);
            this.butt_avvia.TabIndex = 6;
            this.butt_avvia.Text = "Avvia";
            this.butt_avvia.UseVisualStyleBackColor = true;
            this.butt_avvia.Click += new System.EventHandler(this.butt_avvia_Click);
            // 
            // txt_cassainiz
            // 
            this.txt_cassainiz.Location = new System.Drawing.Point(78, 20);
            this.txt_cassainiz.Name = "txt_cassainiz";
            this.txt_cassainiz.Size = new System.Drawing.Size(67, 20);
            this.txt_cassainiz.TabIndex = 0;
            // 
            // lbl_ev_attesi
            // 
            this.lbl_ev_attesi.AutoSize = true;
            this.lbl_ev_attesi.Location = new System.Drawing.Point(13, 75);
            this.lbl_ev_attesi.Name = "lbl_ev_attesi";
            this.lbl_ev_attesi.Size = new System.Drawing.Size(33, 13);
            this.lbl_ev_attesi.TabIndex = 5;
            this.lbl_ev_attesi.Text = "Attesi";
            // 
            // txt_ev_tot
            // 
            this.txt_ev_tot.Location = new System.Drawing.Point(78, 46);
            this.txt_ev_tot.Name = "txt_ev_tot";
            this.txt_ev_tot.Size = new System.Drawing.Size(67, 20);
            this.txt_ev_tot.TabIndex = 1;
            // 
            // lbl_ev_tot
            // 
            this.lbl_ev_tot.AutoSize = true;
            this.lbl_ev_tot.Location = new System.Drawing.Point(13, 49);
            this.lbl_ev_tot.Name = "lbl_ev_tot";
            this.lbl_ev_tot.Size = new System.Drawing.Size(37, 13);
            this.lbl_ev_tot.TabIndex = 4;
            this.lbl_ev_tot.Text = "Eventi";
            // 
            // txt_ev_attesi
            // 
            this.txt_ev_attesi.Location = new System.Drawing.Point(78, 72);
            this.txt_ev_attesi.Name = "txt_ev_attesi";
            this.txt_ev_attesi.Size = new System.Drawing.Size(67, 20);
            this.txt_ev_attesi.TabIndex = 2;
            // 
            // lbl_cassa_iniz
            // 
            this.lbl_cassa_iniz.AutoSize = true;
            this.lbl_cassa_iniz.Location = new System.Drawing.Point(13, 23);
            this.lbl_cassa_iniz.Name = "lbl_cassa_iniz";
            this.lbl_cassa_iniz.Size = new System.Drawing.Size(36, 13);
            this.lbl_cassa_iniz.TabIndex = 3;
            this.lbl_cassa_iniz.Text = "Cassa";
            // 
            // MM_singolo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(676, 472);
            this.Controls.Add(this.grpb_azioni);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.grpb_init);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MM_singolo";
            this.Text = "MM_singolo";
            this.TransparencyKey = System.Drawing.SystemColors.Window;
            this.grpb_azioni.ResumeLayout(false);
            this.grpb_azioni.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUD_tot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUD_attesi)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.grpb_init.ResumeLayout(false);
            this.grpb_init.PerformLayout();
            this.ResumeLayout(false);

        }
        

        /// <summary>
        /// Starts with zeros; avvia_f or apri fill it before any calculation, and reset_f zeroes it
        /// again.
        /// </summary>
        private MM manag=new MM(0,0,0,0,0d,0d,0d);
        public MM_singolo()
        {
            InitializeComponent();
            // Mono edits no cell of a read-only column, so the Esito column stays editable and
            // each new row's Esito starts closed instead, as the column left it.
            Esito.ReadOnly = false;
            dataGridView1.RowsAdded += (s, e) => { for (int i = e.RowIndex; i < e.RowIndex + e.RowCount; i++) dataGridView1.Rows[i].Cells[3].ReadOnly = true; };
            // Actions stay off until a session has been built.
            grpb_azioni.Enabled = false;
        }

        private void butt_avvia_Click(object sender, EventArgs e)
        {
            avvia_f();
        }

        /// <summary>
        /// Parses and checks the inputs, then builds the rows. Any conversion error or broken rule
        /// shows the same message and returns before the grid is touched.
        /// </summary>
        private void avvia_f()
        {
            try
            {
                //prendo i dati iniziali in input
                string scambio = txt_cassainiz.Text;
                if (txt_cassainiz.Text.Contains("."))
                {
                    scambio = txt_cassainiz.Text.Replace(".", ",");
                }
                // Starting and running bankroll begin equal; correct_f restores Cassa_rimanente
                // from Cassa when every outcome is undone.
                manag.Cassa_rimanente = manag.Cassa = Convert.ToDouble(scambio);

                manag.Ev_tot = Convert.ToInt32(txt_ev_tot.Text);
                manag.Ev_attesi = Convert.ToInt32(txt_ev_attesi.Text);
                // Only in equal-odds mode is the common odd read. Otherwise Quota_media_init keeps
                // its old value and the Quota cells are left for the user.
                if (rb_quoteug.Checked)
                {
                    scambio = txt_quotamedia.Text;
                    if (scambio.Contains("."))
                    {
                        scambio = txt_quotamedia.Text.Replace(".", ",");
                    }
                    manag.Quota_media_init = Convert.ToDouble(scambio);
                }
            }
            catch
            {
                // A failed conversion lands here with the values converted before it already
                // stored in manag; the grid is still unchanged.
                MessageBox.Show("I valori in ingresso non sono corretti");
                return;
            }
            // Requires expected wins not above the event count and at least two events: 5 events
            // with 6 expected wins, or a single event, is refused.
            if (manag.Ev_attesi > manag.Ev_tot || manag.Ev_tot < 2)
            {
                MessageBox.Show("I valori in ingresso non sono corretti");
                return;
            }
            // Zero expected wins is refused with its own message.
            if(manag.Ev_attesi==0)
            {
                MessageBox.Show("Se non giochi non vinci");
                return;
            }

            //preparazione DataGridView
            manag.alloca_quote(manag.Ev_tot);
            // Adds Ev_tot rows in one call; the grid is empty here because it starts empty and
            // reset_f removes every row. alloca_quote just above gets the same count before the
            // loop stores an odd per index.
            dataGridView1.Rows.Add(manag.Ev_tot);
            for (int i = 0; i < manag.Ev_tot; i++)
            {
                //riempimento prima colonna
                dataGridView1.Rows[i].Cells[0].Value = (i+1).ToString();

                // In equal-odds mode every row gets the same odd in both its Quota cell and manag.
                // In the other mode the Quota cells stay empty until the user types them and
                // presses Calcola.
                if (rb_quoteug.Checked)
                {
                    //metto quote in datagridview:
                    dataGridView1.Rows[i].Cells[2].Value = manag.Quota_media_init.ToString();
                    manag.riempi_quote(manag.Quota_media_init, i);
                }
            }
            // The init group locks so the inputs can't change under a running session; only the
            // up-downs resize it.
            dataGridView1.Visible = true;
            grpb_init.Enabled = false;
            grpb_azioni.Enabled = true;

            //setto i numericUD
            numUD_attesi.Value = manag.Ev_attesi;
            numUD_attesi.Enabled = true;
            // Listeners are attached only after Value is set, so filling the up-downs doesn't run
            // their clamping and recalculation. reset_f detaches them, keeping one subscription
            // per session.
            numUD_attesi.ValueChanged+=new EventHandler(numUD_attesi_ValueChanged);
            numUD_tot.Value = manag.Ev_tot;
            numUD_tot.Enabled = true;
            numUD_tot.ValueChanged+=new EventHandler(numUD_tot_ValueChanged);

            // With equal odds every row is already filled, so yield and first stake are computed
            // at once; otherwise the user presses Calcola after entering the odds.
            if (rb_quoteug.Checked)
            {
                //ricalcolo la matrice della resa
                ricalcola_f();
            }
        }

        /// <summary>
        /// Enables the common-odd box that avvia_f reads when this button is checked.
        /// </summary>
        private void rb_quoteug_CheckedChanged(object sender, EventArgs e)
        {
            //abilito la textbox della quota media
            txt_quotamedia.Enabled = true;
        }

        /// <summary>
        /// Disables the box; avvia_f ignores it unless rb_quoteug is checked.
        /// </summary>
        private void rb_quotediv_CheckedChanged(object sender, EventArgs e)
        {
            //disabilito la textbox della quota media
            txt_quotamedia.Enabled = false;
        }

        private void butt_ricalcola_Click(object sender, EventArgs e)
        {
            ricalcola_f();
        }

        /// <summary>
        /// Reloads every odd from the Quota column into manag. It then shows the yield and writes
        /// the stake for row Ev_disputati, the next unplayed row, if there is one. It runs on
        /// Calcola, after a Quota edit, after each accepted up-down change and at the end of apri.
        /// </summary>
        private void ricalcola_f()
        {
            for (int i = 0; i < manag.Ev_tot; i++)
            {

                // The cell value is cast to string. A null or non-string value throws, and the
                // general catch returns early, so yield and stake are not updated. Text such as
                // abc raises FormatException instead: its message is shown, the loop moves on, and
                // manag keeps its previous odd for that index.
                try
                {
                    //mi prendo le quote
                    string scambio = (string)dataGridView1.Rows[i].Cells[2].Value;
                    if (scambio.Contains("."))
                    {
                        scambio = scambio.Replace(".", ",");
                    }
                    manag.riempi_quote(Convert.ToDouble(scambio), i);
                }
                catch (FormatException exception)
                {
                    MessageBox.Show(exception.Message);
                }
                
                catch
                {
                    return;
                }
            }

           //scrivo la resa in textbox per quota media
            txt_resa.Text = manag.calcola_matrice(manag.Ev_tot, manag.Ev_attesi).ToString();

            //scrivo la prima puntata, se resta una riga da giocare
            if (manag.Ev_disputati < dataGridView1.Rows.Count)
            {
                dataGridView1.Rows[manag.Ev_disputati].Cells[4].Value = manag.calcola_puntata(manag.Ev_disputati).ToString();
            }

            //riabilito possibilità scelta primo evento:
            if (manag.Ev_disputati == 0)
            {
                // Row 0's Esito is opened only here. In different-odds mode the first outcome can
                // therefore be entered only after Calcola.
                dataGridView1.Rows[0].Cells[3].ReadOnly = false;
            }
        }

        private void butt_correct_Click(object sender, EventArgs e)
        {
            correct_f();
        }

        /// <summary>
        /// Undoes the last recorded outcome: the counters go back one event, that row reopens, what
        /// the outcome wrote is cleared, and the bankroll is restored. Nothing happens when no
        /// event has been played.
        /// </summary>
        private void correct_f()
        {
            //torno all'ultima giocata e posso risistemarla:
            if (manag.Ev_disputati == 0)
            {
                return;
            }

            // After the decrement Ev_disputati points at the last played row; a Vinta there also
            // takes one win back.
            manag.Ev_disputati--;
            if (dataGridView1.Rows[manag.Ev_disputati].Cells[3].Value.ToString() == "Vinta")
            {
                manag.Ev_presi--;
            }

            // This row's Quota and Esito reopen and the following row's Esito closes, so again
            // only one outcome can be entered. The bounds checks cover undoing the grid's last
            // row.
            dataGridView1.Rows[manag.Ev_disputati].Cells[2].ReadOnly = false;
            dataGridView1.Rows[manag.Ev_disputati].Cells[3].ReadOnly = false;
            if (manag.Ev_disputati + 1 < dataGridView1.Rows.Count)
            {
                dataGridView1.Rows[manag.Ev_disputati + 1].Cells[3].ReadOnly = true;
            }
            // Clears this row's Esito, colour, return and bankroll, and the next row's stake. This
            // row's own stake stays, so the outcome can be entered again at once.
            dataGridView1.Rows[manag.Ev_disputati].Cells[3].Value = "";
            dataGridView1.Rows[manag.Ev_disputati].Cells[3].Style.BackColor = Color.White;
            if(manag.Ev_disputati+1<dataGridView1.Rows.Count)
            {
                dataGridView1.Rows[manag.Ev_disputati + 1].Cells[4].Value = "";
            }
            dataGridView1.Rows[manag.Ev_disputati].Cells[5].Value = "";
            dataGridView1.Rows[manag.Ev_disputati].Cells[6].Value = "";
            // With every outcome undone, the bankroll returns to the start and row 0's Esito stays
            // closed until Calcola, whose ricalcola_f reopens it.
            if (manag.Ev_disputati == 0)
            {
                manag.Cassa_rimanente = manag.Cassa;
                dataGridView1.Rows[0].Cells[3].ReadOnly = true;
                MessageBox.Show("Premere calcola per riavviare il procedimento !");
            }
            else
            {
                manag.Cassa_rimanente = Convert.ToDouble(dataGridView1.Rows[manag.Ev_disputati - 1].Cells[6].Value);
            }
            // Losses are played minus won: 5 played with 2 won shows Persi: 3.
            txtPersi.Text = "Persi: " + (manag.Ev_disputati - manag.Ev_presi);
            txtPresi.Text = "Vinti: " + manag.Ev_presi;
        }

        private void butt_reset_Click(object sender, EventArgs e)
        {
            reset_f();
        }

        /// <summary>
        /// Returns the form to its start-up state: grid rows, inputs, radio buttons and every manag
        /// value. apri calls it first so a loaded session never mixes with the one on screen.
        /// </summary>
        private void reset_f()
        {
            //rimuovo righe in datagridview:
            for (int i = dataGridView1.Rows.Count - 1; i >= 0; i--)
            {
                // Removes from the last index down, so the indexes still to remove stay valid.
                // The grid's own count is used, since a refused start stores Ev_tot without rows.
                dataGridView1.Rows.RemoveAt(i);
            }
            txt_resa.Text = "";
            //riabilito tutto come all'avvio
            grpb_azioni.Enabled = false;
            grpb_init.Enabled = true;
            txt_ev_tot.Text = "";
            txt_ev_attesi.Text = "";
            txt_cassainiz.Text = "";
            txt_quotamedia.Text = "";
            rb_quoteug.Checked = false;
            txt_quotamedia.Enabled = false;
            rb_quotediv.Checked = false;
            // Counters and bankroll go back to the zeros the field was created with, before the
            // stored odds and table are released.
            manag.Ev_tot = 0;
            manag.Ev_attesi = 0;
            manag.Ev_disputati = 0;
            manag.Ev_presi = 0;
            manag.Cassa = 0;
            manag.Cassa_rimanente = 0d;
            manag.Quota_media_init = 0;
            manag.dealloca_quote();
            manag.dealloca_matrice();
            //tolgo gli ascoltatori:
            numUD_attesi.ValueChanged-=new EventHandler(numUD_attesi_ValueChanged);
            // Listeners are removed before the up-downs are zeroed, so those assignments don't run
            // the clamping handlers on cleared counters. Removing a handler that isn't attached
            // does nothing, which matters when apri resets a fresh form.
            numUD_tot.ValueChanged-=new EventHandler(numUD_tot_ValueChanged);
            //riazzero i numericUD a (0,0);
            numUD_tot.Value = 0;
            numUD_attesi.Value = 0;
            txtPersi.Text = "Persi: ";
            txtPresi.Text = "Vinti: ";
        }

        //variabile di selezione
        DataGridViewSelectedCellCollection cell_sel;
        /// <summary>
        /// Focuses the grid and keeps its selected cells when editing starts;
        /// fine_scrittura_cella_f treats cell_sel[0] as the cell that was edited.
        /// </summary>
        private void dataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            dataGridView1.Select();
            cell_sel = dataGridView1.SelectedCells;
        }

        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            fine_scrittura_cella_f();
        }

        /// <summary>
        /// Applies a finished edit. An Esito choice records the outcome of row Ev_disputati, and a
        /// Quota edit recomputes everything. A null value or the blank Esito item does nothing.
        /// </summary>
        private void fine_scrittura_cella_f()
        {
            string scambio;
            if (cell_sel[0].Value != null)
            {
                scambio = cell_sel[0].Value.ToString();
            }
            else
            {
                return;
            }

            //controllo che sono in colonna 3
            if (cell_sel[0].ColumnIndex == 3)
            {
                //controllo che sono vinta
                if (scambio == "Vinta")
                {
                    // A win moves both counters on; from here the played row is Ev_disputati − 1.
                    manag.Ev_disputati++;
                    manag.Ev_presi++;

                    //aggiorno quote:
                    double puntata_prec = Convert.ToDouble(dataGridView1.Rows[manag.Ev_disputati - 1].Cells[4].Value);
                    // The stake is read back from the Puntata cell, where it was written as text,
                    // and the odd from manag.
                    double quota_prec = manag.restituisci_quote(manag.Ev_disputati - 1);
                    // The bankroll gains the net profit, stake × (odd − 1), while Vincita shows
                    // the gross return, stake × odd. A stake of 10 at odd 2.5 adds 15 to the
                    // bankroll and shows 25.
                    manag.Cassa_rimanente += puntata_prec * (quota_prec - 1);
                    //metto cassa rimanente in celle
                    dataGridView1.Rows[manag.Ev_disputati - 1].Cells[5].Value = puntata_prec * quota_prec;
                    dataGridView1.Rows[manag.Ev_disputati - 1].Cells[6].Value = manag.Cassa_rimanente;


                    //controllo se devo continuare a giocare:
                    if (manag.Ev_presi < manag.Ev_attesi)
                    {
                        //metto in datagridview n-esima puntata
                        dataGridView1.Rows[manag.Ev_disputati].Cells[4].Value = manag.calcola_puntata(manag.Ev_disputati).ToString();
                    }
                    else
                    {
                        //finisco attesa
                        //metto grey le celle interessate
                        dataGridView1.Rows[manag.Ev_disputati - 1].Cells[2].ReadOnly = true;
                        // Target reached: the played row is locked and coloured, and the method
                        // returns before any later Esito opens, ending the sequence.
                        dataGridView1.Rows[manag.Ev_disputati - 1].Cells[3].ReadOnly = true;
                        cell_sel[0].Style.BackColor = Color.GreenYellow;
                        txtPresi.Text = "Vinti: "+ manag.Ev_presi;
                        MessageBox.Show("Sequenza terminata: Hai vinto!");
                        return;
                    }

                    // A win lowers both the events left and the wins still needed by one, and the
                    // Persa branch stops the run once the events left fall below the wins needed.
                    // So row Ev_disputati exists whenever more wins are needed. The played row
                    // locks and only the next row's Esito opens.
                    dataGridView1.Rows[manag.Ev_disputati - 1].Cells[2].ReadOnly = true;
                    dataGridView1.Rows[manag.Ev_disputati - 1].Cells[3].ReadOnly = true;
                    dataGridView1.Rows[manag.Ev_disputati].Cells[3].ReadOnly = false;
                    //metto in celle verde
                    cell_sel[0].Style.BackColor = Color.GreenYellow;
                    txtPresi.Text = "Vinti: "+ manag.Ev_presi;
                }
                else if (scambio == "Persa")
                {
                    // A loss moves only the played counter. The whole stake is gone, so Vincita is
                    // 0 and the bankroll drops by the stake.
                    manag.Ev_disputati++;
                    //aggiorno quote:
                    double puntata_prec = Convert.ToDouble(dataGridView1.Rows[manag.Ev_disputati-1].Cells[4].Value);
                    manag.Cassa_rimanente -= puntata_prec;
                    //metto cassa rimanente in celle
                    dataGridView1.Rows[manag.Ev_disputati - 1].Cells[5].Value = 0;
                    dataGridView1.Rows[manag.Ev_disputati - 1].Cells[6].Value = manag.Cassa_rimanente;

                    //controllo se ho perso:
                    if (manag.Ev_tot - manag.Ev_disputati < manag.Ev_attesi - manag.Ev_presi)//HO PERSO LA SEQUENZA
                    {
                        //finisco attesa
                        //metto grey le celle interessate
                        dataGridView1.Rows[manag.Ev_disputati - 1].Cells[2].ReadOnly = true;
                        // Reached when the events left can no longer give the wins still needed.
                        // With 5 events and 3 expected, three losses and no win leave 2 events for
                        // 3 wins and stop here; two losses leave 3 for 3 and play goes on.
                        dataGridView1.Rows[manag.Ev_disputati - 1].Cells[3].ReadOnly = true;
                        cell_sel[0].Style.BackColor = Color.Orange;
                        txtPersi.Text = "Persi: " + (manag.Ev_disputati - manag.Ev_presi);
                        MessageBox.Show("Sequenza terminata: Hai perso!");
                        return;
                    }

                    //controllo se devo continuare a giocare:
                    if (manag.Ev_presi < manag.Ev_attesi)
                    {
                        //metto in datagridview n-esima puntata
                        dataGridView1.Rows[manag.Ev_disputati].Cells[4].Value = manag.calcola_puntata(manag.Ev_disputati).ToString();
                    }
                    else
                    {
                        //finisco attesa
                        MessageBox.Show("Sequenza terminata: Hai vinto!");
                    }
                    // As in the win branch, the played row locks and the next row's Esito opens
                    // for the new stake.
                    dataGridView1.Rows[manag.Ev_disputati - 1].Cells[2].ReadOnly = true;
                    dataGridView1.Rows[manag.Ev_disputati - 1].Cells[3].ReadOnly = true;
                    dataGridView1.Rows[manag.Ev_disputati].Cells[3].ReadOnly = false;
                    //metto in celle arancio
                    cell_sel[0].Style.BackColor = Color.Orange;
                    txtPersi.Text = "Persi: " + (manag.Ev_disputati - manag.Ev_presi);
                }
                else if (scambio == "")
                {
                    // Choosing the blank item records nothing and leaves the counters as they are.
                    return;
                }

            }

            //controllo che ho inserito una quota a caso
            if (cell_sel[0].ColumnIndex == 2)
            {
                // Any Quota edit reruns ricalcola_f, which re-reads every odd; text that doesn't
                // parse shows the conversion message.
                ricalcola_f();
                
            }
        }

        /// <summary>
        /// Keeps the expected wins reachable when changed mid-session. Each clamp assigns Value,
        /// which raises ValueChanged again, so the handler re-runs with the corrected value and
        /// recalculates on that pass.
        /// </summary>
        private void numUD_attesi_ValueChanged(object sender, EventArgs e)
        {
            //controllo che non mi arrivi pari degli attesi
            if (numUD_tot.Value == manag.Ev_disputati)//scendo in basso
            {
                // With every event already played, the change is reverted; the re-raised event
                // then finds no change and stops.
                numUD_attesi.Value = manag.Ev_attesi;
                return;
            }
            else
            {
                //controllo che non mi arriva minimo facoltativa:
                manag.Ev_attesi = Convert.ToInt32(numUD_attesi.Value);
                // Ev_attesi takes the new value before the checks. It must stay above the wins
                // already obtained, so with 2 wins the least allowed is 3.
                if (manag.Ev_attesi <= manag.Ev_presi)
                {
                    numUD_attesi.Value = manag.Ev_presi + 1;
                    return;
                }
                //controllo che non forzo troppo gli attesi verso l'alto
                if (manag.Ev_attesi > manag.Ev_tot-manag.Ev_disputati + manag.Ev_presi)
                {
                    // The most allowed is wins obtained plus events left: 10 events, 4 played and
                    // 2 won allows up to 8.
                    numUD_attesi.Value = manag.Ev_tot-manag.Ev_disputati + manag.Ev_presi;
                    return;
                }
                ricalcola_f();
            }
        }

        /// <summary>
        /// Keeps the event count valid and adds or removes one grid row to match. Because the
        /// up-down is read-only, each change is one arrow step. Each clamp reassigns Value, and the
        /// handler runs again with it.
        /// </summary>
        private void numUD_tot_ValueChanged(object sender, EventArgs e)
        {
            //controllo che non sia diminuita sotto gli attesi:
            if (numUD_tot.Value< manag.Ev_attesi)
            {
                // Not fewer events than expected wins.
                numUD_tot.Value = manag.Ev_attesi;
                return;
            }
            //controllo che non sia diminuita sotto i disputati:
            if (numUD_tot.Value< manag.Ev_disputati+1)
            {
                // At least one unplayed row must remain after those already played.
                numUD_tot.Value = manag.Ev_disputati + 1;
                return;
            }
            //controllo che non forzo gli attesi oltre (se disputati sono meno)
            if (numUD_tot.Value < manag.Ev_attesi + manag.Ev_disputati - manag.Ev_presi)
            {
                // Events must cover played events plus wins still needed: 3 expected, 4 played and
                // 1 won gives at least 6.
                numUD_tot.Value= manag.Ev_attesi + manag.Ev_disputati - manag.Ev_presi;
                return;
            }
            //se sono qui ho sicuramente cambiato il totale (e non gli attesi)
            if (numUD_tot.Value < manag.Ev_tot)
            {
                //la diminuisco e rimuovo le righe in esubero
                dataGridView1.Rows.RemoveAt(manag.Ev_tot - 1);
                // Only the last row was removed, matching a one-step decrease. alloca_quote gets
                // the new count, and ricalcola_f then reloads every odd from the remaining Quota
                // cells.
                manag.Ev_tot = (int)numUD_tot.Value;
                manag.alloca_quote(manag.Ev_tot);
                ricalcola_f();
            }
            
            // After a decrease Ev_tot already equals Value, so this branch runs only for an
            // increase.
            if(numUD_tot.Value > manag.Ev_tot)
            {
                //la aumento e aggiungo nuove righe vuote
                dataGridView1.Rows.Add();
                manag.Ev_tot = (int)numUD_tot.Value;

                //riempimento prima colonna e messa quota a 2:
                dataGridView1.Rows[manag.Ev_tot - 1].Cells[0].Value = manag.Ev_tot.ToString();

                // The new row gets its 1-based number and a default odd of 2, so ricalcola_f finds
                // a parsable Quota in every row.
                dataGridView1.Rows[manag.Ev_tot - 1].Cells[2].Value = "2";

                manag.alloca_quote(manag.Ev_tot);
                ricalcola_f();
            }
            
        }

        #region XMLREADER
        /// <summary>
        /// Loads a saved session into the form. With index 0 and info null, the document holds one
        /// session: the root's last child is the header and each earlier child is one grid row.
        /// Otherwise info gives per-session row counts and index picks the session. Each node used
        /// is decrypted in place, so the document itself is changed.
        /// </summary>
        public void apri(XmlNode currNode, XmlDocument doc, string[] info, int index)
        {
            if (index == 0 && info == null)
            {
                //sono in modalità singolo
                currNode=doc.DocumentElement;
                // The header is decrypted first, because the counters it holds are needed before
                // the rows can be placed.
                currNode.LastChild.InnerXml = DataCrypter.DecryptString(currNode.LastChild.InnerXml);
                XmlNodeList childnodes = currNode.ChildNodes;
                // reset_f runs before anything is loaded, so the previous session's rows,
                // listeners and counters are gone.
                reset_f();
                //riempio dall'header
                for (int k = 0; k < currNode.LastChild.ChildNodes.Count; k++)
                {
                    // Elements are matched by name, so their order inside the header doesn't
                    // matter.
                    if (currNode.LastChild.ChildNodes[k].Name == "Cassa_iniz")
                    {
                        txt_cassainiz.Text = currNode.LastChild.ChildNodes[k].InnerText;
                        manag.Cassa = Convert.ToDouble(currNode.LastChild.ChildNodes[k].InnerText);
                    }
                    if (currNode.LastChild.ChildNodes[k].Name == "Eventi_tot")
                    {
                        txt_ev_tot.Text = currNode.LastChild.ChildNodes[k].InnerText;
                        manag.Ev_tot = Convert.ToInt32(currNode.LastChild.ChildNodes[k].InnerText);
                    }
                    if (currNode.LastChild.ChildNodes[k].Name == "Eventi_attesi")
                    {
                        txt_ev_attesi.Text = currNode.LastChild.ChildNodes[k].InnerText;
                        manag.Ev_attesi = Convert.ToInt32(currNode.LastChild.ChildNodes[k].InnerText);
                    }
                    if (currNode.LastChild.ChildNodes[k].Name == "Eventi_disputati")
                    {
                        manag.Ev_disputati = Convert.ToInt32(currNode.LastChild.ChildNodes[k].InnerText);
                    }
                    if (currNode.LastChild.ChildNodes[k].Name == "Eventi_presi")
                    {
                        manag.Ev_presi = Convert.ToInt32(currNode.LastChild.ChildNodes[k].InnerText);
                    }
                    if (currNode.LastChild.ChildNodes[k].Name == "Cassa_rim")
                    {
                        manag.Cassa_rimanente = Convert.ToDouble(currNode.LastChild.ChildNodes[k].InnerText);
                    }
                }
                // A second pass reads Quote and Matrice, since the table layout depends on Ev_tot
                // and Ev_attesi from the first pass.
                manag.alloca_quote(manag.Ev_tot);
                manag.calcola_matrice(manag.Ev_tot, manag.Ev_attesi + 1);
                dataGridView1.Rows.Add(manag.Ev_tot);
                for (int k = 0; k < currNode.LastChild.ChildNodes.Count; k++)
                {
                    if (currNode.LastChild.ChildNodes[k].Name == "Quote")
                    {
                        for (int j = 0; j < Convert.ToInt32(txt_ev_tot.Text); j++)
                        {
                            dataGridView1.Rows[j].Cells[2].Value = manag.restituisci_quote(j).ToString();
                        }
                    }
                    if (currNode.LastChild.ChildNodes[k].Name == "Matrice")
                    {
                        string[] matrice = currNode.LastChild.ChildNodes[k].InnerText.Split(' ');
                        for (int i = 0; i < manag.Ev_tot; i++)
                            for (int j = 0; j <= manag.Ev_attesi; j++)
                            {
                                // Matrice is stored row by row with Ev_attesi + 1 values each, in
                                // the order salva writes. With Ev_attesi 2, entry (1, 2) is at 1 ×
                                // 3 + 2 = 5. The trailing space salva leaves adds one empty last
                                // element, which these indexes never reach.
                                manag.riempi_matrice(Convert.ToDouble(matrice[i * (manag.Ev_attesi + 1) + j]), i, j);
                            }
                    }
                }
                // Every child but the header is one row. Its decrypted child elements fill cells 0
                // to 6 by position, N_Evento through Cassa, and the outcome colours are restored.
                for (int k = 0; k < childnodes.Count-1; k++)
                {
                    childnodes[k].InnerXml = DataCrypter.DecryptString(childnodes[k].InnerXml);
                    XmlNodeList fratello = childnodes[k].ChildNodes;
                    for (int j = 0; j < fratello.Count; j++)
                    {
                        dataGridView1.Rows[k].Cells[j].Value = fratello[j].InnerText;
                        if (j == 3)
                        {
                            if (fratello[j].InnerText == "Vinta")
                            {
                                dataGridView1.Rows[k].Cells[j].Style.BackColor=Color.GreenYellow;
                            }
                            if (fratello[j].InnerText == "Persa")
                            {
                                dataGridView1.Rows[k].Cells[j].Style.BackColor=Color.Orange;
                            }
                        }
                    }
                }

                dataGridView1.Visible = true;
                grpb_init.Enabled = false;
                grpb_azioni.Enabled = true;

                // Row 0's Esito closes here; ricalcola_f reopens it only if nothing was played,
                // and then row Ev_disputati's Esito opens while the sequence goes on.
                dataGridView1.Rows[0].Cells[3].ReadOnly = true;

                //setto i numericUD
                numUD_attesi.Value = manag.Ev_attesi;
                numUD_attesi.Enabled = true;
                // As in avvia_f, listeners attach after the values are set so loading doesn't
                // trigger the clamping handlers.
                numUD_attesi.ValueChanged += new EventHandler(numUD_attesi_ValueChanged);
                numUD_tot.Value = manag.Ev_tot;
                numUD_tot.Enabled = true;
                numUD_tot.ValueChanged += new EventHandler(numUD_tot_ValueChanged);
                txtPresi.Text = "Vinti: "+ manag.Ev_presi;
                txtPersi.Text = "Persi: " + (manag.Ev_disputati - manag.Ev_presi);

                ricalcola_f();
                // The next Esito opens only while the sequence goes on, as during play.
                if (manag.Ev_presi < manag.Ev_attesi && manag.Ev_tot - manag.Ev_disputati >= manag.Ev_attesi - manag.Ev_presi)
                {
                    dataGridView1.Rows[manag.Ev_disputati].Cells[3].ReadOnly = false;
                }

                return;
            }

            // In multi-session layout child 0 is not read. Each session is its rows followed by
            // its header, back to back, with info[i + 1] rows for session i.
            int startpoint = 0;
            int endpoint = 0;

            if (index == 0)
            {
                startpoint = 0;
                endpoint = Convert.ToInt32(info[1])+1;
            }
            else
            {
                //mi calcolo gli inizi e le fini:
                for (int i = 0; i < index; i++)
                {
                    // startpoint ends as the child just before the chosen session's rows, and
                    // endpoint is its header. With info[1] = 3 and info[2] = 4, session 1 gives
                    // startpoint 4 and endpoint 9: rows are children 5 to 8 and the header is
                    // child 9. Session 0 has rows 1 to 3 and header 4.
                    startpoint += Convert.ToInt32(info[i + 1]) + 1;
                }
                endpoint = startpoint + Convert.ToInt32(info[index + 1]) +1;
            }
            currNode = doc.DocumentElement;
            XmlNodeList childnodes2 = currNode.ChildNodes;

            XmlNode header = childnodes2[endpoint];
            // The chosen header is decrypted and then read the same way as the single-session
            // header.
            header.InnerXml = DataCrypter.DecryptString(header.InnerXml);
            reset_f();
            //riempio dall'header
            for (int k = 0; k < header.ChildNodes.Count; k++)
            {
                if (header.ChildNodes[k].Name == "Cassa_iniz")
                {
                    txt_cassainiz.Text = header.ChildNodes[k].InnerText;
                    manag.Cassa = Convert.ToDouble(header.ChildNodes[k].InnerText);
                }
                if (header.ChildNodes[k].Name == "Eventi_tot")
                {
                    txt_ev_tot.Text = header.ChildNodes[k].InnerText;
                    manag.Ev_tot = Convert.ToInt32(header.ChildNodes[k].InnerText);
                }
                if (header.ChildNodes[k].Name == "Eventi_attesi")
                {
                    txt_ev_attesi.Text = header.ChildNodes[k].InnerText;
                    manag.Ev_attesi = Convert.ToInt32(header.ChildNodes[k].InnerText);
                }
                if (header.ChildNodes[k].Name == "Eventi_disputati")
                {
                    manag.Ev_disputati = Convert.ToInt32(header.ChildNodes[k].InnerText);
                }
                if (header.ChildNodes[k].Name == "Eventi_presi")
                {
                    manag.Ev_presi = Convert.ToInt32(header.ChildNodes[k].InnerText);
                }
                if (header.ChildNodes[k].Name == "Cassa_rim")
                {
                    manag.Cassa_rimanente = Convert.ToDouble(header.ChildNodes[k].InnerText);
                }
            }
            manag.alloca_quote(manag.Ev_tot);
            manag.calcola_matrice(manag.Ev_tot, manag.Ev_attesi + 1);
            dataGridView1.Rows.Add(manag.Ev_tot);
            for (int k = 0; k < header.ChildNodes.Count; k++)
            {
                if (header.ChildNodes[k].Name == "Quote")
                {
                    for (int j = 0; j < Convert.ToInt32(txt_ev_tot.Text); j++)
                    {
                        dataGridView1.Rows[j].Cells[2].Value = manag.restituisci_quote(j).ToString();
                    }
                }
                if (header.ChildNodes[k].Name == "Matrice")
                {
                    string[] matrice = header.ChildNodes[k].InnerText.Split(' ');
                    for (int i = 0; i < manag.Ev_tot; i++)
                        for (int j = 0; j <= manag.Ev_attesi; j++)
                        {
                            // Same row-by-row layout as the single-session table, Ev_attesi + 1
                            // values per row.
                            manag.riempi_matrice(Convert.ToDouble(matrice[i * (manag.Ev_attesi + 1) + j]), i, j);
                        }
                }
            }
            // Child k maps to grid row k − startpoint − 1, so the session's first row lands in row
            // 0. The grid holds only Ev_tot rows, so the header's count has to cover this
            // session's info entry.
            for (int k = startpoint+1; k < endpoint; k++)
            {
                childnodes2[k].InnerXml = DataCrypter.DecryptString(childnodes2[k].InnerXml);
                XmlNodeList fratello = childnodes2[k].ChildNodes;
                for (int j = 0; j < fratello.Count; j++)
                {
                    dataGridView1.Rows[k-startpoint-1].Cells[j].Value = fratello[j].InnerText;
                    if (j == 3)
                    {
                        if (fratello[j].InnerText == "Vinta")
                        {
                            dataGridView1.Rows[k-startpoint-1].Cells[j].Style.BackColor = Color.GreenYellow;
                        }
                        if (fratello[j].InnerText == "Persa")
                        {
                            dataGridView1.Rows[k-startpoint-1].Cells[j].Style.BackColor = Color.Orange;
                        }
                    }
                }
            }
            
                
            

            dataGridView1.Visible = true;
            grpb_init.Enabled = false;
            grpb_azioni.Enabled = true;

            // Same ending as single mode: row 0 closes, ricalcola_f runs, and the next unplayed
            // row's Esito opens while the sequence goes on.
            dataGridView1.Rows[0].Cells[3].ReadOnly = true;

            //setto i numericUD
            numUD_attesi.Value = manag.Ev_attesi;
            numUD_attesi.Enabled = true;
            numUD_attesi.ValueChanged += new EventHandler(numUD_attesi_ValueChanged);
            numUD_tot.Value = manag.Ev_tot;
            numUD_tot.Enabled = true;
            numUD_tot.ValueChanged += new EventHandler(numUD_tot_ValueChanged);
            txtPresi.Text = "Vinti: "+ manag.Ev_presi;
            txtPersi.Text = "Persi: " + (manag.Ev_disputati - manag.Ev_presi);

            ricalcola_f();
            if (manag.Ev_presi < manag.Ev_attesi && manag.Ev_tot - manag.Ev_disputati >= manag.Ev_attesi - manag.Ev_presi)
            {
                dataGridView1.Rows[manag.Ev_disputati].Cells[3].ReadOnly = false;
            }
        }
        #endregion

        #region XMLWRITER
        /// <summary>
        /// Appends the session to currNode as one MM element per grid row, then one MM header
        /// element, each holding encrypted XML. It returns false without writing when there are no
        /// rows or no yield yet, since only ricalcola_f fills txt_resa and reset_f clears it.
        /// </summary>
        public bool salva(XmlNode currNode, XmlDocument doc)
        {
            if (dataGridView1.Rows.Count == 0||txt_resa.Text=="")
            {

                return false;
            }


            //variabile appoggio per salvataggio:
            XmlDocumentFragment xmlFragment = doc.CreateDocumentFragment();

            //riempimento sotto_nodi eventi:
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                string descr;
                string quota;
                string esito;
                string puntata;
                string vincita;
                string cassa;
                // Empty cells become empty strings, so every row writes all seven elements.
                if (dataGridView1.Rows[i].Cells[1].Value == null)
                {
                    descr = "";
                }
                else
                {
                    // The description goes through SecurityElement.Escape, so characters such as <
                    // and & don't break the XML parse below.
                    descr = System.Security.SecurityElement.Escape(dataGridView1.Rows[i].Cells[1].Value.ToString());
                }
                if (dataGridView1.Rows[i].Cells[2].Value == null)
                {
                    quota = "";
                }
                else
                {
                    quota = dataGridView1.Rows[i].Cells[2].Value.ToString();
                }
                if (dataGridView1.Rows[i].Cells[3].Value == null)
                {
                    esito = "";
                }
                else
                {
                    esito = dataGridView1.Rows[i].Cells[3].Value.ToString();
                }
                if (dataGridView1.Rows[i].Cells[4].Value == null)
                {
                    puntata = "";
                }
                else
                {
                    puntata = dataGridView1.Rows[i].Cells[4].Value.ToString();
                }
                if (dataGridView1.Rows[i].Cells[5].Value == null)
                {
                    vincita = "";
                }
                else
                {
                    vincita = dataGridView1.Rows[i].Cells[5].Value.ToString();
                }
                if (dataGridView1.Rows[i].Cells[6].Value == null)
                {
                    cassa = "";
                }
                else
                {
                    cassa = dataGridView1.Rows[i].Cells[6].Value.ToString();
                }

                // Cell 0 is read without a null check; avvia_f, apri and numUD_tot_ValueChanged
                // number every row they add.
                xmlFragment.InnerXml = "<N_Evento>"+dataGridView1.Rows[i].Cells[0].Value.ToString() +
                    "</N_Evento><Descrizione>" +
                    descr +
                    "</Descrizione><Quota>" +
                    quota +
                    "</Quota><Esito>" +
                    esito +
                    "</Esito><Puntata>" +
                    puntata +
                    "</Puntata><Vincita>"+
                    vincita +
                    "</Vincita><Cassa>" +
                    cassa+
                    "</Cassa>";
                // Assigning InnerXml parses the string, so the row markup is replaced by its
                // encrypted text, which is then wrapped in one MM element.
                xmlFragment.InnerXml = DataCrypter.EncryptString(xmlFragment.InnerXml);
                xmlFragment.InnerXml = "<MM>"+xmlFragment.InnerXml+"</MM>";
                // InsertAfter moves the fragment's children after the current last child, keeping
                // rows in grid order; on an empty node the null reference child inserts at the
                // start. The fragment can be reused because its InnerXml is overwritten each time.
                currNode.InsertAfter(xmlFragment, currNode.LastChild);
            }

            //creazione nodo con infomazione quote:
            string sottosezioneQuote = "";
            // Odds are written space-separated with a trailing space; Lunghezza_vett_quote sets
            // how many.
            for (int i = 0; i < manag.Lunghezza_vett_quote; i++)
            {
                sottosezioneQuote += manag.restituisci_quote(i) + " ";
            }
            
            //creazione nodo con infomazione tabella resa:
            string sottosezioneMatrice = "";
            // The table is written row by row, Ev_attesi + 1 values per row, the layout apri reads
            // back by index.
            for(int i=0;i<manag.Ev_tot;i++)
                for (int j=0;j<=manag.Ev_attesi;j++)
            {
                sottosezioneMatrice += manag.restituisci_matrice(i, j) + " ";
            }

            //riempimento sotto_nodi per file di configurazione:
            xmlFragment.InnerXml = "<Cassa_iniz>" + manag.Cassa.ToString() +
                "</Cassa_iniz><Cassa_rim>" +
                manag.Cassa_rimanente.ToString() +
                "</Cassa_rim><Eventi_tot>" +
                manag.Ev_tot.ToString() +
                "</Eventi_tot><Eventi_attesi>" +
                manag.Ev_attesi.ToString() +
                "</Eventi_attesi><Eventi_disputati>" +
                manag.Ev_disputati.ToString() +
                "</Eventi_disputati><Eventi_presi>" +
                manag.Ev_presi.ToString() +
                "</Eventi_presi><Quote>" +
                sottosezioneQuote +
                "</Quote><Matrice>" +
                sottosezioneMatrice +
                "</Matrice>";
            xmlFragment.InnerXml = DataCrypter.EncryptString(xmlFragment.InnerXml);
            xmlFragment.InnerXml = "<MM>" + xmlFragment.InnerXml + "</MM>";
            currNode.InsertAfter(xmlFragment, currNode.LastChild);
            return true;
        }
        #endregion

        /// <summary>
        /// Number of grid rows, the same count of per-event MM elements salva writes before its
        /// header.
        /// </summary>
        public int Numero_eventi
        {
            get
            {
                return dataGridView1.Rows.Count;
            }
        }
        
    }
}
