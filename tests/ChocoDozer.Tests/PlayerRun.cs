using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

// Runs the game as `dotnet run --project player` does, with typed lines on standard input and its own user data folder.
public class PlayerRun
{
	public readonly string DataPath = Path.Combine(Path.GetTempPath(), "choco-test-" + Guid.NewGuid().ToString("N"));
	public readonly Dictionary<string, string> Env = new Dictionary<string, string>();
	public int ExitCode;

	public string Run(params string[] lines)
	{
		var psi = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "ChocoDozerPlayer.dll"))
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
			WorkingDirectory = AppContext.BaseDirectory,
		};
		psi.Environment["UNITY_PERSISTENT_DATA_PATH"] = DataPath;
		// The backup and event servers' fixed addresses are never called from a test: unless a test starts a stand-in, nothing listens here.
		psi.Environment["CHOCO_BACKUP_SERVER"] = "http://127.0.0.1:1";
		psi.Environment["CHOCO_EVENT_SERVER"] = "http://127.0.0.1:1";
		foreach (var kv in Env) psi.Environment[kv.Key] = kv.Value;
		using (var p = Process.Start(psi))
		{
			var err = p.StandardError.ReadToEndAsync();
			var output = p.StandardOutput.ReadToEndAsync();
			foreach (string l in lines) p.StandardInput.WriteLine(l);
			p.StandardInput.Close();
			if (!p.WaitForExit(120000)) { p.Kill(true); throw new TimeoutException(output.Result); }
			ExitCode = p.ExitCode;
			return output.Result + err.Result;
		}
	}

	// Rewrites one of this player's encrypted save files (after a pause on the table) with the game's own serializers.
	public void EditSave(string pattern, Func<byte[], byte[]> edit)
	{
		string name = Path.GetFileName(Directory.GetFiles(DataPath, pattern).Single());
		Assert.Equal(FileSecurityResType.Success, MProtect.FileDecrypt(out byte[] data, DataPath, name));
		Assert.Equal(FileSecurityResType.Success, MProtect.FileEncrypt(edit(data), DataPath, name));
	}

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

	// The typed lines that take a new player from the title to the friend lobby.
	public static readonly string[] ToLobby =
	{
		"wait 3",
		"tap " + ProvisionAccept,
		"wait 1",
		"tap GUI Parent(Clone)/UI Manager/StartSceneUI(Clone)/StartBtn",
		"wait 8",
	};

	public const string TableStart = "tap GUI Parent(Clone)/UI Manager/FriendSceneUI(Clone)/Buttons/StartBtn";
	public const string InfoOk = "tap GUI Parent(Clone)/UI Manager/PopupAnim/InfoPopup(Clone)/Info/BtnOk";

	// And on from the lobby to the table, whose info page is still open.
	public static readonly string[] ToTable = Lines(ToLobby, TableStart, "wait 5");

	public static string[] Lines(string[] first, params string[] more)
	{
		var all = new List<string>(first);
		all.AddRange(more);
		return all.ToArray();
	}
}
