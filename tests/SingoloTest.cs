/*
 * Checks the single-sequence sheet MM_singolo, its multiple-tab form and Form1's File menu; each
 * test takes a form from Ui.Avvia and closes it at the end. Nuovo gets a sheet and Imposta enters
 * its inputs. The assertions compare grid cells, text boxes and Ui.Messaggi with stakes and
 * bankrolls worked out from MM's table. At odds 2 that table's shares equal the chance of reaching
 * the wins when each event is won half the time. By these numbers, column 2 holds the odds, 3 the
 * outcome, 4 the stake and 6 the bankroll after it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using NUnit.Framework;

namespace MM_Diff.Tests
{
    public class SingoloTest
    {
        static MM_singolo Nuovo(Form1 form)
        {
            Ui.Menu(form, "File", "Nuovo", "Singolo");
            return Ui.Foglio<MM_singolo>(form);
        }

        /// <summary>
        /// A null quota chooses rb_quotediv and leaves the odds to be typed into column 2; any
        /// other value sets rb_quoteug and txt_quotamedia. butt_avvia comes after all of them.
        /// </summary>
        static void Imposta(Control s, string cassa, string tot, string attesi, string quota)
        {
            Ui.Trova<TextBox>(s, "txt_cassainiz").Text = cassa;
            Ui.Trova<TextBox>(s, "txt_ev_tot").Text = tot;
            Ui.Trova<TextBox>(s, "txt_ev_attesi").Text = attesi;
            if (quota == null)
                Ui.Trova<RadioButton>(s, "rb_quotediv").Checked = true;
            else
            {
                Ui.Trova<RadioButton>(s, "rb_quoteug").Checked = true;
                Ui.Trova<TextBox>(s, "txt_quotamedia").Text = quota;
            }
            Ui.Premi(s, "butt_avvia");
        }

        /// <summary>
        /// Two-place rounding lets 4/3 compare as 1.33 and 16/11 as 1.45.
        /// </summary>
        static double Resa(Control s)
        {
            return Math.Round(Convert.ToDouble(Ui.Trova<TextBox>(s, "txt_resa").Text), 2);
        }

        [Test]
        public void SingoloGiocaFinoAllaFine()
        {
            Form1 form = Ui.Avvia();
            MM_singolo s = Nuovo(form);
            Imposta(s, "100", "2", "1", "2");
            Assert.That(Ui.Trova<DataGridView>(s, "dataGridView1").Rows.Count, Is.EqualTo(2));
            Assert.That(Resa(s), Is.EqualTo(1.33));
            // The first stake is 100 × (3/4 − 1/2) / (3/4) = 33.33. A loss leaves 66.67, and with
            // 1 event left the whole 66.67 is staked.
            Assert.That(Ui.Numero(s, 0, 4), Is.EqualTo(33.33));
            Ui.Scrivi(s, 0, 3, "Persa");
            Assert.That(Ui.Numero(s, 0, 6), Is.EqualTo(66.67));
            Assert.That(Ui.Numero(s, 1, 4), Is.EqualTo(66.67));
            // The win doubles the stake to 133.33, which is 100 × 4/3.
            Ui.Scrivi(s, 1, 3, "Vinta");
            Assert.That(Ui.Numero(s, 1, 6), Is.EqualTo(133.33));
            Assert.That(Ui.Messaggi, Is.EqualTo(new[] { "Sequenza terminata: Hai vinto!" }));
            Assert.That(Ui.Trova<TextBox>(s, "txtPresi").Text, Is.EqualTo("Vinti: 1"));
            // A session that ended on its last row opens again.
            Ui.File = Ui.Temporaneo();
            Ui.Menu(form, "File", "Salva");
            Ui.Menu(form, "File", "Apri");
            // The outcome cell and txtPresi are expected unchanged after the round trip through
            // the same file.
            s = Ui.Foglio<MM_singolo>(form);
            Assert.That(Ui.Cella(s, 1, 3), Is.EqualTo("Vinta"));
            Assert.That(Ui.Trova<TextBox>(s, "txtPresi").Text, Is.EqualTo("Vinti: 1"));
            form.Close();
        }

        /// <summary>
        /// A non-number bankroll, a target above tot, or a plan of a single event each bring the
        /// input error. 0 wins brings its own message, and the grid stays empty every time.
        /// </summary>
        [TestCase("abc", "2", "1", "I valori in ingresso non sono corretti")]
        [TestCase("100", "2", "3", "I valori in ingresso non sono corretti")]
        [TestCase("100", "1", "1", "I valori in ingresso non sono corretti")]
        [TestCase("100", "2", "0", "Se non giochi non vinci")]
        public void IngressiErrati(string cassa, string tot, string attesi, string messaggio)
        {
            Form1 form = Ui.Avvia();
            MM_singolo s = Nuovo(form);
            Imposta(s, cassa, tot, attesi, "2");
            Assert.That(Ui.Messaggi, Is.EqualTo(new[] { messaggio }));
            Assert.That(Ui.Trova<DataGridView>(s, "dataGridView1").Rows.Count, Is.EqualTo(0));
            form.Close();
        }

        [Test]
        public void SequenzaPersa()
        {
            Form1 form = Ui.Avvia();
            MM_singolo s = Nuovo(form);
            Imposta(s, "100", "3", "2", "2");
            Assert.That(Resa(s), Is.EqualTo(2));
            // The first loss stakes 100 × (1/2 − 1/4) / (1/2) = 50. The second stakes the whole 50
            // left, because 2 wins can no longer come in 1 event after it.
            Ui.Scrivi(s, 0, 3, "Persa");
            Ui.Scrivi(s, 1, 3, "Persa");
            Assert.That(Ui.Numero(s, 1, 6), Is.EqualTo(0));
            Assert.That(Ui.Messaggi, Is.EqualTo(new[] { "Sequenza terminata: Hai perso!" }));
            Assert.That(Ui.Trova<TextBox>(s, "txtPersi").Text, Is.EqualTo("Persi: 2"));
            form.Close();
        }

        [Test]
        public void QuoteDiverseECalcola()
        {
            Form1 form = Ui.Avvia();
            MM_singolo s = Nuovo(form);
            Imposta(s, "100", "2", "1", null);
            // Odds 2 then 3 give a share of 1/3 after one event and (1 + 1/3) / 2 = 2/3 at the
            // start. So the yield is 1.5 and the first stake is 100 × (2/3 − 1/3) / (2/3) = 50.
            Ui.Scrivi(s, 0, 2, "2");
            Ui.Scrivi(s, 1, 2, "3");
            Ui.Premi(s, "butt_ricalcola");
            Assert.That(Resa(s), Is.EqualTo(1.5));
            Assert.That(Ui.Numero(s, 0, 4), Is.EqualTo(50));
            form.Close();
        }

        [Test]
        public void CorreggiEReset()
        {
            Form1 form = Ui.Avvia();
            MM_singolo s = Nuovo(form);
            Imposta(s, "100", "3", "2", "2");
            // Vinta takes 100 to 150, and Persa then stakes 50 and leaves 100.
            Ui.Scrivi(s, 0, 3, "Vinta");
            Ui.Scrivi(s, 1, 3, "Persa");
            // butt_correct undoes only row 1, clearing its bankroll and the loss count.
            Ui.Premi(s, "butt_correct");
            Assert.That(Ui.Trova<TextBox>(s, "txtPersi").Text, Is.EqualTo("Persi: 0"));
            Assert.That(Ui.Cella(s, 1, 6), Is.EqualTo(""));
            // The same row, now won, stakes 150 × (3/4 − 1/2) / (3/4) = 50 and reaches 200, which
            // is 100 × 2.
            Ui.Scrivi(s, 1, 3, "Vinta");
            Assert.That(Ui.Numero(s, 1, 6), Is.EqualTo(200));
            // Two more corrections step back past row 0, which makes the restart message the last
            // one shown.
            Ui.Premi(s, "butt_correct");
            Ui.Premi(s, "butt_correct");
            Assert.That(Ui.Messaggi.Last(), Is.EqualTo("Premere calcola per riavviare il procedimento !"));
            Ui.Premi(s, "butt_reset");
            Assert.That(Ui.Trova<DataGridView>(s, "dataGridView1").Rows.Count, Is.EqualTo(0));
            Assert.That(Ui.Trova<TextBox>(s, "txt_resa").Text, Is.EqualTo(""));
            form.Close();
        }

        [Test]
        public void UpDownRidimensionanoIlPiano()
        {
            Form1 form = Ui.Avvia();
            MM_singolo s = Nuovo(form);
            Imposta(s, "100", "3", "2", "2");
            NumericUpDown tot = Ui.Trova<NumericUpDown>(s, "numUD_tot");
            // numUD_tot at 4 copies odds 2 into the new row. The yield becomes 16/11, the inverse
            // of the 11/16 chance of 2 wins in 4.
            tot.Value = 4;
            Assert.That(Ui.Cella(s, 3, 2), Is.EqualTo("2"));
            Assert.That(Resa(s), Is.EqualTo(1.45));
            tot.Value = 3;
            Assert.That(Resa(s), Is.EqualTo(2));
            // Aiming at all 3 of 3 gives 1 / (1/8) = 8.
            Ui.Trova<NumericUpDown>(s, "numUD_attesi").Value = 3;
            Assert.That(Resa(s), Is.EqualTo(8));
            // numUD_tot is expected not to go below numUD_attesi: 2 leaves it at 3 and the grid at
            // 3 rows.
            tot.Value = 2;
            Assert.That(tot.Value, Is.EqualTo(3));
            Assert.That(Ui.Trova<DataGridView>(s, "dataGridView1").Rows.Count, Is.EqualTo(3));
            form.Close();
        }

        [Test]
        public void MultiploApreITabERifiutaUno()
        {
            Form1 form = Ui.Avvia();
            // With only "1" queued, the assertion expects no control named MM_singolo anywhere in
            // the form.
            Ui.Numeri.Enqueue("1");
            Ui.Menu(form, "File", "Nuovo", "Multiplo");
            Assert.That(form.Controls.Find("MM_singolo", true), Is.Empty, "Annulla after a refused 1 opens no sheet");
            Ui.Messaggi.Clear();
            // Of "1", "abc" and "3", the first two bring one message each, and the third gives
            // three MM_singolo tabs.
            Ui.Numeri.Enqueue("1");
            Ui.Numeri.Enqueue("abc");
            Ui.Numeri.Enqueue("3");
            Ui.Menu(form, "File", "Nuovo", "Multiplo");
            Assert.That(Ui.Messaggi, Is.EqualTo(new[] { "Se vuoi farne 1 scegli l'opzione SINGOLO dal menu'opzioni", "Valore inserito errato" }));
            TabControl tabs = Ui.Schede(form);
            Assert.That(tabs.TabPages.Cast<TabPage>().Select(t => t.Controls[0] is MM_singolo).ToArray(), Is.EqualTo(new[] { true, true, true }));
            // The double click adds a fourth tab, also holding an MM_singolo.
            Ui.DoppioClic(tabs);
            Assert.That(tabs.TabPages[3].Controls[0], Is.InstanceOf<MM_singolo>());
            form.Close();
        }

        [Test]
        public void SalvaEApriContinuaIlGioco()
        {
            Form1 form = Ui.Avvia();
            MM_singolo s = Nuovo(form);
            Imposta(s, "100", "3", "2", "2");
            Ui.Scrivi(s, 0, 3, "Persa");
            // The saved file has an MMstore root whose inner text decrypts with DataCrypter to XML
            // starting with <MM>. The field names do not show in the file itself.
            Ui.File = Ui.Temporaneo();
            Ui.Menu(form, "File", "Salva");
            XmlDocument doc = new XmlDocument();
            doc.Load(Ui.File);
            Assert.That(doc.DocumentElement.Name, Is.EqualTo("MMstore"));
            Assert.That(doc.DocumentElement.InnerXml, Does.Not.Contain("Cassa"));
            Assert.That(DataCrypter.DecryptString(doc.DocumentElement.InnerXml), Does.StartWith("<MM>"));

            form.Close();
            form = Ui.Avvia();
            // Reopens the same file in a new form, taking the path from the loaded document's base
            // URI.
            Ui.File = doc.BaseURI.Replace("file://", "");
            Ui.Menu(form, "File", "Apri");
            s = Ui.Foglio<MM_singolo>(form);
            Assert.That(Ui.Cella(s, 0, 3), Is.EqualTo("Persa"));
            Assert.That(Resa(s), Is.EqualTo(2));
            // At 50, with no wins and 2 events left, the stake is 50 × (1/4 − 0) / (1/4) = 50.
            Assert.That(Ui.Numero(s, 1, 4), Is.EqualTo(50));
            Assert.That(Ui.Trova<TextBox>(s, "txtPersi").Text, Is.EqualTo("Persi: 1"));
            // Two wins then take 50 to 100 and 100 to 200, the target of 100 × 2.
            Ui.Scrivi(s, 1, 3, "Vinta");
            Ui.Scrivi(s, 2, 3, "Vinta");
            Assert.That(Ui.Numero(s, 2, 6), Is.EqualTo(200));
            form.Close();
        }

        [Test]
        public void SalvaEApriMultiploConTabAggiunto()
        {
            Form1 form = Ui.Avvia();
            Ui.Numeri.Enqueue("2");
            Ui.Menu(form, "File", "Nuovo", "Multiplo");
            TabControl tabs = Ui.Schede(form);
            Ui.DoppioClic(tabs);
            // A button on a hidden tab takes no click, so the user first picks the tab.
            tabs.SelectedIndex = 0;
            Imposta(tabs.TabPages[0].Controls[0], "100", "2", "1", "2");
            tabs.SelectedIndex = 2;
            Imposta(tabs.TabPages[2].Controls[0], "50", "3", "2", "2");
            Ui.Scrivi(tabs.TabPages[2].Controls[0], 0, 3, "Vinta");
            Ui.File = Ui.Temporaneo();
            Ui.Menu(form, "File", "Salva");
            // Only the untouched second tab, named MM2 in the message, is left out of the file.
            Assert.That(Ui.Messaggi, Is.EqualTo(new[] { "Il tab MM2 non verrà salvato!!!\nInserire tutte le quote!!!" }));

            Ui.Menu(form, "File", "Apri");
            // Opening while sheets are shown first brings the destroy question.
            Assert.That(Ui.Messaggi.Last(), Is.EqualTo("Vuoi distruggere MM corrente?"));
            tabs = Ui.Schede(form);
            // The reopened form holds only the two saved tabs, so the old third tab is now second.
            Assert.That(tabs.TabCount, Is.EqualTo(2));
            Control secondo = tabs.TabPages[1].Controls[0];
            Assert.That(Ui.Cella(secondo, 0, 3), Is.EqualTo("Vinta"));
            // That sheet holds 50 at odds 2: it staked 25 and won to 75. The next win stakes 75 ×
            // (3/4 − 1/2) / (3/4) = 25 and reaches 100, which is 50 × 2.
            Assert.That(Ui.Numero(secondo, 0, 6), Is.EqualTo(75));
            Ui.Scrivi(secondo, 1, 3, "Vinta");
            Assert.That(Ui.Numero(secondo, 1, 6), Is.EqualTo(100));
            Assert.That(Ui.Numero(tabs.TabPages[0].Controls[0], 0, 4), Is.EqualTo(33.33));
            form.Close();
        }

        [Test]
        public void SalvaRifiutaCioCheNonSiPuoSalvare()
        {
            Form1 form = Ui.Avvia();
            Ui.File = Ui.Temporaneo();
            // Saving with no sheet, then saving before the odds are typed, each bring their own
            // message.
            Ui.Menu(form, "File", "Salva");
            MM_singolo s = Nuovo(form);
            Imposta(s, "100", "2", "1", null);
            Ui.Menu(form, "File", "Salva");
            Assert.That(Ui.Messaggi, Is.EqualTo(new[] { "Sciocchino non c'e'niente da salvare", "Prima del calcolo della resa non si può salvare!\nInserire tutte le quote!!!" }));
            // The aborted save left the file with an empty root, which opening refuses.
            Ui.Menu(form, "File", "Apri");
            Assert.That(Ui.Messaggi.Last(), Is.EqualTo("Il file scelto non è stato generato da questo software!"));
            form.Close();
        }

        [Test]
        public void ApriRifiutaUnFileEstraneo()
        {
            Form1 form = Ui.Avvia();
            Ui.File = Ui.Temporaneo();
            // A file of plain text, with no MMstore root, is refused with a single message.
            File.WriteAllText(Ui.File, "non sono un MM");
            Ui.Menu(form, "File", "Apri");
            Assert.That(Ui.Messaggi, Is.EqualTo(new[] { "Il file scelto non è stato generato da questo software!" }));
            form.Close();
        }

        [Test]
        public void NuovoChiedePrimaDiDistruggere()
        {
            Form1 form = Ui.Avvia();
            MM_singolo primo = Nuovo(form);
            // With Ui.Bottone at "Annulla" the first sheet stays. At "OK" it is disposed and
            // replaced, and the destroy question is shown both times.
            Ui.Bottone = "Annulla";
            Ui.Menu(form, "File", "Nuovo", "Singolo");
            Assert.That(Ui.Foglio<MM_singolo>(form), Is.SameAs(primo));
            Ui.Bottone = "OK";
            Ui.Menu(form, "File", "Nuovo", "Singolo");
            Assert.That(Ui.Messaggi, Is.EqualTo(new[] { "Vuoi distruggere MM corrente?", "Vuoi distruggere MM corrente?" }));
            Assert.That(primo.IsDisposed, Is.True);
            Assert.That(Ui.Foglio<MM_singolo>(form), Is.Not.SameAs(primo));
            form.Close();
        }
    }
}
