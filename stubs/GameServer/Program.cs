// Stands in for the game's server (the URLs in src/ParamsDefine.cs): ids, scores and online parameters, in memory.
// The game reaches it as an HTTP proxy (http_proxy), so a request line may carry the absolute URL.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Unicode;
using System.Threading.Tasks;

public static class Program
{
    private class Score
    {
        public string account;
        public int head;
        public string name;
        public float score;
    }

    private static readonly object gate = new object();
    private static int lastId = 100000;
    private static readonly Dictionary<string, string> accountByUdid = new Dictionary<string, string>();
    private static readonly Dictionary<string, Score> totalBest = new Dictionary<string, Score>();
    private static readonly Dictionary<string, Score> todayBest = new Dictionary<string, Score>();
    private static DateTime today = DateTime.Today;

    private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions
    {
        Encoder = JavaScriptEncoder.Create(UnicodeRanges.All),
        IncludeFields = true,
    };

    public static void Main(string[] args)
    {
        int port = 8090;
        int at = Array.IndexOf(args, "--port");
        if (at >= 0 && at + 1 < args.Length)
        {
            port = int.Parse(args[at + 1]);
        }

        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("GameServer listening on 127.0.0.1:" + port);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            Task.Run(() => Serve(client));
        }
    }

    private static void Serve(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            string[] head = ReadHead(stream).Split("\r\n");
            string[] requestLine = head[0].Split(' ');
            if (requestLine.Length < 3)
            {
                return;
            }
            string method = requestLine[0];
            Uri url = new Uri(new Uri("http://localhost/"), requestLine[1]);

            int length = 0;
            foreach (string line in head)
            {
                if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                {
                    length = int.Parse(line.Substring("Content-Length:".Length).Trim());
                }
            }
            byte[] body = new byte[length];
            int read = 0;
            while (read < length)
            {
                int n = stream.Read(body, read, length - read);
                if (n == 0)
                {
                    break;
                }
                read += n;
            }

            Console.WriteLine(method + " " + url.AbsolutePath);
            Dictionary<string, string> form = ParseForm(url.Query.TrimStart('?'));
            foreach (KeyValuePair<string, string> pair in ParseForm(Encoding.UTF8.GetString(body, 0, read)))
            {
                form[pair.Key] = pair.Value;
            }

            object answer;
            lock (gate)
            {
                answer = Answer(url.AbsolutePath, form);
            }

            string status = answer == null ? "404 Not Found" : "200 OK";
            byte[] content = Encoding.UTF8.GetBytes(answer == null ? "{}" : JsonSerializer.Serialize(answer, jsonOptions));
            byte[] responseHead = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\n" +
                "Content-Type: application/json; charset=utf-8\r\n" +
                "Content-Length: " + content.Length + "\r\n" +
                "Connection: close\r\n\r\n");
            stream.Write(responseHead, 0, responseHead.Length);
            stream.Write(content, 0, content.Length);
        }
    }

    // The request line and headers, up to the empty line.
    private static string ReadHead(Stream stream)
    {
        MemoryStream head = new MemoryStream();
        int b;
        while ((b = stream.ReadByte()) != -1)
        {
            head.WriteByte((byte)b);
            if (head.Length >= 4 && b == '\n' && head.GetBuffer()[head.Length - 2] == '\r' &&
                head.GetBuffer()[head.Length - 3] == '\n')
            {
                break;
            }
        }
        return Encoding.UTF8.GetString(head.ToArray());
    }

    // k=v&k=v
    private static Dictionary<string, string> ParseForm(string text)
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        foreach (string part in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = part.IndexOf('=');
            string key = eq < 0 ? part : part.Substring(0, eq);
            string value = eq < 0 ? string.Empty : part.Substring(eq + 1);
            form[WebUtility.UrlDecode(key)] = WebUtility.UrlDecode(value);
        }
        return form;
    }

    private static string Get(Dictionary<string, string> form, string key)
    {
        string value;
        return form.TryGetValue(key, out value) ? value : string.Empty;
    }

    // The reply for a path, or null if the server has no such URL.
    private static object Answer(string path, Dictionary<string, string> form)
    {
        if (path.StartsWith("/gameserver/app/v1/gameParam/"))
        {
            return GameParams();
        }
        switch (path)
        {
            case "/app/v1/game/gettime":
                return Ok(DateTimeOffset.Now.ToUnixTimeMilliseconds());
            case "/app/v1/mobile/register":
                lastId++;
                return Ok(new { dgUdid = "udid" + lastId });
            case "/app/v1/member/register":
                return Login(Get(form, "dgUdid"), Get(form, "nikename"));
            case "/app/v1/rank/upload":
                return Upload(form);
            case "/app/v1/rank/total":
                return Ok(Ranking(totalBest));
            case "/app/v1/rank/today":
                NewDay();
                return Ok(Ranking(todayBest));
        }
        return null;
    }

    private static object Ok(object content)
    {
        return new { code = "0", content = content, msg = string.Empty };
    }

    private static object Fail(string msg)
    {
        return new { code = "1", msg = msg };
    }

    private static object Login(string udid, string nikename)
    {
        if (udid == string.Empty)
        {
            return Fail("no dgUdid");
        }
        string account;
        if (!accountByUdid.TryGetValue(udid, out account))
        {
            lastId++;
            account = "account" + lastId;
            accountByUdid[udid] = account;
        }
        return Ok(new { dgAccount = account, nikename = nikename });
    }

    private static object Upload(Dictionary<string, string> form)
    {
        Score score = new Score { account = Get(form, "dgUdid"), name = Get(form, "userName") };
        int.TryParse(Get(form, "userHead"), out score.head);
        if (score.account == string.Empty ||
            !float.TryParse(Get(form, "userScore"), NumberStyles.Float, CultureInfo.InvariantCulture, out score.score))
        {
            return Fail("no dgUdid or userScore");
        }
        NewDay();
        KeepBest(totalBest, score);
        KeepBest(todayBest, score);
        return Ok(string.Empty);
    }

    private static void KeepBest(Dictionary<string, Score> best, Score score)
    {
        Score old;
        if (!best.TryGetValue(score.account, out old) || score.score > old.score)
        {
            best[score.account] = score;
        }
    }

    private static void NewDay()
    {
        if (DateTime.Today != today)
        {
            today = DateTime.Today;
            todayBest.Clear();
        }
    }

    // Best scores first, ranked from 1.
    private static object[] Ranking(Dictionary<string, Score> best)
    {
        return best.Values.OrderByDescending(s => s.score).Select((s, i) => (object)new
        {
            dgUdid = s.account,
            rank = i + 1,
            userHead = s.head,
            userName = s.name,
            userScore = s.score,
        }).ToArray();
    }

    // The online parameters SDKBinding reads; the ad weights are named after the ad SDK types.
    private static object GameParams()
    {
        string[][] values =
        {
            new[] { "VerifyMode", "0", "review build mode" },
            new[] { "ShowBanner", "1", "banner allowed" },
            new[] { "InterCount", "3", "games between interstitials" },
            new[] { "UPAdsInter", "1", "interstitial weight" },
            new[] { "UPAdsVideo", "1", "video weight" },
        };
        return new
        {
            code = 0,
            dataCount = values.Length,
            message = string.Empty,
            dataList = values.Select(v => new { name = v[0], value = v[1], remark = v[2] }).ToArray(),
        };
    }
}
