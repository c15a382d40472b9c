// Stand-in for the two servers the program talks to and that can't be had here:
// - the order platform's web API (login, editOuter); as a sign-in service it hands a new session id to any account;
// - the registration web service Service1 (SOAP register); it is a licence server and always refuses.
// Start: mono stubs.exe <platform address> <registration address>, e.g. http://127.0.0.1:8091/ http://127.0.0.1:8092/
namespace stubs
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Threading;
    using System.Web;
    using System.Xml.Linq;

    public static class fuwuqi
    {
        public const string jujue = "注册码无效，注册失败";
        public static readonly HashSet<string> sessions = new HashSet<string>();
        /// <summary>order.id -> outer_id, outer_price, outer_peiprice, outer_puber, as the platform read them.</summary>
        public static readonly Dictionary<string, string[]> orders = new Dictionary<string, string[]>();
        /// <summary>The code and the name of the last register call.</summary>
        public static string[] zhuce_shoudao;

        private static void Main(string[] args)
        {
            qidong(args[0], args[1]);
            Console.WriteLine("order platform on " + args[0] + ", registration service on " + args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        public static void qidong(string pingtai, string zhuce)
        {
            jianting(pingtai, pingtai_chuli);
            jianting(zhuce, zhuce_chuli);
        }

        private static void jianting(string dizhi, Func<string, string, string> chuli)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(dizhi);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext c = listener.GetContext();
                    string body = new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    string reply;
                    lock (sessions)
                    {
                        reply = chuli(c.Request.Url.AbsolutePath, body);
                    }
                    byte[] bytes = Encoding.UTF8.GetBytes(reply);
                    c.Response.ContentType = reply.StartsWith("<") ? "text/xml; charset=utf-8" : "text/plain; charset=utf-8";
                    c.Response.ContentLength64 = bytes.Length;
                    c.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    c.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }

        private static string pingtai_chuli(string path, string body)
        {
            NameValueCollection form = HttpUtility.ParseQueryString(body);
            if (path.EndsWith("/login"))
            {
                string id = Guid.NewGuid().ToString("N");
                sessions.Add(id);
                Console.WriteLine("login " + form["account"] + " " + id);
                return "sessionId=" + id;
            }
            if (path.EndsWith("/editOuter") && sessions.Contains(form["sessionId"] ?? ""))
            {
                string[] outer = new string[] { form["order.outer_id"], form["order.outer_price"], form["order.outer_peiprice"], form["order.outer_puber"] };
                orders[form["order.id"]] = outer;
                Console.WriteLine("order " + form["order.id"] + " " + string.Join(" ", outer));
                return "ok";
            }
            return "error: 未登录或无此接口";
        }

        private static string zhuce_chuli(string path, string body)
        {
            XElement register = XDocument.Parse(body).Descendants().First(x => x.Name.LocalName == "register");
            zhuce_shoudao = register.Elements().Select(x => x.Value).ToArray();
            Console.WriteLine("register " + string.Join(" ", zhuce_shoudao));
            XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
            XNamespace tempuri = "http://tempuri.org/";
            return new XElement(soap + "Envelope", new XElement(soap + "Body",
                new XElement(tempuri + "registerResponse", new XElement(tempuri + "registerResult", jujue)))).ToString();
        }
    }
}
