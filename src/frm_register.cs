/*
 * Registration dialog. Load prefills the user name from frm_main.userphone, the confirm button
 * sends the code and name to the SOAP service's register call, and the cancel button just closes.
 */
namespace lanbemex
{
    using DevExpress.XtraEditors;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class frm_register : XtraForm
    {
        private IContainer components;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private SimpleButton simpleButton1;
        private SimpleButton simpleButton2;
        private TextEdit textEdit_name;
        private TextEdit textEdit_zhucecode;

        public frm_register()
        {
            this.InitializeComponent();
        }

        private void frm_register_Load(object sender, EventArgs e)
        {
            gongneng.setfrmskin(this);
            this.textEdit_name.Text = frm_main.userphone;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textEdit_name = new TextEdit();
            this.textEdit_zhucecode = new TextEdit();
            this.labelControl1 = new LabelControl();
            this.labelControl2 = new LabelControl();
            this.simpleButton1 = new SimpleButton();
            this.simpleButton2 = new SimpleButton();
            this.textEdit_name.Properties.BeginInit();
            this.textEdit_zhucecode.Properties.BeginInit();
            base.SuspendLayout();
            this.textEdit_name.Location = new Point(0x56, 0x19);
            this.textEdit_name.Name = "textEdit_name";
            this.textEdit_name.Size = new Size(0x12a, 20);
            this.textEdit_name.TabIndex = 0;
            this.textEdit_zhucecode.Location = new Point(0x56, 0x3a);
            this.textEdit_zhucecode.Name = "textEdit_zhucecode";
            this.textEdit_zhucecode.Size = new Size(0x12a, 20);
            this.textEdit_zhucecode.TabIndex = 1;
            this.labelControl1.Location = new Point(0x20, 0x1c);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(0x30, 14);
            this.labelControl1.TabIndex = 2;
            this.labelControl1.Text = "用户名：";
            this.labelControl2.Location = new Point(0x20, 0x3d);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new Size(0x30, 14);
            this.labelControl2.TabIndex = 3;
            this.labelControl2.Text = "注册码：";
            this.simpleButton1.Location = new Point(0x56, 0x62);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new Size(0x4b, 0x17);
            this.simpleButton1.TabIndex = 4;
            this.simpleButton1.Text = "确定";
            this.simpleButton1.Click += new EventHandler(this.simpleButton1_Click);
            this.simpleButton2.Location = new Point(0x10d, 0x62);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new Size(0x4b, 0x17);
            this.simpleButton2.TabIndex = 5;
            this.simpleButton2.Text = "取消";
            this.simpleButton2.Click += new EventHandler(this.simpleButton2_Click);
            base.AutoScaleDimensions = new SizeF(7f, 14f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x1ab, 0x8f);
            base.Controls.Add(this.simpleButton2);
            base.Controls.Add(this.simpleButton1);
            base.Controls.Add(this.labelControl2);
            base.Controls.Add(this.labelControl1);
            base.Controls.Add(this.textEdit_zhucecode);
            base.Controls.Add(this.textEdit_name);
            base.Name = "frm_register";
            this.Text = "注册认证";
            base.Load += new EventHandler(this.frm_register_Load);
            this.textEdit_name.Properties.EndInit();
            this.textEdit_zhucecode.Properties.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// The reply is shown as-is and is also the only success signal. The form closes only when
        /// the reply equals "注册成功"; any other reply leaves it open for another try.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            ServiceReference1.Service1SoapClient client = new ServiceReference1.Service1SoapClient();
            string jieguo = client.register(this.textEdit_zhucecode.Text, this.textEdit_name.Text);
            MessageBox.Show(jieguo);
            if (jieguo == "注册成功")
            {
                base.Close();
            }
        }

        private void simpleButton2_Click(object sender, EventArgs e)
        {
            base.Close();
        }
    }
}
