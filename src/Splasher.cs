/*
 * Runs the splash form on its own background STA thread with its own message loop, so it keeps
 * painting while the caller builds the main window. Show blocks until the form is first shown or 5
 * seconds pass. Status and Close then reach the form through its handle on that thread. A non-null
 * thread field makes Show do nothing, and Close clears both fields so Show can run again.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace GardaBex
{
    // The splash screen: shown on its own UI thread while the main window is built, then closed.
    public static class Splasher
    {
        private static Form splashForm;
        private static Thread splashThread;

        public static void Show(Type splashFormType)
        {
            if (splashThread != null)
            {
                return;
            }
            ManualResetEvent shown = new ManualResetEvent(false);
            splashThread = new Thread(new ThreadStart(delegate
            {
                splashForm = (Form)Activator.CreateInstance(splashFormType);
                splashForm.Shown += delegate { shown.Set(); };
                Application.Run(splashForm);
            }));
            splashThread.IsBackground = true;
            splashThread.SetApartmentState(ApartmentState.STA);
            splashThread.Start();
            shown.WaitOne(5000);
        }

        public static string Status
        {
            set
            {
                frmSplash splash = splashForm as frmSplash;
                if (splash != null && splash.IsHandleCreated)
                {
                    splash.BeginInvoke(new MethodInvoker(delegate { splash.lblStatus.Text = value; }));
                }
            }
        }

        public static void Close()
        {
            if (splashForm != null && splashForm.IsHandleCreated)
            {
                // Invoke waits until Close has run on the splash thread; closing the form passed
                // to Application.Run ends that thread's loop.
                splashForm.Invoke(new MethodInvoker(splashForm.Close));
            }
            splashThread = null;
            splashForm = null;
        }
    }
}
