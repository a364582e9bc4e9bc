namespace MM_Diff
{
    partial class Multiplo
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Multiplo));
            this.txt_risposta = new System.Windows.Forms.TextBox();
            this.butt_OK = new System.Windows.Forms.Button();
            this.lbl_domanda = new System.Windows.Forms.Label();
            this.butt_annulla = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txt_risposta
            // 
            resources.ApplyResources(this.txt_risposta, "txt_risposta");
            this.txt_risposta.Name = "txt_risposta";
            // 
            // butt_OK
            // 
            resources.ApplyResources(this.butt_OK, "butt_OK");
            this.butt_OK.Name = "butt_OK";
            this.butt_OK.UseVisualStyleBackColor = true;
            this.butt_OK.Click += new System.EventHandler(this.butt_OK_Click);
            // 
            // lbl_domanda
            // 
            resources.ApplyResources(this.lbl_domanda, "lbl_domanda");
            this.lbl_domanda.Name = "lbl_domanda";
            // 
            // butt_annulla
            // 
            resources.ApplyResources(this.butt_annulla, "butt_annulla");
            this.butt_annulla.Name = "butt_annulla";
            this.butt_annulla.UseVisualStyleBackColor = true;
            this.butt_annulla.Click += new System.EventHandler(this.butt_annulla_Click);
            // 
            // Multiplo
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.butt_annulla);
            this.Controls.Add(this.lbl_domanda);
            this.Controls.Add(this.butt_OK);
            this.Controls.Add(this.txt_risposta);
            this.Name = "Multiplo";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox txt_risposta;
        private System.Windows.Forms.Button butt_OK;
        private System.Windows.Forms.Label lbl_domanda;
        private System.Windows.Forms.Button butt_annulla;
    }
}
