namespace lanbemex.tests
{
    using lanbemex;
    using stubs;
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using Xunit;

    /// <summary>
    /// What each dialog does, through the real forms, opened from the main window, against the stand-in servers.
    /// </summary>
    public class gongzuo_tests : IDisposable
    {
        /// <summary>
        /// tianxie fills these by position, so in the tests the fourth value becomes outer_price,
        /// the fifth outer_peiprice and the sixth outer_puber.
        /// </summary>
        private static readonly string[] ddly_kongjian = new string[] { "comboBox_skfs", "textBox_skfs_hm1", "textBox_skfs_hm2", "textBox_jdjg", "textBox_pfjg", "textBox_fdy" };
        /// <summary>
        /// Static because timer callbacks write it. It is reset for each test, and each test checks
        /// it after its dialog has closed.
        /// </summary>
        private static Exception cuowu;
        private frm_main main;

        static gongzuo_tests()
        {
            Uri zhuce = new ServiceReference1.Service1SoapClient().Endpoint.Address.Uri;
            // Runs once per test run, so both servers and their recorded data are shared by all
            // tests.
            fuwuqi.qidong(Win32API.INIGetStringValue(@"data/config.ini", "show91", "url", ""), zhuce.GetLeftPart(UriPartial.Authority) + "/");
        }

        public gongzuo_tests()
        {
            cuowu = null;
        }

        public void Dispose()
        {
            if (this.main != null)
            {
                // Only the window is closed. frm_main's statics and frm_ddly.outer_* carry over to
                // the next test.
                this.main.Close();
            }
        }

        private frm_main zhuchuangkou()
        {
            this.main = new frm_main();
            this.main.Show();
            return this.main;
        }

        private static void dian(Form form, string anniu)
        {
            ((Button)form.Controls[anniu]).PerformClick();
        }

