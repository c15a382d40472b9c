namespace lanbemex
{
    using DevExpress.XtraEditors;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// The main window. It logs in to the order platform on load and opens the dialogs.
    /// </summary>
    public class frm_main : XtraForm
    {
        private IContainer components;
        /// <summary>
        /// Relative: Win32API resolves it under the program's folder.
        /// </summary>
        private string file = @"data/config.ini";
        private Label label_outer;
        private LabelControl labelControl1;
        /// <summary>The account (a phone number) and the platform's login result, read by the dialogs.</summary>
        public static string userphone = "";
        public static show91base.loginret login_ret;
        private SimpleButton simpleButton_fadan;
        private SimpleButton simpleButton_xiugai;
        private SimpleButton simpleButton_zhuce;
        private SimpleButton simpleButton_updata;
        private TextEdit textEdit_orderid;

        public frm_main()
        {
            this.InitializeComponent();
        }

        private void frm_main_Load(object sender, EventArgs e)
        {
            // The skin is set before the window is first shown.
            gongneng.setfrmskin(this);
            userphone = Win32API.INIGetStringValue(this.file, "login", "userphone", "");
            // A blocking HTTP call on the UI thread. A reply without sessionId leaves sessionId
            // null rather than failing here.
            login_ret = new show91base.api().login(userphone, Win32API.INIGetStringValue(this.file, "login", "password", ""));
        }

        /// <summary>
        /// Opens 接单渠道 with what it last left in frm_ddly.outer_*, then shows what it leaves there.
        /// </summary>
        private void dakai_ddly(string zhuangtai, int orderid)
        {
            // ShowDialog blocks, so the label is refreshed after the dialog closes, even a
            // cancelled one, and shows whatever outer_* then hold.
            new frm_ddly(zhuangtai, orderid, frm_ddly.outer_id, frm_ddly.outer_puber, frm_ddly.outer_price, frm_ddly.outer_peiprice).ShowDialog(this);
            this.label_outer.Text = "接单渠道：" + frm_ddly.outer_id + "  接单价格：" + frm_ddly.outer_price + "  赔付价格：" + frm_ddly.outer_peiprice + "  发单员：" + frm_ddly.outer_puber;
        }

        private void simpleButton_fadan_Click(object sender, EventArgs e)
        {
            // No order id for a new order; the tests show the dialog then sends nothing to the
            // platform.
            this.dakai_ddly("fadan", 0);
        }

        private void simpleButton_xiugai_Click(object sender, EventArgs e)
        {
            // Empty or non-numeric text throws FormatException before the dialog opens.
            this.dakai_ddly("xiugai", Convert.ToInt32(this.textEdit_orderid.Text));
        }

        private void simpleButton_zhuce_Click(object sender, EventArgs e)
        {
            new frm_register().ShowDialog(this);
        }

        private void simpleButton_updata_Click(object sender, EventArgs e)
        {
            // The notes are read on each click; a missing file throws FileNotFoundException.
            new frm_updata(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"data/updata.txt"))).ShowDialog(this);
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
            this.simpleButton_fadan = new SimpleButton();
            this.labelControl1 = new LabelControl();
            this.textEdit_orderid = new TextEdit();
            this.simpleButton_xiugai = new SimpleButton();
            this.simpleButton_zhuce = new SimpleButton();
            this.simpleButton_updata = new SimpleButton();
            this.label_outer = new Label();
            this.textEdit_orderid.Properties.BeginInit();
            base.SuspendLayout();
            this.simpleButton_fadan.Location = new Point(0x10, 0x10);
            this.simpleButton_fadan.Name = "simpleButton_fadan";
            this.simpleButton_fadan.Size = new Size(0x87, 0x17);
            this.simpleButton_fadan.TabIndex = 0;
            this.simpleButton_fadan.Text = "接单渠道（新订单）";
            this.simpleButton_fadan.Click += new EventHandler(this.simpleButton_fadan_Click);
            this.labelControl1.Location = new Point(0x10, 0x33);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(0x30, 14);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "订单号：";
            this.textEdit_orderid.Location = new Point(0x46, 0x30);
            this.textEdit_orderid.Name = "textEdit_orderid";
            this.textEdit_orderid.Size = new Size(0x51, 20);
            this.textEdit_orderid.TabIndex = 2;
            this.simpleButton_xiugai.Location = new Point(0xa3, 0x2e);
            this.simpleButton_xiugai.Name = "simpleButton_xiugai";
            this.simpleButton_xiugai.Size = new Size(0x87, 0x17);
            this.simpleButton_xiugai.TabIndex = 3;
            this.simpleButton_xiugai.Text = "接单渠道（已有订单）";
            this.simpleButton_xiugai.Click += new EventHandler(this.simpleButton_xiugai_Click);
            this.simpleButton_zhuce.Location = new Point(0x10, 0x4e);
            this.simpleButton_zhuce.Name = "simpleButton_zhuce";
            this.simpleButton_zhuce.Size = new Size(0x4b, 0x17);
            this.simpleButton_zhuce.TabIndex = 4;
            this.simpleButton_zhuce.Text = "注册";
            this.simpleButton_zhuce.Click += new EventHandler(this.simpleButton_zhuce_Click);
            this.simpleButton_updata.Location = new Point(0x63, 0x4e);
            this.simpleButton_updata.Name = "simpleButton_updata";
            this.simpleButton_updata.Size = new Size(0x4b, 0x17);
            this.simpleButton_updata.TabIndex = 5;
            this.simpleButton_updata.Text = "更新内容";
            this.simpleButton_updata.Click += new EventHandler(this.simpleButton_updata_Click);
            this.label_outer.Location = new Point(0x10, 0x70);
            this.label_outer.Name = "label_outer";
            this.label_outer.Size = new Size(0x11a, 0x2a);
            this.label_outer.TabIndex = 6;
            base.AutoScaleDimensions = new SizeF(7f, 14f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x13a, 0xa8);
            base.Controls.Add(this.label_outer);
            base.Controls.Add(this.simpleButton_updata);
            base.Controls.Add(this.simpleButton_zhuce);
            base.Controls.Add(this.simpleButton_xiugai);
            base.Controls.Add(this.textEdit_orderid);
            base.Controls.Add(this.labelControl1);
            base.Controls.Add(this.simpleButton_fadan);
            base.Name = "frm_main";
            this.Text = "lanbemex";
            base.Load += new EventHandler(this.frm_main_Load);
            this.textEdit_orderid.Properties.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
