/*
 * Hosts one money-management sheet at a time inside the main window and saves or opens it as a
 * .dat file. Each menu handler first calls distruggi, which asks before disposing whatever sheet
 * is shown. It then builds a single, differential or trading sheet directly on the form, or a tab
 * control with one sheet per tab whose count comes from the Multiplo dialog. Saving writes an
 * MMstore XML document whose first child marks the sheet kind and tab counts, lets each sheet add
 * its own data through salva, then replaces the root content with DataCrypter's encrypted text;
 * opening decrypts and dispatches on that first child to the matching apri calls. The tipologia
 * field tells the double-click handler which sheet type new tabs should hold.
 */
using System;
using System.Windows.Forms;
using System.Xml;

//MoneyManager
namespace MM_Diff
{
    /// <summary>
    /// Classe che gestisce il Form principale
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>Array di money di tipo MM_singolo</summary>
        private MM_singolo[] multiplo;

        /// <summary>Campo dati di tipo MM_singolo</summary>
        private MM_singolo singolo;

        /// <summary>Campo dati di tipo MM_Differenziale_singolo</summary>
        private MM_Differenziale_singolo diff_singolo;

        /// <summary>Array di money di tipo MM_Differenziale_singolo</summary>
        private MM_Differenziale_singolo[] diff_multiplo;

        /// <summary>Campo dati di tipo Trading</summary>
        private Trading trading;

        /// <summary>Campo dati di tipo Multiplo</summary>
        private Multiplo domanda;

        /// <summary>Tipologia di MM allo stato corrente</summary>
        private int tipologia;

        /// <summary>
        /// Costruttore del Form, richiama il metodo InitializeComponent
        /// </summary>
        public Form1()
        {
            // Builds the menu and the hidden placeholder tab control; no sheet exists until a menu
            // item creates one.
            InitializeComponent();

        }

        /// <summary>
        /// Evento di avvio della creazione di una MM multipla
        /// </summary>
        /// <param name="sender">Generalità di Mittente</param>
        /// <param name="e">Dati eventuali</param>
        private void multiploToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //Prima di creare un nuovo MM mi accerto che non ce ne siano altri
            if(!distruggi())
                return;

