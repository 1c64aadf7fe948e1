/*
 * An about dialog whose only control is a "C-返回" link label. Because KeyPreview is on, the form
 * sees key-ups before the label does and closes itself on Escape.
 */
using System.Windows.Forms;
using System.Drawing;
using BusinessLogic.Mobile.Entity;
namespace BRINOTRA.sys
{
    public class FrmSysAbout :Form
    {
        private System.Windows.Forms.LinkLabel linkLabel2;
        private System.ComponentModel.IContainer components = null;

        public FrmSysAbout()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Escape is the only key handled here; every other key-up is ignored.
        /// </summary>
        private void FrmSysAbout_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case System.Windows.Forms.Keys.Escape:
                    Close();
                    break;
            }
        }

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
            this.linkLabel2.Location = new System.Drawing.Point(93, 251);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(59, 20);
            this.linkLabel2.TabIndex = 8;
            this.linkLabel2.Text = "C-返回";
            // 
            // FrmSysAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 275);
            this.Controls.Add(this.linkLabel2);
            this.KeyPreview = true;
            this.Name = "FrmSysAbout";
            this.Tag = "about";
            this.Text = "关于系统";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmSysAbout_KeyUp);
            this.ResumeLayout(false);

        }

    }
}
