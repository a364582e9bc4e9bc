/*
 * Checks the two-sequence sheet MM_Differenziale_singolo through Form1. Each test takes a form
 * from Ui.Avvia, gets a sheet from Nuovo or from the tabs, enters its inputs with Imposta and
 * closes the form at the end. After each written outcome it compares grid cells, counter boxes and
 * Ui.Messaggi with values worked out from MM's table. By those values, column 3 holds A's odds, 7
 * B's odds, 4 and 6 the two stakes, 5 the outcome, 2 and 8 the two bankrolls after it, and 9 their
 * sum.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;

namespace MM_Diff.Tests
{
    public class DifferenzialeTest
    {
        static MM_Differenziale_singolo Nuovo(Form1 form)
        {
            Ui.Menu(form, "File", "Nuovo", "Differenziale");
            return Ui.Foglio<MM_Differenziale_singolo>(form);
        }

        /// <summary>
        /// A null quota checks rb_quotediv and leaves every odd to be typed in column 3; any other
        /// value checks rb_quoteug and fills txt_quotamedia. In both cases butt_avvia comes last,
        /// after all fields and the odds choice are set.
        /// </summary>
        static void Imposta(Control d, string cassa, string tot, string attesiA, string attesiB, string quota)
        {
            Ui.Trova<TextBox>(d, "txt_cassainiz").Text = cassa;
            Ui.Trova<TextBox>(d, "txt_ev_tot").Text = tot;
            Ui.Trova<TextBox>(d, "txt_ev_attesiA").Text = attesiA;
            Ui.Trova<TextBox>(d, "txt_ev_attesiB").Text = attesiB;
            if (quota == null)
                Ui.Trova<RadioButton>(d, "rb_quotediv").Checked = true;
            else
            {
                Ui.Trova<RadioButton>(d, "rb_quoteug").Checked = true;
                Ui.Trova<TextBox>(d, "txt_quotamedia").Text = quota;
            }
            Ui.Premi(d, "butt_avvia");
        }

        static string Testo(Control d, string nome)
        {
            return Ui.Trova<TextBox>(d, nome).Text;
        }

        static double Resa(Control d)
        {
            return Math.Round(Convert.ToDouble(Testo(d, "txt_resa")), 2);
        }

        // Cassa 100 over 4 events at odds 2 (B's odds 2 / (2 - 1) = 2), A aiming at 2 wins and
        // B at 3: yields 16/11 and 16/5 combine to 1, and the bankroll splits 68.75 / 31.25.
        [Test]
        public void DifferenzialeVintaASplitEPuntate()
        {
            Form1 form = Ui.Avvia();
            MM_Differenziale_singolo d = Nuovo(form);
            Imposta(d, "100", "4", "2", "3", "2");
            // There is one grid row per event, so txt_ev_tot 4 gives 4 rows.
            Assert.That(Ui.Trova<DataGridView>(d, "dataGridView1").Rows.Count, Is.EqualTo(4));
            // B's odds are filled down to the last row, row 3.
            Assert.That(Ui.Cella(d, 3, 7), Is.EqualTo("2"));
            Assert.That(Resa(d), Is.EqualTo(1));
            // A's stake from state (0, 0) is 68.75 × (11/16 − 1/2) / (11/16) = 18.75. B's, from
            // its own table, is 31.25 × (5/16 − 1/8) / (5/16), also 18.75.
            Assert.That(Ui.Numero(d, 0, 4), Is.EqualTo(18.75));
            Assert.That(Ui.Numero(d, 0, 6), Is.EqualTo(18.75));
            Assert.That(Testo(d, "txt_Punt"), Is.EqualTo("0"));
            // VintaA wins A's stake and loses B's: A goes to 68.75 + 18.75 = 87.5, B to 31.25 −
            // 18.75 = 12.5, and column 9 adds them back to 100.
            Ui.Scrivi(d, 0, 5, "VintaA");
            Assert.That(Ui.Numero(d, 0, 2), Is.EqualTo(87.5));
            Assert.That(Ui.Numero(d, 0, 8), Is.EqualTo(12.5));
            Assert.That(Ui.Numero(d, 0, 9), Is.EqualTo(100));
            // A, at one win, stakes 87.5 × (7/8 − 3/4) / (7/8) = 12.5. B, at no wins, stakes its
            // whole 12.5, since one more loss leaves 3 wins out of reach.
            Assert.That(Ui.Numero(d, 1, 4), Is.EqualTo(12.5));
            Assert.That(Ui.Numero(d, 1, 6), Is.EqualTo(12.5));
            Assert.That(new[] { Testo(d, "txtPresiA"), Testo(d, "txtPersiB"), Testo(d, "txtPresi") }, Is.EqualTo(new[] { "Vinti: 1", "Persi: 1", "Vinti: 1" }));
            // A's second win brings it to 87.5 + 12.5 = 100, its 2 wins in. B drops to 0 with 3
            // wins no longer possible in 2 events, so both sequences end on this row, A's message
            // first.
            Ui.Scrivi(d, 1, 5, "VintaA");
            Assert.That(Ui.Numero(d, 1, 2), Is.EqualTo(100));
            Assert.That(Ui.Numero(d, 1, 8), Is.EqualTo(0));
            Assert.That(Ui.Messaggi, Is.EqualTo(new[] { "Sequenza A terminata: Hai vinto!", "Sequenza B terminata: Hai perso!" }));
            form.Close();
        }

        // B wins its 3 events on the last row of the plan and ends at Cassa B × 16/5 = 100.
        [Test]
        public void VintaBFinoAllUltimaRiga()
        {
            Form1 form = Ui.Avvia();
            MM_Differenziale_singolo d = Nuovo(form);
            Imposta(d, "100", "4", "2", "3", "2");
            // After VintaB each side holds 50, and Perse takes 25 from each. VintaB then leaves A
            // at 0 with 2 wins out of reach in 1 event, so only A's end is reported so far.
            Ui.Scrivi(d, 0, 5, "VintaB");
            Ui.Scrivi(d, 1, 5, "Perse");
            Ui.Scrivi(d, 2, 5, "VintaB");
            Assert.That(Ui.Messaggi, Is.EqualTo(new[] { "Sequenza A terminata: Hai perso!" }));
            // B's last stake is its whole 50 at state (3, 2), which doubles to 100.
            Ui.Scrivi(d, 3, 5, "VintaB");
            Assert.That(Ui.Numero(d, 3, 8), Is.EqualTo(100));
            // The row that completes B repeats A's end message after B's own, so Skip(1) passes
            // over the earlier one.
            Assert.That(Ui.Messaggi.Skip(1), Is.EqualTo(new[] { "Sequenza B terminata: Hai vinto!", "Sequenza A terminata: Hai perso!" }));
            Assert.That(Testo(d, "txtPresiB"), Is.EqualTo("Vinti: 3"));
            // butt_correct clears the last row's bankroll and takes back B's third win, so row 3
            // can be written again.
            Ui.Premi(d, "butt_correct");
            Assert.That(Ui.Cella(d, 3, 8), Is.EqualTo(""));
            Assert.That(Testo(d, "txtPresiB"), Is.EqualTo("Vinti: 2"));
            // Perse on the same row loses B's 50, leaving 0.
            Ui.Scrivi(d, 3, 5, "Perse");
            Assert.That(Ui.Numero(d, 3, 8), Is.EqualTo(0));
            // A series played to its last row opens again.
            Ui.File = Ui.Temporaneo();
            Ui.Menu(form, "File", "Salva");
            Ui.Menu(form, "File", "Apri");
            // The reopened sheet keeps the Perse written after the correction.
            Assert.That(Ui.Cella(Ui.Foglio<MM_Differenziale_singolo>(form), 3, 5), Is.EqualTo("Perse"));
            form.Close();
        }

        [Test]
        public void QuoteDiverseCorreggiEReset()
        {
            Form1 form = Ui.Avvia();
            MM_Differenziale_singolo d = Nuovo(form);
            Imposta(d, "100", "2", "1", "1", null);
            // A non-number in A's odds column brings exactly one message and leaves B's odds cell
            // empty.
            Ui.Scrivi(d, 0, 3, "abc");
            Assert.That(Ui.Messaggi.Count, Is.EqualTo(1));
            Assert.That(Ui.Cella(d, 0, 7), Is.EqualTo(""));
            Ui.Messaggi.Clear();
            // 1.5 gives B's odds 1.5 / (1.5 − 1) = 3.
            Ui.Scrivi(d, 0, 3, "1.5");
            Assert.That(Ui.Cella(d, 0, 7), Is.EqualTo("3"));
            Assert.That(Testo(d, "txt_resa"), Is.EqualTo(""));
            // txt_resa is empty until row 1 also has an odd; the check just before this line
            // depends on that.
            Ui.Scrivi(d, 1, 3, "3");
            // A: odds 1.5, 3 and B: odds 3, 1.5 both give 9/7; the total is 9/14 and each side gets 50.
            Assert.That(Resa(d), Is.EqualTo(0.64));
            // A's stake is 50 × (7/9 − 1/3) / (7/9) = 28.57, where 1/3 is the share A needs after
            // losing at 1.5.
            Assert.That(Ui.Numero(d, 0, 4), Is.EqualTo(28.57));
            // Typing an odd again before any result splits the bankroll the same way.
            Ui.Scrivi(d, 1, 3, "3");
            Assert.That(Ui.Numero(d, 0, 4), Is.EqualTo(28.57));
            // Perse loses both stakes: A goes to 50 − 28.57 = 21.43, B to 50 − 50 × (1/9) / (7/9)
            // = 42.86, together 64.29.
            Ui.Scrivi(d, 0, 5, "Perse");
            Assert.That(Ui.Numero(d, 0, 9), Is.EqualTo(64.29));
            Assert.That(Testo(d, "txtPersi"), Is.EqualTo("Persi: 1"));
            // Correcting the only played row brings the restart message, clears row 0 and resets
            // the loss counter.
            Ui.Premi(d, "butt_correct");
            Assert.That(Ui.Messaggi, Is.EqualTo(new[] { "Premere calcola per riavviare il procedimento !" }));
            Assert.That(Ui.Cella(d, 0, 2), Is.EqualTo(""));
            Assert.That(Testo(d, "txtPersi"), Is.EqualTo("Persi: 0"));
            // After butt_ricalcola, row 0 can be played again. VintaA wins 28.57 × 0.5 and ends A
            // at 50 × 9/7 = 64.29.
            Ui.Premi(d, "butt_ricalcola");
            Ui.Scrivi(d, 0, 5, "VintaA");
            Assert.That(Ui.Numero(d, 0, 2), Is.EqualTo(64.29));
            // butt_reset empties both the grid and txt_resa.
            Ui.Premi(d, "butt_reset");
            Assert.That(Ui.Trova<DataGridView>(d, "dataGridView1").Rows.Count, Is.EqualTo(0));
            Assert.That(Testo(d, "txt_resa"), Is.EqualTo(""));
            form.Close();
        }

        /// <summary>
        /// attesiA above tot and an empty attesiB give the input error, while attesiB 0 gives its
        /// own message. The grid stays empty each time.
        /// </summary>
        [TestCase("100", "2", "3", "1", "I valori in ingresso non sono corretti")]
        [TestCase("100", "2", "1", "", "I valori in ingresso non sono corretti")]
        [TestCase("100", "2", "1", "0", "Se non giochi non vinci")]
        public void IngressiErrati(string cassa, string tot, string attesiA, string attesiB, string messaggio)
        {
            Form1 form = Ui.Avvia();
            MM_Differenziale_singolo d = Nuovo(form);
            Imposta(d, cassa, tot, attesiA, attesiB, "2");
            Assert.That(Ui.Messaggi, Is.EqualTo(new[] { messaggio }));
            Assert.That(Ui.Trova<DataGridView>(d, "dataGridView1").Rows.Count, Is.EqualTo(0));
            form.Close();
        }

        [Test]
        public void UpDownRidimensionanoIlPiano()
        {
            Form1 form = Ui.Avvia();
            MM_Differenziale_singolo d = Nuovo(form);
            Imposta(d, "100", "4", "2", "3", "2");
            NumericUpDown tot = Ui.Trova<NumericUpDown>(d, "numUD_tot");
            // Raising numUD_tot adds a row whose A odds copy the 2 used before and recomputes the
            // yield, with no butt_avvia.
            tot.Value = 5;
            Assert.That(Ui.Cella(d, 4, 3), Is.EqualTo("2"));
            // A: 2 of 5 gives 32/26, B: 3 of 5 gives 2; the total is 64/90.
            Assert.That(Resa(d), Is.EqualTo(0.76));
            Ui.Trova<NumericUpDown>(d, "numUD_attesiB").Value = 4;
            // B: 4 of 5 gives 32/6; the total is 1.
            Assert.That(Resa(d), Is.EqualTo(1));
            // With A at 1 win, tot can drop to 4, which is B's target.
            Ui.Trova<NumericUpDown>(d, "numUD_attesiA").Value = 1;
            tot.Value = 4;
            Assert.That(tot.Value, Is.EqualTo(4));
            Assert.That(Ui.Trova<DataGridView>(d, "dataGridView1").Rows.Count, Is.EqualTo(4));
            // 3 would be below B's 4 wins, and the assertion expects numUD_tot to stay at 4.
            tot.Value = 3;
            Assert.That(tot.Value, Is.EqualTo(4));
            form.Close();
        }

        [Test]
        public void DifferenzialeMultiploSalvaEApri()
        {
            Form1 form = Ui.Avvia();
            // With "2" queued before the menu and a double click after it, the assertion expects
            // three tabs, each holding a MM_Differenziale_singolo.
            Ui.Numeri.Enqueue("2");
            Ui.Menu(form, "File", "Nuovo", "Differenziale multiplo");
            TabControl tabs = Ui.Schede(form);
            Ui.DoppioClic(tabs);
            Assert.That(tabs.TabPages.Cast<TabPage>().Select(t => t.Controls[0] is MM_Differenziale_singolo).ToArray(), Is.EqualTo(new[] { true, true, true }));
            // Each sheet is set only after its tab is selected; the first tab is left with no
            // odds.
            tabs.SelectedIndex = 1;
            Imposta(tabs.TabPages[1].Controls[0], "100", "4", "2", "3", "2");
            Ui.Scrivi(tabs.TabPages[1].Controls[0], 0, 5, "VintaA");
            tabs.SelectedIndex = 2;
            Imposta(tabs.TabPages[2].Controls[0], "50", "2", "1", "1", "2");
            Ui.File = Ui.Temporaneo();
            Ui.Menu(form, "File", "Salva");
            // The untouched first tab is named MM1 in the message, and the file is checked not to
            // contain the text MM_DIFFS.
            Assert.That(Ui.Messaggi, Is.EqualTo(new[] { "Nel tab MM1 non verrà salvato!!!\nInserire tutte le quote!!!" }));
            Assert.That(File.ReadAllText(Ui.File), Does.Not.Contain("MM_DIFFS"));

            Ui.Menu(form, "File", "Apri");
            tabs = Ui.Schede(form);
            // Reopening gives 2 tabs. The old second tab comes first, with its VintaA row, yield 1
            // and next stake 12.5.
            Assert.That(tabs.TabCount, Is.EqualTo(2));
            Control primo = tabs.TabPages[0].Controls[0];
            Assert.That(Ui.Cella(primo, 0, 5), Is.EqualTo("VintaA"));
            Assert.That(Resa(primo), Is.EqualTo(1));
            Assert.That(Ui.Numero(primo, 1, 4), Is.EqualTo(12.5));
            Assert.That(Testo(primo, "txtPresiA"), Is.EqualTo("Vinti: 1"));
            Ui.Scrivi(primo, 1, 5, "VintaA");
            Assert.That(Ui.Numero(primo, 1, 2), Is.EqualTo(100));
            // The other reopened tab splits 50 as 25 / 25 over two 3/4 shares, so A's first stake
            // is 25 × (3/4 − 1/2) / (3/4) = 8.33.
            Assert.That(Ui.Numero(tabs.TabPages[1].Controls[0], 0, 4), Is.EqualTo(8.33));
            form.Close();
        }

        [Test]
        public void SalvaEApriDifferenzialeSingolo()
        {
            Form1 form = Ui.Avvia();
            MM_Differenziale_singolo d = Nuovo(form);
            Imposta(d, "100", "4", "2", "3", "2");
            // Perse on row 0 leaves A at 50 and B at 12.5; column 9 must still read 62.5 after
            // reopening in a new Form1.
            Ui.Scrivi(d, 0, 5, "Perse");
            Ui.File = Ui.Temporaneo();
            Ui.Menu(form, "File", "Salva");
            string file = Ui.File;
            form.Close();

            form = Ui.Avvia();
            Ui.File = file;
            Ui.Menu(form, "File", "Apri");
            d = Ui.Foglio<MM_Differenziale_singolo>(form);
            Assert.That(Ui.Cella(d, 0, 5), Is.EqualTo("Perse"));
            Assert.That(Ui.Numero(d, 0, 9), Is.EqualTo(62.5));
            Assert.That(Testo(d, "txtPersi"), Is.EqualTo("Persi: 1"));
            // B, still at no wins, stakes its whole 12.5 and doubles it to 25.
            Ui.Scrivi(d, 1, 5, "VintaB");
            Assert.That(Ui.Numero(d, 1, 8), Is.EqualTo(25));
            form.Close();
        }
    }
}
