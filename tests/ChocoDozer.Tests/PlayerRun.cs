using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

// Runs the game as `dotnet run --project player` does, with typed lines on standard input and its own user data folder.
public class PlayerRun
{
	public readonly string DataPath = Path.Combine(Path.GetTempPath(), "choco-test-" + Guid.NewGuid().ToString("N"));
	public readonly Dictionary<string, string> Env = new Dictionary<string, string>();
	public string Player = "ChocoDozerPlayer.dll";
	public int ExitCode;

	// The lines are strings and sequences of strings, typed in order.
	public string Run(params object[] lines)
	{
		var psi = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, Player))
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
			WorkingDirectory = AppContext.BaseDirectory,
		};
		psi.Environment["UNITY_PERSISTENT_DATA_PATH"] = DataPath;
		// The backup server's fixed address is never called from a test: unless a test starts a stand-in, nothing listens here.
		psi.Environment["CHOCO_BACKUP_SERVER"] = "http://127.0.0.1:1";
		foreach (var kv in Env) psi.Environment[kv.Key] = kv.Value;
		using (var p = Process.Start(psi))
		{
			var err = p.StandardError.ReadToEndAsync();
			var output = p.StandardOutput.ReadToEndAsync();
			foreach (string l in Lines(lines)) p.StandardInput.WriteLine(l);
			p.StandardInput.Close();
			if (!p.WaitForExit(120000)) { p.Kill(true); throw new TimeoutException(output.Result); }
			ExitCode = p.ExitCode;
			return output.Result + err.Result;
		}
	}

	// Run, failing if the game logged an exception.
	public string RunClean(params object[] lines)
	{
		string output = Run(lines);
		Assert.DoesNotContain("Exception", output);
		return output;
	}

	// One of this player's decrypted save files (after a pause on the table).
	public byte[] ReadSave(string pattern)
	{
		Assert.Equal(FileSecurityResType.Success, MProtect.FileDecrypt(out byte[] data, DataPath, SaveName(pattern)));
		return data;
	}

	// Rewrites one of this player's encrypted save files with the game's own serializers.
	public void EditSave(string pattern, Func<byte[], byte[]> edit)
	{
		Assert.Equal(FileSecurityResType.Success, MProtect.FileEncrypt(edit(ReadSave(pattern)), DataPath, SaveName(pattern)));
	}

	string SaveName(string pattern) { return Path.GetFileName(Directory.GetFiles(DataPath, pattern).Single()); }

	public void EditPlayer(Action<PlayerData> edit)
	{
		EditSave("playerdata_*", data =>
		{
			var p = new PlayerData();
			PlayerDataSerializer.DoJsonDeserialize(p, data);
			edit(p);
			return PlayerDataSerializer.DoJsonSerialize(p);
		});
	}

	public const string ProvisionAccept = "GUI Parent(Clone)/UI Manager/PopupAnim/ProvisionPopup(Clone)/Provision/BtnAccept";
	public const string TitleStart = "tap GUI Parent(Clone)/UI Manager/StartSceneUI(Clone)/StartBtn";
	public const string TableStart = "tap GUI Parent(Clone)/UI Manager/FriendSceneUI(Clone)/Buttons/StartBtn";
	public const string InfoOk = "tap GUI Parent(Clone)/UI Manager/PopupAnim/InfoPopup(Clone)/Info/BtnOk";

	// On the table: a click drops a choco; a basic choco reaches the scoring or the trash collider.
	public const string Drop = "click GameScene(Clone)/Colliders/TouchPad";
	public const string Gain = "touch GameScene(Clone)/Colliders/UnderGain \"GameScene(Clone)/Coins/Runtime/Basic(Clone)\"";
	public const string Trash = "touch GameScene(Clone)/Colliders/UnderTrash \"GameScene(Clone)/Coins/Runtime/Basic(Clone)\"";
	public const string NoCoinLeft = "touch: need two object paths";

	// The typed lines that take a new player to the title with the terms accepted, and on to the friend lobby.
	public static readonly string[] ToTitle = { "wait 3", "tap " + ProvisionAccept, "wait 1" };
	public static readonly string[] ToLobby = Lines(ToTitle, TitleStart, "wait 8");

	// And on from the lobby to the table, whose info page is still open.
	public static readonly string[] ToTable = Lines(ToLobby, TableStart, "wait 5");

	// A known player's next start, from the title to the table.
	public static readonly string[] BackToTable = { "wait 3", TitleStart, "wait 8", TableStart, "wait 5" };

	// On the table: close the info page, then three 5-choco combos (3 x (5 + 40) exp) reach level 2; its popups open.
	public static readonly string[] ToLevel2 = Lines("key Escape", "wait 1", Times(3, Lines(Times(5, Gain), "wait 1")), "wait 5");

	public static string[] Lines(params object[] parts)
	{
		var all = new List<string>();
		foreach (object p in parts)
			if (p is string s) all.Add(s); else all.AddRange((IEnumerable<string>)p);
		return all.ToArray();
	}

	public static string[] Times(int n, params string[] lines) { return Enumerable.Repeat(lines, n).SelectMany(l => l).ToArray(); }

	// Trashes up to n coins of the table; the coins there were n minus the touches that found none.
	public static string[] CountCoins(int n) { return Times(n, Trash); }

	public static int Coins(string output, int n) { return n - Regex.Matches(output, NoCoinLeft).Count; }

	// The text at that path in each `show`, in order.
	public static string[] Texts(string output, string path)
	{
		return Regex.Matches(output, Regex.Escape(path) + ": (.*)").Select(m => m.Groups[1].Value.TrimEnd('\r')).ToArray();
	}
}

// A stand-in server of stubs/ (BackupServer.dll, GameServer.dll) on a free port of this machine, until disposed.
public sealed class StandInServer : IDisposable
{
	readonly Process m_Process;
	readonly StringBuilder m_Output = new StringBuilder();
	public readonly string Url;

	public StandInServer(string dll, params string[] args)
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint) probe.LocalEndpoint).Port;
		probe.Stop();
		Url = "http://127.0.0.1:" + port;

		var started = new ManualResetEventSlim();
		m_Process = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, dll) + " " + port + " " + string.Join(" ", args))
			{ RedirectStandardOutput = true, UseShellExecute = false });
		m_Process.OutputDataReceived += (s, e) => { lock (m_Output) m_Output.AppendLine(e.Data); started.Set(); };
		m_Process.BeginOutputReadLine();
		started.Wait(30000);
		if (!Output.StartsWith(Path.GetFileNameWithoutExtension(dll) + " listening")) { Dispose(); Assert.Fail(dll + " did not start: " + Output); }
	}

	public string Output { get { lock (m_Output) return m_Output.ToString(); } }

	public void Dispose()
	{
		m_Process.Kill(true);
		m_Process.WaitForExit();
		m_Process.Dispose();
	}
}
