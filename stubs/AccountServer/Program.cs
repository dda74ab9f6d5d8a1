// Stands in for the game's account web service (the game*.php pages behind the *URL fields of _NetworkManagement),
// and for its licence server, which here refuses every serial. Accounts live in accounts.json in the working folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

class Account {
	public string Name, Email, Username, PassMd5, GameTag, Tag = "free", LoginHash = "";
	public int Exp, Rep = 1, Resources, Kills, Deaths, Games, Fired, Hits, Challenges, Won, Ability, Equipment, Challenge, Dev;
	// One digit per slot, 30 slots each: colours, accessories (a count 0-9), backgrounds, foregrounds, challenges, equipment.
	public string[] Unlocks;
	public int[] ColorSel = new int[2], AccessorySel = new int[2], IconSel = new int[2];
}

static class Program {
	const string Version = "0.81", File_ = "accounts.json";   // _globalGameSetup.cs: GAME_CurrentVersion
	// Prices: the values the game's fields hold before a login overwrites them (dat_playerData.cs:19,23,25; pickupsManager.cs:36).
	const int ColorCost = 50, EmblemCost = 50;
	static readonly int[] EquipCosts = new int[16], AccCosts = new int[30];
	static readonly JsonSerializerOptions Json = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
	static List<Account> accounts = File.Exists(File_) ? JsonSerializer.Deserialize<List<Account>>(File.ReadAllText(File_), Json) : new List<Account>();

	static void Main(string[] args) {
		int port = args.Length > 0 ? int.Parse(args[0]) : 8087;
		var l = new HttpListener();
		l.Prefixes.Add($"http://127.0.0.1:{port}/");
		l.Start();
		Console.WriteLine($"Account service stand-in on http://127.0.0.1:{port}/, accounts in {Path.GetFullPath(File_)}");
		while (true) {
			HttpListenerContext c = l.GetContext();
			string page = c.Request.Url.Segments.Last(), reply;
			try { reply = Handle(page, k => c.Request.QueryString[k] ?? ""); } catch (Exception e) { reply = "mismatch:Server error " + e.Message; }
			if (reply == null) { c.Response.StatusCode = 404; reply = "mismatch:Unknown page " + page; }
			Console.WriteLine(page + ": " + (reply.Length > 100 ? reply.Substring(0, 100) + "..." : reply));
			byte[] b = Encoding.UTF8.GetBytes(reply);
			c.Response.ContentType = "text/plain; charset=utf-8";
			c.Response.OutputStream.Write(b);
			c.Response.Close();
		}
	}

