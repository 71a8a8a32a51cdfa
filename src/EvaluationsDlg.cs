/*
 * Shows a fixed-size notice: one centred message above a Continue button that sets DialogResult to
 * OK and is also triggered by Enter. On Load the caption "Evaluation" is replaced by pd's title,
 * so pd must be assigned before the form is shown for the title to appear.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GardaBex
{
    // The trial notice shown over the main window at each start.
    public class EvaluationsDlg : Form
    {
        public Product pd;

        public EvaluationsDlg()
        {
            Label lblMessage = new Label();
            lblMessage.Text = "This is the trial version. It converts at most 30 items of each folder.";
            lblMessage.Dock = DockStyle.Fill;
            lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            Button btnOK = new Button();
            btnOK.Text = "Continue";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Dock = DockStyle.Bottom;
            // The add order matters: WinForms docks from the back of the z-order, so the later
            // button takes its bottom strip first and the Fill label gets what remains.
            Controls.Add(lblMessage);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(380, 140);
            Text = "Evaluation";
            Load += delegate
            {
                if (pd != null && pd.pd_title != null)
                {
                    Text = pd.pd_title;
                }
            };
        }
    }
}
