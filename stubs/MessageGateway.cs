// Stand-in for the WeChat/SMS message gateway (appSettings MsgsendUrlWx), used by the tests:
// SjMsgSendDao.SendWxdx POSTs a templet_wx as JSON and reads which channels were pushed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

namespace Stubs
{
    /// <summary>
    /// An HttpListener on one URL prefix (e.g. http://127.0.0.1:18089/msgsend/). It keeps every message it receives
    /// and answers {"statusCode":200,"message":..,"data":[{"wxpush":..,"wxpushinfo":..,"gmspush":..,"gmspushinfo":..}]}:
    /// a channel (wxsend, gmssend) is pushed when it was asked for and the message has a phone number (lxdh);
    /// otherwise its info says why not. A body that is not a JSON object gets statusCode 400.
    /// </summary>
    public sealed class MessageGateway : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly List<Dictionary<string, object>> received = new List<Dictionary<string, object>>();
        private readonly Thread loop;

        public MessageGateway(string prefix)
        {
            listener.Prefixes.Add(prefix);
            listener.Start();
            loop = new Thread(Listen) { IsBackground = true, Name = "MessageGateway" };
            loop.Start();
        }

        /// <summary>The messages received so far, in order: the posted JSON object's fields.</summary>
        public List<Dictionary<string, object>> Received
        {
            get
            {
                lock (received) return new List<Dictionary<string, object>>(received);
            }
        }

        public void Dispose()
        {
            listener.Close();
            loop.Join(5000);
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;         // stopped
                }
                try
                {
                    Answer(context);
                }
                catch (Exception e) when (e is HttpListenerException || e is IOException)
                {
                    // the caller went away
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var json = new JavaScriptSerializer();
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();

            Dictionary<string, object> message = null;
            try
            {
                message = json.DeserializeObject(body) as Dictionary<string, object>;
            }
            catch (ArgumentException) { }

            object answer;
            if (message == null)
                answer = new Dictionary<string, object> { { "statusCode", 400 }, { "message", "请求不是JSON对象" }, { "data", new object[0] } };
            else
            {
                lock (received) received.Add(message);
                object lxdh;
                bool hasPhone = message.TryGetValue("lxdh", out lxdh) && !string.IsNullOrEmpty(lxdh as string);
                var result = new Dictionary<string, object>();
                Channel(message, "wxsend", hasPhone, result, "wxpush", "wxpushinfo");
                Channel(message, "gmssend", hasPhone, result, "gmspush", "gmspushinfo");
                answer = new Dictionary<string, object> { { "statusCode", 200 }, { "message", "ok" }, { "data", new[] { result } } };
            }

            byte[] bytes = Encoding.UTF8.GetBytes(json.Serialize(answer));
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static void Channel(Dictionary<string, object> message, string asked, bool hasPhone, Dictionary<string, object> result, string pushed, string info)
        {
            object flag;
            bool wanted = message.TryGetValue(asked, out flag) && flag is bool && (bool)flag;
            result[pushed] = wanted && hasPhone;
            result[info] = !wanted ? "未要求发送" : hasPhone ? "发送成功" : "没有手机号码";
        }
    }
}
