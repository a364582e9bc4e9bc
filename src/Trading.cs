/*
 * Trading sheet: Form1 shows it on its own window like the other sheets (File > Nuovo > Trading).
 * It holds no trading logic yet.
 */
using System.Windows.Forms;

namespace MM_Diff
{
    public class Trading : Form
    {
        public Trading()
        {
            this.ClientSize = new System.Drawing.Size(652, 470);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "Trading";
            this.Text = "Trading";
        }
    }
}
