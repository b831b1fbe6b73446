namespace LannoVia
{
    partial class Deploy
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonDeploy = new System.Windows.Forms.Button();
            this.listBoxWebApplications = new System.Windows.Forms.ListBox();
            this.labelWebApplications = new System.Windows.Forms.Label();
            this.buttonAddHostNamedSC = new System.Windows.Forms.Button();
            System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // buttonDeploy
            // 
            this.buttonDeploy.Enabled = false;
            this.buttonDeploy.Location = new System.Drawing.Point(244, 246);
            this.buttonDeploy.Name = "buttonDeploy";
            this.buttonDeploy.Size = new System.Drawing.Size(98, 23);
            this.buttonDeploy.TabIndex = 2;
            this.buttonDeploy.Text = "Deploy";
            toolTip.SetToolTip(this.buttonDeploy, "Deploy files in selected web applications");
            this.buttonDeploy.UseVisualStyleBackColor = true;
            this.buttonDeploy.Click += new System.EventHandler(this.buttonDeploy_Click);
            // 
            // listBoxWebApplications
            // 
            this.listBoxWebApplications.FormattingEnabled = true;
            this.listBoxWebApplications.Location = new System.Drawing.Point(26, 70);
            this.listBoxWebApplications.Name = "listBoxWebApplications";
            this.listBoxWebApplications.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.listBoxWebApplications.Size = new System.Drawing.Size(319, 160);
            this.listBoxWebApplications.TabIndex = 0;
            this.listBoxWebApplications.SelectedIndexChanged += new System.EventHandler(this.listBoxWebApplications_SelectedIndexChanged);
            // 
            // labelWebApplications
            // 
            this.labelWebApplications.AutoSize = true;
            this.labelWebApplications.Location = new System.Drawing.Point(23, 20);
            this.labelWebApplications.Name = "labelWebApplications";
            this.labelWebApplications.Size = new System.Drawing.Size(287, 13);
            this.labelWebApplications.TabIndex = 1;
            this.labelWebApplications.Text = "Choose target web applications/host named site collections";
            // 
            // buttonAddHostNamedSC
            // 
            this.buttonAddHostNamedSC.Location = new System.Drawing.Point(26, 41);
            this.buttonAddHostNamedSC.Name = "buttonAddHostNamedSC";
            this.buttonAddHostNamedSC.Size = new System.Drawing.Size(184, 23);
            this.buttonAddHostNamedSC.TabIndex = 3;
            this.buttonAddHostNamedSC.Text = "Add Host Named Site Collection";
            this.buttonAddHostNamedSC.UseVisualStyleBackColor = true;
            this.buttonAddHostNamedSC.Click += new System.EventHandler(this.buttonAddHostNamedSC_Click);
            // 
            // Deploy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(366, 280);
            this.Controls.Add(this.buttonAddHostNamedSC);
            this.Controls.Add(this.buttonDeploy);
            this.Controls.Add(this.labelWebApplications);
            this.Controls.Add(this.listBoxWebApplications);
            this.Name = "Deploy";
            this.Text = "ZalroRa Deploy";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.ListBox listBoxWebApplications;
        private System.Windows.Forms.Label labelWebApplications;
        private System.Windows.Forms.Button buttonDeploy;
        private System.Windows.Forms.Button buttonAddHostNamedSC;
    }
}
