/*
 * Shows a caller-supplied text in a fixed dialog centred on its parent. The constructor stores the
 * text, and Load copies it into the single label after applying the skin.
 */
namespace lanbemex
{
    using DevExpress.XtraEditors;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class frm_updata : XtraForm
    {
        private IContainer components;
        private Label label1;
        /// <summary>
        /// The label is a fixed 234 by 216 pixels and does not grow with this text.
        /// </summary>
        private string updatastring;

        public frm_updata(string str)
        {
            this.InitializeComponent();
            this.updatastring = str;
        }

        private void frm_updata_Load(object sender, EventArgs e)
        {
            gongneng.setfrmskin(this);
            this.label1.Text = this.updatastring;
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
            this.label1 = new Label();
            base.SuspendLayout();
            this.label1.Location = new Point(0x17, 0x1a);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0xea, 0xd8);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            base.AutoScaleDimensions = new SizeF(7f, 14f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x12b, 0x110);
            base.Controls.Add(this.label1);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Name = "frm_updata";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "更新内容";
            base.Load += new EventHandler(this.frm_updata_Load);
            base.ResumeLayout(false);
        }
    }
}
