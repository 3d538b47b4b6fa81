namespace MW07
{
    partial class tags
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.clbTags = new System.Windows.Forms.CheckedListBox();
            this.SuspendLayout();
            // 
            // clbTags
            // 
            this.clbTags.CheckOnClick = true;
            this.clbTags.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbTags.IntegralHeight = false;
            this.clbTags.Name = "clbTags";
            this.clbTags.TabIndex = 0;
            this.clbTags.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbTags_ItemCheck);
            // 
            // tags
            // 
            this.ClientSize = new System.Drawing.Size(150, 100);
            this.Controls.Add(this.clbTags);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "tags";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.Deactivate += new System.EventHandler(this.tags_Deactivate);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.CheckedListBox clbTags;
    }
}
