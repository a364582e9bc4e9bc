/*
 * Staking engine of one sequence: Ev_tot events with their odds, of which Ev_attesi must be won.
 * The table holds, for each state (events played i, wins so far j), the bankroll that state needs
 * as a share of the final target, worked back from the end: 1 once Ev_attesi wins are in, 0 when
 * they can no longer be reached, else (next state if won + (odd - 1) * next state if lost) / odd.
 * The yield is target / Cassa, and each stake makes both outcomes land on the next states' shares.
 */
namespace MM_Diff
{
    public class MM
    {
        private double[] quote = new double[0];
        private double[,] matrice = new double[0, 0];

        public MM(int ev_tot, int ev_attesi, int ev_disputati, int ev_presi, double cassa, double cassa_rimanente, double quota_media_init)
        {
            Ev_tot = ev_tot;
            Ev_attesi = ev_attesi;
            Ev_disputati = ev_disputati;
            Ev_presi = ev_presi;
            Cassa = cassa;
            Cassa_rimanente = cassa_rimanente;
            Quota_media_init = quota_media_init;
        }

        public int Ev_tot { get; set; }
        public int Ev_attesi { get; set; }
        public int Ev_disputati { get; set; }
        public int Ev_presi { get; set; }
        public double Cassa { get; set; }
        public double Cassa_rimanente { get; set; }
        public double Quota_media_init { get; set; }

        public int Lunghezza_vett_quote
        {
            get { return quote.Length; }
        }

        public void alloca_quote(int n)
        {
            quote = new double[n];
        }

        public void riempi_quote(double quota, int i)
        {
            quote[i] = quota;
        }

        public double restituisci_quote(int i)
        {
            return quote[i];
        }

        public void dealloca_quote()
        {
            quote = new double[0];
        }

        /// <summary>
        /// Builds the table for tot events and attesi wins over the stored odds and returns the
        /// yield; 2 events at odds 2 with 1 win give shares 3/4 at the start, so yield 4/3.
        /// </summary>
        public double calcola_matrice(int tot, int attesi)
        {
            matrice = new double[tot + 1, attesi + 1];
            for (int i = tot; i >= 0; i--)
                for (int j = attesi; j >= 0; j--)
                {
                    if (j == attesi)
                        matrice[i, j] = 1;
                    else if (tot - i < attesi - j)
                        matrice[i, j] = 0;
                    else
                        matrice[i, j] = (matrice[i + 1, j + 1] + (quote[i] - 1) * matrice[i + 1, j]) / quote[i];
                }
            return 1 / matrice[0, 0];
        }

        public void riempi_matrice(double valore, int i, int j)
        {
            matrice[i, j] = valore;
        }

        public double restituisci_matrice(int i, int j)
        {
            return matrice[i, j];
        }

        public void dealloca_matrice()
        {
            matrice = new double[0, 0];
        }

        /// <summary>
        /// Stake on event i with Ev_presi wins so far: a win must bring Cassa_rimanente to the
        /// share of state (i + 1, Ev_presi + 1), a loss to that of (i + 1, Ev_presi). 0 when the
        /// wins are already in or can no longer be reached.
        /// </summary>
        public double calcola_puntata(int i)
        {
            if (Ev_presi >= Ev_attesi || matrice[i, Ev_presi] == 0)
                return 0;
            return Cassa_rimanente * (matrice[i, Ev_presi] - matrice[i + 1, Ev_presi]) / matrice[i, Ev_presi];
        }
    }
}
