/*
 * Suspends and resumes tree view redrawing for batch changes, and returns the form to its idle
 * state after a save completes, reporting success and then launching the saved output.
 */
using Aspose.Email.Mapi;
using Microsoft.Win32;
using SevenZip;
using System.Diagnostics;
using System.Windows.Forms;

namespace GardaBex
{
    public partial class SaveData : Form
    {
        #region – V1.3.2 -
        #region Optimization Methods
        /// <summary>
        /// Must be paired with EndUpdate, or treeData stays unpainted.
        /// </summary>
        private void BeginUpdate()
        {

            treeData.BeginUpdate();
        }

        private void EndUpdate()
        {

            treeData.EndUpdate();
        }


        #endregion
        #endregion
        #region Undefine
        private void End()
        {
            grpPstOptions.Enabled = true;
            treeData.Enabled = true;
            groupBox1.Enabled = true;
            ckbFileName.Enabled = true;
            progressBar1.Value = 0;
            label1.Text = "";
            pnlProgress.Visible = false;
            circularProgress1.Active = false;
            label2.Text = Constants.SuccessText;
            MessageBox.Show(Constants.SuccessText, pd.pd_title);
            // Runs only after the user dismisses the modal message box.
            Process.Start(FilePath);

        }
        #endregion
    }
}
