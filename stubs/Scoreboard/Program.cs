// Stand-in for the game's scoreboard web server: accepts save data posted with a valid hash and appends it to a file.
// Usage: dotnet run --project stubs/Scoreboard -- --port 8765 --key KEY [--data FILE]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

string port = null, key = null, dataFile = "scoreboard-data.jsonl";
for (int i = 0; i + 1 < args.Length; i += 2) {
	if (args[i] == "--port") port = args[i + 1];
	else if (args[i] == "--key") key = args[i + 1];
	else if (args[i] == "--data") dataFile = args[i + 1];
}
if (port == null || key == null || !int.TryParse(port, out _) || args.Length % 2 != 0) {
	Console.Error.WriteLine("usage: Scoreboard --port PORT --key KEY [--data FILE]");
	return 2;
}

HttpListener listener = new HttpListener();
listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
listener.Start();
Console.Error.WriteLine("scoreboard listening on http://127.0.0.1:" + port + "/, saving to " + dataFile);
while (listener.IsListening) {
	try { Handle(listener.GetContext(), key, dataFile); }
	catch (Exception e) { if (listener.IsListening) Console.Error.WriteLine("request failed: " + e.Message); }
}
return 0;

static void Handle(HttpListenerContext context, string key, string dataFile) {
	string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
	Dictionary<string, string> form = ReadForm(body);
	form.TryGetValue("hash", out string hash);
	form.TryGetValue("jsonData", out string json);
	string expected = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes((json ?? "") + key)));
	if (hash == null || json == null || !string.Equals(hash, expected, StringComparison.OrdinalIgnoreCase)) { Answer(context, 403, "wrong or missing hash"); return; }
	string id = null;
	try {
		using JsonDocument doc = JsonDocument.Parse(json);
		if (doc.RootElement.ValueKind == JsonValueKind.Object && doc.RootElement.TryGetProperty("id", out JsonElement idElement)) id = idElement.ToString();
	} catch (JsonException) { Answer(context, 400, "jsonData is not JSON"); return; }
	// Line breaks in valid JSON lie only between tokens, so dropping them keeps one save per line.
	string line = json.Replace("\r", "").Replace("\n", "");
	File.AppendAllText(dataFile, line + "\n");
	Console.WriteLine("received save data" + (string.IsNullOrEmpty(id) ? "" : " from " + id) + ": " + line);
	Answer(context, 200, "OK");
}

static void Answer(HttpListenerContext context, int status, string text) {
	byte[] bytes = Encoding.UTF8.GetBytes(text);
	context.Response.StatusCode = status;
	context.Response.ContentType = "text/plain; charset=utf-8";
	context.Response.OutputStream.Write(bytes, 0, bytes.Length);
	context.Response.Close();
}

// Form fields from a url-encoded body, as the game's WWWForm posts them.
static Dictionary<string, string> ReadForm(string body) {
	Dictionary<string, string> form = new Dictionary<string, string>();
	foreach (string pair in body.Split('&')) {
		int eq = pair.IndexOf('=');
		if (eq > 0) form[WebUtility.UrlDecode(pair.Substring(0, eq))] = WebUtility.UrlDecode(pair.Substring(eq + 1));
	}
	return form;
}
