/*
 * Edits an order's outer channel details: a payment channel with two reference numbers, an
 * accepted price, a compensation price and a dispatcher name. The constructor writes the incoming
 * values into public static fields, and Load unpacks them into the controls. The confirm button
 * runs check, which validates the prices, writes the controls back into those fields and, unless
 * the state is "fadan", sends them to the server through editOuter before closing. The dispatcher
 * name is saved to data/config.ini on close and restored on load.
 */
namespace lanbemex
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Windows.Forms;

    public class frm_ddly : XtraForm
    {
        private IContainer components;
        private ComboBoxEdit comboBox_skfs;
        private string file = @"data/config.ini";
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label_skhm1;
        private Label label_skhm2;
        /// <summary>
        /// These four fields are static, so all instances share them. Each constructor call
        /// overwrites them, and check replaces them with the edited values, which stay readable
        /// after the form closes.
        /// </summary>
        public static string outer_id = "";
        public static decimal outer_peiprice = 0M;
        public static decimal outer_price = 0M;
        public static string outer_puber = "";
        private int order_id;
        private SimpleButton simpleButton_quding;
        private TextBox textBox_fdy;
        private TextBox textBox_jdjg;
        private TextBox textBox_pfjg;
        private TextBox textBox_skfs_hm1;
        private TextBox textBox_skfs_hm2;
        /// <summary>
        /// The value "fadan" makes check skip the server update.
        /// </summary>
        private string zhuangtai;

        public frm_ddly(string zhuangtai, int orderid, string id, string puber, decimal price, decimal peiprice)
        {
            this.InitializeComponent();
            outer_id = id;
            outer_price = price;
            outer_peiprice = peiprice;
            outer_puber = puber;
            this.zhuangtai = zhuangtai;
            this.order_id = orderid;
        }

        private void button1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// If a nonblank price fails checknumfloat, check stops at the first bad field, shows a
        /// message and keeps the form open with the static fields untouched. Otherwise it
        /// overwrites them, turns blank prices into 0 and closes the form.
        /// </summary>
        public void check()
        {
            string tishi = "";
            string qudao = "";
            if (this.comboBox_skfs.Text != "")
            {
                // Channel and numbers are joined with '#', so 淘宝, abc and 123 give "淘宝#abc#123",
                // the format frm_ddly_Load splits again. With no channel chosen, outer_id is
                // cleared to an empty string.
                qudao = this.comboBox_skfs.Text + "#" + this.textBox_skfs_hm1.Text + "#" + this.textBox_skfs_hm2.Text;
            }
            if ((this.textBox_jdjg.Text != "") && !this.checknumfloat(this.textBox_jdjg.Text))
            {
                tishi = "请填写正确的接单价格";
            }
            else if ((this.textBox_pfjg.Text != "") && !this.checknumfloat(this.textBox_pfjg.Text))
            {
                tishi = "请填写正确的赔付价格";
            }
            else
            {
                outer_id = qudao;
                if (this.textBox_jdjg.Text != "")
                {
                    outer_price = Convert.ToDecimal(this.textBox_jdjg.Text);
                }
                else
                {
                    outer_price = 0M;
                }
                if (this.textBox_pfjg.Text != "")
                {
                    outer_peiprice = Convert.ToDecimal(this.textBox_pfjg.Text);
                }
                else
                {
                    outer_peiprice = 0M;
                }
                outer_puber = this.textBox_fdy.Text;
                tishi = "";
                // The id and dispatcher are URL-encoded, while the prices go out through
                // decimal.ToString, which follows the current culture.
                if (this.zhuangtai != "fadan")
                {
                    NameValueCollection values = new NameValueCollection();
                    values.Add("order.id", this.order_id.ToString());
                    values.Add("order.outer_peiprice", outer_peiprice.ToString());
                    values.Add("order.outer_price", outer_price.ToString());
                    values.Add("order.outer_id", HttpUtility.UrlEncode(outer_id));
                    values.Add("order.outer_puber", HttpUtility.UrlEncode(outer_puber));
                    new show91base.api().editOuter(values, frm_main.login_ret.sessionId);
                }
                base.Close();
            }
            if (tishi != "")
            {
                MessageBox.Show(tishi);
            }
        }

        private void simpleButton_quding_Click(object sender, EventArgs e)
        {
            this.check();
        }

        /// <summary>
        /// Relabels the two number boxes for the chosen channel. Any text other than the four
        /// listed values leaves the labels unchanged.
        /// </summary>
        private void comboBox_skfs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBox_skfs.Text == "QQ")
            {
                this.label_skhm1.Text = "客户旺旺号：";
                this.label_skhm2.Text = "客户QQ号：";
            }
            if (this.comboBox_skfs.Text == "微信")
            {
                this.label_skhm1.Text = "客户旺旺号：";
                this.label_skhm2.Text = "客户微信号：";
            }
            if (this.comboBox_skfs.Text == "淘宝")
            {
                this.label_skhm1.Text = "成交淘宝号：";
                this.label_skhm2.Text = "订单号：";
            }
            if (this.comboBox_skfs.Text == "支付宝")
            {
                this.label_skhm1.Text = "流水号：";
                this.label_skhm2.Text = "收款支付宝：";
            }
        }

        /// <summary>
        /// Does the same relabelling; this is the handler InitializeComponent attaches to the
        /// combo.
        /// </summary>
        private void comboBox_skfs_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            if (this.comboBox_skfs.Text == "QQ")
            {
                this.label_skhm1.Text = "客户旺旺号：";
                this.label_skhm2.Text = "客户QQ号：";
            }
            if (this.comboBox_skfs.Text == "微信")
            {
                this.label_skhm1.Text = "客户旺旺号：";
                this.label_skhm2.Text = "客户微信号：";
            }
            if (this.comboBox_skfs.Text == "淘宝")
            {
                this.label_skhm1.Text = "成交淘宝号：";
                this.label_skhm2.Text = "订单号：";
            }
            if (this.comboBox_skfs.Text == "支付宝")
            {
                this.label_skhm1.Text = "流水号：";
                this.label_skhm2.Text = "收款支付宝：";
            }
        }

        /// <summary>
        /// Accepts a positive number with at most two decimals and no leading zero. "12.5" and
        /// "0.05" pass, while "0", "0.00", "05", "1.234" and "-1" fail; the negative lookahead
        /// rejects the zero forms.
        /// </summary>
        private bool checknumfloat(string str)
        {
            if (new Regex(@"^(?!0(\d|\.0+$|$))\d+(\.\d{1,2})?$").Match(str).Success)
            {
                return true;
            }
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs on every close, whether or not check committed anything.
        /// </summary>
        private void frm_ddly_FormClosed(object sender, FormClosedEventArgs e)
        {
            Win32API.INIWriteValue(this.file, "frm_ddly", "textBox_fdy", this.textBox_fdy.Text);
        }

        private void frm_ddly_Load(object sender, EventArgs e)
        {
            gongneng.setfrmskin(this);
            // The saved name is only a default; a nonblank outer_puber replaces it below.
            this.textBox_fdy.Text = Win32API.INIGetStringValue(this.file, "frm_ddly", "textBox_fdy", null);
            string skfs = "";
            string skfs_hm1 = "";
            string skfs_hm2 = "";
            // A '#' at index 0 counts as no separator, so the channel fields stay blank. "淘宝#abc"
            // fills only the channel and first number. More than three parts, as when a number
            // contains '#', also leave the second box empty.
            if ((outer_id != "") && ((outer_id != null) && (outer_id.IndexOf("#") > 0)))
            {
                string[] fenduan = outer_id.Split(new char[] { '#' });
                skfs = fenduan[0];
                skfs_hm1 = fenduan[1];
                if (fenduan.Length == 3)
                {
                    skfs_hm2 = fenduan[2];
                }
            }
            this.comboBox_skfs.Text = skfs;
            this.textBox_skfs_hm1.Text = skfs_hm1;
            this.textBox_skfs_hm2.Text = skfs_hm2;
            // A zero price leaves its box blank, and check turns a blank box back into 0.
            if (outer_price != 0M)
            {
                this.textBox_jdjg.Text = outer_price.ToString();
            }
            if (outer_peiprice != 0M)
            {
                this.textBox_pfjg.Text = outer_peiprice.ToString();
            }
            if ((outer_puber != null) && (outer_puber != ""))
            {
                this.textBox_fdy.Text = outer_puber;
            }
        }

        /// <summary>
        /// The channel combo hides its text editor, so the user picks one of its four items instead
        /// of typing.
        /// </summary>
        private void InitializeComponent()
        {
            this.label2 = new Label();
            this.textBox_skfs_hm1 = new TextBox();
            this.textBox_fdy = new TextBox();
            this.label3 = new Label();
            this.textBox_jdjg = new TextBox();
            this.label4 = new Label();
            this.simpleButton_quding = new SimpleButton();
            this.label_skhm1 = new Label();
            this.textBox_pfjg = new TextBox();
            this.label1 = new Label();
            this.label_skhm2 = new Label();
            this.textBox_skfs_hm2 = new TextBox();
            this.comboBox_skfs = new ComboBoxEdit();
            this.comboBox_skfs.Properties.BeginInit();
            base.SuspendLayout();
            this.label2.AutoSize = true;
            this.label2.Location = new Point(0x10, 0x1a);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x43, 14);
            this.label2.TabIndex = 2;
            this.label2.Text = "收款方式：";
            this.textBox_skfs_hm1.Location = new Point(0x5d, 0x33);
            this.textBox_skfs_hm1.Name = "textBox_skfs_hm1";
            this.textBox_skfs_hm1.Size = new Size(0xee, 0x16);
            this.textBox_skfs_hm1.TabIndex = 4;
            this.textBox_fdy.Location = new Point(0x5d, 0x9d);
            this.textBox_fdy.Name = "textBox_fdy";
            this.textBox_fdy.Size = new Size(0xee, 0x16);
            this.textBox_fdy.TabIndex = 6;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 160);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x47, 14);
            this.label3.TabIndex = 5;
            this.label3.Text = "发  单  员：";
            this.textBox_jdjg.Location = new Point(0x5d, 0x69);
            this.textBox_jdjg.Name = "textBox_jdjg";
            this.textBox_jdjg.Size = new Size(0xee, 0x16);
            this.textBox_jdjg.TabIndex = 9;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(0x10, 0x6c);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x43, 14);
            this.label4.TabIndex = 8;
            this.label4.Text = "接单价格：";
            this.simpleButton_quding.Location = new Point(0x86, 0xb8);
            this.simpleButton_quding.Name = "simpleButton_quding";
            this.simpleButton_quding.Size = new Size(0x4b, 0x17);
            this.simpleButton_quding.TabIndex = 10;
            this.simpleButton_quding.Text = "确定";
            this.simpleButton_quding.Click += new EventHandler(this.simpleButton_quding_Click);
            this.label_skhm1.AutoSize = true;
            this.label_skhm1.Location = new Point(0x10, 0x36);
            this.label_skhm1.Name = "label_skhm1";
            this.label_skhm1.Size = new Size(0x4a, 14);
            this.label_skhm1.TabIndex = 11;
            this.label_skhm1.Text = "收款号码1：";
            this.textBox_pfjg.Location = new Point(0x5d, 130);
            this.textBox_pfjg.Name = "textBox_pfjg";
            this.textBox_pfjg.Size = new Size(0xee, 0x16);
            this.textBox_pfjg.TabIndex = 13;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(0x10, 0x85);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x43, 14);
            this.label1.TabIndex = 12;
            this.label1.Text = "赔付价格：";
            this.label_skhm2.AutoSize = true;
            this.label_skhm2.Location = new Point(0x10, 0x51);
            this.label_skhm2.Name = "label_skhm2";
            this.label_skhm2.Size = new Size(0x4a, 14);
            this.label_skhm2.TabIndex = 15;
            this.label_skhm2.Text = "收款号码2：";
            this.textBox_skfs_hm2.Location = new Point(0x5d, 0x4e);
            this.textBox_skfs_hm2.Name = "textBox_skfs_hm2";
            this.textBox_skfs_hm2.Size = new Size(0xee, 0x16);
            this.textBox_skfs_hm2.TabIndex = 14;
            this.comboBox_skfs.Location = new Point(0x5d, 0x19);
            this.comboBox_skfs.Name = "comboBox_skfs";
            this.comboBox_skfs.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.comboBox_skfs.Properties.Items.AddRange(new object[] { "淘宝", "支付宝", "微信", "QQ" });
            this.comboBox_skfs.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            this.comboBox_skfs.Size = new Size(0x57, 20);
            this.comboBox_skfs.TabIndex = 0x1b;
            this.comboBox_skfs.SelectedIndexChanged += new EventHandler(this.comboBox_skfs_SelectedIndexChanged_1);
            base.AutoScaleDimensions = new SizeF(7f, 14f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x159, 0xd5);
            base.Controls.Add(this.comboBox_skfs);
            base.Controls.Add(this.label_skhm2);
            base.Controls.Add(this.textBox_skfs_hm2);
            base.Controls.Add(this.textBox_pfjg);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.label_skhm1);
            base.Controls.Add(this.simpleButton_quding);
            base.Controls.Add(this.textBox_jdjg);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.textBox_fdy);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.textBox_skfs_hm1);
            base.Controls.Add(this.label2);
            base.Name = "frm_ddly";
            this.Text = "接单渠道";
            base.FormClosed += new FormClosedEventHandler(this.frm_ddly_FormClosed);
            base.Load += new EventHandler(this.frm_ddly_Load);
            this.comboBox_skfs.Properties.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