            //MM singoli----------------
            domanda = new Multiplo("Singoli");
            // The dialog is modal, so Num_MM is read only after the user closes it; a count of
            // zero leaves the form empty, because the previous sheet has already been destroyed.
            domanda.ShowDialog();
            Console.WriteLine(domanda.Num_MM.ToString());
            //Creazione multy tabs
            if(domanda.Num_MM == 0) return;
            avvio_multiplo(domanda.Num_MM);
        }

        /// <summary>
        /// Creazione della MM multipla singola a partire da un eventuale file .dat
        /// </summary>
        /// <param name="num_tabs">Numero di tab da creare</param>
        private void avvio_multiplo(int num_tabs)
        {
            // Marks the tabs as holding single sheets so tabControl1_DoubleClick adds the same
            // kind; the value 2 is used for differential tabs.
            tipologia = 1;
            // A fresh TabControl replaces the field each time, which is why distruggi disposes
            // tabControl1 rather than the hosted sheets one by one.
            this.tabControl1 = new TabControl();
            //Calcolo la posizione del nuovo tab control
            this.tabControl1.Location = new System.Drawing.Point(7, 32);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(672, 490);
            this.tabControl1.TabIndex = 12;
            this.tabControl1.DoubleClick += tabControl1_DoubleClick;

            // Index j of this array is the sheet hosted on tab j; the save and open handlers both
            // rely on that pairing when they loop by tab index.
            multiplo = new MM_singolo[num_tabs];

            TabPage[] tabs = new TabPage[num_tabs];
            // Pages are named and labelled from 1, so num_tabs 3 gives MM 1, MM 2 and MM 3.
            for(int i = 0; i < num_tabs; i++)
            {
                tabs[i] = new TabPage();
                this.tabControl1.Controls.Add(tabs[i]);

                tabs[i].Location = new System.Drawing.Point(4, 22);
                tabs[i].Name = "MM " + (i + 1);
                tabs[i].Padding = new System.Windows.Forms.Padding(3);
                tabs[i].Size = new System.Drawing.Size(664, 464);
                tabs[i].Text = "MM " + (i + 1);
                tabs[i].UseVisualStyleBackColor = true;
            }
            // Sheets are created only after all pages exist, each one shown inside the page with
            // the same index.
            for(int j = 0; j < num_tabs; j++)
            {
                multiplo[j] = new MM_singolo();

                // A Form must have TopLevel false before it can be added as a child control,
                // otherwise WinForms throws when it is placed on the tab page.
                multiplo[j].TopLevel = false;
                tabs[j].Controls.Add(multiplo[j]);
                multiplo[j].Show();
            }
            this.Controls.Add(this.tabControl1);
            this.tabControl1.Visible = true;

        }

        /// <summary>
        /// Evento di avvio della creazione di una MM differenziale
        /// </summary>
        /// <param name="sender">Generalità di Mittente</param>
        /// <param name="e">Dati eventuali</param>
        private void differenzialeMultiploToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //Prima di creare un nuovo MM mi accerto che non ce ne siano altri
            if (!distruggi())
                return;

            // Same flow as the single multi-sheet handler, but the dialog is labelled for
            // differential sheets and the tabs host MM_Differenziale_singolo.
            domanda = new Multiplo("Differenziali");
            domanda.ShowDialog();
            Console.WriteLine(domanda.Num_MM.ToString());
            //Creazione multy tabs
            if(domanda.Num_MM == 0)
                return;
            avvio_differenziale_multiplo(domanda.Num_MM);

        }

        /// <summary>
        /// Differential counterpart of avvio_multiplo: same tab layout and naming, a larger tab
        /// control to fit the differential sheet, and tipologia 2.
        /// </summary>
        private void avvio_differenziale_multiplo(int num_tabs)
        {
            tipologia = 2;
            this.tabControl1 = new TabControl();
            //Calcolo la posizione del nuovo tab control
            this.tabControl1.Location = new System.Drawing.Point(7, 32);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(806, 555);
            this.tabControl1.TabIndex = 12;
            this.tabControl1.DoubleClick += tabControl1_DoubleClick;

            diff_multiplo = new MM_Differenziale_singolo[num_tabs];

            TabPage[] tabs = new TabPage[num_tabs];
            for(int i = 0; i < num_tabs; i++)
            {
                tabs[i] = new TabPage();
                this.tabControl1.Controls.Add(tabs[i]);

                tabs[i].Location = new System.Drawing.Point(4, 22);
                tabs[i].Name = "MM " + (i + 1);
                tabs[i].Padding = new System.Windows.Forms.Padding(3);
                tabs[i].Size = new System.Drawing.Size(664, 464);
                tabs[i].Text = "MM " + (i + 1);
                tabs[i].UseVisualStyleBackColor = true;
            }
            for(int j = 0; j < num_tabs; j++)
            {
                diff_multiplo[j] = new MM_Differenziale_singolo();

                diff_multiplo[j].TopLevel = false;
                tabs[j].Controls.Add(diff_multiplo[j]);
                diff_multiplo[j].Show();
            }
            this.Controls.Add(this.tabControl1);
            this.tabControl1.Visible = true;
        }

        /// <summary>
        /// Evento di avvio di MM singola
        /// </summary>
        /// <param name="sender">Generalità di Mittente</param>
        /// <param name="e">Dati eventuali</param>
        private void singoloToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //Prima di creare un nuovo MM mi accerto che non ce ne siano altri
            if(!distruggi())
                return;

            avvio_singolo();
        }

        /// <summary>
        /// Avvio MM singola
        /// </summary>
        private void avvio_singolo()
        {
            // The single sheet sits straight on the form below the menu strip, with no tab
            // control; the field stays set until distruggi disposes it.
            singolo = new MM_singolo();

            singolo.TopLevel = false;
            this.Controls.Add(singolo);
            singolo.Location = new System.Drawing.Point(7, 32);
            singolo.Show();
        }

        /// <summary>
        /// Evento di avvio di MM differenziale singolo
        /// </summary>
        /// <param name="sender">Generalità di Mittente</param>
        /// <param name="e">Dati eventuali</param>
        private void differenzialeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //Prima di creare un nuovo MM mi accerto che non ce ne siano altri
            if(!distruggi())
                return;

            avvio_diff_singolo();
        }

        /// <summary>
        /// Avvio di MM differenziale singolo
        /// </summary>
        private void avvio_diff_singolo()
        {
            // Mirrors avvio_singolo for the differential sheet, placed at the same point under the
            // menu.
            diff_singolo = new MM_Differenziale_singolo();

            diff_singolo.TopLevel = false;
            this.Controls.Add(diff_singolo);
            diff_singolo.Location = new System.Drawing.Point(7, 32);
            diff_singolo.Show();
        }

        /// <summary>
        /// Evento clic del menu salva
        /// </summary>
        /// <param name="sender">Generalità di Mittente</param>
        /// <param name="e">Dati eventuali</param>
        private void salvaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Nothing is written unless at least one of these four sheet fields is set.
            if(singolo == null && multiplo == null && diff_singolo == null && diff_multiplo == null)
            {
                MessageBox.Show("Sciocchino non c'e'niente da salvare");
                return;
            }
            //Crezione documento XML
            XmlTextReader reader;
            XmlDocument xml = new XmlDocument();

            //Filtro dell'estensione 

            saveFileDialog1.Filter = "Dat Files .dat|*.dat";
            // Clearing the name first means a cancelled dialog leaves it empty, which the check
            // below treats as no choice made.
            saveFileDialog1.FileName = "";

            //Se non scegliamo ne evitiamo di aprire
            saveFileDialog1.ShowDialog();

            if(saveFileDialog1.FileName != "")
            {
                // An existing file is loaded only to reuse its document; its root content is
                // cleared before anything is written. A null XmlResolver stops the reader from
                // resolving external references such as a DTD.
                reader = new XmlTextReader(saveFileDialog1.FileName);
                reader.XmlResolver = null;
                try
                {
                    xml.Load(reader);
                }
                catch(System.IO.FileNotFoundException)
                {
                    // When the chosen file does not exist yet, an XML file with an empty MMstore
                    // root is written and reloaded, so the code below has a root element to fill.
                    XmlTextWriter writer;
                    writer = new XmlTextWriter(saveFileDialog1.FileName, System.Text.Encoding.UTF8);
                    writer.Formatting = Formatting.Indented;
                    ////Elemento intestazione XML
                    writer.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
                    writer.WriteStartElement("MMstore");
                    writer.WriteFullEndElement();
                    writer.Close();
                    reader = new XmlTextReader(saveFileDialog1.FileName);
                    reader.XmlResolver = null;
                    xml.Load(reader);
                }
                catch
                {
                    // Any other load failure, such as a file that is not XML, stops the save with
                    // a message, after the reader lets the file go.
                    reader.Close();
                    MessageBox.Show("Il file scelto non è stato generato da questo software!");
                    return;
                }
                // The reader is closed here because the document is later saved back to the same
                // path.
                reader.Close();
                //Configuro la  pagina che dovrò salvare i nodi dell'xml 
                XmlNode pagina = xml.DocumentElement;
                //Elimino il contenuto del nodo pagina
                pagina.RemoveAll();
                // Each sheet's salva receives the root and the document; a false result stops the
                // handler here, before the document is encrypted and saved.
                if(singolo != null && !singolo.salva(pagina, xml))
                {
                    MessageBox.Show("Prima del calcolo della resa non si può salvare!" + '\n' + "Inserire tutte le quote!!!");
                    return;
                }
                if(multiplo != null)
                {
                    // Tabs whose salva returns false are skipped, and the header records only the
                    // saved count followed by each saved tab's Numero_eventi. Example: three tabs
                    // where the second fails and the others report 4 and 6 give <MM_TABS>2 4 6
                    // </MM_TABS>.
                    XmlDocumentFragment fragment = xml.CreateDocumentFragment();
                    string quote = "";
                    int MM_salvabili = 0;
                    for(int i = 0; i < tabControl1.TabCount; i++)
                    {
                        if(!multiplo[i].salva(pagina, xml))
                            MessageBox.Show("Il tab MM" + (i + 1) + " non verrà salvato!!!" + '\n' + "Inserire tutte le quote!!!");
                        else
                        {
                            MM_salvabili++;
                            quote += multiplo[i].Numero_eventi + " ";
                        }
                    }
                    fragment.InnerXml = "<MM_TABS>" + MM_salvabili + " " + quote + "</MM_TABS>";
                    // Inserting before the first child makes this header the root's first element,
                    // which is what apriToolStripMenuItem_Click inspects to pick the sheet kind.
                    pagina.InsertBefore(fragment, pagina.ChildNodes[0]);
                }
                if(diff_singolo != null)
                {
                    XmlDocumentFragment fragment = xml.CreateDocumentFragment();
                    // Only one sheet kind exists at a time, so after RemoveAll the root is empty
                    // here; InsertAfter with a null reference node inserts at the start, making
                    // this marker the first child that opening matches as MM_DIFF.
                    fragment.InnerXml = "<MM_DIFF> 7 10 5 8 6 4 9 10 </MM_DIFF>";
                    pagina.InsertAfter(fragment, pagina.LastChild);
                    if(!diff_singolo.salva(pagina, xml))
                    {
                        MessageBox.Show("Prima del calcolo della resa non si può salvare!" + '\n' + "Inserire tutte le quote!!!");
                        return;
                    }
                }
                if(diff_multiplo != null)
                {
                    // Same header scheme as MM_TABS, tagged MM_DIFFS so opening rebuilds
                    // differential tabs instead.
                    XmlDocumentFragment fragment = xml.CreateDocumentFragment();
                    string quote = "";
                    int MM_salvabili = 0;
                    for(int i = 0; i < tabControl1.TabCount; i++)
                    {
                        if(!diff_multiplo[i].salva(pagina, xml))
                            MessageBox.Show("Nel tab MM" + (i + 1) + " non verrà salvato!!!" + '\n' + "Inserire tutte le quote!!!");
                        else
                        {
                            MM_salvabili++;
                            quote += diff_multiplo[i].Numero_eventi + " ";
                        }
                    }
                    fragment.InnerXml = "<MM_DIFFS>" + MM_salvabili + " " + quote + "</MM_DIFFS>";
                    pagina.InsertBefore(fragment, pagina.ChildNodes[0]);
                }
                //Cifro i dati
                xml.ChildNodes[1].InnerXml = DataCrypter.EncryptString(xml.ChildNodes[1].InnerXml);
                //Tutto è andato a buon fine e salvo il documento
                xml.Save(saveFileDialog1.FileName);
            }
        }

        /// <summary>
        /// Evento clic del menu apri
        /// </summary>
        /// <param name="sender">Generalità di Mittente</param>
        /// <param name="e">Dati eventuali</param>
        private void apriToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //Prima di creare un nuovo MM mi accerto che non ce ne siano altri
            if(!distruggi())
                return;
            XmlTextReader reader;
            XmlDocument xml = new XmlDocument();

            //Filtro e pulizia dell'estensione 
            openFileDialog1.Filter = "Dat Files .dat|*.dat";
            // Clearing the name lets an empty FileName after the dialog stand for a cancelled
            // choice, since the dialog result itself is not checked.
            openFileDialog1.FileName = "";

            openFileDialog1.ShowDialog();


            if(openFileDialog1.FileName != "")
            {
                //Xml
                reader = new XmlTextReader(openFileDialog1.FileName);
                // Same setting as in the save handler: the reader resolves no external references.
                reader.XmlResolver = null;
                try
                {
                    xml.Load(reader);
                }
                catch
                {
                    // A file that does not parse as XML is rejected with a message; by this point
                    // distruggi has already cleared any earlier sheet.
                    reader.Close();
                    MessageBox.Show("Il file scelto non è stato generato da questo software!");
                    return;
                }
                reader.Close();


                //Configuro la  pagina che dovrò salvare i nodi dell'xml 
                XmlNode pagina = xml.DocumentElement;

                //Dividere le diverse tabelle
                // A root that holds no encrypted text, such as the empty one an aborted save
                // leaves, is rejected with the same message.
                try
                {
                    xml.ChildNodes[1].InnerXml = DataCrypter.DecryptString(xml.ChildNodes[1].InnerXml);
                }
                catch
                {
                    MessageBox.Show("Il file scelto non è stato generato da questo software!");
                    return;
                }
                // Decryption runs first, so pagina.FirstChild is the plain header written by the
                // save handler. num_tabs stays 1 and quote stays null for the two single-sheet
                // kinds.
                int num_tabs = 1;
                string[] quote = null;
                if(pagina.FirstChild.Name == "MM_TABS")
                {
                    // Splitting "2 4 6 " on spaces yields 2, 4, 6 and a trailing empty entry; the
                    // first entry is the tab count, and each sheet's apri gets the whole array
                    // plus its tab index i.
                    quote = pagina.FirstChild.InnerXml.Split(' ');
                    num_tabs = System.Convert.ToInt32(quote[0]);
                    this.avvio_multiplo(num_tabs);
                    for(int i = 0; i < num_tabs; i++)
                        multiplo[i].apri(pagina, xml, quote, i);
                }
                else
                    if(pagina.FirstChild.Name == "MM_DIFFS")
                    {
                        quote = pagina.FirstChild.InnerXml.Split(' ');
                        num_tabs = System.Convert.ToInt32(quote[0]);
                        this.avvio_differenziale_multiplo(num_tabs);
                        for(int i = 0; i < num_tabs; i++)
                            diff_multiplo[i].apri(pagina, xml, quote, i);
                    }
                    else
                        if(pagina.FirstChild.Name == "MM_DIFF")
                        {
                            // Single differential files start with the MM_DIFF marker; quote is
                            // still null when passed to apri.
                            this.avvio_diff_singolo();
                            diff_singolo.apri(pagina, xml, quote, 0);
                        }
                        else
                        {
                            // Any other first child is read as a single sheet file, the fallback
                            // for files without a header element.
                            this.avvio_singolo();
                            singolo.apri(pagina, xml, quote, 0);
                        }
            }

        }
       

        /// <summary>
        /// Returns true when the caller may build a new sheet: either nothing is shown, or the user
        /// confirmed with OK and each existing sheet was disposed and its field cleared. Cancel
        /// returns false and leaves everything in place.
        /// </summary>
        private bool distruggi()
        {
            if (singolo != null || multiplo != null || diff_singolo != null || diff_multiplo != null || trading != null)
            {
                DialogResult risposta=MessageBox.Show("Vuoi distruggere MM corrente?", "Attenzione", MessageBoxButtons.OKCancel);
                // The button's name is compared as a string, so only OK proceeds; any other button
                // keeps the current sheet.
                if (risposta.ToString() == "OK")
                    {
                        if (singolo != null)
                        {
                            singolo.Dispose();
                            singolo = null;
                        }
                        if (multiplo != null)
                        {
                            multiplo = null;//Non c'è bisogno del dispose delle diverse MM dato che vengono lanciate su tab differenti
                            // Disposing the tab control also disposes its tab pages and the sheets
                            // hosted on them, since WinForms disposes child controls with their
                            // parent.
                            tabControl1.Dispose();
                        }
                        if (diff_singolo != null)
                        {
                            diff_singolo.Dispose();
                            diff_singolo = null;
                        }
                        if (diff_multiplo != null)
                        {
                            diff_multiplo = null;
                            tabControl1.Dispose();
                        }
                        if (trading != null)
                        {
                            trading.Dispose();
                            trading = null;
                        }
                        // Restores the designer's client size before the next sheet is created.
                        this.ClientSize = new System.Drawing.Size(684, 526);//Forse centra meglio
                    }
                else
                    return false;//Oppure clicco su cancel, quindi esco diretto
            }
            return true;
        }

        /// <summary>
        /// Adds one tab at the end of the current control and selects it. The name uses TabCount
        /// after the page is added, so a control with 3 tabs gets MM 4.
        /// </summary>
        private void tabControl1_DoubleClick(object sender, EventArgs e)
        {
            TabPage tab;
            MM_singolo mm_s = new MM_singolo();
            MM_Differenziale_singolo mm_d = new MM_Differenziale_singolo();
            tab = new TabPage();
            this.tabControl1.Controls.Add(tab);

            tab.Location = new System.Drawing.Point(4, 22);
            tab.Name = "MM " + (tabControl1.TabCount);
            tab.Padding = new System.Windows.Forms.Padding(3);
            tab.Size = new System.Drawing.Size(664, 464);
            tab.Text = "MM " + (tabControl1.TabCount);
            tab.UseVisualStyleBackColor = true;
            // tipologia 1 hosts a single sheet and 2 a differential one; any other value leaves
            // the new tab empty.
            if (tipologia == 1)
            {
                mm_s.TopLevel = false;
                tab.Controls.Add(mm_s);
                mm_s.Show();
                // salva walks every tab through multiplo, so the new sheet joins it.
                Array.Resize(ref multiplo, multiplo.Length + 1);
                multiplo[multiplo.Length - 1] = mm_s;
            }
            else if (tipologia == 2)
            {
                mm_d.TopLevel = false;
                tab.Controls.Add(mm_d);
                mm_d.Show();
                Array.Resize(ref diff_multiplo, diff_multiplo.Length + 1);
                diff_multiplo[diff_multiplo.Length - 1] = mm_d;
            }
            tabControl1.SelectedTab = tab;
        }

        private void tradingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //Prima di creare un nuovo MM mi accerto che non ce ne siano altri
            if(!distruggi())
                return;

            avvio_trading();
        }

        /// <summary>
        /// Places the trading sheet on the form in the same spot as avvio_singolo; distruggi
        /// disposes it before any other sheet is built.
        /// </summary>
        private void avvio_trading()
        {
            trading = new Trading();
            trading.TopLevel = false;
            this.Controls.Add(trading);
            trading.Location = new System.Drawing.Point(7, 32);
            trading.Show();
        }
    }
}
