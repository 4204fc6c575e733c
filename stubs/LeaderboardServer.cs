// Plain stand-in for the game's web leaderboard, on 127.0.0.1 at a free port.
// addscore.php?name=&score=&hash= keeps the score when hash is the MD5 hex of name + score + Constants.MASTER;
// display.php answers the best scores, one "name<TAB>score" a line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

public class LeaderboardServer
{
    readonly HttpListener listener = new HttpListener();
    readonly List<(string name, int score)> scores = new List<(string, int)>();
    public readonly string url;

    public LeaderboardServer()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        listener.Prefixes.Add(url);
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop() => listener.Close();

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); } catch (Exception) { return; }
            var query = context.Request.QueryString;
            string answer;
            lock (scores)
                if (context.Request.Url.AbsolutePath.EndsWith("/addscore.php"))
                {
                    string name = query["name"] ?? "", score = query["score"] ?? "";
                    string hash = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(name + score + Constants.MASTER)));
                    bool ok = int.TryParse(score, out int value) && hash == query["hash"];
                    if (ok) scores.Add((name, value));
                    else context.Response.StatusCode = 403;
                    answer = ok ? "ok" : "refused";
                }
                else if (context.Request.Url.AbsolutePath.EndsWith("/display.php"))
                    answer = string.Concat(scores.OrderByDescending(s => s.score).Take(10).Select(s => s.name + "\t" + s.score + "\n"));
                else
                {
                    context.Response.StatusCode = 404;
                    answer = "not found";
                }
            var bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.OutputStream.Write(bytes);
            context.Response.Close();
        }
    }
}
