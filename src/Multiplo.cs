/*
 * Prompts for how many runs to start at once, parses the typed text on OK, and closes only when it
 * parses to a value other than 1. The caller reads the result through Num_MM after the form
 * closes; Cancel sets it back to 0 before closing, so the caller opens nothing.
 */
using System;
using System.Windows.Forms;

namespace MM_Diff
{
    public partial class Multiplo : Form
    {
        private int numero;
        private String messaggio = "";
        public Multiplo(string messaggio)
        {
            InitializeComponent();
            this.messaggio=messaggio;
            lbl_domanda.Text="Quanti MM "+this.messaggio+" vuoi eseguire contemporaneamente?";
        }
        private void butt_OK_Click(object sender, EventArgs e)
        {
            try
            {
                // Non-numeric or out-of-range text throws here and reaches the catch, which leaves
                // numero unchanged and keeps the form open.
                numero = Convert.ToInt32(txt_risposta.Text);
                if (numero == 1)
                {
                    MessageBox.Show("Se vuoi farne 1 scegli l'opzione SINGOLO dal menu'opzioni");
                    return;
                }

                this.Close();

            }
            catch
            {
                MessageBox.Show("Valore inserito errato");
            }
        }
        public int Num_MM
        {
            get
            {
                return numero;
            }
        }
        private void butt_annulla_Click(object sender, EventArgs e)
        {
            numero = 0;
            this.Close();
        }
    }
}
