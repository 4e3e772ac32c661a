// Stand-in for the game's server, on 127.0.0.1 under /app/: ranking_send.php stores a score, ranking_csv.php answers
// the scores highest first, imagens/<UF>/<name> serves the sponsor images from its folder. Scores live in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

public static class GameServer
{
    /// <summary>Arguments: port [folder holding imagens/, by default the program's own].</summary>
    public static void Main(string[] args)
    {
        Start(int.Parse(args[0]), args.Length > 1 ? args[1] : AppContext.BaseDirectory);
        Console.WriteLine("Game server stand-in on http://127.0.0.1:" + args[0] + "/app/");
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start(int port, string folder)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/app/");
        listener.Start();
        List<(string apelido, string email, int pontuacao)> scores = new List<(string, string, int)>();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                Answer(context, folder, scores);
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    private static void Answer(HttpListenerContext context, string folder, List<(string apelido, string email, int pontuacao)> scores)
    {
        string path = context.Request.Url.AbsolutePath.Substring("/app/".Length);
        byte[] body = null;
        lock (scores)
        {
            if (path == "ranking_send.php" && int.TryParse(context.Request.QueryString["pontuacao"], out int pontuacao))
            {
                // The separators ';' and '\n' become spaces, so a name or email can't split its row.
                scores.Add(((context.Request.QueryString["apelido"] ?? "").Replace(';', ' ').Replace('\n', ' '),
                    (context.Request.QueryString["email"] ?? "").Replace(';', ' ').Replace('\n', ' '), pontuacao));
                body = Encoding.UTF8.GetBytes("OK");
            }
            else if (path == "ranking_csv.php")
            {
                body = Encoding.UTF8.GetBytes(string.Join("\n", scores.OrderByDescending(s => s.pontuacao)
                    .Select((s, i) => (i + 1) + ";" + s.apelido + ";" + s.email + ";" + s.pontuacao)));
            }
        }
        string file = Path.Combine(folder, Uri.UnescapeDataString(path));
        if (body == null && path.StartsWith("imagens/") && File.Exists(file)) body = File.ReadAllBytes(file);
        if (body == null) context.Response.StatusCode = 404;
        else context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }
}
