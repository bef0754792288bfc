// Stand-in of the game server WWWNetworkManager talks to. The game reaches it through CHOCO_CONFIG_SERVER_URL,
// e.g. http://127.0.0.1:5082/config.
// Usage: dotnet run --project stubs/GameServer -- [port, default 5082] [protocol id to answer with rescode 99, -1 for none]
//   [JSON file {"protocol id": {field: value, ...}, ...} whose fields replace those fields of that protocol's answer]
// GET /config answers serverstate 0 and the protocol URL /game, as WWWLoadServerConfig reads them. POST /game takes
// a packet sealed by MProtect.NetworkEncrypt (the same stand-in class as the game's) holding JSON with "protocolid"
// (WWWHeaderID) and answers a sealed JSON with rescode 0 and the fields that protocol's WWW* class reads: plain values,
// except what the client sent before (SaveMyInfo/SaveUpdateMyInfo -> MyInfo, SaveInGameData -> InGameData, per kakaoid).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;

static class Program
{
	static readonly Dictionary<long, JsonObject> s_MyInfo = new Dictionary<long, JsonObject>();
	static readonly Dictionary<long, JsonNode> s_InGameData = new Dictionary<long, JsonNode>();
	static JsonObject s_Data = new JsonObject();

	static readonly Dictionary<short, Func<JsonObject, JsonObject>> s_Answers = new Dictionary<short, Func<JsonObject, JsonObject>>
	{
		{ WWWHeaderID.PING_CHECK, r => new JsonObject() },
		{ WWWHeaderID.VERSION_CHECK, r => new JsonObject { ["seasontype"] = 0, ["marketurl"] = "" } },
		{ WWWHeaderID.LOGIN, r => new JsonObject { ["logintime"] = 0, ["logouttime"] = 0, ["firstlogin"] = false, ["scorereset"] = false,
			["todayfirst"] = false, ["daycount"] = 0, ["gifttype"] = 0, ["giftcount"] = 0, ["listresettime"] = 604800 } },
		{ WWWHeaderID.NOTICE, r => new JsonObject { ["noticelist"] = new JsonArray() } },
		{ WWWHeaderID.LOGOUT, r => new JsonObject() },
		{ WWWHeaderID.UNREGISTER, r => new JsonObject() },
		{ WWWHeaderID.COMMONINFO, r => new JsonObject { ["chocogentimeoff"] = 0, ["chocogentimeon"] = 0, ["hearttime"] = 0, ["gmkakaoid"] = 0,
			["resetrewardkakaoid"] = 0, ["chocoboxdata"] = new JsonArray(), ["chocogaindata"] = new JsonArray(), ["collectiondata"] = new JsonArray(),
			["collectionitemdata"] = new JsonArray(), ["combodata"] = new JsonArray() } },
		{ WWWHeaderID.MYINFO, MyInfo },
		{ WWWHeaderID.SAVE_MYINFO, SaveMyInfo },
		{ WWWHeaderID.SAVE_UPDATEMYINFO, SaveMyInfo },
		{ WWWHeaderID.EVENTINFO, r => new JsonObject { ["eventdata"] = new JsonArray() } },
		{ WWWHeaderID.GOODS_EVENTLIST, r => new JsonObject { ["goodseventlist"] = new JsonArray() } },
		{ WWWHeaderID.FRIEND_LIST, r => new JsonObject { ["listresettime"] = 604800, ["listelapsedtime"] = 0, ["servertime"] = 0, ["friendlist"] = new JsonArray() } },
		{ WWWHeaderID.HEARTFRIEND_LIST, r => new JsonObject { ["friendlist"] = new JsonArray() } },
		{ WWWHeaderID.INVITE_LIST, r => new JsonObject { ["friendlist"] = new JsonArray() } },
		{ WWWHeaderID.GIFTMESSAGE_LIST, r => new JsonObject { ["messagelist"] = new JsonArray() } },
		{ WWWHeaderID.SHOPITEM_LIST, r => new JsonObject { ["paymenttype"] = 0, ["packagelist"] = new JsonArray() } },
		{ WWWHeaderID.THEMESHOPITEM_LIST, r => new JsonObject { ["themeshoplist"] = new JsonArray() } },
		{ WWWHeaderID.SEND_GIFTMESSAGE, r => new JsonObject { ["remaintime"] = 0, ["remaincount"] = 0 } },
		{ WWWHeaderID.SEND_INVITEMESSAGE, r => new JsonObject { ["gifttype"] = 0, ["giftcount"] = 0, ["remaintime"] = 0, ["invitecount"] = 0 } },
		{ WWWHeaderID.RECV_GIFTMESSAGE, r => new JsonObject() },
		{ WWWHeaderID.BUY_SHOPITEM, r => new JsonObject() },
		{ WWWHeaderID.BUY_THEMESHOPITEM, r => new JsonObject() },
		{ WWWHeaderID.WHOLE_RANKING_LIST, r => new JsonObject { ["mytotalscore"] = 0, ["myranking"] = 0, ["rankinglist"] = new JsonArray() } },
		{ WWWHeaderID.INGAMEDATA, InGameData },
		{ WWWHeaderID.SAVE_INGAMEDATA, SaveInGameData },
		{ WWWHeaderID.SEND_HEARTSCORE, r => new JsonObject() },
		{ WWWHeaderID.INGAME_RANKING_LIST, r => new JsonObject { ["ranklist"] = new JsonArray() } },
		{ WWWHeaderID.GOODS_ITEMDROP, r => new JsonObject { ["itemdrop"] = false, ["itemcount"] = 0, ["itemmaxcount"] = 0, ["goodsleftcount"] = 0 } },
		{ WWWHeaderID.GOODS_ITEMGAIN, r => new JsonObject { ["itemcount"] = 0, ["itemmaxcount"] = 0, ["goodsleftcount"] = 0 } },
		{ WWWHeaderID.GOODS_ITEMEXCHANGE, r => GoodsItem() },
		{ WWWHeaderID.GOODS_ITEMINFO, r => GoodsItem() },
		{ WWWHeaderID.GOODS_SENDGIFT, r => new JsonObject { ["itemcount"] = 0, ["itemmaxcount"] = 0, ["goodsleftcount"] = 0, ["itemstate"] = 0 } },
		{ WWWHeaderID.BUY_GOOGLE_INAPPITEM, r => Unverified() },
		{ WWWHeaderID.BUY_APPLE_INAPPITEM, r => Unverified() },
	};

