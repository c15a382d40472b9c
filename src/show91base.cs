namespace show91base
{
    using System;
    using System.Collections.Specialized;
    using System.Net;
    using System.Text;
    using System.Web;
    using lanbemex;

    public class loginret
    {
        public string sessionId;
    }

    /// <summary>
    /// Client of the order platform's web API, at the address set in data/config.ini. Requests and
    /// replies are form-encoded.
    /// </summary>
    public class api
    {
        private string url = Win32API.INIGetStringValue(@"data/config.ini", "show91", "url", "");

        public loginret login(string account, string password)
        {
            string reply = this.post("login", "account=" + HttpUtility.UrlEncode(account) + "&password=" + HttpUtility.UrlEncode(password));
            loginret ret = new loginret();
            ret.sessionId = HttpUtility.ParseQueryString(reply)["sessionId"];
            return ret;
        }

        /// <summary>
        /// The values are sent as given: the caller has already URL-encoded those that need it.
        /// </summary>
        public string editOuter(NameValueCollection values, string sessionId)
        {
            StringBuilder body = new StringBuilder();
            foreach (string key in values.AllKeys)
            {
                body.Append(key + "=" + values[key] + "&");
            }
            body.Append("sessionId=" + HttpUtility.UrlEncode(sessionId));
            return this.post("editOuter", body.ToString());
        }

        private string post(string path, string body)
        {
            WebClient client = new WebClient();
            client.Encoding = Encoding.UTF8;
            client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
            return client.UploadString(this.url + path, body);
        }
    }
}
