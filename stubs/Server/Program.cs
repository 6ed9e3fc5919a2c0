// Stand-in for the game's leaderboard server: players, best times and ghosts kept in memory (and in a file when given one),
// served on 127.0.0.1.
// Start: dotnet run --project stubs/Server [port] [key] [file]   (or LEADERBOARD_PORT / LEADERBOARD_KEY / LEADERBOARD_FILE;
// defaults 5080, the game's key and no file)
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Web;

class Best
{
    public double time;
    public string timeText;
    public string ghost;
}

/// <summary>What the server keeps, as its file holds it.</summary>
class Kept
{
    public HashSet<string> players = new HashSet<string>();
    // uid -> level -> best result
    public Dictionary<string, Dictionary<string, Best>> results = new Dictionary<string, Dictionary<string, Best>>();
}

static class Program
{
    static Kept kept = new Kept();
    static readonly JsonSerializerOptions fields = new JsonSerializerOptions { IncludeFields = true };
    static string key, file;

    static void Main(string[] args)
    {
        string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("LEADERBOARD_PORT") ?? "5080";
        key = args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("LEADERBOARD_KEY") ?? "YOUR_SECRET_KEY";
        file = args.Length > 2 ? args[2] : Environment.GetEnvironmentVariable("LEADERBOARD_FILE");
        if (file != null && File.Exists(file)) kept = JsonSerializer.Deserialize<Kept>(File.ReadAllText(file), fields);
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("leaderboard listening on http://127.0.0.1:" + port + "/");
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            int status = 200;
            string answer;
            try
            {
                answer = handle(ctx.Request, ref status);
            }
            catch (Exception e)
            {
                status = 500;
                answer = e.Message;
            }
            byte[] body = Encoding.UTF8.GetBytes(answer);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/plain; charset=utf-8";
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }
    }

    static string handle(HttpListenerRequest req, ref int status)
    {
        NameValueCollection q = req.QueryString;
        switch (req.Url.AbsolutePath)
        {
            case "/newUser":
                string id = Guid.NewGuid().ToString("N").Substring(0, 12);
                kept.players.Add(id);
                save();
                return id;
            case "/rank":
                List<string> ranked = kept.results.Where(r => r.Value.Count > 0)
                    .OrderByDescending(r => r.Value.Count).ThenBy(r => r.Value.Values.Sum(b => b.time))
                    .Select(r => r.Key).ToList();
                return (ranked.IndexOf(q["uid"] ?? "") + 1).ToString();
            case "/top":
                var top = kept.results.Where(r => r.Value.ContainsKey(q["level"] ?? ""))
                    .Select(r => new { uid = r.Key, best = r.Value[q["level"]] })
                    .OrderBy(r => r.best.time).Take(10)
                    .Select(r => new { time = r.best.timeText, uid = r.uid });
                return JsonSerializer.Serialize(new { top = top });
            case "/ghost":
                if (kept.results.TryGetValue(q["uid"] ?? "", out var levels) && levels.TryGetValue(q["level"] ?? "", out Best b))
                    return b.ghost;
                status = 404;
                return "no ghost";
            case "/result":
                return result(HttpUtility.ParseQueryString(new StreamReader(req.InputStream).ReadToEnd()), ref status);
        }
        status = 404;
        return "unknown request";
    }

    static string result(NameValueCollection f, ref int status)
    {
        string uid = f["uid"], level = f["level"], time = f["time"], v = f["v"], ghost = f["ghost"];
        if (uid == null || level == null || time == null || v == null || ghost == null
            || !double.TryParse(time, NumberStyles.Float, CultureInfo.InvariantCulture, out double t))
        {
            status = 400;
            return "missing or bad field";
        }
        if (!kept.players.Contains(uid))
        {
            status = 404;
            return "unknown player";
        }
        using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(key)))
        {
            string sign = Convert.ToHexStringLower(hmac.ComputeHash(Encoding.UTF8.GetBytes(string.Join("|", uid, level, time, v, ghost))));
            if (sign != f["sign"])
            {
                status = 403;
                return "bad signature";
            }
        }
        if (!kept.results.TryGetValue(uid, out var levels)) kept.results[uid] = levels = new Dictionary<string, Best>();
        if (levels.TryGetValue(level, out Best old) && old.time <= t) return "kept";
        levels[level] = new Best { time = t, timeText = time, ghost = ghost };
        save();
        return "saved";
    }

    /// <summary>Writes what is kept to the file, if the server was given one.</summary>
    static void save()
    {
        if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(kept, fields));
    }
}
