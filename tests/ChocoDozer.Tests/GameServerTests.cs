using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

public class GameServerTests
{
	const string Lobby = "GUI Parent(Clone)/UI Manager/FriendSceneUI(Clone)/";
	const string Game = "GUI Parent(Clone)/UI Manager/GameSceneUI(Clone)/";

	[Fact]
	public void LoginThroughTheServerReadsBackTheSavedPlayer()
	{
		using (var server = new GameServerProcess())
		{
			// One choco regenerates in the game; the menu's Friends button saves it (SaveInGameData, SaveMyInfo).
			var first = server.Player();
			first.Run(PlayerRun.Lines(PlayerRun.ToLobby, "tap " + Lobby + "Buttons/StartBtn", "wait 60", "tap " + Game + "MenuButtons/Friends", "wait 3", "quit"));

			// Same player on a fresh device folder: only the server holds the saved choco.
			var second = server.Player();
			Directory.CreateDirectory(second.DataPath);
			File.Copy(Path.Combine(first.DataPath, "uid.dat"), Path.Combine(second.DataPath, "uid.dat"));
			string output = second.Run(PlayerRun.Lines(PlayerRun.ToLobby, "show", "quit"));

			Assert.Contains(Lobby + "MyInfoUI/Coin/CoinText: 1", output);
			Assert.Contains("202 SAVE_MYINFO -> rescode 0", server.Log);
		}
	}

	[Fact]
	public void ServerErrorAndDroppedConnectionShowTheirAlerts()
	{
		string[] toTitleAlert = { "wait 3", "tap " + PlayerRun.ProvisionAccept, "wait 1", "tap GUI Parent(Clone)/UI Manager/StartSceneUI(Clone)/StartBtn", "wait 3", "show", "quit" };
		var server = new GameServerProcess(WWWHeaderID.LOGIN);
		string serverError;
		using (server)
			serverError = server.Player().Run(toTitleAlert);
		string networkError = server.Player().Run(toTitleAlert);

		Assert.Contains("AlertPopup(Clone)/Popup/MessageText/Text: " + NTMSG.ERROR_SERVER.Replace("\n", "\\n"), serverError);
		Assert.Contains("AlertPopup(Clone)/Popup/MessageText/Text: " + NTMSG.ERROR_NETWORK, networkError);
	}

	// stubs/GameServer on a free port of this machine, answering rescode 99 to the protocol id failId.
	class GameServerProcess : IDisposable
	{
		readonly Process m_Process;
		readonly string m_ConfigUrl;
		readonly System.Text.StringBuilder m_Log = new System.Text.StringBuilder();

		public GameServerProcess(short failId = -1)
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint) probe.LocalEndpoint).Port;
			probe.Stop();
			m_ConfigUrl = "http://127.0.0.1:" + port + "/config";

			var psi = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "GameServer.dll") + " " + port + " " + failId)
			{
				RedirectStandardOutput = true, UseShellExecute = false,
			};
			var listening = new System.Threading.ManualResetEventSlim();
			m_Process = Process.Start(psi);
			m_Process.OutputDataReceived += (s, e) => { lock (m_Log) m_Log.AppendLine(e.Data); if (e.Data != null && e.Data.StartsWith("GameServer listening")) listening.Set(); };
			m_Process.BeginOutputReadLine();
			if (!listening.Wait(30000)) { Dispose(); Assert.Fail("GameServer did not start: " + Log); }
		}

		public string Log { get { lock (m_Log) return m_Log.ToString(); } }

		public PlayerRun Player()
		{
			var run = new PlayerRun();
			run.Env["CHOCO_CONFIG_SERVER_URL"] = m_ConfigUrl;
			return run;
		}

		public void Dispose()
		{
			m_Process.Kill();
			m_Process.WaitForExit();
			m_Process.Dispose();
		}
	}
}
