namespace MM_Diff
{
    partial class Form1
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.apriToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.singoloToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.multiploToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.differenzialeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.differenzialeMultiploToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.tradingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.salvaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.nuovoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.informazioniSuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(0, 24);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 502);
			this.splitter1.TabIndex = 8;
			this.splitter1.TabStop = false;
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolStripMenuItem1});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.menuStrip1.Size = new System.Drawing.Size(684, 24);
			this.menuStrip1.TabIndex = 11;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.apriToolStripMenuItem,
            this.toolStripSeparator1,
            this.salvaToolStripMenuItem,
            this.nuovoToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
			this.fileToolStripMenuItem.Text = "File";
			// 
			// apriToolStripMenuItem
			// 
			this.apriToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.singoloToolStripMenuItem1,
            this.multiploToolStripMenuItem1,
            this.differenzialeToolStripMenuItem1,
            this.differenzialeMultiploToolStripMenuItem1,
            this.tradingToolStripMenuItem});
			this.apriToolStripMenuItem.Name = "apriToolStripMenuItem";
			this.apriToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.apriToolStripMenuItem.Text = "Nuovo";
			// 
			// singoloToolStripMenuItem1
			// 
			this.singoloToolStripMenuItem1.Name = "singoloToolStripMenuItem1";
			this.singoloToolStripMenuItem1.Size = new System.Drawing.Size(184, 22);
			this.singoloToolStripMenuItem1.Text = "Singolo";
			this.singoloToolStripMenuItem1.Click += new System.EventHandler(this.singoloToolStripMenuItem_Click);
			// 
			// multiploToolStripMenuItem1
			// 
			this.multiploToolStripMenuItem1.Name = "multiploToolStripMenuItem1";
			this.multiploToolStripMenuItem1.Size = new System.Drawing.Size(184, 22);
			this.multiploToolStripMenuItem1.Text = "Multiplo";
			this.multiploToolStripMenuItem1.Click += new System.EventHandler(this.multiploToolStripMenuItem_Click);
			// 
			// differenzialeToolStripMenuItem1
			// 
			this.differenzialeToolStripMenuItem1.Name = "differenzialeToolStripMenuItem1";
			this.differenzialeToolStripMenuItem1.Size = new System.Drawing.Size(184, 22);
			this.differenzialeToolStripMenuItem1.Text = "Differenziale";
			this.differenzialeToolStripMenuItem1.Click += new System.EventHandler(this.differenzialeToolStripMenuItem_Click);
			// 
			// differenzialeMultiploToolStripMenuItem1
			// 
			this.differenzialeMultiploToolStripMenuItem1.Name = "differenzialeMultiploToolStripMenuItem1";
			this.differenzialeMultiploToolStripMenuItem1.Size = new System.Drawing.Size(184, 22);
			this.differenzialeMultiploToolStripMenuItem1.Text = "Differenziale multiplo";
			this.differenzialeMultiploToolStripMenuItem1.Click += new System.EventHandler(this.differenzialeMultiploToolStripMenuItem_Click);
			// 
			// tradingToolStripMenuItem
			// 
			this.tradingToolStripMenuItem.Name = "tradingToolStripMenuItem";
			this.tradingToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
			this.tradingToolStripMenuItem.Text = "Trading";
            this.tradingToolStripMenuItem.Click += new System.EventHandler(this.tradingToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(149, 6);
			// 
			// salvaToolStripMenuItem
			// 
			this.salvaToolStripMenuItem.Name = "salvaToolStripMenuItem";
			this.salvaToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.salvaToolStripMenuItem.Text = "Apri";
			this.salvaToolStripMenuItem.Click += new System.EventHandler(this.apriToolStripMenuItem_Click);
			// 
			// nuovoToolStripMenuItem
			// 
			this.nuovoToolStripMenuItem.Name = "nuovoToolStripMenuItem";
			this.nuovoToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.nuovoToolStripMenuItem.Text = "Salva";
			this.nuovoToolStripMenuItem.Click += new System.EventHandler(this.salvaToolStripMenuItem_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem,
            this.informazioniSuToolStripMenuItem});
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(24, 20);
			this.toolStripMenuItem1.Text = "?";
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
			this.helpToolStripMenuItem.Text = "Help";
			// 
			// informazioniSuToolStripMenuItem
			// 
			this.informazioniSuToolStripMenuItem.Name = "informazioniSuToolStripMenuItem";
			this.informazioniSuToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
			this.informazioniSuToolStripMenuItem.Text = "Informazioni su ...";
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// tabControl1
			// 
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(0, 0);
			this.tabControl1.TabIndex = 0;
			this.tabControl1.Visible = false;
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(684, 526);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.menuStrip1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip1;
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.Text = "Money Management";
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem apriToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem salvaToolStripMenuItem;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem informazioniSuToolStripMenuItem;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.ToolStripMenuItem nuovoToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem singoloToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem multiploToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem differenzialeToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem differenzialeMultiploToolStripMenuItem1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem tradingToolStripMenuItem;
	}
}
