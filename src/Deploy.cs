/*
 * Lists the farm's web applications plus user-added host-named site collections, then runs
 * deploy.ps1 in PowerShell once for each selected entry. webAppItems is the one list behind the
 * list box, and bindListBoxItems rebinds it to show changed titles while keeping the selection.
 * Runs proceed side by side: processCount tracks those not yet finished, and each process's Exited
 * handler moves back to the UI thread to record the outcome and log failures to Error.log. When
 * the count reaches zero, that handler re-enables the buttons and reports the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint;

namespace LannoVia
{
    public partial class Deploy : Form
    {
        /// <summary>
        /// Items are only appended, so an index saved before a rebind still points at the same item
        /// afterwards.
        /// </summary>
        private List<WebAppItem> webAppItems = new List<WebAppItem>();

        /// <summary>
        /// Started runs whose exit has not been handled yet; while above zero, both buttons stay
        /// disabled.
        /// </summary>
        private int processCount = 0;
        /// <summary>
        /// Non-zero exits in the current batch; decides which summary message appears.
        /// </summary>
        private int failedProcessCount = 0;

        public Deploy()
        {
            InitializeComponent();
        }
        
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.fillWebApplications();
        }

        private void buttonDeploy_Click(object sender, EventArgs e)
        {
            List<WebAppItem> itemsToProcess = new List<WebAppItem>(this.listBoxWebApplications.SelectedItems.Cast<WebAppItem>());

            this.processCount = 0;
            this.failedProcessCount = 0;

            foreach (WebAppItem item in itemsToProcess)
            {
                // Counted before the start attempt so the catch can undo it; three selected with
                // one failed start leaves 2.
                this.processCount++;

                try
                {
                    // Inside a PowerShell single-quoted string a doubled quote is literal, so o'b
                    // becomes 'o''b'; double quotes become %22, their percent-encoding, so they
                    // cannot end the argument.
                    ProcessStartInfo processStartInfo = new ProcessStartInfo
                        (
                            "powershell.exe", 
                            @".\deploy.ps1 -webAppUrl '" + item.Url.Replace("'", "''").Replace("\"", "%22") + "'"
                        );

                    processStartInfo.UseShellExecute = false;
                    // Standard error is redirected and read from the start, so a script writing more
                    // than the pipe holds does not block; a failed run copies the text into the log.
                    processStartInfo.RedirectStandardError = true;
                    processStartInfo.CreateNoWindow = true;

                    Process process = new Process();
                    // Without this, Exited is never raised and processCount would never reach
                    // zero.
                    process.EnableRaisingEvents = true;
                    Task<string> standardError = null;
                    process.Exited += (s, args) => 
                    {
                        // Exited fires off the UI thread, so the work is posted with BeginInvoke.
                        // Since this click handler also runs on the UI thread, the posted code
                        // runs only after it returns, when standardError is already assigned.
                        this.BeginInvoke(new processFinished(() =>
                           {
                               this.processCount--;

                               // Only exit code 0 counts as success.
                               if (process.ExitCode == 0)
                                   item.Title = item.Url + " [Deployed]";
                               else
                               {
                                   this.failedProcessCount++;
                                   File.AppendAllText("Error.log", "\nFaild deployment for " + item.Url + ". Error details:\n" +
                                       standardError.Result + "\n");
                                   item.Title = item.Url + " [Failed]";
                               }
                               process.Dispose();

                               this.bindListBoxItems();

                               // Only the last run to finish restores the buttons and shows one
                               // message for the whole batch.
                               if (this.processCount == 0)
                               {
                                   this.buttonAddHostNamedSC.Enabled = this.buttonDeploy.Enabled = true;
                                   this.buttonDeploy.Text = "Deploy";
                                   if (this.failedProcessCount > 0)
                                       MessageBox.Show("Deployment failed. For details look at log file.", "Error",
                                           MessageBoxButtons.OK, MessageBoxIcon.Error);
                                   else
                                       MessageBox.Show("Deployment completed!", "Success",
                                           MessageBoxButtons.OK, MessageBoxIcon.Information);
                               }
                           })); 
                    };
                    
                    process.StartInfo = processStartInfo;
                    process.Start();
                    // Read asynchronously right after Start; Result in the exit handler then waits
                    // for the stream to close.
                    standardError = process.StandardError.ReadToEndAsync();

                    item.Title = item.Url + " [Deploying...]";
                }
                catch (Exception ex)
                {
                    File.AppendAllText("Error.log", "\nFaild starting deployment for web application " + item.Url + 
                       ". Error details:\n" + ex.ToString() + "\n" );
                    item.Title = item.Url + " [Failed Start]";
                    // A process that never started raises no Exited event, so its count is removed
                    // here.
                    this.processCount--;
                }
            }

            // If every start failed, no exit handler will run, so the buttons stay enabled and the
            // error shows at once.
            if (this.processCount > 0)
            {
                this.buttonAddHostNamedSC.Enabled = this.buttonDeploy.Enabled = false;
                this.buttonDeploy.Text = "Please wait...";
                this.bindListBoxItems();
            }
            else
                MessageBox.Show("Failed starting deployment. For details look at log file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void buttonAddHostNamedSC_Click(object sender, EventArgs e)
        {
            ChooseSCForm chooseUrlForm = new ChooseSCForm();
            chooseUrlForm.ShowDialog();
            chooseUrlForm.Dispose();
            string siteUrl = "";

            // SCUrl is null when the dialog closes without Add, and empty when only whitespace was
            // typed.
            if (!string.IsNullOrEmpty(chooseUrlForm.SCUrl))
            {
                try
                {
                    using (SPSite spSite = new SPSite(chooseUrlForm.SCUrl))
                    {
                        // Opening SPSite throws when no site matches; a site that is not
                        // host-named also ends in the catch.
                        if (!spSite.HostHeaderIsSiteName)
                            throw new ApplicationException("Provided site collection is not host named site collection.");
                        else
                            siteUrl = spSite.Url;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Host named site collection not found.\n" + ex.Message, "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                //see if site was already added to the list
                if (webAppItems.Any(item => item.Url.ToLowerInvariant().Trim('/') == siteUrl.ToLowerInvariant().Trim('/')))
                {
                    // The check above ignores case and slashes at either end, so 'Sc/' and 'sc'
                    // match.
                    MessageBox.Show("Provided site collection is already added.", "Site Exists",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The site's own Url, not the typed text, is stored and later passed to the
                // script.
                this.webAppItems.Add(new WebAppItem { Url = siteUrl, Title = siteUrl });
                bindListBoxItems();
            }
        }

        private void fillWebApplications()
        {
            try
            {
                SPPersistedObjectCollection<SPWebApplication> webApps = SPWebService.ContentService.WebApplications;
                foreach (SPWebApplication webApp in webApps)
                {
                    string webAppUrl = webApp.GetResponseUri(SPUrlZone.Default).AbsoluteUri;
                    webAppItems.Add(new WebAppItem { Url = webAppUrl, Title = webAppUrl});
                }
                this.bindListBoxItems();
                // Nothing starts selected, so Deploy stays disabled until the user picks an entry.
                this.listBoxWebApplications.ClearSelected();
            }
            catch (Exception ex)
            {
                // Items added before a failure stay in webAppItems but are not shown until a later
                // rebind.
                MessageBox.Show("Can't retrieve web applications. Error details:\n" + ex.ToString(), "Error", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void listBoxWebApplications_SelectedIndexChanged(object sender, EventArgs e)
        {
            // During a run, restoring the selection keeps Deploy disabled because processCount is
            // above zero.
            this.buttonDeploy.Enabled = (this.listBoxWebApplications.SelectedItems.Count > 0 &&
                this.processCount == 0);
        }

        private void bindListBoxItems()
        {
            //save selected indexes
            List<int> selectedIndexes = new List<int>();
            for (int i = 0; i < this.listBoxWebApplications.Items.Count; i++)
            {
                if (this.listBoxWebApplications.GetSelected(i))
                    selectedIndexes.Add(i);
            }

            // Clearing DataSource first forces a rebind, since assigning the same list again would
            // not refresh the titles. DisplayMember is set before the list: set after it, it drops the
            // selection without raising SelectedIndexChanged, and Deploy would stay enabled.
            this.listBoxWebApplications.DataSource = null;
            this.listBoxWebApplications.DisplayMember = "Title";
            this.listBoxWebApplications.DataSource = this.webAppItems;
            // Binding can select the first item; clearing leaves only the restored indexes
            // selected.
            this.listBoxWebApplications.ClearSelected();
            //reselect
            foreach (int index in selectedIndexes)
            {
                listBoxWebApplications.SetSelected(index, true);
            }
        }

        /// <summary>
        /// Parameterless callback type used to post exit handling through BeginInvoke.
        /// </summary>
        private delegate void processFinished();
    }
}
