/*
 * Runs the application's entry point on its own STA thread and steers it with a timer on that
 * thread through a script counted by step. The script closes the evaluation notice, closes the
 * main window once its title ends in the product version, answers the exit question No, closes
 * again and answers Yes. Each tick reads the window's pd and licenseType by reflection; the test
 * thread then waits for Main to return and compares them with the string table's product XML. The
 * collection runs on its own, so no other test shows windows meanwhile.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using GardaBex;
using Xunit;

namespace OLMConverter.Tests
{
    [CollectionDefinition("Start", DisableParallelization = true)]
    public class StartCollection
    {
    }

    [Collection("Start")]
    public class StartTests
    {
        // Program.Main: splash, main window, evaluation notice; the licence server does not answer, so the window
        // is the trial with the default product information. Closing asks first: No keeps it, Yes ends Main.
        [Fact]
        public void Main_ShowsTheTrialWindow_AndAsksBeforeExit()
        {
            Form1 main = null;
            Product pd = null;
            string title = null, licenseType = null;
            bool evaluationHadProduct = false, stillOpenAfterNo = false;
            // 0 waits for the titled window, 1 answers No, 2 closes again, 3 answers Yes, and 4
            // means done.
            int step = 0;
            Thread thread = new Thread(() =>
            {
                new Control().CreateControl(); // Mono: gives this thread its message queue, so the timer ticks here
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += delegate
                {
                    Form question = null;
                    // Copied first because closing forms changes OpenForms.
                    foreach (Form f in new ArrayList(Application.OpenForms))
                    {
                        if (f.InvokeRequired)
                        {
                            continue; // a window of another test
                        }
                        if (f is EvaluationsDlg)
                        {
                            evaluationHadProduct = ((EvaluationsDlg)f).pd != null;
                            f.Close();
                        }
                        // The message box found on this tick, matched by type name.
                        question = f.GetType().Name == "MessageBoxForm" ? f : question;
                        main = main ?? f as Form1;
                    }
                    if (question != null && (step == 1 || step == 3))
                    {
                        // Post-increment: at 1 the box gets No and step becomes 2; at 3 it gets
                        // Yes and step becomes 4.
                        question.DialogResult = step++ == 1 ? DialogResult.No : DialogResult.Yes;
                    }
                    pd = main == null ? null : MainWindow.Get<Product>(main, "pd");
                    // At step 0 the title must already end in the version, so product details are
                    // in place; the question == null test keeps the window from being closed while
                    // a box is open.
                    if (question == null && main != null && (step == 2 || (step == 0 && pd.pd_version != null && main.Text.EndsWith(pd.pd_version))))
                    {
                        // Only the first title is kept.
                        title = title ?? main.Text;
                        licenseType = MainWindow.Get<string>(main, "licenseType");
                        // On the second pass this records that the window stayed open after No.
                        stillOpenAfterNo = main.Visible;
                        step++;
                        // Posted so Close runs after this tick returns.
                        main.BeginInvoke(new MethodInvoker(main.Close));
                    }
                };
                timer.Start();
                // Main is non-public and static, so it is found by reflection; it returns after
                // the Yes answer ends the application.
                typeof(Form1).Assembly.GetType("GardaBex.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                timer.Stop();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();

            Assert.True(thread.Join(90000));
            XElement product = XDocument.Parse(StringTable.Get(24782)).Root;
            Assert.Equal(product.Element("pd_title").Value, pd.pd_title);
            Assert.Equal(product.Element("pd_buyurl").Value, pd.pd_buyurl);
            Assert.Equal(product.Element("pd_abouturl").Value, pd.pd_about_url);
            Assert.Equal(StringTable.Get(14160), licenseType);
            // Either of two separators from the string table is accepted; the actual title is
            // shown on failure.
            Assert.True(title == pd.pd_title + StringTable.Get(24528) + pd.pd_version || title == pd.pd_title + StringTable.Get(36868) + pd.pd_version, title);
            Assert.True(evaluationHadProduct);
            Assert.True(stillOpenAfterNo);
            // All four script steps ran.
            Assert.Equal(4, step);
        }
    }
}
