/*
 * Checks Form1's title and top menus, that the Trading sheet comes up visible, and that
 * DataCrypter's output can stand as the text of an XML element and decrypt back to the same
 * string.
 */
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using NUnit.Framework;

namespace MM_Diff.Tests
{
    public class ProgramTest
    {
        [Test]
        public void FinestraPrincipaleHaIlMenu()
        {
            Form1 form = Ui.Avvia();
            Assert.That(form.Text, Is.EqualTo("Money Management"));
            string[] voci = form.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Select(i => i.Text).ToArray();
            Assert.That(voci, Is.EqualTo(new[] { "File", "?" }));
            ToolStripMenuItem file = (ToolStripMenuItem)form.MainMenuStrip.Items[0];
            Assert.That(file.DropDownItems.OfType<ToolStripMenuItem>().Select(i => i.Text), Is.EqualTo(new[] { "Nuovo", "Apri", "Salva" }));
            form.Close();
        }

        [Test]
        public void TradingSiApre()
        {
            Form1 form = Ui.Avvia();
            Ui.Menu(form, "File", "Nuovo", "Trading");
            Assert.That(Ui.Foglio<Trading>(form).Visible, Is.True);
            form.Close();
        }

        [Test]
        public void DataCrypterCifraInTestoXml()
        {
            // Base64 output has no '<', '>' or '&', so the cipher text parses as element content.
            // InnerXml then hands the same text to DecryptString.
            string chiaro = "<Cassa_iniz>100</Cassa_iniz><Quote>2 1,5 </Quote>";
            string cifrato = DataCrypter.EncryptString(chiaro);
            Assert.That(cifrato, Does.Not.Contain("Cassa_iniz"));
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<MM>" + cifrato + "</MM>");
            Assert.That(DataCrypter.DecryptString(doc.DocumentElement.InnerXml), Is.EqualTo(chiaro));
        }
    }
}
