/*
 * Runs two opposite stake sequences, A and B, over the same series of events and shows them side
 * by side in one grid. avvia_f copies the starting inputs into the two MM objects managA and
 * managB and fills the grid. ricalcola_f then works out each side's yield, and the two yields are
 * combined into a total. fine_scrittura_cella_f applies each result typed into the Esito column
 * through vinta and persa, and correct_f undoes the last one. The grid is the shared state: odds,
 * stakes and balances are read back from its cells by column index (2 to 4 for A, 5 for the
 * result, 6 to 8 for B, 9 for the total), so those indexes must match the column order set in
 * InitializeComponent. salva writes every row plus one summary node as encrypted XML, and apri
 * rebuilds the same state from a whole file or from one block of it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace MM_Diff
{
    /// <summary>
    /// Every recorded result calls vinta or persa once for each side, so managA and managB share
    /// Ev_tot and Ev_disputati; many lines read the current grid row from managA.Ev_disputati alone
    /// because of that.
    /// </summary>
    public class MM_Differenziale_singolo : System.Windows.Forms.Form
    {
        /// <summary>
        /// Side A: its odds sit in grid column 3, its stake in column 4 and its running balance in
        /// column 2.
        /// </summary>
        MM managA;
        /// <summary>
        /// Side B: odds in column 7, stake in column 6, balance in column 8; wherever this form
        /// fills B's odds it derives them from A's as q/(q-1).
        /// </summary>
        MM managB;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grpb_azioni;
        private System.Windows.Forms.TextBox txtPersiA;
        private System.Windows.Forms.TextBox txtPresiA;
        private System.Windows.Forms.Label lbl_ev_tot_mod;
        private System.Windows.Forms.NumericUpDown numUD_tot;
        private System.Windows.Forms.Label lbl_ev_att_modA;
        private System.Windows.Forms.NumericUpDown numUD_attesiA;
        private System.Windows.Forms.Button butt_reset;
        private System.Windows.Forms.Button butt_correct;
        private System.Windows.Forms.Button butt_ricalcola;
        private System.Windows.Forms.Label lbl_resa;
        private System.Windows.Forms.TextBox txt_resa;
        private System.Windows.Forms.TextBox txt_quotamedia;
        private System.Windows.Forms.GroupBox grpb_init;
        private System.Windows.Forms.RadioButton rb_quotediv;
        private System.Windows.Forms.RadioButton rb_quoteug;
        private System.Windows.Forms.Button butt_avvia;
        private System.Windows.Forms.TextBox txt_cassainiz;
        private System.Windows.Forms.Label lbl_ev_attesiA;
        private System.Windows.Forms.TextBox txt_ev_tot;
        private System.Windows.Forms.Label lbl_ev_tot;
        private System.Windows.Forms.TextBox txt_ev_attesiA;
        private System.Windows.Forms.Label lbl_cassa_iniz;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Label lbl_ev_attesiB;
        private System.Windows.Forms.TextBox txt_ev_attesiB;
        private System.Windows.Forms.DataGridViewTextBoxColumn Event;
        private System.Windows.Forms.DataGridViewTextBoxColumn Descrizione;
        private System.Windows.Forms.DataGridViewTextBoxColumn CassaA;
        private System.Windows.Forms.DataGridViewTextBoxColumn QuotaA;
        private System.Windows.Forms.DataGridViewTextBoxColumn PuntataA;
        private System.Windows.Forms.DataGridViewComboBoxColumn Esito;
        private System.Windows.Forms.DataGridViewTextBoxColumn PuntataB;
        private System.Windows.Forms.DataGridViewTextBoxColumn QuotaB;
        private System.Windows.Forms.DataGridViewTextBoxColumn CassaB;
        private System.Windows.Forms.DataGridViewTextBoxColumn Cass_tot;
        private System.Windows.Forms.TextBox txtPersiB;
        private System.Windows.Forms.TextBox txtPresiB;
        private System.Windows.Forms.Label lbl_ev_att_modB;
        private System.Windows.Forms.NumericUpDown numUD_attesiB;
        private System.Windows.Forms.TextBox txtPersi;
        private System.Windows.Forms.TextBox txtPresi;
        private System.Windows.Forms.TextBox txt_Punt;
        /// <summary>
        /// Set by dataGridView1_CellBeginEdit when an edit starts; fine_scrittura_cella_f reads
        /// element 0 to learn which cell was just edited, so a CellEndEdit without a preceding
        /// CellBeginEdit would find it unset.
        /// </summary>
        private DataGridViewSelectedCellCollection cell_sel;

        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpb_azioni = new System.Windows.Forms.GroupBox();
            this.txt_Punt = new System.Windows.Forms.TextBox();
            this.txtPersi = new System.Windows.Forms.TextBox();
            this.txtPresi = new System.Windows.Forms.TextBox();
            this.txtPersiB = new System.Windows.Forms.TextBox();
            this.txtPresiB = new System.Windows.Forms.TextBox();
            this.lbl_ev_att_modB = new System.Windows.Forms.Label();
            this.numUD_attesiB = new System.Windows.Forms.NumericUpDown();
            this.txtPersiA = new System.Windows.Forms.TextBox();
            this.txtPresiA = new System.Windows.Forms.TextBox();
            this.lbl_ev_tot_mod = new System.Windows.Forms.Label();
            this.numUD_tot = new System.Windows.Forms.NumericUpDown();
            this.lbl_ev_att_modA = new System.Windows.Forms.Label();
            this.numUD_attesiA = new System.Windows.Forms.NumericUpDown();
            this.butt_reset = new System.Windows.Forms.Button();
            this.butt_correct = new System.Windows.Forms.Button();
            this.butt_ricalcola = new System.Windows.Forms.Button();
            this.lbl_resa = new System.Windows.Forms.Label();
            this.txt_resa = new System.Windows.Forms.TextBox();
            this.txt_quotamedia = new System.Windows.Forms.TextBox();
            this.grpb_init = new System.Windows.Forms.GroupBox();
            this.lbl_ev_attesiB = new System.Windows.Forms.Label();
            this.txt_ev_attesiB = new System.Windows.Forms.TextBox();
            this.rb_quotediv = new System.Windows.Forms.RadioButton();
            this.rb_quoteug = new System.Windows.Forms.RadioButton();
            this.butt_avvia = new System.Windows.Forms.Button();
            this.txt_cassainiz = new System.Windows.Forms.TextBox();
            this.lbl_ev_attesiA = new System.Windows.Forms.Label();
            this.txt_ev_tot = new System.Windows.Forms.TextBox();
            this.lbl_ev_tot = new System.Windows.Forms.Label();
            this.txt_ev_attesiA = new System.Windows.Forms.TextBox();
            this.lbl_cassa_iniz = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Event = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Descrizione = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CassaA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.QuotaA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PuntataA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Esito = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.PuntataB = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.QuotaB = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CassaB = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Cass_tot = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grpb_azioni.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUD_attesiB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUD_tot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUD_attesiA)).BeginInit();
            this.grpb_init.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // grpb_azioni
            // 
            this.grpb_azioni.Controls.Add(this.txt_Punt);
            this.grpb_azioni.Controls.Add(this.txtPersi);
            this.grpb_azioni.Controls.Add(this.txtPresi);
            this.grpb_azioni.Controls.Add(this.txtPersiB);
            this.grpb_azioni.Controls.Add(this.txtPresiB);
            this.grpb_azioni.Controls.Add(this.lbl_ev_att_modB);
            this.grpb_azioni.Controls.Add(this.numUD_attesiB);
            this.grpb_azioni.Controls.Add(this.txtPersiA);
            this.grpb_azioni.Controls.Add(this.txtPresiA);
            this.grpb_azioni.Controls.Add(this.lbl_ev_tot_mod);
            this.grpb_azioni.Controls.Add(this.numUD_tot);
            this.grpb_azioni.Controls.Add(this.lbl_ev_att_modA);
            this.grpb_azioni.Controls.Add(this.numUD_attesiA);
            this.grpb_azioni.Controls.Add(this.butt_reset);
            this.grpb_azioni.Controls.Add(this.butt_correct);
            this.grpb_azioni.Controls.Add(this.butt_ricalcola);
            this.grpb_azioni.Controls.Add(this.lbl_resa);
            this.grpb_azioni.Controls.Add(this.txt_resa);
            this.grpb_azioni.Location = new System.Drawing.Point(331, 12);
            this.grpb_azioni.Name = "grpb_azioni";
            this.grpb_azioni.Size = new System.Drawing.Size(458, 178);
            this.grpb_azioni.TabIndex = 16;
            this.grpb_azioni.TabStop = false;
            this.grpb_azioni.Text = "Azioni";
            // 
            // txt_Punt
            // 
            this.txt_Punt.BackColor = System.Drawing.SystemColors.Window;
            this.txt_Punt.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_Punt.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txt_Punt.Location = new System.Drawing.Point(222, 49);
            this.txt_Punt.Multiline = true;
            this.txt_Punt.Name = "txt_Punt";
            this.txt_Punt.ReadOnly = true;
            this.txt_Punt.Size = new System.Drawing.Size(100, 40);
            this.txt_Punt.TabIndex = 22;
            // 
            // txtPersi
            // 
            this.txtPersi.BackColor = System.Drawing.Color.Orange;
            this.txtPersi.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPersi.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtPersi.Location = new System.Drawing.Point(104, 69);
            this.txtPersi.Name = "txtPersi";
            this.txtPersi.ReadOnly = true;
            this.txtPersi.Size = new System.Drawing.Size(85, 20);
            this.txtPersi.TabIndex = 21;
            this.txtPersi.Text = "Persi: ";
            // 
            // txtPresi
            // 
            this.txtPresi.BackColor = System.Drawing.Color.Lime;
            this.txtPresi.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPresi.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtPresi.Location = new System.Drawing.Point(13, 69);
            this.txtPresi.Name = "txtPresi";
            this.txtPresi.ReadOnly = true;
            this.txtPresi.Size = new System.Drawing.Size(85, 20);
            this.txtPresi.TabIndex = 20;
            this.txtPresi.Text = "Vinti:";
            // 
            // txtPersiB
            // 
            this.txtPersiB.BackColor = System.Drawing.Color.Orange;
            this.txtPersiB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPersiB.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtPersiB.Location = new System.Drawing.Point(367, 144);
            this.txtPersiB.Name = "txtPersiB";
            this.txtPersiB.ReadOnly = true;
            this.txtPersiB.Size = new System.Drawing.Size(85, 20);
            this.txtPersiB.TabIndex = 19;
            this.txtPersiB.Text = "Persi: ";
            // 
            // txtPresiB
            // 
            this.txtPresiB.BackColor = System.Drawing.Color.Aquamarine;
            this.txtPresiB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPresiB.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtPresiB.Location = new System.Drawing.Point(276, 144);
            this.txtPresiB.Name = "txtPresiB";
            this.txtPresiB.ReadOnly = true;
            this.txtPresiB.Size = new System.Drawing.Size(85, 20);
            this.txtPresiB.TabIndex = 18;
            this.txtPresiB.Text = "Vinti:";
            // 
            // lbl_ev_att_modB
            // 
            this.lbl_ev_att_modB.AutoSize = true;
            this.lbl_ev_att_modB.Location = new System.Drawing.Point(282, 112);
            this.lbl_ev_att_modB.Name = "lbl_ev_att_modB";
            this.lbl_ev_att_modB.Size = new System.Drawing.Size(40, 13);
            this.lbl_ev_att_modB.TabIndex = 17;
            this.lbl_ev_att_modB.Text = "AttesiB";
            // 
            // numUD_attesiB
            // 
            this.numUD_attesiB.BackColor = System.Drawing.SystemColors.Window;
            this.numUD_attesiB.Enabled = false;
            this.numUD_attesiB.Location = new System.Drawing.Point(367, 109);
            this.numUD_attesiB.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numUD_attesiB.Name = "numUD_attesiB";
            this.numUD_attesiB.ReadOnly = true;
            this.numUD_attesiB.Size = new System.Drawing.Size(85, 20);
            this.numUD_attesiB.TabIndex = 16;
            // 
            // txtPersiA
            // 
            this.txtPersiA.BackColor = System.Drawing.Color.Orange;
            this.txtPersiA.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPersiA.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtPersiA.Location = new System.Drawing.Point(104, 144);
            this.txtPersiA.Name = "txtPersiA";
            this.txtPersiA.ReadOnly = true;
            this.txtPersiA.Size = new System.Drawing.Size(85, 20);
            this.txtPersiA.TabIndex = 15;
            this.txtPersiA.Text = "Persi: ";
            // 
            // txtPresiA
            // 
            this.txtPresiA.BackColor = System.Drawing.Color.GreenYellow;
            this.txtPresiA.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPresiA.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtPresiA.Location = new System.Drawing.Point(13, 144);
            this.txtPresiA.Name = "txtPresiA";
            this.txtPresiA.ReadOnly = true;
            this.txtPresiA.Size = new System.Drawing.Size(85, 20);
            this.txtPresiA.TabIndex = 14;
            this.txtPresiA.Text = "Vinti:";
            // 
            // lbl_ev_tot_mod
            // 
            this.lbl_ev_tot_mod.AutoSize = true;
            this.lbl_ev_tot_mod.Location = new System.Drawing.Point(11, 46);
            this.lbl_ev_tot_mod.Name = "lbl_ev_tot_mod";
            this.lbl_ev_tot_mod.Size = new System.Drawing.Size(37, 13);
            this.lbl_ev_tot_mod.TabIndex = 13;
            this.lbl_ev_tot_mod.Text = "Eventi";
            // 
            // numUD_tot
            // 
            this.numUD_tot.BackColor = System.Drawing.SystemColors.Window;
            this.numUD_tot.Enabled = false;
            this.numUD_tot.Location = new System.Drawing.Point(104, 43);
            this.numUD_tot.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numUD_tot.Name = "numUD_tot";
            this.numUD_tot.ReadOnly = true;
            this.numUD_tot.Size = new System.Drawing.Size(85, 20);
            this.numUD_tot.TabIndex = 12;
            // 
            // lbl_ev_att_modA
            // 
            this.lbl_ev_att_modA.AutoSize = true;
            this.lbl_ev_att_modA.Location = new System.Drawing.Point(10, 112);
            this.lbl_ev_att_modA.Name = "lbl_ev_att_modA";
            this.lbl_ev_att_modA.Size = new System.Drawing.Size(40, 13);
            this.lbl_ev_att_modA.TabIndex = 11;
            this.lbl_ev_att_modA.Text = "AttesiA";
            // 
            // numUD_attesiA
            // 
            this.numUD_attesiA.BackColor = System.Drawing.SystemColors.Window;
            this.numUD_attesiA.Enabled = false;
            this.numUD_attesiA.Location = new System.Drawing.Point(104, 109);
            this.numUD_attesiA.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numUD_attesiA.Name = "numUD_attesiA";
            this.numUD_attesiA.ReadOnly = true;
            this.numUD_attesiA.Size = new System.Drawing.Size(85, 20);
            this.numUD_attesiA.TabIndex = 10;
            // 
            // butt_reset
            // 
            this.butt_reset.Location = new System.Drawing.Point(350, 73);
            this.butt_reset.Name = "butt_reset";
            this.butt_reset.Size = new System.Drawing.Size(102, 24);
            this.butt_reset.TabIndex = 9;
            this.butt_reset.Text = "Reset";
            this.butt_reset.UseVisualStyleBackColor = true;
            this.butt_reset.Click += new System.EventHandler(this.butt_reset_Click);
            // 
            // butt_correct
            // 
            this.butt_correct.Location = new System.Drawing.Point(350, 43);
            this.butt_correct.Name = "butt_correct";
            this.butt_correct.Size = new System.Drawing.Size(102, 24);
            this.butt_correct.TabIndex = 8;
            this.butt_correct.Text = "Correggi";
            this.butt_correct.UseVisualStyleBackColor = true;
            this.butt_correct.Click += new System.EventHandler(this.butt_correct_Click);
            // 
            // butt_ricalcola
            // 
            this.butt_ricalcola.Location = new System.Drawing.Point(350, 13);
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
            this.lbl_resa.Location = new System.Drawing.Point(11, 19);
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
            this.txt_resa.Location = new System.Drawing.Point(104, 16);
            this.txt_resa.Name = "txt_resa";
            this.txt_resa.ReadOnly = true;
            this.txt_resa.Size = new System.Drawing.Size(85, 20);
            this.txt_resa.TabIndex = 0;
            // 
            // txt_quotamedia
            // 
            this.txt_quotamedia.Enabled = false;
            this.txt_quotamedia.Location = new System.Drawing.Point(230, 44);
            this.txt_quotamedia.Name = "txt_quotamedia";
            this.txt_quotamedia.Size = new System.Drawing.Size(59, 20);
            this.txt_quotamedia.TabIndex = 5;
            // 
            // grpb_init
            // 
            this.grpb_init.Controls.Add(this.lbl_ev_attesiB);
            this.grpb_init.Controls.Add(this.txt_ev_attesiB);
            this.grpb_init.Controls.Add(this.txt_quotamedia);
            this.grpb_init.Controls.Add(this.rb_quotediv);
            this.grpb_init.Controls.Add(this.rb_quoteug);
            this.grpb_init.Controls.Add(this.butt_avvia);
            this.grpb_init.Controls.Add(this.txt_cassainiz);
            this.grpb_init.Controls.Add(this.lbl_ev_attesiA);
            this.grpb_init.Controls.Add(this.txt_ev_tot);
            this.grpb_init.Controls.Add(this.lbl_ev_tot);
            this.grpb_init.Controls.Add(this.txt_ev_attesiA);
            this.grpb_init.Controls.Add(this.lbl_cassa_iniz);
            this.grpb_init.Location = new System.Drawing.Point(12, 6);
            this.grpb_init.Name = "grpb_init";
            this.grpb_init.Size = new System.Drawing.Size(313, 184);
            this.grpb_init.TabIndex = 14;
            this.grpb_init.TabStop = false;
            this.grpb_init.Text = "Impostazioni iniziali";
            // 
            // lbl_ev_attesiB
            // 
            this.lbl_ev_attesiB.AutoSize = true;
            this.lbl_ev_attesiB.Location = new System.Drawing.Point(13, 101);
            this.lbl_ev_attesiB.Name = "lbl_ev_attesiB";
            this.lbl_ev_attesiB.Size = new System.Drawing.Size(43, 13);
            this.lbl_ev_attesiB.TabIndex = 11;
            this.lbl_ev_attesiB.Text = "Attesi B";
            // 
            // txt_ev_attesiB
            // 
            this.txt_ev_attesiB.Location = new System.Drawing.Point(78, 98);
            this.txt_ev_attesiB.Name = "txt_ev_attesiB";
            this.txt_ev_attesiB.Size = new System.Drawing.Size(67, 20);
            this.txt_ev_attesiB.TabIndex = 3;
            // 
            // rb_quotediv
            // 
            this.rb_quotediv.AutoSize = true;
            this.rb_quotediv.Location = new System.Drawing.Point(174, 73);
            this.rb_quotediv.Name = "rb_quotediv";
            this.rb_quotediv.Size = new System.Drawing.Size(131, 17);
            this.rb_quotediv.TabIndex = 8;
            this.rb_quotediv.TabStop = true;
            this.rb_quotediv.Text = "Quote A iniziali diverse";
            this.rb_quotediv.UseVisualStyleBackColor = true;
            this.rb_quotediv.CheckedChanged += new System.EventHandler(this.rb_quotediv_CheckedChanged);
            // 
            // rb_quoteug
            // 
            this.rb_quoteug.AutoSize = true;
            this.rb_quoteug.Location = new System.Drawing.Point(174, 21);
            this.rb_quoteug.Name = "rb_quoteug";
            this.rb_quoteug.Size = new System.Drawing.Size(125, 17);
            this.rb_quoteug.TabIndex = 4;
            this.rb_quoteug.TabStop = true;
            this.rb_quoteug.Text = "Quote A iniziali uguali";
            this.rb_quoteug.UseVisualStyleBackColor = true;
            this.rb_quoteug.CheckedChanged += new System.EventHandler(this.rb_quoteug_CheckedChanged);
            // 
            // butt_avvia
            // 
            this.butt_avvia.Location = new System.Drawing.Point(16, 124);
            this.butt_avvia.Name = "butt_avvia";
            this.butt_avvia.Size = new System.Drawing.Size(283, 37);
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
            // lbl_ev_attesiA
            // 
            this.lbl_ev_attesiA.AutoSize = true;
            this.lbl_ev_attesiA.Location = new System.Drawing.Point(13, 75);
            this.lbl_ev_attesiA.Name = "lbl_ev_attesiA";
            this.lbl_ev_attesiA.Size = new System.Drawing.Size(43, 13);
            this.lbl_ev_attesiA.TabIndex = 5;
            this.lbl_ev_attesiA.Text = "Attesi A";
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
            // txt_ev_attesiA
            // 
            this.txt_ev_attesiA.Location = new System.Drawing.Point(78, 72);
            this.txt_ev_attesiA.Name = "txt_ev_attesiA";
            this.txt_ev_attesiA.Size = new System.Drawing.Size(67, 20);
            this.txt_ev_attesiA.TabIndex = 2;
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
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Event,
            this.Descrizione,
            this.CassaA,
            this.QuotaA,
            this.PuntataA,
            this.Esito,
            this.PuntataB,
            this.QuotaB,
            this.CassaB,
            this.Cass_tot});
            this.dataGridView1.Location = new System.Drawing.Point(12, 196);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersWidth = 5;
            this.dataGridView1.Size = new System.Drawing.Size(777, 352);
            this.dataGridView1.TabIndex = 15;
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
            // CassaA
            // 
            this.CassaA.HeaderText = "CassaA";
            this.CassaA.Name = "CassaA";
            this.CassaA.Width = 50;
            // 
            // QuotaA
            // 
            this.QuotaA.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.QuotaA.HeaderText = "QuotaA";
            this.QuotaA.Name = "QuotaA";
            this.QuotaA.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.QuotaA.Width = 50;
            // 
            // PuntataA
            // 
            this.PuntataA.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.PuntataA.HeaderText = "PuntataA";
            this.PuntataA.Name = "PuntataA";
            this.PuntataA.ReadOnly = true;
            this.PuntataA.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.PuntataA.Width = 55;
            // 
            // Esito
            // 
            this.Esito.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Esito.HeaderText = "Esito";
            this.Esito.Items.AddRange(new object[] {
            "",
            "VintaA",
            "VintaB",
            "Perse"});
            this.Esito.Name = "Esito";
            this.Esito.ReadOnly = true;
            this.Esito.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Esito.Width = 60;
            // 
            // PuntataB
            // 
            this.PuntataB.HeaderText = "PuntataB";
            this.PuntataB.Name = "PuntataB";
            this.PuntataB.Width = 55;
            // 
            // QuotaB
            // 
            this.QuotaB.HeaderText = "QuotaB";
            this.QuotaB.Name = "QuotaB";
            this.QuotaB.Width = 50;
            // 
            // CassaB
            // 
            this.CassaB.HeaderText = "CassaB";
            this.CassaB.Name = "CassaB";
            this.CassaB.Width = 50;
            // 
            // Cass_tot
            // 
            this.Cass_tot.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Cass_tot.HeaderText = "Cassa Totale";
            this.Cass_tot.Name = "Cass_tot";
            this.Cass_tot.ReadOnly = true;
            this.Cass_tot.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Cass_tot.Width = 50;
            // 
            // MM_Differenziale_singolo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(802, 573);
            this.Controls.Add(this.grpb_azioni);
            this.Controls.Add(this.grpb_init);
            this.Controls.Add(this.dataGridView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MM_Differenziale_singolo";
            this.Text = "Differenziale_singolo";
            this.grpb_azioni.ResumeLayout(false);
            this.grpb_azioni.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUD_attesiB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUD_tot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUD_attesiA)).EndInit();
            this.grpb_init.ResumeLayout(false);
            this.grpb_init.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Both sides start as MM objects built from zeros; real values arrive only through avvia_f
        /// or apri, which is also where the numeric fields get their ValueChanged handlers.
        /// </summary>
        public MM_Differenziale_singolo()
        {
            InitializeComponent();
            // Mono edits no cell of a read-only column, so the Esito column stays editable and
            // each new row's Esito starts closed instead, as the column left it.
            Esito.ReadOnly = false;
            dataGridView1.RowsAdded += (s, e) => { for (int i = e.RowIndex; i < e.RowIndex + e.RowCount; i++) dataGridView1.Rows[i].Cells[5].ReadOnly = true; };

            managA = new MM(0, 0, 0, 0, 0, 0, 0);

            managB = new MM(0, 0, 0, 0, 0, 0, 0);
        }

        private void butt_avvia_Click(object sender, EventArgs e)
        {
            avvia_f();
        }

        private void avvia_f()
        {
            String temp;

            // Any conversion failure, such as an empty field, lands in the catch below and returns
            // before the grid or the MM arrays are touched.
            try
            {
                temp = txt_cassainiz.Text; //Passo il testo contenuto in txt_cassainiz ad una variabile

                if (txt_cassainiz.Text.Contains(".")) //Se nel testo è contenuto il punto...
                {
                    temp = txt_cassainiz.Text.Replace(".", ","); //...Sostituisco il punto per le operazioni...
                }

                // Starting and remaining balance begin equal on both sides; correct_f falls back
                // to Cassa when it undoes the first result.
                managA.Cassa_rimanente = managA.Cassa = Convert.ToDouble(temp); //...La converto in double e la metto nella variabile
                managB.Cassa_rimanente = managB.Cassa = Convert.ToDouble(temp); // Ugualmente per Differenziale_B
                managA.Ev_tot = managB.Ev_tot = Convert.ToInt32(txt_ev_tot.Text); // Ogni classe deve avere un numero di eventi TOTALI uguale all'altra
                managA.Ev_attesi = Convert.ToInt32(txt_ev_attesiA.Text);
                managB.Ev_attesi = Convert.ToInt32(txt_ev_attesiB.Text);

                if (rb_quoteug.Checked)
                {
                    temp = txt_quotamedia.Text;

                    if (temp.Contains("."))
                    {
                        temp = txt_quotamedia.Text.Replace(".", ",");
                    }

                    // Worked example: A's odds 1.8 give B 1.8 / 0.8 = 2.25, and the implied
                    // chances 1/1.8 + 1/2.25 add up to 1, which makes B the exact opposite of A.
                    managA.Quota_media_init = Convert.ToDouble(temp);
                    //Come Differenziale_B calcolo la propria quota ed è quella in base ad Differenziale_A
                    managB.Quota_media_init = managA.Quota_media_init / (managA.Quota_media_init - 1);
                }
            }
            catch
            {
                MessageBox.Show("I valori in ingresso non sono corretti");

                return;
            }

            // Each side must need no more wins than there are events and the series must have at
            // least two events; 10 events with A expecting 11 is refused.
            if (managA.Ev_attesi > managA.Ev_tot || managA.Ev_tot < 2 || managB.Ev_attesi > managB.Ev_tot || managB.Ev_tot < 2) //Controllo se sono rispettati i criteri per il gioco
            {
                MessageBox.Show("I valori in ingresso non sono corretti");

                return;
            }

            // Zero expected wins on either side stops the start with its own message, before
            // anything is allocated.
            if (managA.Ev_attesi == 0 || managB.Ev_attesi == 0) // Se qualsiasi delle differenziali ha eventi attesi pari a 0...
            {
                MessageBox.Show("Se non giochi non vinci"); //...Si informa l'utente che non sarà possibile continuare 

                return;
            }

            // Both odds arrays are sized from the shared event count before any riempi_quote call
            // writes into them.
            managA.alloca_quote(managA.Ev_tot);
            managB.alloca_quote(managB.Ev_tot);

            // Rows.Add with a count appends that many empty rows, so row i holds event i + 1.
            dataGridView1.Rows.Add(managA.Ev_tot);

            for (int i = 0; i < managA.Ev_tot; i++)
            {
                dataGridView1.Rows[i].Cells[0].Value = (i + 1).ToString(); //Metto il N°Evento

                //Lo faccio solo per la opzione checkata, ovvero sia se è sia se è singola
                if (rb_quoteug.Checked)
                {
                    // With equal odds every row gets the same A and B odds in the grid and in the
                    // MM arrays; with different odds these cells stay empty and each odds typed
                    // later goes through fine_scrittura_cella_f.
                    dataGridView1.Rows[i].Cells[3].Value = managA.Quota_media_init.ToString();
                    managA.riempi_quote(managA.Quota_media_init, i);

                    dataGridView1.Rows[i].Cells[7].Value = managB.Quota_media_init.ToString();
                    managB.riempi_quote(managB.Quota_media_init, i);
                }
            }

            // Showing the grid and swapping the enabled group boxes moves the form from setup to
            // play; reset_f reverses all three.
            dataGridView1.Visible = true; //Rendo visibile la griglia perchè ho riempito i primi valori della tabella

            //Disabilito/Abilito i controlli necessari poichè si sono riempite le caselle determinate
            grpb_init.Enabled = false;
            grpb_azioni.Enabled = true;

            //La prima cella della colonna Esiti sarà non modificabile poichè non si saprà ancora l'esito
            dataGridView1.Rows[0].Cells[5].ReadOnly = true;
            // Values are set before the ValueChanged handlers are attached, so filling the fields
            // does not run their clamping; reset_f detaches them again, so each start attaches
            // them exactly once.
            numUD_attesiA.Value = managA.Ev_attesi;
            numUD_attesiA.Enabled = true;
            numUD_attesiA.ValueChanged += new EventHandler(numUD_attesiA_ValueChanged);
            numUD_attesiB.Value = managB.Ev_attesi;
            numUD_attesiB.Enabled = true;
            numUD_attesiB.ValueChanged += new EventHandler(numUD_attesiB_ValueChanged);
            numUD_tot.Value = managA.Ev_tot;
            numUD_tot.Enabled = true;
            numUD_tot.ValueChanged += new EventHandler(numUD_tot_ValueChanged);

            // Only equal odds allow a first calculation at once, because with different odds the
            // odds cells are still empty.
            if (rb_quoteug.Checked)
            {
                double resa_A = ricalcola_f(managA, 3, 4);//Ricalcola le puntate
                double resa_B = ricalcola_f(managB, 7, 6);//Ricalcola le puntate
                // Combined yield rA*rB/(rA+rB): with rA = 3 and rB = 6 it is 18 / 9 = 2.
                double ris_tot = resa_A * resa_B / (resa_A + resa_B);
                txt_resa.Text = ris_tot.ToString();

                // Rescaling by ris_tot/resa: with both bankrolls at 100, rA = 3, rB = 6 and
                // ris_tot = 2, A becomes 66.67 and B 33.33, so Cassa times yield is 200 on both
                // sides. Since ris_tot/rA + ris_tot/rB = 1, two equal starting bankrolls C always
                // split into parts that add back to C.
                managA.Cassa = managA.Cassa_rimanente = managA.Cassa * ris_tot / resa_A;
                managB.Cassa = managB.Cassa_rimanente = managB.Cassa * ris_tot / resa_B;

                // ricalcola_f runs again after Cassa changes, rewriting the current row's stakes
                // in columns 4 and 6; the returned yields are not used further.
                resa_A = ricalcola_f(managA, 3, 4);//Ricalcola le puntate
                resa_B = ricalcola_f(managB, 7, 6);//Ricalcola le puntate

                puntata_differenziale();
            }
        }

        /// <summary>
        /// The average odds field is only read when the equal-odds option is checked, so it is
        /// enabled only then.
        /// </summary>
        private void rb_quoteug_CheckedChanged(object sender, EventArgs e)
        {
                txt_quotamedia.Enabled = true;
        }

        private void rb_quotediv_CheckedChanged(object sender, EventArgs e)
        {
                txt_quotamedia.Enabled = false;
        }

        /// <summary>
        /// Recomputes both sides from the odds the grid holds now and refreshes the total yield and
        /// the net bet, without rescaling the bankrolls.
        /// </summary>
        private void butt_ricalcola_Click(object sender, EventArgs e)
        {

            double resa_A = ricalcola_f(managA, 3, 4);//Ricalcola le puntate
            double resa_B = ricalcola_f(managB, 7, 6);//Ricalcola le puntate
            // While an odds cell is still empty ricalcola_f returns 0; as in fine_scrittura_cella_f,
            // nothing is shown then, rather than the 0 / 0 of the total yield.
            if (resa_A != 0 && resa_B != 0)
            {
                double ris_tot = resa_A * resa_B / (resa_A + resa_B);
                txt_resa.Text = ris_tot.ToString();

                puntata_differenziale();
            }
        }

        /// <summary>
        /// Reloads one side's odds from grid column indiceQ into manag, takes the yield from
        /// calcola_matrice and writes the stake for the next unplayed row into column indiceP.
        /// Returns 0 when an exception other than a format error stops the read. An empty odds cell
        /// is one case: the cast leaves temp null and Contains throws. Callers test for 0 before
        /// dividing.
        /// </summary>
        private double ricalcola_f(MM manag, int indiceQ, int indiceP)
        {
            String temp;

            for (int i = 0; i < manag.Ev_tot; i++)//Per ogni evento di differenziale_A
            {
                try
                {
                    // Cells written by this form hold strings, so the cast works; a cell that was
                    // never filled gives null here.
                    temp = (String)dataGridView1.Rows[i].Cells[indiceQ].Value;   //Prendi dalla griglia i contenuti della Quota A

                    if (temp.Contains("."))                     //Se contengono il punto...
                    {
                        temp = temp.Replace(".", ",");      //...La sostituisci con la virgola
                    }

                    manag.riempi_quote(Convert.ToDouble(temp), i); //Riempie il vettore delle quote sulla base delle quote.
                }
                catch (FormatException fe)
                {
                    MessageBox.Show(fe.Message);
                }
                catch
                {
                    return 0;
                }
            }

            //Dopo che ogni quota è stata letta e riempita cosi pure il vettore, calcola la matrice e la resa
            double resa = manag.calcola_matrice(manag.Ev_tot, manag.Ev_attesi);

            // The row index equals the count of played events: after 3 results the stake goes to
            // row 3, the fourth event; after the last row there is none.
            if (manag.Ev_disputati < dataGridView1.Rows.Count)
            {
                dataGridView1.Rows[manag.Ev_disputati].Cells[indiceP].Value = manag.calcola_puntata(manag.Ev_disputati).ToString(); //Metto il valore della puntata in griglia
            }

            // A first stake now exists, so the first result cell, locked in avvia_f and apri, can
            // be edited.
            if (manag.Ev_disputati == 0)
            {
                dataGridView1.Rows[0].Cells[5].ReadOnly = false;
            }

            return resa;//Restituisce la Resa calcolata
        }

        private void butt_correct_Click(object sender, EventArgs e)
        {
            correct_f();
        }

        /// <summary>
        /// Undoes the last recorded result on both sides together. Both counters go back by one
        /// because vinta and persa always run in pairs, which keeps Ev_disputati equal on A and B.
        /// </summary>
        private void correct_f()
        {
            //Se non si è giocato niente...
            if (managA.Ev_disputati == 0)
            {
                // Nothing has been recorded, so there is nothing to undo.
                return; //...Interrompe l'esecuzione della procedura
            }
            if (managB.Ev_disputati == 0)
            {
                return; //...Interrompe l'esecuzione della procedura
            }

            //Tengo addietro la variabile che ha memorizzato il numero di eventi disputati finora
            managA.Ev_disputati -= 1;
            // After this decrement Ev_disputati is the row index of the event being undone.
            managB.Ev_disputati -= 1;

            //Se l'esito scritto era VintaA vuol dire che era un evento in cui A vinceva
            if (dataGridView1.Rows[managA.Ev_disputati].Cells[5].Value.ToString() == "VintaA")
            {
                // Only the side named in the result had a win counted, so only that side's
                // Ev_presi goes back; a Perse row changes neither.
                managA.Ev_presi -= 1;//Perciò tengo indietro la variabile che ha memorizzato il numero di Ev_presi 
            }

            //Se l'esito scritto era VintaB vuol dire che era un evento in cui B vinceva
            if (dataGridView1.Rows[managB.Ev_disputati].Cells[5].Value.ToString() == "VintaB")
            {
                managB.Ev_presi -= 1;//Perciò tengo indietro la variabile che ha memorizzato il numero di Ev_presi 
            }

            // The undone row's odds and result become editable again, and the following row's
            // result is locked because it may not be entered before this one.
            dataGridView1.Rows[managA.Ev_disputati].Cells[3].ReadOnly = false; //Rendo modificabile la cella della Quota A
            dataGridView1.Rows[managB.Ev_disputati].Cells[7].ReadOnly = false; //Rendo modificabile la cella della Quota B
            dataGridView1.Rows[managA.Ev_disputati].Cells[5].ReadOnly = false; //Rendo modificabile la cella dell'Esito

            // The cleared result also loses its colour, so the row looks unplayed.
            dataGridView1.Rows[managA.Ev_disputati].Cells[5].Value = "";
            dataGridView1.Rows[managA.Ev_disputati].Cells[5].Style.BackColor = Color.White;

            // The following event's result is locked and its stakes cleared only when such a row
            // exists, which protects the last row of the grid.
            if (managA.Ev_disputati + 1 < dataGridView1.Rows.Count)
            {
                dataGridView1.Rows[managA.Ev_disputati + 1].Cells[5].ReadOnly = true; //E rendo non modificabile la cella dell'esito ulteriore
                //Metto alcune cellule successive vuote, per non creare confusione essi saranno scritti dopo la conferma
                dataGridView1.Rows[managA.Ev_disputati + 1].Cells[4].Value = "";
                dataGridView1.Rows[managB.Ev_disputati + 1].Cells[6].Value = "";
            }

            // The undone row's balances are blanked and are written again when its result is
            // entered.
            dataGridView1.Rows[managA.Ev_disputati].Cells[2].Value = "";
            dataGridView1.Rows[managB.Ev_disputati].Cells[8].Value = "";
            dataGridView1.Rows[managB.Ev_disputati].Cells[9].Value = "";

            // Undoing the first result restores the starting balances. Otherwise the remaining
            // balance is read from the previous row: undoing event 4 reads columns 2 and 8 of row
            // 2, which is event 3.
            if (managA.Ev_disputati == 0)
            {
                managA.Cassa_rimanente = managA.Cassa;  //Visualizza la cassa disponibile
                managB.Cassa_rimanente = managB.Cassa;  //Visualizza la cassa disponibile
                // As after avvia_f, the first result stays locked until calcola writes a stake
                // again.
                dataGridView1.Rows[0].Cells[5].ReadOnly = true; //Non rendiamo modificabile la cella perchè non si sa ancora l'esito
                MessageBox.Show("Premere calcola per riavviare il procedimento !");
            }
            else
            {
                managA.Cassa_rimanente = Convert.ToDouble(dataGridView1.Rows[managA.Ev_disputati - 1].Cells[2].Value);  //Visualizza la cassa disponibile
                managB.Cassa_rimanente = Convert.ToDouble(dataGridView1.Rows[managB.Ev_disputati - 1].Cells[8].Value);  //Visualizza la cassa disponibile
            }

            // Per-side losses are played minus won: 5 played with 2 won shows Persi 3.
            txtPersiA.Text = "Persi: " + (managA.Ev_disputati - managA.Ev_presi).ToString();
            txtPresiA.Text = "Vinti: " + managA.Ev_presi.ToString();
            txtPersiB.Text = "Persi: " + (managB.Ev_disputati - managB.Ev_presi).ToString();
            txtPresiB.Text = "Vinti: " + managB.Ev_presi.ToString();

            // The combined counts treat an event as won when either side won it: 5 events with 2
            // wins for A and 1 for B show Vinti 3 and Persi 2.
            txtPersi.Text = "Persi: " + (managA.Ev_disputati - managA.Ev_presi - managB.Ev_presi).ToString();
            txtPresi.Text = "Vinti: " + (managA.Ev_presi + managB.Ev_presi).ToString();

            // The net bet is shown again for the row that is now next.
            puntata_differenziale();
        }

        private void butt_reset_Click(object sender, EventArgs e)
        {
            reset_f();
        }

        /// <summary>
        /// Returns the form to its state before the start: it empties the grid, clears the inputs,
        /// zeroes both MM objects and frees their arrays. apri calls it first, so a load always
        /// begins from this state.
        /// </summary>
        private void reset_f()
        {
            // Removing from the highest index down keeps the remaining indexes valid; the count
            // is the grid's own, since a refused start stores Ev_tot without adding rows.
            for (int i = dataGridView1.Rows.Count - 1; i >= 0; i--)
            {
                dataGridView1.Rows.RemoveAt(i); //Rimuovo tutte le righe
            }

            txt_resa.Text = "";//Azzero la casella relativa alla resa

            grpb_azioni.Enabled = false;
            grpb_init.Enabled = true;
            txt_ev_tot.Text = "";
            txt_ev_attesiA.Text = "";
            txt_ev_attesiB.Text = "";
            txt_cassainiz.Text = "";
            txt_quotamedia.Text = "";

            // Both radio buttons are unchecked, so neither odds mode is chosen until the user
            // picks one again.
            rb_quoteug.Checked = false;
            txt_quotamedia.Enabled = false;

            rb_quotediv.Checked = false;

            // Every counter, balance and odds value of both sides goes back to 0, matching the
            // state left by the constructor.
            managA.Ev_tot = 0; //Resetta totalmente tutte le variabili, oltre alla griglia
            managB.Ev_tot = 0;
            managA.Ev_attesi = 0;
            managB.Ev_attesi = 0;
            managA.Ev_disputati = 0;
            managB.Ev_disputati = 0;
            managA.Ev_presi = 0;
            managB.Ev_presi = 0;
            managA.Cassa = 0;
            managB.Cassa = 0;
            managA.Cassa_rimanente = 0;
            managB.Cassa_rimanente = 0;
            managA.Quota_media_init = 0;
            managB.Quota_media_init = 0;
            // The arrays are freed here and allocated again by avvia_f or apri for the next run's
            // event count.
            managA.dealloca_quote();
            managB.dealloca_quote();
            managA.dealloca_matrice();
            managB.dealloca_matrice();

            // Handlers are detached before the fields are zeroed, so zeroing does not run their
            // clamping and recalculation on an empty grid, and the next start can attach them
            // once.
            numUD_attesiA.ValueChanged -= numUD_attesiA_ValueChanged;
            numUD_attesiB.ValueChanged -= numUD_attesiB_ValueChanged;
            numUD_tot.ValueChanged -= numUD_tot_ValueChanged;

            numUD_tot.Value = 0;
            numUD_attesiA.Value = 0;
            txtPersiA.Text = "Persi: ";
            txtPresiA.Text = "Vinti: ";
            numUD_attesiB.Value = 0;
            txtPersiB.Text = "Persi: ";
            txtPresiB.Text = "Vinti: ";
            txtPersi.Text = "Persi: ";
            txtPresi.Text = "Vinti: ";
            // The net-bet box goes back to empty on a white background, the same look as a zero
            // difference.
            txt_Punt.Text = "";
            txt_Punt.BackColor = Color.White;
        }

        /// <summary>
        /// Focuses the grid and keeps the current selection, which is the cell about to be edited,
        /// for the end-of-edit handler.
        /// </summary>
        private void dataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            this.dataGridView1.Select(); //Seleziona la casella dalla griglia
            this.cell_sel = dataGridView1.SelectedCells;
        }

        /// <summary>
        /// Every finished cell edit ends up in fine_scrittura_cella_f, which decides from the
        /// column what to do.
        /// </summary>
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            fine_scrittura_cella_f();
        }

        /// <summary>
        /// Handles an edit that has just finished. A result in column 5 advances both sequences.
        /// New A odds in column 3 set B's odds and recompute everything. Edits in other columns
        /// change nothing else, and a cell left null returns at once.
        /// </summary>
        private void fine_scrittura_cella_f()
        {
            String temp;

            if (cell_sel[0].Value != null)
            {
                temp = cell_sel[0].Value.ToString();
            }
            else
            {
                return;
            }

            //Se la colonna cambiata è quella dell'esito...
            if (cell_sel[0].ColumnIndex == 5)
            {
                // VintaA means A wins and B, the opposite side, loses on the same event.
                if (temp == "VintaA") //Se vince A...
                {
                    vinta(managA, 3, 4, 2, 5, "A");

                    persa(managB, 7, 6, 8, 5, "B");

                    // The result cell takes the same colours as the counters: green-yellow for A,
                    // aquamarine for B, orange for both lost.
                    this.cell_sel[0].Style.BackColor = Color.GreenYellow;
                }
                // This test starts a chain separate from the VintaA test, so after VintaA the
                // chain is still checked, matches nothing, and the code goes on to the total.
                if (temp == "VintaB") //Se vince B...
                {
                    vinta(managB, 7, 6, 8, 5, "B");

                    persa(managA, 3, 4, 2, 5, "A");

                    this.cell_sel[0].Style.BackColor = Color.Aquamarine;
                }
                else if (temp == "Perse")  //Se perdono entrambe...
                {
                    // Perse counts as a loss on both sides.
                    persa(managA, 3, 4, 2, 5, "A");
                    persa(managB, 7, 6, 8, 5, "B");

                    this.cell_sel[0].Style.BackColor = Color.Orange;
                }
                else if (temp == "") //Se la cella è vuota...
                {
                    // A cleared result returns before the total column is written, leaving
                    // counters as they were.
                    return; //...Non fare nulla per evitare che il programma si fermi
                }

                // Total column 9 is B's balance plus A's balance on the same row, for example 45 +
                // 60 shows 105.
                dataGridView1.Rows[cell_sel[0].RowIndex].Cells[9].Value = (Convert.ToDouble(dataGridView1.Rows[cell_sel[0].RowIndex].Cells[8].Value) + Convert.ToDouble(dataGridView1.Rows[cell_sel[0].RowIndex].Cells[2].Value)).ToString();
                puntata_differenziale();
            }

            // Only A's odds are handled; B's odds follow from them as q/(q-1), so A at 1.5 gives B
            // 1.5 / 0.5 = 3.
            if (cell_sel[0].ColumnIndex == 3)
            {
                if (temp.Contains(".")) //Se contiene il punto...
                {
                    temp = temp.Replace(".", ","); //...Lo sostituisco 
                }

                //Il resto qui sotto è nel caso per differenziali singole dove posso intervenire nelle quote
                //e siccome la lavorazione delle quote in B sono in base alle quote di A, posso eseguire direttamente.
                //Non posso intervenire sulle quote in B.

                // Text that is not a number shows the conversion message, as in ricalcola_f, and
                // changes nothing else.
                try
                {
                    dataGridView1.Rows[cell_sel[0].RowIndex].Cells[7].Value = (Convert.ToDouble(temp) / (Convert.ToDouble(temp) - 1)).ToString(); //Riempimento automatico delle quote B
                }
                catch (FormatException fe)
                {
                    MessageBox.Show(fe.Message);
                    return;
                }

                // With different starting odds the cells fill one at a time. Until every odds cell
                // holds a value, ricalcola_f returns 0, and the check below skips the division and
                // the display.
                double resa_A = ricalcola_f(managA, 3, 4);//Ricalcola le puntate
                double resa_B = ricalcola_f(managB, 7, 6);//Ricalcola le puntate
                double ris_tot = 0;

                if (resa_A != 0 && resa_B != 0)
                {
                    ris_tot = resa_A * resa_B / (resa_A + resa_B);
                    txt_resa.Text = ris_tot.ToString(); //Metto il valore di Resa in casella Resa

                    // The bankroll rescale of avvia_f is applied only while nothing has been
                    // played, so balances already used for stakes stay as they are. It starts from
                    // the bankroll entered each time, so a second edit does not split it again.
                    if (managA.Ev_disputati == 0)
                    {
                        double cassa = Convert.ToDouble(txt_cassainiz.Text.Replace(".", ","));
                        managA.Cassa = managA.Cassa_rimanente = cassa * ris_tot / resa_A;
                        managB.Cassa = managB.Cassa_rimanente = cassa * ris_tot / resa_B;

                        resa_A = ricalcola_f(managA, 3, 4);
                        resa_B = ricalcola_f(managB, 7, 6);
                    }

                    // The net bet is refreshed only when both yields exist, because it reads the
                    // stakes ricalcola_f has just written.
                    puntata_differenziale();
                }
            }
        }

        /// <summary>
        /// Books a win for one side on the event at row Ev_disputati taken before the increment: it
        /// adds the profit, writes the balance, and then either computes the next stake or closes
        /// the sequence. The index parameters select that side's columns, so one body serves A (3,
        /// 4, 2, 5) and B (7, 6, 8, 5).
        /// </summary>
        private void vinta(MM manag, int indiceQ, int indiceP, int indiceC, int indiceE, String nome) //Metodo che gestisce l'esito positivo
        {
            manag.Ev_disputati += 1; //Aumento il numero ev. disputati
            manag.Ev_presi += 1; //E anche quelli presi

            // The stake is read from the row just played, which is Ev_disputati - 1 after the
            // increment.
            double puntata = Convert.ToDouble(dataGridView1.Rows[manag.Ev_disputati - 1].Cells[indiceP].Value); //Prendo il valore della puntata dalla griglia

            double quota = manag.restituisci_quote(manag.Ev_disputati - 1); //Ricavo la quota dal vettore

            // Profit is stake times (odds - 1): a stake of 10 at odds 2.5 adds 15.
            manag.Cassa_rimanente = manag.Cassa_rimanente + puntata * (quota - 1); //Aumento la cassa rimanente

            dataGridView1.Rows[manag.Ev_disputati - 1].Cells[indiceC].Value = manag.Cassa_rimanente; //Ne visualizzo il valore in griglia

            // With fewer wins than expected the sequence goes on, so the next row gets a stake and
            // its result cell opens. Reaching Ev_attesi ends it with a zero stake, which
            // puntata_differenziale then reads. Both branches write row Ev_disputati only while
            // it exists; after the grid's last row only the message remains.
            if (manag.Ev_presi < manag.Ev_attesi && manag.Ev_disputati < dataGridView1.Rows.Count) //Se ho preso meno degli attesi...
            {
                //...Calcolo la Puntata relativa al prossimo evento
                dataGridView1.Rows[manag.Ev_disputati].Cells[indiceP].Value = manag.calcola_puntata(manag.Ev_disputati).ToString(); //Metto il valore della puntata in griglia
                dataGridView1.Rows[manag.Ev_disputati].Cells[indiceE].ReadOnly = false; //Rendo modificabile la cella relativa al prossimo esito
            }
            else if (manag.Ev_presi >= manag.Ev_attesi)
            {
                if (manag.Ev_disputati < dataGridView1.Rows.Count)
                {
                    dataGridView1.Rows[manag.Ev_disputati].Cells[indiceP].Value = 0; //Metto dunque la puntata a 0 per evitare che il calcolatore di puntate sia chiamato
                }
                MessageBox.Show("Sequenza " + nome + " terminata: Hai vinto!");
            }

            // The played row's odds and result are frozen; correct_f is the only code that opens
            // them again.
            dataGridView1.Rows[manag.Ev_disputati - 1].Cells[indiceQ].ReadOnly = true; //Rendo non modificabile la cella con la quota dopo l'esito inserito
            dataGridView1.Rows[manag.Ev_disputati - 1].Cells[indiceE].ReadOnly = true; //Rendo non modificabile la cella con esito dopo l'esito inserito

            // Only the named side's counter box changes; the combined box below uses both sides.
            if (nome == "A")
            {
                txtPresiA.Text = "Vinti: " + managA.Ev_presi.ToString();
            }
            else if (nome == "B")
            {
                txtPresiB.Text = "Vinti: " + managB.Ev_presi.ToString();
            }

            txtPresi.Text = "Vinti: " + (managA.Ev_presi + managB.Ev_presi).ToString();
        }

        /// <summary>
        /// Books a loss for one side: it removes the stake, writes the balance, and checks whether
        /// enough events remain for the wins still needed. Its parameters work as in vinta.
        /// </summary>
        private void persa(MM manag, int indiceQ, int indiceP, int indiceC, int indiceE, String nome) //Metodo che gestisce l'esito negativo
        {
            manag.Ev_disputati += 1;//Aumento il numero ev. disputati

            double puntata = Convert.ToDouble(dataGridView1.Rows[manag.Ev_disputati - 1].Cells[indiceP].Value); //Prendo il valore della puntata dalla griglia

            // A loss removes the whole stake: 100 - 10 leaves 90.
            manag.Cassa_rimanente = manag.Cassa_rimanente - puntata; //Diminuisco la cassa rimanente

            dataGridView1.Rows[manag.Ev_disputati - 1].Cells[indiceC].Value = manag.Cassa_rimanente; //Ne visualizzo il valore in griglia

            // The sequence ends when the events left cannot hold the wins still missing: with 10
            // events, 8 played, 5 expected and 2 won, 2 < 3.
            if (manag.Ev_tot - manag.Ev_disputati < manag.Ev_attesi - manag.Ev_presi) //Se ho tanti eventi in meno in cui potrei solo perdere, e gli attesi sono più alti dei prenotati...
            {
                if (manag.Ev_disputati < dataGridView1.Rows.Count)
                {
                    dataGridView1.Rows[manag.Ev_disputati].Cells[indiceP].Value = 0; //Metto la puntata successiva di valore 0
                }
                MessageBox.Show("Sequenza " + nome + " terminata: Hai perso!");
            }

            // While wins are still missing and a next row exists, its stake is computed from the
            // updated counters.
            if (manag.Ev_presi < manag.Ev_attesi && manag.Ev_disputati < dataGridView1.Rows.Count)
            {
                //...Calcolo la Puntata relativa al prossimo evento, solo se la differenza tra eventi disputati e presi
                //è minore dell'attesi meno il presi.(per non andare fuori dalle righe visualizzate)
                dataGridView1.Rows[manag.Ev_disputati].Cells[indiceP].Value = manag.calcola_puntata(manag.Ev_disputati).ToString(); //Metto il valore della puntata in griglia
            }

            dataGridView1.Rows[manag.Ev_disputati - 1].Cells[indiceQ].ReadOnly = true; //Rendo non modificabile la cella con la quota dopo l'esito inserito
            dataGridView1.Rows[manag.Ev_disputati - 1].Cells[indiceE].ReadOnly = true; //Rendo non modificabile la cella con esito dopo l'esito inserito
            // Unlike vinta, a loss always opens the next row's result cell, when there is one.
            if (manag.Ev_disputati < dataGridView1.Rows.Count)
            {
                dataGridView1.Rows[manag.Ev_disputati].Cells[indiceE].ReadOnly = false;//Rendo modificabile la cella dell'esito successiva
            }

            if (nome == "A")
            {
                txtPersiA.Text = "Persi: " + (managA.Ev_disputati - managA.Ev_presi).ToString();
            }
            else if (nome == "B")
            {
                txtPersiB.Text = "Persi: " + (managB.Ev_disputati - managB.Ev_presi).ToString();
            }

            // Same combined loss count as correct_f: played events minus the wins of both sides.
            txtPersi.Text = "Persi: " + (manag.Ev_disputati - managA.Ev_presi - managB.Ev_presi).ToString();
        }

        /// <summary>
        /// Lets the user change A's expected wins during play. The value is held between Ev_presi +
        /// 1 and Ev_tot - Ev_disputati + Ev_presi; with 10 events, 4 played and 2 won that is 3 to
        /// 8. Each corrective assignment raises ValueChanged again, and the rerun with the clamped
        /// value does the recalculation.
        /// </summary>
        private void numUD_attesiA_ValueChanged(object sender, EventArgs e)
        {
            // Once every event is played the old value is put back and nothing is recomputed.
            if (numUD_tot.Value == managA.Ev_disputati)
            {
                numUD_attesiA.Value = managA.Ev_attesi;
                return;
            }

            // Stored before the checks, so the rerun raised by a correction stores the clamped
            // value over it.
            managA.Ev_attesi = (int)numUD_attesiA.Value;

            // A target already reached or passed would end the sequence, so the minimum is one
            // more than the wins so far.
            if (managA.Ev_attesi <= managA.Ev_presi)
            {
                numUD_attesiA.Value = managA.Ev_presi + 1;
                return;
            }


            // The target may not exceed the wins so far plus the events still to play.
            if (managA.Ev_attesi > managA.Ev_tot - managA.Ev_disputati + managA.Ev_presi)
            {
                numUD_attesiA.Value = managA.Ev_tot - managA.Ev_disputati + managA.Ev_presi;
                return;
            }

            // Both sides are recomputed because the total yield combines them.
            double resa_A = ricalcola_f(managA, 3, 4);//Ricalcola le puntate
            double resa_B = ricalcola_f(managB, 7, 6);//Ricalcola le puntate
            if (resa_A != 0 && resa_B != 0)
            {
                double ris_tot = resa_A * resa_B / (resa_A + resa_B);
                txt_resa.Text = ris_tot.ToString();

                puntata_differenziale();
            }
        }

        /// <summary>
        /// Same rules as numUD_attesiA_ValueChanged, applied to B's counters.
        /// </summary>
        private void numUD_attesiB_ValueChanged(object sender, EventArgs e)
        {
            if (numUD_tot.Value == managB.Ev_disputati)
            {
                numUD_attesiB.Value = managB.Ev_attesi;
                return;
            }

            managB.Ev_attesi = (int)numUD_attesiB.Value;

            if (managB.Ev_attesi <= managB.Ev_presi)
            {
                numUD_attesiB.Value = managB.Ev_presi + 1;
                return;
            }


            if (managB.Ev_attesi > managB.Ev_tot - managB.Ev_disputati + managB.Ev_presi)
            {
                numUD_attesiB.Value = managB.Ev_tot - managB.Ev_disputati + managB.Ev_presi;
                return;
            }

            double resa_A = ricalcola_f(managA, 3, 4);//Ricalcola le puntate
            double resa_B = ricalcola_f(managB, 7, 6);//Ricalcola le puntate
            if (resa_A != 0 && resa_B != 0)
            {
                double ris_tot = resa_A * resa_B / (resa_A + resa_B);
                txt_resa.Text = ris_tot.ToString();

                puntata_differenziale();
            }
        }

        /// <summary>
        /// Changes the event count for both sides. Each check raises the value to the smallest
        /// count that still fits: not below either side's expected wins, at least one row past the
        /// played events, and room for the wins still missing (5 expected, 4 played and 2 won need
        /// 7). Each correction raises ValueChanged again, and the rerun reaches the resize code.
        /// </summary>
        private void numUD_tot_ValueChanged(object sender, EventArgs e)
        {
            if (numUD_tot.Value < managA.Ev_attesi)
            {
                numUD_tot.Value = managA.Ev_attesi;
                return;
            }
            if (numUD_tot.Value < managB.Ev_attesi)
            {
                numUD_tot.Value = managB.Ev_attesi;
                return;
            }

            if (numUD_tot.Value < managA.Ev_disputati + 1)
            {
                numUD_tot.Value = managA.Ev_disputati + 1;
                return;
            }
            if (numUD_tot.Value < managB.Ev_disputati + 1)
            {
                numUD_tot.Value = managB.Ev_disputati + 1;
                return;
            }

            if (numUD_tot.Value < managA.Ev_attesi + managA.Ev_disputati - managA.Ev_presi)
            {
                numUD_tot.Value = managA.Ev_attesi + managA.Ev_disputati - managA.Ev_presi;
                return;
            }
            if (numUD_tot.Value < managB.Ev_attesi + managB.Ev_disputati - managB.Ev_presi)
            {
                numUD_tot.Value = managB.Ev_attesi + managB.Ev_disputati - managB.Ev_presi;
                return;
            }

            // Shrinking removes only the last row; typing in the control is blocked by ReadOnly,
            // so changes come from single arrow steps.
            if (numUD_tot.Value < managA.Ev_tot)
            {
                dataGridView1.Rows.RemoveAt(managA.Ev_tot - 1);

                managA.Ev_tot = managB.Ev_tot = (int)numUD_tot.Value;

                // The arrays are allocated again for the new count, and ricalcola_f then refills
                // them from the grid's odds cells.
                managA.alloca_quote(managA.Ev_tot);
                managB.alloca_quote(managB.Ev_tot);

                double resa_A = ricalcola_f(managA, 3, 4);//Ricalcola le puntate
                double resa_B = ricalcola_f(managB, 7, 6);//Ricalcola le puntate
                if (resa_A != 0 && resa_B != 0)
                {
                    double ris_tot = resa_A * resa_B / (resa_A + resa_B);
                    txt_resa.Text = ris_tot.ToString();

                    puntata_differenziale();
                }
            }
            if (numUD_tot.Value > managA.Ev_tot)
            {
                // The new last row gets its event number and odds of 2 on both sides, a matching
                // pair since 2 / (2 - 1) = 2.
                dataGridView1.Rows.Add();

                managA.Ev_tot = managB.Ev_tot = (int)numUD_tot.Value;

                dataGridView1.Rows[managA.Ev_tot - 1].Cells[0].Value = managA.Ev_tot.ToString();
                dataGridView1.Rows[managA.Ev_tot - 1].Cells[3].Value = "2";
                dataGridView1.Rows[managB.Ev_tot - 1].Cells[7].Value = "2";

                managA.alloca_quote(managA.Ev_tot);
                managB.alloca_quote(managB.Ev_tot);

                double resa_A = ricalcola_f(managA, 3, 4);//Ricalcola le puntate
                double resa_B = ricalcola_f(managB, 7, 6);//Ricalcola le puntate
                if (resa_A != 0 && resa_B != 0)
                {
                    double ris_tot = resa_A * resa_B / (resa_A + resa_B);
                    txt_resa.Text = ris_tot.ToString();

                    puntata_differenziale();
                }
            }
        }

        /// <summary>
        /// Shows the net bet for the next event in txt_Punt: A's stake is set against what B's
        /// stake would win, and the side that comes out ahead is shown in its own colour. With both
        /// odds at 2, stakes of 12 (A) and 10 (B) give 12 - 10 × 1 = 2 in green-yellow. Stakes of 8
        /// and 10 take the B branch, 10 - 8 × 1 = 2 in aquamarine, and equal stakes show 0.
        /// </summary>
        private void puntata_differenziale()
        {
            // Both stakes come from the row at managA.Ev_disputati, which relies on both sides
            // having played the same number of events; after the last row there is no next bet.
            if (managA.Ev_disputati == dataGridView1.Rows.Count)
            {
                return;
            }
            double puntataA = Convert.ToDouble(dataGridView1.Rows[managA.Ev_disputati].Cells[4].Value);
            double puntataB = Convert.ToDouble(dataGridView1.Rows[managA.Ev_disputati].Cells[6].Value);

            double ris_A = puntataA * (managA.restituisci_quote(managA.Ev_disputati) - 1);
            double ris_B = puntataB * (managB.restituisci_quote(managB.Ev_disputati) - 1);

            if ((puntataA - ris_B) == 0)
            {
                txt_Punt.Text = "0";
                txt_Punt.BackColor = Color.White;
            }
            else if ((puntataA - ris_B) > 0)
            {
                txt_Punt.Text = (puntataA - ris_B).ToString("F2");
                txt_Punt.BackColor = Color.GreenYellow;
            }
            else
            {
                txt_Punt.Text = (puntataB - ris_A).ToString("F2");
                txt_Punt.BackColor = Color.Aquamarine;
            }
        }

        /// <summary>
        /// Loads a saved state from an XML document whose node contents are encrypted with
        /// DataCrypter and decrypted in place here. With index 0 and null info the document is one
        /// block: child 0 is skipped, children 1 to Count-2 are grid rows and the last child is the
        /// summary. Otherwise info[k+1] holds the event count of block k, each block takes that
        /// many row nodes plus one summary node, and index picks the block.
        /// </summary>
        public void apri(XmlNode currNode, XmlDocument doc, String[] info, int index)
        {
            if (index == 0 && info == null)                 //Se siamo nel caso in cui la cassaforte non ha subcassaforte
            {
                String temp;
                int i, j;

                currNode = doc.DocumentElement;

                // The summary is decrypted first because Eventi_tot, the counters and the
                // flattened matrices in it are needed to size the grid before any row is read.
                currNode.LastChild.InnerXml = DataCrypter.DecryptString(currNode.LastChild.InnerXml);

                XmlNodeList nodeList = currNode.ChildNodes;

                // reset_f also detaches the numeric handlers, which are attached again at the end
                // of the load.
                reset_f();

                // Each summary field is matched by element name, so the order of the scalar fields
                // in the file does not matter.
                for (int g = 0; g < currNode.LastChild.ChildNodes.Count; g++)
                {
                    if (currNode.LastChild.ChildNodes[g].Name == "Eventi_tot") //Per ogni figlio della cassaforte selezionato...
                    {
                        txt_ev_tot.Text = currNode.LastChild.ChildNodes[g].InnerText; //Metto il numero degli eventi tot letto dal file nella ecasella di testo relativa
                        managA.Ev_tot = Convert.ToInt32(currNode.LastChild.ChildNodes[g].InnerText);
                        managB.Ev_tot = Convert.ToInt32(currNode.LastChild.ChildNodes[g].InnerText);
                    }

                    if (currNode.LastChild.ChildNodes[g].Name == "Eventi_disputati")
                    {
                        managA.Ev_disputati = Convert.ToInt32(currNode.LastChild.ChildNodes[g].InnerText); //La stessa cosa la memorizzo in una variabile di Calcoli
                        managB.Ev_disputati = Convert.ToInt32(currNode.LastChild.ChildNodes[g].InnerText);
                    }

                    if (currNode.LastChild.ChildNodes[g].Name == "CassaA_iniz")
                    {
                        managA.Cassa = Convert.ToDouble(currNode.LastChild.ChildNodes[g].InnerText);
                    }

                    if (currNode.LastChild.ChildNodes[g].Name == "CassaB_iniz")
                    {
                        managB.Cassa = Convert.ToDouble(currNode.LastChild.ChildNodes[g].InnerText);
                    }

                    // This runs for every child; after the loop it shows the sum of both starting
                    // balances.
                    txt_cassainiz.Text = (managA.Cassa + managB.Cassa).ToString();

                    if (currNode.LastChild.ChildNodes[g].Name == "EventiA_attesi")
                    {
                        txt_ev_attesiA.Text = currNode.LastChild.ChildNodes[g].InnerText;
                        managA.Ev_attesi = Convert.ToInt32(currNode.LastChild.ChildNodes[g].InnerText);
                    }

                    if (currNode.LastChild.ChildNodes[g].Name == "EventiB_attesi")
                    {
                        txt_ev_attesiB.Text = currNode.LastChild.ChildNodes[g].InnerText;
                        managB.Ev_attesi = Convert.ToInt32(currNode.LastChild.ChildNodes[g].InnerText);
                    }

                    if (currNode.LastChild.ChildNodes[g].Name == "EventiA_presi")
                    {
                        managA.Ev_presi = Convert.ToInt32(currNode.LastChild.ChildNodes[g].InnerText);
                    }

                    if (currNode.LastChild.ChildNodes[g].Name == "EventiB_presi")
                    {
                        managB.Ev_presi = Convert.ToInt32(currNode.LastChild.ChildNodes[g].InnerText);
                    }

                    if (currNode.LastChild.ChildNodes[g].Name == "CassaA_rim")
                    {
                        managA.Cassa_rimanente = Convert.ToDouble(currNode.LastChild.ChildNodes[g].InnerText);
                    }

                    if (currNode.LastChild.ChildNodes[g].Name == "CassaB_rim")
                    {
                        managB.Cassa_rimanente = Convert.ToDouble(currNode.LastChild.ChildNodes[g].InnerText);
                    }
                }

                // Arrays are sized from the loaded Eventi_tot before anything writes odds or
                // matrix entries into them.
                managA.alloca_quote(managA.Ev_tot);
                managB.alloca_quote(managB.Ev_tot);

                managA.calcola_matrice(managA.Ev_tot, managA.Ev_attesi + 1);
                managB.calcola_matrice(managB.Ev_tot, managB.Ev_attesi + 1);

                // One empty row per event, filled by the row-node loop below.
                dataGridView1.Rows.Add(managA.Ev_tot);

                for (int h = 0; h < currNode.LastChild.ChildNodes.Count; h++)
                {
                    // These loops fill the odds columns from the MM arrays; the row loop below
                    // then writes columns 3 and 7 again from each saved row node.
                    if (currNode.LastChild.ChildNodes[h].Name == "QuoteA")
                    {
                        for (int k = 0; k < Convert.ToInt32(txt_ev_tot.Text); k++)
                        {
                            dataGridView1.Rows[k].Cells[3].Value = managA.restituisci_quote(k).ToString();
                        }
                    }

                    if (currNode.LastChild.ChildNodes[h].Name == "QuoteB")
                    {
                        for (int k = 0; k < Convert.ToInt32(txt_ev_tot.Text); k++)
                        {
                            dataGridView1.Rows[k].Cells[7].Value = managB.restituisci_quote(k).ToString();
                        }
                    }

                    if (currNode.LastChild.ChildNodes[h].Name == "MatriceA")
                    {
                        temp = currNode.LastChild.ChildNodes[h].InnerText;
                        String[] matriceA = temp.Split(' ');

                        // The matrix is flattened row by row: entry (i, j) sits at
                        // i*(Ev_attesi+1)+j, the same order salva writes, so with Ev_attesi 2 row
                        // 1 column 0 is element 3. The trailing space left by salva adds one empty
                        // element that this index never reaches.
                        for (i = 0; i < managA.Ev_tot; i++)
                        {
                            for (j = 0; j <= managA.Ev_attesi; j++)
                            {
                                managA.riempi_matrice(Convert.ToDouble(matriceA[i * (managA.Ev_attesi + 1) + j]), i, j);
                            }
                        }
                    }

                    if (currNode.LastChild.ChildNodes[h].Name == "MatriceB")
                    {
                        temp = currNode.LastChild.ChildNodes[h].InnerText;
                        String[] matriceB = temp.Split(' ');

                        for (i = 0; i < managB.Ev_tot; i++)
                        {
                            for (j = 0; j <= managB.Ev_attesi; j++)
                            {
                                managB.riempi_matrice(Convert.ToDouble(matriceB[i * (managB.Ev_attesi + 1) + j]), i, j);
                            }
                        }
                    }
                }

                // Row nodes sit between child 0 and the summary. Node k fills grid row k-1, and
                // child l of that node goes to column l, which matches the element order salva
                // writes.
                for (int k = 1; k < nodeList.Count - 1; k++) //Per ogni nodo della cassaforte dopo l'ultimo della cassaforte (ovvero lievento)...
                {
                    nodeList[k].InnerXml = DataCrypter.DecryptString(nodeList[k].InnerXml);

                    XmlNodeList nx = nodeList[k].ChildNodes;

                    for (int l = 0; l < nx.Count; l++)
                    {
                        dataGridView1.Rows[k - 1].Cells[l].Value = nx[l].InnerText; //Aggiorna le celle della griglia con i valori presi dal file xml

                        // Result cells get the same colours fine_scrittura_cella_f uses, so a
                        // loaded grid looks like a played one.
                        if (l == 5)
                        {
                            if (nx[l].InnerText == "VintaA")
                            {
                                this.dataGridView1.Rows[k - 1].Cells[l].Style.BackColor = Color.GreenYellow;
                            }
                            if (nx[l].InnerText == "VintaB")
                            {
                                this.dataGridView1.Rows[k - 1].Cells[l].Style.BackColor = Color.Aquamarine;
                            }
                            if (nx[l].InnerText == "Perse")
                            {
                                this.dataGridView1.Rows[k - 1].Cells[l].Style.BackColor = Color.Orange;
                            }
                        }
                    }
                }

                dataGridView1.Visible = true; //Rendo visibile la griglia perchè ho riempito i primi valori della tabella

                //Disabilito/Abilito i controlli necessari poichè si sono riempite le caselle determinate
                grpb_init.Enabled = false;
                grpb_azioni.Enabled = true;

                //La prima cella della colonna Esiti sarà non modificabile poichè non si saprà ancora l'esito
                dataGridView1.Rows[0].Cells[5].ReadOnly = true;

                // As in avvia_f, values are set before the handlers are attached, so loading does
                // not run the clamping.
                numUD_attesiA.Value = managA.Ev_attesi;
                numUD_attesiA.Enabled = true;
                numUD_attesiA.ValueChanged += new EventHandler(numUD_attesiA_ValueChanged);
                numUD_attesiB.Value = managB.Ev_attesi;
                numUD_attesiB.Enabled = true;
                numUD_attesiB.ValueChanged += new EventHandler(numUD_attesiB_ValueChanged);
                numUD_tot.Value = managA.Ev_tot;
                numUD_tot.Enabled = true;
                numUD_tot.ValueChanged += new EventHandler(numUD_tot_ValueChanged);

                // The counter boxes use the same formulas as correct_f, now with the loaded
                // counters.
                txtPersiA.Text = "Persi: " + (managA.Ev_disputati - managA.Ev_presi).ToString();
                txtPresiA.Text = "Vinti: " + managA.Ev_presi.ToString();
                txtPersiB.Text = "Persi: " + (managB.Ev_disputati - managB.Ev_presi).ToString();
                txtPresiB.Text = "Vinti: " + managB.Ev_presi.ToString();

                txtPersi.Text = "Persi: " + (managA.Ev_disputati - managA.Ev_presi - managB.Ev_presi).ToString();
                txtPresi.Text = "Vinti: " + (managA.Ev_presi + managB.Ev_presi).ToString();

                // Only the next unplayed event's result cell is opened, when there is one; the
                // Esito column is read-only by default.
                if (managA.Ev_disputati < dataGridView1.Rows.Count)
                {
                    dataGridView1.Rows[managA.Ev_disputati].Cells[5].ReadOnly = false;
                }

                // Stakes and the total yield are recomputed from the loaded odds; the rescale of
                // avvia_f is not applied.
                double resa_A = ricalcola_f(managA, 3, 4);//Ricalcola le puntate
                double resa_B = ricalcola_f(managB, 7, 6);//Ricalcola le puntate
                double ris_tot = resa_A * resa_B / (resa_A + resa_B);
                txt_resa.Text = ris_tot.ToString();

                puntata_differenziale();

                return;
            }
            else                    //Se la cassaforte possiede subcasseforti
            {
                // Node positions inside doc.DocumentElement that bound the chosen block's row
                // nodes; the block's summary sits at ev_index_fine.
                int ev_index_inizio = 0;            //Variabile che ci servirà per limitare l'inizio posizione del for che segue
                int ev_index_fine = 0;              //Variabile che ci servirà per limitare la fine posizione del for che segue

                // For the first block, info[1] = 3 puts the rows at nodes 1 to 3 and the summary
                // at node 4.
                if (index == 0)                     //Se index è 0
                {
                    ev_index_inizio = 0;            //L'inizio della posizione sarà quella del primo evento (dopo la cassaforte)
                    ev_index_fine = Convert.ToInt32(info[1]) + 1; //La fine della posizione sarà quella dopo il numero degli eventi della prima subcassaforte
                }
                else                                //Se index è uguale ad un valore maggiore di 0
                {
                    // Each earlier block adds its event count plus one summary node. For index 1
                    // with info[1] = 3 and info[2] = 5 the start is 4 and the end is 4 + 5 + 1 =
                    // 10, so rows are nodes 5 to 9 and the summary is node 10.
                    for (int k = 0; k < index; k++)                 //Fin quando K è minore di index (pro parte)...
                    {
                        ev_index_inizio += Convert.ToInt32(info[k + 1]) + 1;    //Calcola la posizione del primo evento relativo alla fine indicata dall'utente
                    }

                    ev_index_fine = ev_index_inizio + Convert.ToInt32(info[index + 1]) + 1; //Calcola la posizione della fine della cassaforte (dopo gli eventi)
                }

                XmlNode currentNode;

                currentNode = doc.DocumentElement;

                XmlNodeList xmlNodeList = currentNode.ChildNodes;

                // Only the chosen block's summary is decrypted, so other blocks stay as they are
                // in the document.
                XmlNode node = xmlNodeList[ev_index_fine];

                node.InnerXml = DataCrypter.DecryptString(node.InnerXml);

                String temp;
                int i, j;

                reset_f();

                // Same field-by-name reading as the single-block case, applied to the chosen
                // summary node.
                for (int g = 0; g < node.ChildNodes.Count; g++)
                {
                    if (node.ChildNodes[g].Name == "Eventi_tot") //Per ogni figlio della cassaforte selezionato...
                    {
                        txt_ev_tot.Text = node.ChildNodes[g].InnerText; //Metto il numero degli eventi tot letto dal file nella ecasella di testo relativa
                        managA.Ev_tot = Convert.ToInt32(node.ChildNodes[g].InnerText);
                        managB.Ev_tot = Convert.ToInt32(node.ChildNodes[g].InnerText);
                    }

                    if (node.ChildNodes[g].Name == "Eventi_disputati")
                    {
                        managA.Ev_disputati = Convert.ToInt32(node.ChildNodes[g].InnerText); //La stessa cosa la memorizzo in una variabile di Calcoli
                        managB.Ev_disputati = Convert.ToInt32(node.ChildNodes[g].InnerText); //La stessa cosa la memorizzo in una variabile di Calcoli
                    }

                    if (node.ChildNodes[g].Name == "CassaA_iniz")
                    {
                        managA.Cassa = Convert.ToDouble(node.ChildNodes[g].InnerText);
                    }

                    if (node.ChildNodes[g].Name == "CassaB_iniz")
                    {
                        managB.Cassa = Convert.ToDouble(node.ChildNodes[g].InnerText);
                    }

                    txt_cassainiz.Text = (managA.Cassa + managB.Cassa).ToString();

                    if (node.ChildNodes[g].Name == "EventiA_attesi")
                    {
                        txt_ev_attesiA.Text = node.ChildNodes[g].InnerText;
                        managA.Ev_attesi = Convert.ToInt32(node.ChildNodes[g].InnerText);
                    }

                    if (node.ChildNodes[g].Name == "EventiB_attesi")
                    {
                        txt_ev_attesiB.Text = node.ChildNodes[g].InnerText;
                        managB.Ev_attesi = Convert.ToInt32(node.ChildNodes[g].InnerText);
                    }

                    if (node.ChildNodes[g].Name == "EventiA_presi")
                    {
                        managA.Ev_presi = Convert.ToInt32(node.ChildNodes[g].InnerText);
                    }

                    if (node.ChildNodes[g].Name == "EventiB_presi")
                    {
                        managB.Ev_presi = Convert.ToInt32(node.ChildNodes[g].InnerText);
                    }

                    if (node.ChildNodes[g].Name == "CassaA_rim")
                    {
                        managA.Cassa_rimanente = Convert.ToDouble(node.ChildNodes[g].InnerText);
                    }

                    if (node.ChildNodes[g].Name == "CassaB_rim")
                    {
                        managB.Cassa_rimanente = Convert.ToDouble(node.ChildNodes[g].InnerText);
                    }
                }

                managA.alloca_quote(managA.Ev_tot);
                managB.alloca_quote(managB.Ev_tot);

                // Called as in the single-block branch, before the saved matrix entries are
                // written with riempi_matrice.
                managA.calcola_matrice(managA.Ev_tot, managA.Ev_attesi + 1);
                managB.calcola_matrice(managB.Ev_tot, managB.Ev_attesi + 1);

                dataGridView1.Rows.Add(managA.Ev_tot);

                for (int h = 0; h < node.ChildNodes.Count; h++)
                {
                    if (node.ChildNodes[h].Name == "QuoteA")
                    {
                        for (int k = 0; k < Convert.ToInt32(txt_ev_tot.Text); k++)
                        {
                            dataGridView1.Rows[k].Cells[3].Value = managA.restituisci_quote(k).ToString();
                        }
                    }

                    if (node.ChildNodes[h].Name == "QuoteB")
                    {
                        for (int k = 0; k < Convert.ToInt32(txt_ev_tot.Text); k++)
                        {
                            dataGridView1.Rows[k].Cells[7].Value = managB.restituisci_quote(k).ToString();
                        }
                    }

                    if (node.ChildNodes[h].Name == "MatriceA")
                    {
                        temp = node.ChildNodes[h].InnerText;
                        string[] matriceA = temp.Split(' ');

                        for (i = 0; i < managA.Ev_tot; i++)
                        {
                            for (j = 0; j <= managA.Ev_attesi; j++)
                            {
                                managA.riempi_matrice(Convert.ToDouble(matriceA[i * (managA.Ev_attesi + 1) + j]), i, j);
                            }
                        }
                    }

                    if (node.ChildNodes[h].Name == "MatriceB")
                    {
                        temp = node.ChildNodes[h].InnerText;
                        string[] matriceB = temp.Split(' ');

                        for (i = 0; i < managB.Ev_tot; i++)
                        {
                            for (j = 0; j <= managB.Ev_attesi; j++)
                            {
                                managB.riempi_matrice(Convert.ToDouble(matriceB[i * (managB.Ev_attesi + 1) + j]), i, j);
                            }
                        }
                    }
                }

                // Node k fills grid row k - ev_index_inizio - 1, so the block's first row node
                // lands in row 0.
                for (int k = ev_index_inizio + 1; k < ev_index_fine; k++) //Per ogni nodo della cassaforte dopo l'ultimo della cassaforte (ovvero lievento)...
                {
                    xmlNodeList[k].InnerXml = DataCrypter.DecryptString(xmlNodeList[k].InnerXml);

                    XmlNodeList nx = xmlNodeList[k].ChildNodes;

                    for (int l = 0; l < nx.Count; l++)
                    {
                        dataGridView1.Rows[k - ev_index_inizio - 1].Cells[l].Value = nx[l].InnerText; //Aggiorna le celle della griglia con i valori presi dal file xml

                        if (l == 5)
                        {
                            if (nx[l].InnerText == "VintaA")
                            {
                                dataGridView1.Rows[k - ev_index_inizio - 1].Cells[l].Style.BackColor = Color.GreenYellow;
                            }
                            if (nx[l].InnerText == "VintaB")
                            {
                                this.dataGridView1.Rows[k - ev_index_inizio - 1].Cells[l].Style.BackColor = Color.Aquamarine;
                            }
                            if (nx[l].InnerText == "Perse")
                            {
                                this.dataGridView1.Rows[k - ev_index_inizio - 1].Cells[l].Style.BackColor = Color.Orange;
                            }
                        }
                    }
                }

                dataGridView1.Visible = true; //Rendo visibile la griglia perchè ho riempito i primi valori della tabella

                //Disabilito/Abilito i controlli necessari poichè si sono riempite le caselle determinate
                grpb_init.Enabled = false;
                grpb_azioni.Enabled = true;

                //La prima cella della colonna Esiti sarà non modificabile poichè non si saprà ancora l'esito
                dataGridView1.Rows[0].Cells[5].ReadOnly = true;

                numUD_attesiA.Value = managA.Ev_attesi;
                numUD_attesiA.Enabled = true;
                numUD_attesiA.ValueChanged += new EventHandler(numUD_attesiA_ValueChanged);
                numUD_attesiB.Value = managB.Ev_attesi;
                numUD_attesiB.Enabled = true;
                numUD_attesiB.ValueChanged += new EventHandler(numUD_attesiB_ValueChanged);
                numUD_tot.Value = managA.Ev_tot;
                numUD_tot.Enabled = true;
                numUD_tot.ValueChanged += new EventHandler(numUD_tot_ValueChanged);

                txtPersiA.Text = "Persi: " + (managA.Ev_disputati - managA.Ev_presi).ToString();
                txtPresiA.Text = "Vinti: " + managA.Ev_presi.ToString();
                txtPersiB.Text = "Persi: " + (managB.Ev_disputati - managB.Ev_presi).ToString();
                txtPresiB.Text = "Vinti: " + managB.Ev_presi.ToString();

                txtPersi.Text = "Persi: " + (managA.Ev_disputati - managA.Ev_presi - managB.Ev_presi).ToString();
                txtPresi.Text = "Vinti: " + (managA.Ev_presi + managB.Ev_presi).ToString();

                // Opens the next unplayed result cell, as in the single-block branch.
                if (managA.Ev_disputati < dataGridView1.Rows.Count)
                {
                    dataGridView1.Rows[managA.Ev_disputati].Cells[5].ReadOnly = false;
                }

                double resa_A = ricalcola_f(managA, 3, 4);//Ricalcola le puntate
                double resa_B = ricalcola_f(managB, 7, 6);//Ricalcola le puntate
                double ris_tot = resa_A * resa_B / (resa_A + resa_B);
                txt_resa.Text = ris_tot.ToString();

                puntata_differenziale();

                return;
            }
        }

        /// <summary>
        /// Appends the current state under currNode: one encrypted &lt;MM&gt; node for each grid
        /// row, then one summary &lt;MM&gt; node with A's fields followed by B's. apri reads this
        /// layout back and expects the summary to be the last node after its rows. Returns false
        /// and writes nothing when the grid is empty or no yield has been shown yet.
        /// </summary>
        public Boolean salva(XmlNode currNode, XmlDocument doc)
        {
            if (dataGridView1.Rows.Count == 0 || txt_resa.Text == "") //Se sono state già inseriti valori, di modo che mi eviti errori
            {
                return false;
            }

            // One fragment is reused: each assignment to InnerXml replaces its content, and
            // InsertAfter moves the fragment's children into currNode, which leaves it empty for
            // the next row.
            XmlDocumentFragment xFrag = doc.CreateDocumentFragment();
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                string descrizione;
                string cassaA;
                string quotaA;
                string puntataA;
                string esito;
                string puntataB;
                string quotaB;
                string cassaB;
                string cassa;

                if (dataGridView1.Rows[i].Cells[1].Value == null)
                {
                    descrizione = "";
                }
                else
                {
                    // Only the free-text description is escaped with SecurityElement.Escape, so
                    // characters such as < or & typed there keep the XML well formed.
                    descrizione = System.Security.SecurityElement.Escape(dataGridView1.Rows[i].Cells[1].Value.ToString());
                }

                if (dataGridView1.Rows[i].Cells[2].Value == null)
                {
                    cassaA = "";
                }
                else
                {
                    cassaA = dataGridView1.Rows[i].Cells[2].Value.ToString();
                }

                if (dataGridView1.Rows[i].Cells[3].Value == null)
                {
                    quotaA = "";
                }
                else
                {
                    quotaA = dataGridView1.Rows[i].Cells[3].Value.ToString();
                }

                if (dataGridView1.Rows[i].Cells[4].Value == null)
                {
                    puntataA = "";
                }
                else
                {
                    puntataA = dataGridView1.Rows[i].Cells[4].Value.ToString();
                }

                if (dataGridView1.Rows[i].Cells[5].Value == null)
                {
                    esito = "";
                }
                else
                {
                    esito = dataGridView1.Rows[i].Cells[5].Value.ToString();
                }

                if (dataGridView1.Rows[i].Cells[6].Value == null)
                {
                    puntataB = "";
                }
                else
                {
                    puntataB = dataGridView1.Rows[i].Cells[6].Value.ToString();
                }

                if (dataGridView1.Rows[i].Cells[7].Value == null)
                {
                    quotaB = "";
                }
                else
                {
                    quotaB = dataGridView1.Rows[i].Cells[7].Value.ToString();
                }

                if (dataGridView1.Rows[i].Cells[8].Value == null)
                {
                    cassaB = "";
                }
                else
                {
                    cassaB = dataGridView1.Rows[i].Cells[8].Value.ToString();
                }

                if (dataGridView1.Rows[i].Cells[9].Value == null)
                {
                    cassa = "";
                }
                else
                {
                    cassa = dataGridView1.Rows[i].Cells[9].Value.ToString();
                }

                // The elements follow grid columns 0 to 9 in order, which is what lets apri write
                // child l into column l.
                xFrag.InnerXml = "<N_Evento>" + dataGridView1.Rows[i].Cells[0].Value.ToString() + "</N_Evento>" + //In questo case inseriamo, prendendo i dati della griglia, nel file xml
                                               "<Descrizione>" + descrizione + "</Descrizione>" +
                                               "<CassaA>" + cassaA + "</CassaA>" +
                                               "<QuotaA>" + quotaA + "</QuotaA>" +
                                               "<PuntataA>" + puntataA + "</PuntataA>" +
                                               "<Esito>" + esito + "</Esito>" +
                                               "<PuntataB>" + puntataB + "</PuntataB>" +
                                               "<QuotaB>" + quotaB + "</QuotaB>" +
                                               "<CassaB>" + cassaB + "</CassaB>" +
                                               "<Cassa>" + cassa + "</Cassa>";

                // The row's elements are encrypted as one string and then wrapped in an <MM>
                // element, whose InnerXml apri decrypts.
                xFrag.InnerXml = DataCrypter.EncryptString(xFrag.InnerXml);

                xFrag.InnerXml = "<MM>" + xFrag.InnerXml + "</MM>";

                currNode.InsertAfter(xFrag, currNode.LastChild); //Dopo l'ulitmo nodo, pone l'oggetto xml di tipo XMLDocumentFragment
            }

            String S_vettQuote, S_matrice;

            S_vettQuote = "";
            // Odds are written separated by spaces, with a trailing space; Lunghezza_vett_quote
            // sets how many are written.
            for (int g = 0; g < managA.Lunghezza_vett_quote; g++)
            {
                S_vettQuote += managA.restituisci_quote(g) + " "; //Mette nel file xml il vettore delle quote
            }

            S_matrice = "";
            // Matrix entries are written row by row, Ev_attesi + 1 per event, the order apri's
            // index i*(Ev_attesi+1)+j expects.
            for (int h = 0; h < managA.Ev_tot; h++)
            {
                for (int k = 0; k <= managA.Ev_attesi; k++)
                {
                    S_matrice += managA.restituisci_matrice(h, k) + " ";  //Mette nel file xml la matrice A
                }
            }

            // A's part of the summary; the shared Eventi_tot and Eventi_disputati are taken from
            // managA only.
            xFrag.InnerXml = "<Eventi_tot>" + managA.Ev_tot + "</Eventi_tot>" + //In questo case inseriamo, prendendo i dati della variabile di Calcoli, nel file xml
                               "<Eventi_disputati>" + managA.Ev_disputati + "</Eventi_disputati>" +
                               "<CassaA_iniz>" + managA.Cassa + "</CassaA_iniz>" +
                               "<CassaA_rim>" + managA.Cassa_rimanente + "</CassaA_rim>" +
                               "<EventiA_attesi>" + managA.Ev_attesi + "</EventiA_attesi>" +
                               "<EventiA_presi>" + managA.Ev_presi + "</EventiA_presi>" +
                               "<QuoteA>" + S_vettQuote + "</QuoteA>" +
                               "<MatriceA>" + S_matrice + "</MatriceA>";

            S_vettQuote = "";
            for (int g = 0; g < managB.Lunghezza_vett_quote; g++)
            {
                S_vettQuote += managB.restituisci_quote(g) + " "; //Mette nel file xml il vettore delle quote
            }

            S_matrice = "";
            for (int h = 0; h < managB.Ev_tot; h++)
            {
                for (int k = 0; k <= managB.Ev_attesi; k++)
                {
                    S_matrice += managB.restituisci_matrice(h, k) + " ";  //Mette nel file xml la matrice B
                }
            }

            // B's part is appended to the same fragment, so one summary node carries both sides.
            xFrag.InnerXml += "<CassaB_iniz>" + managB.Cassa + "</CassaB_iniz>" +
                               "<CassaB_rim>" + managB.Cassa_rimanente + "</CassaB_rim>" +
                               "<EventiB_attesi>" + managB.Ev_attesi + "</EventiB_attesi>" +
                               "<EventiB_presi>" + managB.Ev_presi + "</EventiB_presi>" +
                               "<QuoteB>" + S_vettQuote + "</QuoteB>" +
                               "<MatriceB>" + S_matrice + "</MatriceB>";

            // The whole summary is encrypted like a row and inserted last, after every row node.
            xFrag.InnerXml = DataCrypter.EncryptString(xFrag.InnerXml);
            xFrag.InnerXml = "<MM>" + xFrag.InnerXml + "</MM>";

            currNode.InsertAfter(xFrag, currNode.LastChild);
            return true;
        }

        /// <summary>
        /// Counts grid rows, which stays equal to Ev_tot while rows change only through this form's
        /// code.
        /// </summary>
        public Int32 Numero_eventi //Gestisco come proprietà il restituirmi il numero di eventi
        {
            get
            {
                return dataGridView1.Rows.Count;
            }
        }
    }
}
