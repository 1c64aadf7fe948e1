namespace BRINOTRA.sys
{
    partial class FrmSysHelp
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
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // linkLabel2
            // 
            this.linkLabel2.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Underline);
            this.linkLabel2.Location = new System.Drawing.Point(94, 250);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(59, 20);
            this.linkLabel2.TabIndex = 7;
            this.linkLabel2.Text = "C-返回";
            // 
            // FrmSysHelp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 275);
            this.Controls.Add(this.linkLabel2);
            this.KeyPreview = true;
            this.Name = "FrmSysHelp";
            this.Tag = "help";
            this.Text = "系统帮助";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmSysHelp_KeyUp);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.LinkLabel linkLabel2;
    }
}
