namespace BOSClient.Panels
{
    partial class ConnectionPanel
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.profilePanel1 = new UICommon.Panels.ProfilePanel();
            this.SuspendLayout();
            // 
            // profilePanel1
            // 
            this.profilePanel1.BackColor = System.Drawing.Color.Transparent;
            this.profilePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.profilePanel1.EnableOffline = false;
            this.profilePanel1.Location = new System.Drawing.Point(0, 40);
            this.profilePanel1.Name = "profilePanel1";
            this.profilePanel1.Size = new System.Drawing.Size(849, 484);
            this.profilePanel1.TabIndex = 89;
            // 
            // ConnectionPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.profilePanel1);
            this.Name = "ConnectionPanel";
            this.Size = new System.Drawing.Size(849, 524);
            this.ResumeLayout(false);

        }

        #endregion

        private UICommon.Panels.ProfilePanel profilePanel1;
    }
}