        /// <summary>
        /// Runs zuo on the form whose class is leixing once it is open (at most 5 s later); a failure
        /// closes that form and is kept in cuowu.
        /// </summary>
        private static void dangdakai(string leixing, Action<Form> zuo)
        {
            int ci = 0;
            // A WinForms timer ticks on the UI thread only while a message loop runs. The modal
            // loop of the dialog that dian opens provides one, so this must be armed before dian.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == leixing);
                // 50 ticks of 100 ms is the 5 s limit.
                if ((form == null) && (++ci < 50))
                {
                    return;
                }
                // Stopped before zuo runs, so a nested dangdakai in zuo, as in xiaoxi, arms its
                // own timer without this one firing again.
                timer.Dispose();
                try
                {
                    Assert.True(form != null, leixing + " did not open");
                    zuo(form);
                }
                catch (Exception ex)
                {
                    // An exception thrown from a Tick would leave the message loop. It is kept for
                    // the test to assert, and closing the form lets ShowDialog return instead of
                    // hanging.
                    cuowu = ex;
                    if (form != null)
                    {
                        form.Close();
                    }
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Clicks anniu and returns the text of the message box it shows (Mono's MessageBoxForm keeps it
        /// in msgbox_text), closing it.
        /// </summary>
        private static string xiaoxi(Form form, string anniu)
        {
            string text = null;
            // Armed before the click because the message box blocks in its own loop until closed.
            dangdakai("MessageBoxForm", m =>
            {
                text = (string)m.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m);
                m.Close();
            });
            dian(form, anniu);
            // The box is closed before the click returns, so text is set by then.
            return text;
        }

        private static void tianxie(Form ddly, params string[] zhi)
        {
            for (int i = 0; i < zhi.Length; i++)
            {
                ddly.Controls[ddly_kongjian[i]].Text = zhi[i];
            }
        }

        [Fact]
        public void start_logs_in_and_opens_the_main_window()
        {
            frm_main main = zhuchuangkou();
            Assert.True(main.Visible);
            // Needs a non-empty login/userphone in data/config.ini.
            Assert.NotEqual("", frm_main.userphone);
            Assert.Contains(frm_main.login_ret.sessionId, fuwuqi.sessions);
        }

        [Fact]
        public void fadan_keeps_the_values_for_the_caller_and_sends_nothing()
        {
            frm_main main = zhuchuangkou();
            int sent = fuwuqi.orders.Count;
            dangdakai("frm_ddly", f =>
            {
                string[][] labels = new string[][] { new string[] { "淘宝", "成交淘宝号：", "订单号：" }, new string[] { "支付宝", "流水号：", "收款支付宝：" }, new string[] { "微信", "客户旺旺号：", "客户微信号：" }, new string[] { "QQ", "客户旺旺号：", "客户QQ号：" } };
                foreach (string[] label in labels)
                {
                    // Each choice must relabel both number fields.
                    f.Controls["comboBox_skfs"].Text = label[0];
                    Assert.Equal(label[1], f.Controls["label_skhm1"].Text);
                    Assert.Equal(label[2], f.Controls["label_skhm2"].Text);
                }
                // The empty compensation price is read as 0 and "12.5" as 12.5.
                tianxie(f, "QQ", "abc", "123", "12.5", "", "张三");
                dian(f, "simpleButton_quding");
                Assert.False(f.Visible);
            });
            dian(main, "simpleButton_fadan");
            Assert.Null(cuowu);
            // outer_id joins the choice and the two numbers with '#'.
            Assert.Equal(new object[] { "QQ#abc#123", 12.5M, 0M, "张三" }, new object[] { frm_ddly.outer_id, frm_ddly.outer_price, frm_ddly.outer_peiprice, frm_ddly.outer_puber });
            Assert.Contains("QQ#abc#123", main.Controls["label_outer"].Text);
            Assert.Equal(sent, fuwuqi.orders.Count);
            // The dispatcher name is written to the real data/config.ini, under [frm_ddly].
            Assert.Equal("张三", Win32API.INIGetStringValue(@"data/config.ini", "frm_ddly", "textBox_fdy", null));

            string[] shown = null;
            dangdakai("frm_ddly", f =>
            {
                shown = ddly_kongjian.Select(name => f.Controls[name].Text).ToArray();
                f.Close();
            });
            dian(main, "simpleButton_fadan");
            // A second opening is filled from outer_*, with a zero compensation price shown as
            // empty.
            Assert.Equal(new string[] { "QQ", "abc", "123", "12.5", "", "张三" }, shown);
        }

        [Fact]
        public void existing_order_reaches_the_platform_decoded()
        {
            frm_main main = zhuchuangkou();
            main.Controls["textEdit_orderid"].Text = "7";
            dangdakai("frm_ddly", f =>
            {
                tianxie(f, "QQ", "abc", "123", "12.5", "3", "张三");
                dian(f, "simpleButton_quding");
            });
            dian(main, "simpleButton_xiugai");
            Assert.Null(cuowu);
            // The platform reads the values decoded, with '#' intact and the prices as text.
            Assert.Equal(new string[] { "QQ#abc#123", "12.5", "3", "张三" }, fuwuqi.orders["7"]);
        }

        [Fact]
        public void wrong_price_shows_its_message_keeps_the_form_and_sends_nothing()
        {
            frm_main main = zhuchuangkou();
            main.Controls["textEdit_orderid"].Text = "8";
            string outer_id = frm_ddly.outer_id;
            decimal outer_price = frm_ddly.outer_price;
            dangdakai("frm_ddly", f =>
            {
                // "012" is rejected as an order price and "abc" as a compensation price. Only five
                // values, so the sixth field keeps its text.
                tianxie(f, "微信", "x", "y", "012", "");
                Assert.Equal("请填写正确的接单价格", xiaoxi(f, "simpleButton_quding"));
                Assert.True(f.Visible);
                tianxie(f, "微信", "x", "y", "12", "abc");
                Assert.Equal("请填写正确的赔付价格", xiaoxi(f, "simpleButton_quding"));
                Assert.True(f.Visible);
                f.Close();
            });
            dian(main, "simpleButton_xiugai");
            Assert.Null(cuowu);
            // A rejected and then closed dialog leaves outer_* as they were.
            Assert.Equal(outer_id, frm_ddly.outer_id);
            Assert.Equal(outer_price, frm_ddly.outer_price);
            Assert.False(fuwuqi.orders.ContainsKey("8"));
        }

        [Fact]
        public void register_shows_the_refusal_and_stays_open_until_cancel()
        {
            frm_main main = zhuchuangkou();
            string name = null;
            string reply = null;
            dangdakai("frm_register", f =>
            {
                // Expected to be prefilled with userphone.
                name = f.Controls["textEdit_name"].Text;
                f.Controls["textEdit_zhucecode"].Text = "ABCD-1234";
                reply = xiaoxi(f, "simpleButton1");
                Assert.True(f.Visible);
                dian(f, "simpleButton2");
                Assert.False(f.Visible);
            });
            dian(main, "simpleButton_zhuce");
            Assert.Null(cuowu);
            Assert.Equal(frm_main.userphone, name);
            Assert.Equal(fuwuqi.jujue, reply);
            // The code is sent first, then the name.
            Assert.Equal(new string[] { "ABCD-1234", frm_main.userphone }, fuwuqi.zhuce_shoudao);
        }

        [Fact]
        public void updata_shows_the_notes_from_updata_txt()
        {
            frm_main main = zhuchuangkou();
            string shown = null;
            dangdakai("frm_updata", f =>
            {
                shown = f.Controls["label1"].Text;
                f.Close();
            });
            dian(main, "simpleButton_updata");
            Assert.Null(cuowu);
            Assert.Equal(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"data/updata.txt")), shown);
        }

        [Fact]
        public void ini_gives_the_default_when_missing_and_writes_create_or_replace()
        {
            // An absolute path, so Win32API does not put it under the program's folder.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
            Assert.Equal("moren", Win32API.INIGetStringValue(file, "a", "k", "moren"));
            Assert.Equal("", Win32API.INIGetStringValue(file, "a", "k", null));
            Win32API.INIWriteValue(file, "a", "k", "1");
            Win32API.INIWriteValue(file, "b", "k", "2");
            // "A" matches [a], so j is added to that section rather than to a new one.
            Win32API.INIWriteValue(file, "A", "j", "3");
            // "K" replaces k in [a] instead of adding a second key.
            Win32API.INIWriteValue(file, "a", "K", "4");
            Assert.Equal("4", Win32API.INIGetStringValue(file, "a", "k", "moren"));
            Assert.Equal("3", Win32API.INIGetStringValue(file, "a", "j", "moren"));
            Assert.Equal("2", Win32API.INIGetStringValue(file, "b", "k", "moren"));
            // A key in one section is not found through another.
            Assert.Equal("moren", Win32API.INIGetStringValue(file, "b", "j", "moren"));
            Assert.Equal("moren", Win32API.INIGetStringValue(file, "c", "k", "moren"));
            File.Delete(file);
        }
    }
}