	static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 5082;
		short failId = args.Length > 1 ? short.Parse(args[1]) : (short) -1;
		if (args.Length > 2)
			s_Data = JsonNode.Parse(File.ReadAllText(args[2])).AsObject();
		string root = "http://127.0.0.1:" + port + "/";

		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(root);
		listener.Start();
		Console.WriteLine("GameServer listening on " + root + " (config URL " + root + "config)");

		while (true)
		{
			HttpListenerContext ctx = listener.GetContext();
			byte[] answer;
			if (ctx.Request.Url.AbsolutePath == "/config")
			{
				answer = Encoding.UTF8.GetBytes(new JsonObject { ["serverstate"] = 0, ["serverurl"] = root + "game", ["requesttimeout"] = 60 }.ToJsonString());
				Console.WriteLine("config");
			}
			else
			{
				answer = Answer(ctx.Request.InputStream, failId);
			}

			ctx.Response.StatusCode = answer == null ? 400 : 200;
			answer = answer ?? new byte[0];
			ctx.Response.ContentLength64 = answer.Length;
			ctx.Response.OutputStream.Write(answer, 0, answer.Length);
			ctx.Response.Close();
		}
	}

	static byte[] Answer(Stream body, short failId)
	{
		MemoryStream packet = new MemoryStream();
		body.CopyTo(packet);
		byte[] plain;
		if (MProtect.NetworkDecrypt(packet.ToArray(), out plain) != NetworkSecurityResType.NETWORK_SECURITY_NO_ERROR)
			return null;

		JsonObject request = JsonNode.Parse(plain) as JsonObject;
		short id = (short) (request?["protocolid"]?.GetValue<long>() ?? -1);
		Func<JsonObject, JsonObject> build;
		if (!s_Answers.TryGetValue(id, out build))
			return null;

		JsonObject response = id == failId ? new JsonObject { ["rescode"] = 99, ["resmsg"] = "failed on request" } : build(request);
		if (id != failId && s_Data[id.ToString()] is JsonObject fields)
		{
			foreach (KeyValuePair<string, JsonNode> field in fields)
				response[field.Key] = field.Value?.DeepClone();
		}
		if (!response.ContainsKey("rescode"))
			response["rescode"] = 0;
		Console.WriteLine(id + " " + WWWHeaderID.GetHeaderIDString(id) + " -> rescode " + response["rescode"]);

		byte[] sealedAnswer;
		MProtect.NetworkEncrypt(Encoding.UTF8.GetBytes(response.ToJsonString()), out sealedAnswer);
		return sealedAnswer;
	}

	static long KakaoId(JsonObject request)
	{
		return request["kakaoid"]?.GetValue<long>() ?? 0;
	}

	// A player nobody saved yet: level 1 with the first castle and coin theme items, as a new account starts.
	static JsonObject MyInfo(JsonObject request)
	{
		JsonObject saved;
		if (s_MyInfo.TryGetValue(KakaoId(request), out saved))
			return (JsonObject) saved.DeepClone();

		JsonArray themes = new JsonArray();
		for (int i = 0; i < 2; i++)
			themes.Add(new JsonObject { ["type"] = i, ["myitemlist"] = new JsonArray(0), ["useditem"] = 0 });
		return new JsonObject { ["level"] = 1, ["collectionlist"] = new JsonArray(), ["themelist"] = themes };
	}

	// SaveUpdateMyInfo sends no lists: the lists saved before are kept.
	static JsonObject SaveMyInfo(JsonObject request)
	{
		JsonObject saved = MyInfo(request);
		foreach (KeyValuePair<string, JsonNode> field in request)
		{
			if (field.Key != "protocolid")
				saved[field.Key] = field.Value?.DeepClone();
		}
		s_MyInfo[KakaoId(request)] = saved;
		return new JsonObject { ["scorereset"] = false };
	}

	// Nothing saved: rescode 1, the client's own "no game data" answer.
	static JsonObject InGameData(JsonObject request)
	{
		JsonNode data;
		if (!s_InGameData.TryGetValue(KakaoId(request), out data))
			return new JsonObject { ["rescode"] = 1 };
		return new JsonObject { ["data"] = data.DeepClone() };
	}

	static JsonObject SaveInGameData(JsonObject request)
	{
		JsonArray data = request["data"] as JsonArray;
		if (data != null && data.Count > 0)
			s_InGameData[KakaoId(request)] = data.DeepClone();
		return new JsonObject();
	}

	static JsonObject GoodsItem()
	{
		return new JsonObject { ["itemcount"] = 0, ["itemmaxcount"] = 0, ["goodsleftcount"] = 0, ["itemstate"] = 0,
			["giftdata"] = new JsonArray(), ["giftdescription"] = "" };
	}

	// No store receipt can be verified here: every in-app purchase is refused.
	static JsonObject Unverified()
	{
		return new JsonObject { ["rescode"] = 1, ["resmsg"] = "store receipt can not be verified" };
	}
}
