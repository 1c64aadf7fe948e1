using System;
using System.Windows.Forms;
using System.Drawing;
using BusinessLogic.Mobile.Pub_Res;
using System.Data.SqlClient;
using BRINOTRA.Properties;
using NLSCAN.MacCtrl;
using System.Drawing.Drawing2D;
namespace BRINOTRA.Out
{
    partial class FrmPack : Form
    {
        private System.Windows.Forms.LinkLabel lblReturn;
        private System.Windows.Forms.LinkLabel lblOk;
        private System.Windows.Forms.TextBox txtship_no;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbCode;
        private System.Windows.Forms.Label lbNotice;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbship_date;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbpqty;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbDcode;
        private System.Windows.Forms.Label labdqty;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label labqty;
        private System.Windows.Forms.Label label5;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private NLSScanner scanner = new NLSScanner();
        private string inifilePath = TxtFile.GetDirectFileName("run.ini");
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            scanner.OnDecodeEvent -= scan_OnDecodeEvent;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblReturn = new System.Windows.Forms.LinkLabel();
            this.lblOk = new System.Windows.Forms.LinkLabel();
            this.txtship_no = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tbCode = new System.Windows.Forms.TextBox();
            this.lbNotice = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tbship_date = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbpqty = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbDcode = new System.Windows.Forms.TextBox();
            this.labdqty = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.labqty = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblReturn
            // 
            this.lblReturn.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Underline);
            this.lblReturn.Location = new System.Drawing.Point(7, 236);
            this.lblReturn.Name = "lblReturn";
            this.lblReturn.Size = new System.Drawing.Size(90, 20);
            this.lblReturn.TabIndex = 20;
            this.lblReturn.Text = "ESC-返回";
            this.lblReturn.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblReturn.Click += new System.EventHandler(this.lblReturn_Click);
            // 
            // lblOk
            // 
            this.lblOk.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Underline);
            this.lblOk.Location = new System.Drawing.Point(131, 236);
            this.lblOk.Name = "lblOk";
            this.lblOk.Size = new System.Drawing.Size(96, 20);
            this.lblOk.TabIndex = 80;
            this.lblOk.Text = "Enter-保存";
            this.lblOk.Click += new System.EventHandler(this.lblOk_Click);
            // 
            // txtship_no
            // 
            this.txtship_no.Location = new System.Drawing.Point(48, 3);
            this.txtship_no.MaxLength = 8;
            this.txtship_no.Name = "txtship_no";
            this.txtship_no.Size = new System.Drawing.Size(101, 23);
            this.txtship_no.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 20);
            this.label1.Text = "单号";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(0, 137);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(42, 20);
            this.label4.Text = "小码";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tbCode
            // 
            this.tbCode.Location = new System.Drawing.Point(48, 132);
            this.tbCode.MaxLength = 200;
            this.tbCode.Name = "tbCode";
            this.tbCode.Size = new System.Drawing.Size(172, 23);
            this.tbCode.TabIndex = 4;
            this.tbCode.TextChanged += new System.EventHandler(this.tbCode_TextChanged);
            // 
            // lbNotice
            // 
            this.lbNotice.ForeColor = System.Drawing.Color.Red;
            this.lbNotice.Location = new System.Drawing.Point(7, 163);
            this.lbNotice.Name = "lbNotice";
            this.lbNotice.Size = new System.Drawing.Size(220, 33);
            this.lbNotice.ParentChanged += new System.EventHandler(this.lbNotice_ParentChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(-1, 35);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(42, 20);
            this.label6.Text = "日期";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tbship_date
            // 
            this.tbship_date.Location = new System.Drawing.Point(48, 30);
            this.tbship_date.MaxLength = 10;
            this.tbship_date.Name = "tbship_date";
            this.tbship_date.Size = new System.Drawing.Size(172, 23);
            this.tbship_date.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(-1, 65);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 20);
            this.label2.Text = "数量";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tbpqty
            // 
            this.tbpqty.Location = new System.Drawing.Point(48, 62);
            this.tbpqty.MaxLength = 10;
            this.tbpqty.Name = "tbpqty";
            this.tbpqty.Size = new System.Drawing.Size(77, 23);
            this.tbpqty.TabIndex = 2;
            this.tbpqty.Text = "0";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(0, 106);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(42, 20);
            this.label3.Text = "大码";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tbDcode
            // 
            this.tbDcode.Location = new System.Drawing.Point(48, 103);
            this.tbDcode.MaxLength = 200;
            this.tbDcode.Name = "tbDcode";
            this.tbDcode.Size = new System.Drawing.Size(172, 23);
            this.tbDcode.TabIndex = 3;
            // 
            // labdqty
            // 
            this.labdqty.Location = new System.Drawing.Point(162, 206);
            this.labdqty.Name = "labdqty";
            this.labdqty.Size = new System.Drawing.Size(40, 20);
            this.labdqty.Text = "0";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(114, 207);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(42, 20);
            this.label12.Text = "大数";
            // 
            // labqty
            // 
            this.labqty.Location = new System.Drawing.Point(62, 206);
            this.labqty.Name = "labqty";
            this.labqty.Size = new System.Drawing.Size(46, 20);
            this.labqty.Text = "0";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(14, 207);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(42, 20);
            this.label5.Text = "小数";
            // 
            // FrmPack
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.CornflowerBlue;
            this.ClientSize = new System.Drawing.Size(238, 275);
            this.Controls.Add(this.labdqty);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.labqty);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbDcode);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbpqty);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tbship_date);
            this.Controls.Add(this.lbNotice);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbCode);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtship_no);
            this.Controls.Add(this.lblOk);
            this.Controls.Add(this.lblReturn);
            this.KeyPreview = true;
            this.Name = "FrmPack";
            this.Text = "包装管理";
            this.Load += new System.EventHandler(this.FrmPack_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmPack_Closing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmPack_KeyUp);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