	static string Md5(string s) { return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(s))); }
	static Account Find(string user) { return accounts.Find(a => a.Username.Equals(user, StringComparison.OrdinalIgnoreCase)); }
	static void Save() { File.WriteAllText(File_, JsonSerializer.Serialize(accounts, Json)); }
	static string Pair(int[] p) { return p[0].ToString("00") + p[1].ToString("00"); }

	static string Handle(string page, Func<string, string> q) {
		Account a;
		switch (page) {
		case "gameReg.php":
			string user = q("username");
			if (q("name") == "" || q("email") == "" || user == "" || q("password") == "" || q("gametag") == "") return "mismatch:Some fields are missing";
			if (user.Any(char.IsWhiteSpace)) return "mismatch:The username must not contain spaces";
			if (Find(user) != null) return "mismatch:This username is already taken";
			if (accounts.Any(x => x.Email.Equals(q("email"), StringComparison.OrdinalIgnoreCase))) return "mismatch:This email address is already registered";
			if (q("serial").Replace("-", "").Trim() != "") return "mismatch:The serial key is not valid";
			string z = new string('0', 30);
			accounts.Add(new Account { Name = q("name"), Email = q("email"), Username = user, PassMd5 = Md5(q("password")), GameTag = q("gametag"),
				Unlocks = new[] { z, string.Concat(AccCosts.Select(c => c == 0 ? '5' : '0')), z, z, "1111" + z.Substring(4), "1" + z.Substring(1) } });
			Save();
			return "Registration complete: you can log in now as " + user;
		case "gameEnterSerial.php":
			return "mismatch:The serial key is not valid";   // the licence stand-in refuses every serial, so accounts stay free
		case "gameLogin.php":
			if (q("gameVer").Replace(',', '.') != Version) return "mismatch:Your game version is outdated, please download version " + Version;
			a = Find(q("login"));
			if (a == null || a.PassMd5 != q("pass").ToLowerInvariant()) return "mismatch:Wrong username or password";
			a.LoginHash = Convert.ToHexStringLower(RandomNumberGenerator.GetBytes(16));
			Save();
			return string.Join(" ", new object[] { a.Tag, a.Exp, a.Rep, a.Resources, a.Kills, a.Deaths, a.Games, a.Fired, a.Hits, a.Challenges, a.Won }
				.Concat(a.Unlocks).Concat(new object[] { Pair(a.ColorSel), a.Ability, a.Equipment, Pair(a.AccessorySel), Pair(a.IconSel), a.Challenge, a.LoginHash, a.Dev }))
				+ "_" + ColorCost + "|" + string.Join(" ", EquipCosts) + "|" + string.Join(" ", AccCosts) + "|" + EmblemCost;
		case "gameRP.php":
			a = accounts.Find(x => x.Email.Equals(q("email"), StringComparison.OrdinalIgnoreCase));
			if (a == null) return "mismatch:No account uses this email address";
			string pw = Convert.ToHexStringLower(RandomNumberGenerator.GetBytes(4));
			a.PassMd5 = Md5(pw); a.LoginHash = "";
			Save();
			Console.WriteLine($"(mail to {a.Email}) the new password of {a.Username} is {pw}");   // stands in for the e-mail
			return "A new password has been sent to " + a.Email;
		case "gameCP.php":
			a = Find(q("username"));
			if (a == null || a.PassMd5 != Md5(q("oldPass"))) return "mismatch:Wrong username or password";
			if (q("newPass").Length != 32) return "mismatch:The new password is not valid";
			a.PassMd5 = q("newPass").ToLowerInvariant(); a.LoginHash = "";
			Save();
			return "Your password has been changed";
		case "gameVer.php":
			return q("gameVer").Replace(',', '.') == Version ? Version : "mismatch:Your game version is outdated, please download version " + Version;
		}
		// The rest need a logged-in player: name, MD5 of the password, and the hash of the last login.
		a = Find(q("login"));
		bool ok = a != null && a.PassMd5 == q("hash").ToLowerInvariant() && a.LoginHash != "" && a.LoginHash == q("loginHash");
		switch (page) {
		case "gameRequest.php":
			if (!ok) return "mismatch:Not logged in";
			return string.Join(" ", a.Tag, a.Username, a.Exp, Pair(a.ColorSel), Pair(a.AccessorySel), Pair(a.IconSel), a.Ability, a.Equipment, a.Challenge);
		case "gameShop.php":
			if (!ok) return "mismatch:Not logged in";
			if (!int.TryParse(q("type"), out int type) || !int.TryParse(q("variant"), out int g) || !int.TryParse(q("index"), out int i)) return "mismatch:Bad request";
			if (type == -1 && i >= 0) { a.Ability = i; Save(); return "success"; }
			if (type < 0 || type > 3 || g < 0 || g > 1 || i < 0 || i >= (type == 1 ? EquipCosts.Length : 30)) return "mismatch:No such item";
			// The request doesn't say buy or select: an item not yet owned is bought, an owned one selected.
			int slot = type switch { 0 => 0, 1 => 5, 2 => 1, _ => g == 0 ? 2 : 3 }, cost = type switch { 0 => ColorCost, 1 => EquipCosts[i], 2 => AccCosts[i], _ => EmblemCost };
			char[] u = a.Unlocks[slot].ToCharArray();
			if (type == 2 ? u[i] < '5' : u[i] == '0') {
				if (a.Resources < cost) return "mismatch:Not enough resources";
				a.Resources -= cost; u[i] = type == 2 ? '5' : '1'; a.Unlocks[slot] = new string(u);
			}
			if (type == 0) a.ColorSel[g] = i; else if (type == 1) a.Equipment = i; else if (type == 2) a.AccessorySel[g] = i; else a.IconSel[g] = i;
			Save();
			return "success";
		case "gameUpload.php":
			if (!ok) return "mismatch:Not logged in";
			int[] v = new[] { "exp", "kills", "deaths", "fired", "hits", "chall", "won" }.Select(k => int.TryParse(q(k), out int n) ? n : int.MinValue).ToArray();
			if (v.Contains(int.MinValue)) return "mismatch:Bad request";
			if (v.Any(n => n < 0)) return "Negative Values Error";
			// The host sends the player's new totals (its stats from login plus this match).
			(a.Exp, a.Kills, a.Deaths, a.Fired, a.Hits, a.Challenges, a.Won) = (v[0], v[1], v[2], v[3], v[4], v[5], v[6]);
			a.Games++; a.Rep = (int)Math.Sqrt(a.Exp / 500.0) + 1;   // dat_playerData.REP_multiplier
			Save();
			return "Accomplishments saved";
		}
		return null;
	}
}
