/*
 * JSON request body for the message gateway; Newtonsoft writes the property names as they stand,
 * so renaming one changes the key the gateway receives.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// 消息网关(MsgsendUrlWx)的请求：以 JSON 提交的微信模板消息/短信
    /// </summary>
    [Serializable]
    public class templet_wx
    {
        public string lxdh { get; set; }
        public string key1 { get; set; }
        public string key2 { get; set; }
        public string key3 { get; set; }
        public string key4 { get; set; }
        public string key5 { get; set; }
        public bool wxsend { get; set; }
        public bool gmssend { get; set; }
        public string gmsinfo { get; set; }
    }
}
