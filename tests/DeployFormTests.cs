/*
 * Runs the Deploy form against a farm file that each test writes in its own temp folder, then
 * checks the list, the buttons and the message boxes the form shows. The constructor points SPFARM
 * and the working folder at that temp folder. WriteFarm rewrites farm.xml, and the stubs reread it
 * on every call, so a test can change the farm after the form has loaded. Start opens a fresh
 * form, and every click goes through Run, whose timer answers dialogs and appends each message box
 * to messages for the asserts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace LannoVia.Tests
{
    /// <summary>
    /// Drives the Deploy form as Program starts it, in a temp working folder with its own farm file.
    /// Dialogs are answered from a timer; a message box's text is read from Mono's MessageBoxForm.
    /// </summary>
    public class DeployFormTests : IDisposable
    {
        private const string Intranet = "http://intranet.contoso.local/";
        /// <summary>
        /// Uri keeps a port that is not the default, so this text is also the list title.
        /// </summary>
        private const string Portal = "http://portal.contoso.local:8080/";

        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder, farm, logs
        /// and script.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string oldFolder = Environment.CurrentDirectory;
        /// <summary>
        /// Saved because the deploy test narrows PATH to make the process start fail; Dispose
        /// restores it.
        /// </summary>
        private readonly string oldPath = Environment.GetEnvironmentVariable("PATH");
        /// <summary>
        /// One "caption: text" entry per message box, in the order the boxes opened.
        /// </summary>
        private readonly List<string> messages = new List<string>();
        private Deploy form;

        public DeployFormTests()
        {
            Directory.CreateDirectory(this.folder);
            Environment.CurrentDirectory = this.folder;
            Environment.SetEnvironmentVariable("SPFARM", Path.Combine(this.folder, "farm.xml"));
            this.WriteFarm(Intranet, Portal);
        }

        public void Dispose()
        {
            // Every test calls Start first; before that, form is still null.
            this.form.Close();
            Environment.SetEnvironmentVariable("PATH", this.oldPath);
            Environment.CurrentDirectory = this.oldFolder;
            // The recursive delete also removes deploy.ps1, deployed.txt and Error.log, which the
            // form and the script write into the working folder.
            Directory.Delete(this.folder, true);
        }

        [Fact]
        public void StartListsWebApplicationsWithNoneSelected()
        {
            this.Start();
            Assert.Equal(new[] { Intranet, Portal }, this.Titles);
            Assert.Empty(this.List.SelectedItems);
            Assert.Empty(this.messages);

            // With the file gone, FarmFile.Load throws, so the fresh form is expected to report
            // this in one message box and list nothing.
            File.Delete("farm.xml");
            this.Start();
            Assert.StartsWith("Error: Can't retrieve web applications.", Assert.Single(this.messages));
            Assert.Empty(this.Titles);
        }

        [Fact]
        public void AddHostNamedSiteCollectionAddsOnlyNewHostNamedOnes()
        {
            this.WriteFarm(Intranet, "<Site Url='http://intranet.contoso.local/' /><Site Url='http://intranet.contoso.local/sites/hr' />" +
                "<Site Url='http://teams.contoso.local' HostHeader='true' />");
            this.Start();

            foreach (string url in new[] { "http://teams.contoso.local/lists/tasks", "http://intranet.contoso.local/sites/hr/",
                "http://nowhere.contoso.local/", "HTTP://Teams.Contoso.Local/", "  " })
                this.Run(this.Button("buttonAddHostNamedSC").PerformClick, url);

            Assert.Equal(new[] { Intranet, "http://teams.contoso.local" }, this.Titles);
            // Three messages for five inputs: the blank input must add nothing and show no box.
            Assert.Equal(3, this.messages.Count);
            Assert.Equal("Error: Host named site collection not found.\nProvided site collection is not host named site collection.", this.messages[0]);
            Assert.StartsWith("Error: Host named site collection not found.", this.messages[1]);
            Assert.Contains("http://nowhere.contoso.local/", this.messages[1]);
            Assert.Equal("Site Exists: Provided site collection is already added.", this.messages[2]);
        }

        [Fact]
        public void SelectingATargetEnablesDeploy()
        {
            this.Start();
            Assert.False(this.Button("buttonDeploy").Enabled);
            this.List.SetSelected(0, true);
            Assert.True(this.Button("buttonDeploy").Enabled);
            this.List.ClearSelected();
            Assert.False(this.Button("buttonDeploy").Enabled);
        }

        [Fact]
        public void DeployMarksEachTargetAndLogsFailures()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "deploy.ps1"), "deploy.ps1");
            this.Start();
            this.List.SetSelected(0, true);
            this.List.SetSelected(1, true);
            // The farm is rewritten after the list is filled, so Portal is no longer in it and
            // only its deployment is expected to fail.
            this.WriteFarm(Intranet);

            // The results come after the click returns, so Run keeps pumping messages until the
            // error box has been recorded.
            this.Run(this.Button("buttonDeploy").PerformClick, until: () => this.messages.Count > 0);

            Assert.Equal(new[] { "Error: Deployment failed. For details look at log file." }, this.messages);
            Assert.Equal(new[] { Intranet + " [Deployed]", Portal + " [Failed]" }, this.Titles);
            Assert.Equal(new[] { Intranet }, File.ReadAllLines("deployed.txt"));
            Assert.Contains("Faild deployment for " + Portal + ". Error details:\nNo web application or site collection " + Portal,
                File.ReadAllText("Error.log"));
            Assert.True(this.Button("buttonDeploy").Enabled && this.Button("buttonAddHostNamedSC").Enabled);
            Assert.Equal("Deploy", this.Button("buttonDeploy").Text);

            // More error output than a pipe holds must not block the script.
            this.messages.Clear();
            // 100000 characters exceed a pipe buffer; the whole text must still reach Error.log.
            File.WriteAllText("deploy.ps1", "[Console]::Error.Write('x' * 100000); exit 1");
            this.Run(this.Button("buttonDeploy").PerformClick, until: () => this.messages.Count > 0);
            Assert.Equal(new[] { "Error: Deployment failed. For details look at log file." }, this.messages);
            Assert.Contains(new string('x', 100000), File.ReadAllText("Error.log"));

            this.messages.Clear();
            // With the executable no longer on PATH, starting the process throws a Win32Exception.
            Environment.SetEnvironmentVariable("PATH", "/usr/bin:/bin");
            this.List.SetSelected(0, false);
            // No until here: the start failure must open its box before the click returns, while
            // the timer can still answer it.
            this.Run(this.Button("buttonDeploy").PerformClick);

            Assert.Equal(new[] { "Error: Failed starting deployment. For details look at log file." }, this.messages);
            Assert.Equal(Portal + " [Failed Start]", this.Titles[1]);
            Assert.Contains("Faild starting deployment for web application " + Portal + ". Error details:\nSystem.ComponentModel.Win32Exception",
                File.ReadAllText("Error.log"));
        }

        private ListBox List => (ListBox)this.form.Controls["listBoxWebApplications"];

        /// <summary>
        /// GetItemText gives the displayed text, so the status suffixes such as " [Deployed]" are
        /// part of each title.
        /// </summary>
        private string[] Titles => this.List.Items.Cast<object>().Select(this.List.GetItemText).ToArray();

        private Button Button(string name) => (Button)this.form.Controls[name];

        private void WriteFarm(params string[] entries)
        {
            File.WriteAllText("farm.xml", "<Farm>" + string.Concat(entries.Select(e =>
                e.StartsWith("<") ? e : "<WebApplication Url='" + e + "' />")) + "</Farm>");
        }

        private void Start()
        {
            // Closing the old form drops it from Application.OpenForms, so the timer finds only
            // dialogs of the new one.
            this.form?.Close();
            this.form = new Deploy();
            this.Run(this.form.Show);
        }

        /// <summary>
        /// Runs the action, pumping messages until the condition holds, while a timer answers each
        /// dialog that opens: the site collection dialog gets the URL, a message box is recorded as
        /// "caption: text" and closed.
        /// </summary>
        private void Run(Action action, string url = null, Func<bool> until = null)
        {
            // A Windows Forms timer ticks only while messages are pumped: inside a modal dialog's
            // loop or in the DoEvents loop below.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // The first visible open form that is not the Deploy form is taken as the
                    // dialog to answer.
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != this.form && f.Visible);
                    if (dialog is ChooseSCForm)
                    {
                        // Sets the text even when url is null, then submits as if the user had
                        // clicked Add.
                        dialog.Controls["textBoxUrl"].Text = url;
                        ((Button)dialog.Controls["buttonAdd"]).PerformClick();
                    }
                    else if (dialog != null)
                    {
                        // The private field is read by reflection because the message text is not
                        // a public property of the box.
                        this.messages.Add(dialog.Text + ": " +
                            dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog));
                        dialog.Close();
                    }
                };
                timer.Start();
                action();
                // After one minute the loop gives up, so a result that never comes fails the
                // asserts instead of hanging the run.
                DateTime deadline = DateTime.Now.AddMinutes(1);
                while (until != null && !until() && DateTime.Now < deadline)
                    Application.DoEvents();
            }
        }
    }
}
