// Stand-in of the backup server DM.GetUserLevel/BackUpUserSave/BackUpUserLoad post to (http://203.0.113.10:80/backup_user/...).
// The game reaches it through CHOCO_BACKUP_SERVER, e.g. http://127.0.0.1:5081.
// Usage: dotnet run --project stubs/BackupServer -- [port, default 5081] [store.json]
// Form fields come base64-encoded and not url-encoded (save_data keeps its '+'); answers are JSON with
// result true/false, level = base64 of the level inside the saved player data, error "1" = nothing saved.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

static class Program
{
	static readonly JsonSerializerOptions s_JsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
	static Dictionary<string, string> s_Saves = new Dictionary<string, string>();
	static string s_StorePath;

	static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 5081;
		s_StorePath = args.Length > 1 ? args[1] : null;
		if (s_StorePath != null && File.Exists(s_StorePath))
			s_Saves = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(s_StorePath));

		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Console.WriteLine("BackupServer listening on http://127.0.0.1:" + port + "/");

		while (true)
		{
			HttpListenerContext ctx = listener.GetContext();
			string body;
			using (StreamReader sr = new StreamReader(ctx.Request.InputStream, Encoding.ASCII))
				body = sr.ReadToEnd();
			string answer = Answer(ctx.Request.HttpMethod, ctx.Request.Url.AbsolutePath, ParseForm(body));
			Console.WriteLine(ctx.Request.HttpMethod + " " + ctx.Request.Url.AbsolutePath + " -> " + (answer == null ? "404" : answer.Length > 120 ? answer.Substring(0, 120) + "..." : answer));

			ctx.Response.StatusCode = answer == null ? 404 : 200;
			ctx.Response.ContentType = "application/json; charset=utf-8";
			byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "{}");
			ctx.Response.ContentLength64 = bytes.Length;
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			ctx.Response.Close();
		}
	}

	static Dictionary<string, string> ParseForm(string body)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int eq = pair.IndexOf('=');
			if (eq > 0)
				form[pair.Substring(0, eq)] = Uri.UnescapeDataString(pair.Substring(eq + 1));
		}
		return form;
	}

	static string Answer(string method, string path, Dictionary<string, string> form)
	{
		if (method != "POST")
			return null;
		string phone = form.TryGetValue("phone_number", out string p) ? FromBase64(p) : null;
		string saved = phone != null && s_Saves.TryGetValue(phone, out string s) ? s : null;

		switch (path)
		{
			case "/backup_user/user_level":
				if (saved == null)
					return Json(false, "error", "1");
				int? level = SavedLevel(saved);
				return level == null ? Json(false, "error", "100") : Json(true, "level", ToBase64(level.Value.ToString()));
			case "/backup_user/save":
				if (phone == null || !form.TryGetValue("save_data", out string data) || SavedLevel(data) == null)
					return Json(false, "error", "100");
				s_Saves[phone] = data;
				if (s_StorePath != null)
					File.WriteAllText(s_StorePath, JsonSerializer.Serialize(s_Saves));
				return Json(true, null, null);
			case "/backup_user/load":
				return saved == null ? Json(false, "error", "1") : Json(true, "save_data", saved);
		}
		return null;
	}

	static int? SavedLevel(string saveData)
	{
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(Convert.FromBase64String(saveData)))
				return doc.RootElement.GetProperty("level").GetInt32();
		}
		catch (Exception)
		{
			return null;
		}
	}

	static string Json(bool result, string key, string value)
	{
		Dictionary<string, object> dict = new Dictionary<string, object> { { "result", result } };
		if (key != null)
			dict[key] = value;
		return JsonSerializer.Serialize(dict, s_JsonOptions);
	}

	static string FromBase64(string s)
	{
		try { return Encoding.UTF8.GetString(Convert.FromBase64String(s)); }
		catch (FormatException) { return null; }
	}

	static string ToBase64(string s)
	{
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
	}
}
