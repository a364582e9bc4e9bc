// Test helper: drives Form1 and its sheets as a user does and answers the modal windows they open
// (message boxes, the Multiplo dialog, the file dialogs) from a timer that ticks inside their loops.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;

[assembly: Apartment(ApartmentState.STA)]

namespace MM_Diff.Tests
{
    static class Ui
    {
        /// <summary>
        /// Texts of the message boxes answered, in the order they were answered; Avvia clears it.
        /// </summary>
        public static readonly List<string> Messaggi = new List<string>();
        /// <summary>
        /// Button clicked on each message box; "Annulla" is sent as "Cancel", any other text as is.
        /// </summary>
        public static string Bottone = "OK";
        /// <summary>
        /// Path typed into the next file dialog; null makes Risposta cancel the dialog.
        /// </summary>
        public static string File;
        /// <summary>
        /// One entry is dequeued for each Multiplo dialog; an empty queue cancels the dialog.
        /// </summary>
        public static readonly Queue<string> Numeri = new Queue<string>();
        /// <summary>
        /// One timer per thread. Its ticks come through the message loop, so they keep firing
        /// inside a modal window's own loop.
        /// </summary>
        [ThreadStatic] static System.Windows.Forms.Timer timer;

        public static Form1 Avvia()
        {
            Messaggi.Clear();
            Bottone = "OK";
            File = null;
            Numeri.Clear();
            // The timer is created only once per thread, so later Avvia calls don't attach a
            // second Tick handler.
            if (timer == null)
            {
                timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += Rispondi;
                timer.Start();
            }
            Form1 form = new Form1();
            form.Show();
            return form;
        }

        /// <summary>
        /// Holds the windows whose answer is queued but hasn't run yet, so later ticks skip them.
        /// </summary>
        static readonly HashSet<Form> occupati = new HashSet<Form>();

        // Answers each open modal window once, after the tick, so that a window it opens in turn
        // (the message of the Multiplo dialog) gets its own answer.
        static void Rispondi(object sender, EventArgs e)
        {
            // Answering closes forms and changes OpenForms, so the loop runs over a copy.
            foreach (Form f in new ArrayList(Application.OpenForms))
            {
                // Add returns false for a window already in the set, so each window gets one
                // answer at a time.
                if (!f.Visible || !f.Modal || !occupati.Add(f))
                    continue;
                // The answer is queued rather than run here, so the tick returns first. A window
                // that the click opens then runs its own loop and gets later ticks.
                f.BeginInvoke((Action)(() =>
                {
                    // If Risposta throws, the window still leaves the set and is answered again on
                    // a later tick.
                    try { Risposta(f); }
                    finally { occupati.Remove(f); }
                }));
            }
        }

        static void Risposta(Form f)
        {
            if (f.GetType().Name == "MessageBoxForm")
            {
                // The message text is read from a private field of the box through reflection.
                Messaggi.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
                Clicca(f, Bottone == "Annulla" ? "Cancel" : Bottone);
            }
            else if (f is Multiplo)
            {
                if (Numeri.Count == 0)
                    Clicca(f, "Annulla");
                else
                {
                    // The next queued number goes into txt_risposta before OK is clicked.
                    f.Controls.Find("txt_risposta", true)[0].Text = Numeri.Dequeue();
                    Clicca(f, "OK");
                }
            }
            else if (f.GetType().Name == "DialogForm")
            {
                if (File == null)
                    Clicca(f, "Cancel");
                else
                {
                    // The first combo box with empty text is taken as the file-name box; First
                    // throws if there is none.
                    f.Controls.OfType<ComboBox>().First(c => c.Text == "").Text = File;
                    // A dialog titled "Open" gets its Open button clicked, any other dialog gets
                    // Save.
                    Clicca(f, f.Text == "Open" ? "Open" : "Save");
                }
            }
        }

        /// <summary>
        /// Searches child controls depth first and clicks a button whose text matches.
        /// </summary>
        static void Clicca(Control f, string testo)
        {
            foreach (Control c in f.Controls)
                if (c is Button && c.Text == testo)
                {
                    ((Button)c).PerformClick();
                    return;
                }
                else if (c.HasChildren)
                    Clicca(c, testo);
        }

        public static void Menu(Form1 form, params string[] voci)
        {
            ToolStripItemCollection items = form.MainMenuStrip.Items;
            ToolStripMenuItem item = null;
            foreach (string voce in voci)
            {
                // Menu texts are compared with their "&" removed, so "&File" matches "File". Each
                // entry descends into the chosen item's drop-down.
                item = items.OfType<ToolStripMenuItem>().First(i => i.Text.Replace("&", "") == voce);
                items = item.DropDownItems;
            }
            // With no entries the item stays null and this call throws.
            item.PerformClick();
        }

        public static T Trova<T>(Control dove, string nome) where T : Control
        {
            // Searches recursively. It throws if no control has that name or if the control found
            // isn't a T.
            return (T)dove.Controls.Find(nome, true)[0];
        }

        public static T Foglio<T>(Control dove) where T : Form
        {
            // The sheet is looked up by a control name equal to its type name.
            return dove.Controls.Find(typeof(T).Name, true).OfType<T>().First();
        }

        // The tab control of the multiple sheets: Form1 adds a new one after the designer's hidden one.
        public static TabControl Schede(Form1 form)
        {
            // Searches only the form's direct children, and Last picks the tab control added after
            // the designer's.
            return form.Controls.Find("tabControl1", false).OfType<TabControl>().Last();
        }

        public static void DoppioClic(Control c)
        {
            // OnDoubleClick is protected, so it is called through reflection to raise DoubleClick.
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
        }

        public static void Premi(Control foglio, string bottone)
        {
            Trova<Button>(foglio, bottone).PerformClick();
        }

        // Types text into a grid cell through its editing control, as a user does.
        public static void Scrivi(Control foglio, int riga, int colonna, string testo)
        {
            DataGridView grid = Trova<DataGridView>(foglio, "dataGridView1");
            // Mono rebinds the grid, moving its current cell, when the first edit creates its BindingContext.
            Assert.That(grid.BindingContext, Is.Not.Null);
            grid.CurrentCell = grid.Rows[riga].Cells[colonna];
            Assert.That(grid.BeginEdit(false), Is.True, "cell " + riga + "," + colonna + " is read-only");
            if (grid.EditingControl is ComboBox)
                ((ComboBox)grid.EditingControl).SelectedItem = testo;
            else
                grid.EditingControl.Text = testo;
            // Commits the edited text to the cell.
            grid.EndEdit();
        }

        public static string Temporaneo()
        {
            return System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".dat");
        }

        public static string Cella(Control foglio, int riga, int colonna)
        {
            object v = Trova<DataGridView>(foglio, "dataGridView1").Rows[riga].Cells[colonna].Value;
            return v == null ? "" : v.ToString();
        }

        public static double Numero(Control foglio, int riga, int colonna)
        {
            return Math.Round(Convert.ToDouble(Cella(foglio, riga, colonna)), 2);
        }
    }
}
