/*
 * Static HTTP helpers built on HttpWebRequest: a blocking GET and a form POST, and Async variants
 * that run the same request on a new thread and pass the body to a callback. Each request method
 * catches any exception, logs it and yields string.Empty, so callers cannot tell a failure from an
 * empty body. GetDicStringFormat builds both the GET query and the POST body, and two helpers
 * derive IDs from a fresh GUID.
 */
using UnityEngine;
using System.IO;
using System.Net;
using System.Text;
using System;
using System.Threading;
using System.Collections.Generic;


    public class HttpUtils : MonoBehaviour
	{
        private static string GetGuid()
        {
            return System.Guid.NewGuid().ToString();
        }

        ///Guid转成16位

        public static string GuidTo16String()
        {

            long i = 1;
            // Multiplies together each of the GUID's 16 bytes plus one, so a zero byte cannot zero
            // the product.
            foreach (byte b in System.Guid.NewGuid().ToByteArray())

                i *= (b + 1);

            // Subtracts the current tick count and prints the difference in lowercase hex; the
            // number of digits depends on the value.
            return string.Format("{0:x}", i - System.DateTime.Now.Ticks);

        }

        //Guid转成long

        public static long GuidToLongID()
        {

            byte[] buffer = System.Guid.NewGuid().ToByteArray();

            // Reads the first 8 of the GUID's 16 bytes as an Int64 in the machine's byte order, so
            // the result can be negative.
            return System.BitConverter.ToInt64(buffer, 0);

        }

        //Get网络请求

        public static string HttpGet(string url, Dictionary<string, string> paramsDic)
        {

            string result = string.Empty;

            try
            {

                // Parameters are appended after "?", so the url passed in should not already carry
                // a query string.
                if (paramsDic != null && paramsDic.Count != 0)
                {

                    string paramString = GetDicStringFormat(paramsDic);

                    url = url + "?" + paramString;

                }

                Debug.Log("HttpGet URL:" + url);

                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;

                request.Method = "GET";

                request.ContentType = "text/html;charset=UTF-8;";

                using HttpWebResponse response = request.GetResponse() as HttpWebResponse;

                Stream stream = response.GetResponseStream();

                using StreamReader streamReader = new StreamReader(stream, Encoding.GetEncoding("utf-8"));

                // The body is decoded as UTF-8 whatever charset the server declares; the response
                // and reader are disposed when the method returns.
                result = streamReader.ReadToEnd();
            }
            catch
            {
                Debug.LogError("网络异常(HttpGet)");
            }

            return result;

        }

        //Post网络请求
        public static string HttpPost_Dic(string url, Dictionary<string, string> paramsDic)
        {
            string result = string.Empty;

            // A null paramsDic throws inside GetDicStringFormat and so ends as an empty result,
            // whereas HttpGet skips a null dictionary.
            try
            {
                //将参数字典拼接成字符串
                string paramString = GetDicStringFormat(paramsDic);
                Debug.Log("发送请求信息:" + paramString);

                //准备将参数写入请求数据流中
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);

                request.Method = "POST";  
                request.ContentType = "application/x-www-form-urlencoded";

                //版本
                request.ProtocolVersion = HttpVersion.Version10;

                //将参数转换为成utf8编码的比特流
                byte[] param = System.Text.Encoding.UTF8.GetBytes(paramString);

                //设置内容长度
                request.ContentLength = param.Length;

                //将参数写入到请求数据流
                using Stream reqStream = request.GetRequestStream();

                // The length set above is the UTF-8 byte count, not the string length: keys are
                // not URL-encoded, so a non-ASCII key takes more bytes than characters.
                reqStream.Write(param, 0, param.Length);  

                using HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                //获取返回的流

                Stream stream = response.GetResponseStream();

                using StreamReader streamReader = new StreamReader(stream, Encoding.GetEncoding("utf-8"));

                result = streamReader.ReadToEnd();

                //释放Stream
                streamReader.Close();

                stream.Close();
            }
            catch
            {
                Debug.LogError("网络异常(HttpPost_Dic)");
            }

            return result;
        }

        //Get异步调用

        public static void AsyncHttpGet(string url, Dictionary<string, string> paramsDic, Action<string> callback)
        {

            // Each call starts its own thread, and the callback runs on that thread rather than
            // Unity's main thread, so a callback touching Unity objects must hand its work back
            // first, as DGParamManager does.
            Thread asyncThread = new Thread(() =>
            {

                string result = string.Empty;

                try
                {

                    if (paramsDic != null && paramsDic.Count != 0)
                    {

                        string paramString = GetDicStringFormat(paramsDic);

                        url = url + "?" + paramString;

                    }

                    HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;

                    request.Method = "GET";

                    request.ContentType = "text/html;charset=UTF-8;";

                    using HttpWebResponse response = request.GetResponse() as HttpWebResponse;

                    Stream stream = response.GetResponseStream();

                    using StreamReader streamReader = new StreamReader(stream, Encoding.GetEncoding("utf-8"));

                    result = streamReader.ReadToEnd();

                }
                catch
                {
                    Debug.LogError("网络异常(HttpGet)");
                }

                // Invoked once per request, after success or failure, with the body or
                // string.Empty.
                callback(result);

            });

            asyncThread.Start();

        }

        //Post异步调用
        public static void AsyncHttoPost(string url, Dictionary<string, string> paramsDic, Action<string> callback)
        {
            // Same request as HttpPost_Dic on its own thread; the callback gets string.Empty on
            // any error, including a null paramsDic.
            Thread asyncThread = new Thread(() =>
            {
                string result = string.Empty;

                try
                {

                    //将参数字典拼接成字符串
                    string paramString = GetDicStringFormat(paramsDic);

                    Debug.Log("发送请求信息:" + paramString);


                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);

                    request.Method = "POST";

                    request.ContentType = "application/x-www-form-urlencoded";

                    //版本
                    request.ProtocolVersion = HttpVersion.Version10;


                    byte[] param = System.Text.Encoding.UTF8.GetBytes(paramString);

                    request.ContentLength = param.Length;


                    using Stream reqStream = request.GetRequestStream();

                    reqStream.Write(param, 0, param.Length);

                    using HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                    //获取返回的流
                    Stream stream = response.GetResponseStream();

                    using StreamReader streamReader = new StreamReader(stream, Encoding.GetEncoding("utf-8"));

                    result = streamReader.ReadToEnd();

                    //释放Stream
                    streamReader.Close();

                    stream.Close();
                }
                catch
                {
                    Debug.LogError("网络异常(HttpPost_Dic)");
                }

                callback(result);
            });

            asyncThread.Start();
        }


        //将参数字典格式化

        public static string GetDicStringFormat(Dictionary<string, string> paramsDic)
        {
            string paramString = string.Empty;

            bool startAdd = false;

            // Only values are URL-encoded; keys go in as given, and pairs follow the dictionary's
            // enumeration order.
            foreach (KeyValuePair<string, string> pair in paramsDic)
            {
                if (startAdd)
                {
                    paramString += "&";
                }
                else
                {
                    startAdd = true;
                }
                // Example: {a: "x y", b: "1"} gives "a=x+y&b=1", since WebUtility.UrlEncode turns
                // a space into "+"; an empty dictionary gives an empty string.
                paramString += pair.Key + "=" + WebUtility.UrlEncode(pair.Value);

            }
            return paramString;
        }
    }
