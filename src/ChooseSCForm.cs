/*
 * Collects one URL in a dialog; after Add, SCUrl holds the trimmed text, and it stays null if
 * closed otherwise.
 */
using System;
using System.Windows.Forms;

namespace LannoVia
{
    public partial class ChooseSCForm : Form
    {
        public string SCUrl { get; private set; }

        public ChooseSCForm()
        {
            InitializeComponent();
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            this.SCUrl = this.textBoxUrl.Text.Trim();
            this.Close();
        }
    }
}
