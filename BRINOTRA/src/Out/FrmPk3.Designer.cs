namespace BRINOTRA.Out
{
    partial class FrmPk3
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            scanner.OnDecodeEvent -= scan_OnDecodeEvent;
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblReturn = new System.Windows.Forms.LinkLabel();
            this.lblOk = new System.Windows.Forms.LinkLabel();
            this.label4 = new System.Windows.Forms.Label();
            this.tbCode = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.labqty = new System.Windows.Forms.Label();
            this.lbNotice = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbpqty = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbDcode = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tbxqty = new System.Windows.Forms.TextBox();
            this.labdqty = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tbMcode = new System.Windows.Forms.TextBox();
            this.labmqty = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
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
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(6, 91);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(38, 20);
            this.label4.Text = "小码";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tbCode
            // 
            this.tbCode.Location = new System.Drawing.Point(48, 86);
            this.tbCode.MaxLength = 200;
            this.tbCode.Name = "tbCode";
            this.tbCode.Size = new System.Drawing.Size(172, 23);
            this.tbCode.TabIndex = 7;
            this.tbCode.TextChanged += new System.EventHandler(this.tbCode_TextChanged);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(9, 207);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(42, 20);
            this.label5.Text = "小数";
            // 
            // labqty
            // 
            this.labqty.Location = new System.Drawing.Point(49, 207);
            this.labqty.Name = "labqty";
            this.labqty.Size = new System.Drawing.Size(22, 20);
            this.labqty.Text = "0";
            // 
            // lbNotice
            // 
            this.lbNotice.ForeColor = System.Drawing.Color.Red;
            this.lbNotice.Location = new System.Drawing.Point(8, 179);
            this.lbNotice.Name = "lbNotice";
            this.lbNotice.Size = new System.Drawing.Size(220, 19);
            this.lbNotice.ParentChanged += new System.EventHandler(this.lbNotice_ParentChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(9, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 20);
            this.label2.Text = "每垛箱数";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tbpqty
            // 
            this.tbpqty.Location = new System.Drawing.Point(85, 44);
            this.tbpqty.MaxLength = 10;
            this.tbpqty.Name = "tbpqty";
            this.tbpqty.Size = new System.Drawing.Size(42, 23);
            this.tbpqty.TabIndex = 4;
            this.tbpqty.Text = "0";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(1, 123);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(42, 20);
            this.label3.Text = "大码";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tbDcode
            // 
            this.tbDcode.Location = new System.Drawing.Point(48, 118);
            this.tbDcode.MaxLength = 200;
            this.tbDcode.Name = "tbDcode";
            this.tbDcode.Size = new System.Drawing.Size(172, 23);
            this.tbDcode.TabIndex = 6;
            this.tbDcode.TextChanged += new System.EventHandler(this.tbDcode_TextChanged);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(9, 13);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(70, 20);
            this.label10.Text = "每箱包数";
            this.label10.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tbxqty
            // 
            this.tbxqty.Location = new System.Drawing.Point(85, 10);
            this.tbxqty.MaxLength = 10;
            this.tbxqty.Name = "tbxqty";
            this.tbxqty.Size = new System.Drawing.Size(42, 23);
            this.tbxqty.TabIndex = 94;
            this.tbxqty.Text = "0";
            // 
            // labdqty
            // 
            this.labdqty.Location = new System.Drawing.Point(121, 206);
            this.labdqty.Name = "labdqty";
            this.labdqty.Size = new System.Drawing.Size(22, 20);
            this.labdqty.Text = "0";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(79, 207);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(42, 20);
            this.label12.Text = "大数";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(3, 152);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(42, 20);
            this.label7.Text = "垛码";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tbMcode
            // 
            this.tbMcode.Location = new System.Drawing.Point(48, 149);
            this.tbMcode.MaxLength = 200;
            this.tbMcode.Name = "tbMcode";
            this.tbMcode.Size = new System.Drawing.Size(172, 23);
            this.tbMcode.TabIndex = 106;
            // 
            // labmqty
            // 
            this.labmqty.Location = new System.Drawing.Point(191, 205);
            this.labmqty.Name = "labmqty";
            this.labmqty.Size = new System.Drawing.Size(22, 20);
            this.labmqty.Text = "0";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(146, 206);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(42, 20);
            this.label9.Text = "垛数";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(157, 10);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(71, 30);
            this.button1.TabIndex = 116;
            this.button1.Text = "结束扫描";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // FrmPk3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.CornflowerBlue;
            this.ClientSize = new System.Drawing.Size(238, 275);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.labmqty);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tbMcode);
            this.Controls.Add(this.labdqty);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.tbxqty);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbDcode);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbpqty);
            this.Controls.Add(this.lbNotice);
            this.Controls.Add(this.labqty);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbCode);
            this.Controls.Add(this.lblOk);
            this.Controls.Add(this.lblReturn);
            this.KeyPreview = true;
            this.Name = "FrmPk3";
            this.Text = "三级包装";
            this.Load += new System.EventHandler(this.FrmPk3_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmPk3_Closing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmPk3_KeyUp);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.LinkLabel lblReturn;
        private System.Windows.Forms.LinkLabel lblOk;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbCode;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labqty;
        private System.Windows.Forms.Label lbNotice;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbpqty;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbDcode;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox tbxqty;
        private System.Windows.Forms.Label labdqty;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tbMcode;
        private System.Windows.Forms.Label labmqty;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button button1;
    }
}
