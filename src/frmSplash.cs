/*
 * Builds the splash window: a fixed, centred form without a control box, whose large bold title
 * fills the space above a one-line status label. lblStatus is internal so Splasher can change its
 * text through BeginInvoke on this form's thread.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GardaBex
{
    // The splash screen: the product name and a status line.
    public class frmSplash : Form
    {
        internal Label lblStatus;

        public frmSplash()
        {
            Label lblTitle = new Label();
            lblTitle.Text = "OLM Converter";
            lblTitle.Font = new Font(Font.FontFamily, 18F, FontStyle.Bold);
            lblTitle.Dock = DockStyle.Fill;
            lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            lblStatus = new Label();
            lblStatus.Dock = DockStyle.Bottom;
            lblStatus.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(lblTitle);
            Controls.Add(lblStatus);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(400, 200);
        }
    }
}
