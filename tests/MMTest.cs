using System;
using NUnit.Framework;

namespace MM_Diff.Tests
{
    // Drives MM the way MM_singolo does: avvia_f fills the plan, ricalcola_f the table, and each
    // outcome moves the counters and the bankroll before the next calcola_puntata.
    public class MMTest
    {
        static MM Piano(int tot, int attesi, params double[] quote)
        {
            MM manag = new MM(0, 0, 0, 0, 0d, 0d, 0d);
            manag.Cassa_rimanente = manag.Cassa = 100;
            manag.Ev_tot = tot;
            manag.Ev_attesi = attesi;
            manag.alloca_quote(tot);
            for (int i = 0; i < tot; i++)
                manag.riempi_quote(quote[i % quote.Length], i);
            return manag;
        }

        static double Gioca(MM manag, bool vinta)
        {
            double puntata = manag.calcola_puntata(manag.Ev_disputati);
            double quota = manag.restituisci_quote(manag.Ev_disputati);
            manag.Ev_disputati++;
            if (vinta)
            {
                manag.Ev_presi++;
                manag.Cassa_rimanente += puntata * (quota - 1);
            }
            else
                manag.Cassa_rimanente -= puntata;
            return puntata;
        }

        [Test]
        public void PianoVintoEPerso()
        {
            MM manag = Piano(2, 1, 2);
            Assert.That(manag.calcola_matrice(2, 1), Is.EqualTo(4d / 3).Within(1e-9));
            Assert.That(Gioca(manag, false), Is.EqualTo(33.33).Within(0.005));
            Assert.That(Gioca(manag, true), Is.EqualTo(66.67).Within(0.005));
            Assert.That(manag.Cassa_rimanente, Is.EqualTo(133.33).Within(0.005));

            manag = Piano(2, 1, 2);
            manag.calcola_matrice(2, 1);
            Gioca(manag, false);
            Gioca(manag, false);
            Assert.That(manag.Cassa_rimanente, Is.EqualTo(0).Within(1e-9));
        }

        [TestCase(3, 2, 2d)]
        [TestCase(3, 3, 8d)]
        public void Resa(int tot, int attesi, double resa)
        {
            Assert.That(Piano(tot, attesi, 2).calcola_matrice(tot, attesi), Is.EqualTo(resa).Within(1e-9));
        }

        // Every run of results, with different odds, ends at Cassa × resa once the wins are in and
        // at 0 once they can no longer come, where the stake also falls to 0.
        [Test]
        public void OgniSequenzaFinisceAlBersaglioOaZero()
        {
            for (int esiti = 0; esiti < 32; esiti++)
            {
                MM manag = Piano(5, 3, 1.8, 2.5, 3, 1.4, 2.2);
                double resa = manag.calcola_matrice(5, 3);
                int i = 0;
                while (manag.Ev_presi < 3 && manag.Ev_tot - manag.Ev_disputati >= 3 - manag.Ev_presi)
                    Gioca(manag, (esiti >> i++ & 1) == 1);
                double atteso = manag.Ev_presi == 3 ? 100 * resa : 0;
                Assert.That(manag.Cassa_rimanente, Is.EqualTo(atteso).Within(1e-6), "esiti " + esiti);
                if (manag.Ev_presi < 3)
                    Assert.That(manag.calcola_puntata(manag.Ev_disputati), Is.EqualTo(0));
            }
        }

        // apri builds the table one win wider, before the odds are read, and then refills it.
        [Test]
        public void TabellaDiApriContieneQuellaSalvata()
        {
            MM salvato = Piano(3, 2, 2);
            salvato.calcola_matrice(3, 2);
            MM aperto = Piano(3, 2, 0);
            aperto.calcola_matrice(3, 3);
            for (int i = 0; i < 3; i++)
                for (int j = 0; j <= 2; j++)
                    aperto.riempi_matrice(salvato.restituisci_matrice(i, j), i, j);
            Assert.That(aperto.restituisci_matrice(1, 1), Is.EqualTo(salvato.restituisci_matrice(1, 1)));
            Assert.That(aperto.Lunghezza_vett_quote, Is.EqualTo(3));
        }
    }
}
