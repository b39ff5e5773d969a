/*
 * Builds one JSON-RPC 2.0 call, posts it over HTTPS and parses the reply for the command classes
 * derived from CommandBase. The constructor sets query.method from the subclass's namespace and
 * name; the caller fills query.params_, calls Request with a host, then reads reply.result or
 * reply.error. Request's return value is whatever ReplyBase.FromJson reports for the body. Each
 * instance also registers a process-wide certificate callback that its finalizer removes.
 */
using System;
using System.Net;
using System.Runtime.Serialization.Json;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace NASAPI
{
    // コマンド系の共通データ構造
    public interface ICommandBase
    {
        /// <summary>
        /// Through this interface the default timeout is 20000 ms, but 5000 ms through the class
        /// itself, since C# takes defaults from the static type at the call site.
        /// </summary>
        bool Request(string hostName, int timeout = 20000);
    }
    
    /// <summary>
    /// The new() constraints let the query create params_ and let Newtonsoft build result;
    /// ERROR_DATA has no constraint.
    /// </summary>
    public class CommandBase<PARAMS, RESULT, ERROR_DATA> : ICommandBase
            where PARAMS : class, new()
            where RESULT : class, new()
    {
        // Query部
        public class QueryBase<PARAMS_>
                where PARAMS_ : class, new()
        {
            public string method { get; set; }

            /// <summary>
            /// Newtonsoft emits the public fields and properties as keys, then the key is renamed,
            /// e.g. "params_":{"key":"x"} becomes "params":{"key":"x"}; quotes inside string values
            /// are escaped, so they never match the pattern.
            /// </summary>
            public string ToJson()
            {
                // JSONにシリアライズ、DataContractAttributeに対応
                string json = JsonConvert.SerializeObject(this);
                
                // JSONにシリアライズしたparams_をparamsに変更(キーだけ、値の中の文字列は変えない)
                return json.Replace("\"params_\":", "\"params\":");
            }

            public string jsonrpc = "2.0";
            public string id = "1";

            public PARAMS_ params_ = new PARAMS_();
        }

        // Result部
        public class ReplyBase<RESULT_, ERROR_DATA_>
                where RESULT_ : class
        {
            public string jsonrpc { get; set; }
            public string id { get; set; }

            public RESULT_ result = null;

            public class InfoError<ERROR_DATA__>
            {
                public int code = 0;
                public string message = null;
                public ERROR_DATA__ data = default(ERROR_DATA__);
            }

            public InfoError<ERROR_DATA_> error = null;

            /// <summary>
            /// Deserializes into a fresh instance first, so a thrown parse error leaves this reply
            /// unchanged. An error reply gives false, and so does a literal null body, whose null
            /// tmp_result throws on access and is caught.
            /// </summary>
            public bool FromJson(string replyData)
            {
                bool result = false;

                try
                {
                    // JSONをデシリアライズ
                    var tmp_result = JsonConvert.DeserializeObject<ReplyBase<RESULT_, ERROR_DATA_>>(replyData);

                    // 一意にデシアライズ出来る、jsonrpcとidとresult部をコピー
                    this.jsonrpc = tmp_result.jsonrpc;
                    this.id = tmp_result.id;

                    // resultがあればresult部をコピー
                    this.result = tmp_result.result;

                    // errorがあればerror部コピー
                    this.error = tmp_result.error;

                    // resultがあるかどうかで、コマンド実行結果の成否をチェック
                    result = this.result != null;
                }
                catch (Exception)
                {
                    result = false;
                }

                return result;
            }
        }
        
       public QueryBase<PARAMS> query { get; set; }

        public ReplyBase<RESULT, ERROR_DATA> reply { get; set; }

        /// <summary>
        /// Decodes only the response; the request body uses Encoding.UTF8 directly.
        /// </summary>
        private Encoding encode = Encoding.GetEncoding("UTF-8");

        // Constructor
        public CommandBase()
        {
            query = new QueryBase<PARAMS>();
            reply = new ReplyBase<RESULT, ERROR_DATA>();
            
            // クラス名からメソッドを設定
            // 以前は"nasapi."が含まれていたが、現在のnas_apiでは取り除く必要あり
            // 先頭の"NASAPI."と名前空間の"Generic."を取り除くだけでnasapi表記になる
            string method = GetType().Name;
            // For example, NASAPI.Dropbox and GetShareUrl give Dropbox.GetShareUrl, while
            // NASAPI.Generic vanishes, leaving GetPortalInfo; Replace removes every match, not
            // just a leading one.
            string nameSpace = (GetType().Namespace + ".").Replace("NASAPI.", "").Replace("Generic.", "");
            query.method = nameSpace + method;
            
            // Each instance appends another delegate entry, and the check applies to every
            // HttpWebRequest in the process, not just this command's.
            System.Net.ServicePointManager.ServerCertificateValidationCallback += RemoteCertificateValidationCallback;
        }

        ~CommandBase()
        {
            // Each finalized instance removes one entry; until the garbage collector runs, entries
            // from dropped instances stay registered.
            System.Net.ServicePointManager.ServerCertificateValidationCallback -= RemoteCertificateValidationCallback;
        }

        private static bool RemoteCertificateValidationCallback(object sender,
            System.Security.Cryptography.X509Certificates.X509Certificate certificate,
            System.Security.Cryptography.X509Certificates.X509Chain chain,
            System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        private string RequestPath(string hostName)
        {
			return string.Format("https://{0}/nasapi/", hostName);
        }

        // nasapiコマンドのリクエスト/レスポンス処理
        public bool Request(string hostName, int timeout = 5000)
        {
            bool result = false;

            try
            {
				string url = RequestPath(hostName);

                string json = query.ToJson();

                byte[] bArray = Encoding.UTF8.GetBytes(json);
				HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(url);

                WebResponse wResponse = null;
                try
                {
                    // Sends the body at once rather than waiting for a 100-Continue reply.
                    myReq.ServicePoint.Expect100Continue = false;
					myReq.Method = "POST";
                    myReq.ContentType = "application/json";
                    // Byte length, not string length, so non-ASCII text in params still matches
                    // the body.
                    myReq.ContentLength = bArray.Length;
                    // Milliseconds; expiry surfaces as a WebException with status Timeout, handled
                    // below.
                    myReq.Timeout = timeout;                           // タイムアウトを設定

                    using (Stream reqStream = myReq.GetRequestStream())
                    {
                        // ペイロードを書き込み
                        reqStream.Write(bArray, 0, bArray.Length);
                        
                        using (wResponse = myReq.GetResponse())
                        {
                            using (Stream rStream = wResponse.GetResponseStream())
                            {
                                string reply_body = "";

                                using (StreamReader sReader = new StreamReader(rStream, encode))
                                {
                                    reply_body = sReader.ReadToEnd();
                                }
                                result = reply.FromJson(reply_body);
                            }
                        }
                    }
                }
                catch (WebException e)
                {
                    // The server answered with an HTTP error status; its URI and status are
                    // printed and result stays false.
                    if (e.Status == WebExceptionStatus.ProtocolError)
                    {
                        using (var res = (HttpWebResponse)e.Response)
                        {
                            Console.WriteLine(res.ResponseUri);
                            Console.WriteLine("{0}:{1}", res.StatusCode, res.StatusDescription);
                        }
                    }
                    else
                    {
                        Console.WriteLine(e.Message);
                    }
                }
                finally
                {
                    if (wResponse != null)
                    {
                        wResponse.Close();
                    }
                    wResponse = null;
                }
            }
            catch (Exception)
            {
                // Also catches failures outside WebException, such as a host that makes the URL
                // unparsable.
                result = false;
            }

            return result;
        }
    }
}
