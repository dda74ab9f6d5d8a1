// Account jobs through the menus against the account service stand-in, run as a child process.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;
using UnityEngine;
using Xunit;

public class AccountTests : IDisposable
{
	// The account service stand-in on a free loopback port, with its accounts.json in a folder of its own.
	sealed class Service
	{
		/// <summary>
		/// Each Service gets its own temporary folder, so each test starts from its own accounts
		/// file.
		/// </summary>
		public readonly string Dir = Directory.CreateTempSubdirectory("accounts").FullName;
		public string Url;
		Process p;
		/// <summary>
		/// Start can be called again after Stop. Dir stays the same, so the accounts file survives
		/// a restart, but Url is taken afresh from each launch.
		/// </summary>
		public Service Start() { Url = World.Accounts(Dir, out p); return this; }
		public void Stop() { p.Kill(); p.WaitForExit(); }
		/// <summary>
		/// Rereads the file on every call and returns null when no entry has that Username, which
		/// the serial test relies on.
		/// </summary>
		public JsonNode Account(string user) => JsonNode.Parse(File.ReadAllText(Path.Combine(Dir, "accounts.json"))).AsArray().FirstOrDefault(a => (string)a["Username"] == user);
		// While stopped: sets a field of an account in the file, as the rules allow a test to.
		public void Set(string user, string field, int value) {
			// First throws when the user is missing, so Set needs an account that already exists.
			var all = JsonNode.Parse(File.ReadAllText(Path.Combine(Dir, "accounts.json"))).AsArray();
			all.First(a => (string)a["Username"] == user)[field] = value;
			File.WriteAllText(Path.Combine(Dir, "accounts.json"), all.ToJsonString());
		}
		public void Register(string user, string pass) => World.Register(Url, user, pass);
	}

	/// <summary>
	/// xUnit builds a new instance for each fact, so every test launches its own service here.
	/// </summary>
	readonly Service s = new Service().Start();
	_globalGameSetup g;
	_NetworkManagement nm;
	dat_playerData dp;

	/// <summary>
	/// The process is stopped before its folder is deleted. The network and saved preferences are
	/// also cleared so the next test starts fresh.
	/// </summary>
	public void Dispose() { s.Stop(); Directory.Delete(s.Dir, true); Network.Disconnect(); PlayerPrefs.DeleteAll(); }

	// A start of the game, with the account URLs pointed at this test's service.
	void Start() {
		// After 1.5 s the game shows the registration form, so the helpers below begin from that
		// screen.
		World.Fresh(); Host.LoadLevel(0); World.Run(1.5f);
		var go = GameObject.Find("_GlobalGameSetup");
		g = go.GetComponent<_globalGameSetup>(); nm = go.GetComponent<_NetworkManagement>(); dp = go.GetComponent<dat_playerData>();
		// Every public _NetworkManagement field whose name ends in URL keeps only the part after
		// its last slash, and that part is appended to this test's service address.
		foreach (var f in typeof(_NetworkManagement).GetFields().Where(f => f.Name.EndsWith("URL")))
			f.SetValue(nm, s.Url + ((string)f.GetValue(nm)).Split('/').Last());
		World.Run(0.1f);
	}

	static bool Shows(string text) => HostInput.Drawn.Any(d => d.Text == text);
	/// <summary>
	/// Last picks the latest-drawn match. Prompts are drawn after the screen, so a prompt's button
	/// wins over the screen's button with the same text.
	/// </summary>
	static void Click(string text) => Click(HostInput.Drawn.Last(d => d.Text == text && d.Kind == "Button"));
	static void Click(DrawnItem d) { HostInput.Click(d.Rect.center.x, d.Rect.center.y); World.Run(0.1f); }
	// Types into the text and password fields in the order they are drawn; null leaves one as it is.
	static void Type(params string[] texts) {
		// The indexes count only text and password fields, in draw order. On the registration form
		// that order is full name, five serial parts, username, email, password and game tag.
		var fields = Enumerable.Range(0, HostInput.Drawn.Count).Where(i => HostInput.Drawn[i].Kind.EndsWith("Field")).ToList();
		for (int i = 0; i < texts.Length; i++) if (texts[i] != null) HostInput.Type(fields[i], texts[i]);
		World.Run(0.1f);
	}
	// Runs frames in real time until the service's reply has been handled.
	void Reply() {
		var sw = Stopwatch.StartNew();
		// Real frames are stepped until menuLoading drops, giving up after 10 s. The sleep gives
		// the service process time to answer.
		do { Host.Step(0.02f); Thread.Sleep(2); } while (g.menuLoading && sw.ElapsedMilliseconds < 10000);
		World.Run(0.1f);
	}
	void Login(string user, string pass, bool save = false) {
		// At a fresh start the registration form is showing, and its Cancel button leads to the
		// login form.
		if (g.currentGameMenu != g.GameMenu_Login) Click("Cancel");
		Type(user, pass);
		// The only toggle on the login form is Save login.
		if (save) Click(HostInput.Drawn.First(d => d.Kind == "Toggle"));
		Click("L O G I N"); Reply();
	}

	[Fact]
	public void RegisterStoresANewUsernameAndRefusesTheSameOneAgain() {
		Start();
		// The five nulls skip the serial boxes, so the key is sent as bare dashes.
		Type("John Smith", null, null, null, null, null, "johnny", "john@mail.test", "secret1", "JOHN");
		Click("Register"); Reply();
		Assert.Equal(g.GameMenu_Login, g.currentGameMenu);
		Assert.Equal("JOHN", (string)s.Account("johnny")["GameTag"]);
		// After dismissing the prompt, the registration form still holds the same values, so the
		// second Register resubmits the same username.
		Click("Accept"); Click("REGISTER YOUR PLAYER");
		Click("Register"); Reply();
		Assert.True(Shows("This username is already taken"));
		Assert.Equal(g.GameMenu_Register, g.currentGameMenu);
	}

	[Fact]
	public void LoginShowsTheProfileAndSaveLoginFillsTheFormAtTheNextStart() {
		s.Register("johnny", "secret1");
		// The service is stopped before the file is edited, and restarted so it reads the new
		// values.
		s.Stop(); s.Set("johnny", "Exp", 730); s.Set("johnny", "Resources", 85); s.Start();
		PlayerPrefs.DeleteAll();
		Start();
		Login("johnny", "wrong1");
		Assert.True(Shows("Wrong username or password"));
		Assert.Equal(g.GameMenu_Login, g.currentGameMenu);
		Click("Accept");
		Login("johnny", "secret1", save: true);
		Assert.Equal(g.GameMenu_MainMenu, g.currentGameMenu);
		Assert.True(Shows("[free]johnny") && Shows("85") && Shows("730/2000"));
		Start();
		Click("Cancel");
		// The masked password shows one '*' per character, seven for "secret1".
		Assert.Equal(new[] { "johnny", "*******" }, HostInput.Drawn.Where(d => d.Kind.EndsWith("Field")).Select(d => d.Text));
	}

	[Fact]
	public void ChangedAndForgottenPasswordsAnswerAndReturnToLogin() {
		s.Register("johnny", "secret1");
		Start();
		Click("Cancel"); Click("Change password");
		Type("johnny", "secret1", "newpass9");
		Click("Accept"); Reply();
		Assert.True(Shows("Your password has been changed"));
		Assert.Equal(g.GameMenu_Login, g.currentGameMenu);
		Click("Accept");
		Login("johnny", "secret1");
		Assert.True(Shows("Wrong username or password"));
		Click("Accept");
		Login("johnny", "newpass9");
		Assert.Equal(g.GameMenu_MainMenu, g.currentGameMenu);
		Start();
		Click("Cancel"); Click("Reset password?");
		Type("johnny@mail.test");
		Click("Accept"); Reply();
		Assert.True(Shows("A new password has been sent to johnny@mail.test"));
		Assert.Equal(g.GameMenu_Login, g.currentGameMenu);
	}

	[Fact]
	public void EverySerialIsRefusedAndTheAccountStaysFree() {
		s.Register("johnny", "secret1");
		Start();
		// Ten values for the ten fields of the registration form, with the serial parts in
		// positions two to six.
		Type("Maria Lopez", "ABCDE", "FGHIJ", "KLMNO", "PQRST", "UVWXY", "maria", "maria@mail.test", "secret3", "MARI");
		Click("Register"); Reply();
		Assert.True(Shows("The serial key is not valid"));
		Assert.Null(s.Account("maria"));
		Click("Accept");
		Login("johnny", "secret1");
		Click("ENTER SERIAL");
		// The serial form holds the five serial parts followed by a sixth field.
		Type("ABCDE", "FGHIJ", "KLMNO", "PQRST", "UVWXY", "GOLD");
		Click("Register"); Reply();
		Assert.True(Shows("The serial key is not valid"));
		Assert.Equal("free", nm.playerTag);
		Assert.Equal("free", (string)s.Account("johnny")["Tag"]);
	}

	[Fact]
	public void TheShopSellsWhatTheResourcesCoverAndTheNextLoginKeepsIt() {
		s.Register("johnny", "secret1");
		s.Stop(); s.Set("johnny", "Resources", 120); s.Start();
		Start();
		Login("johnny", "secret1");
		Click("CUSTOMIZATION");
		// Shop slots are buttons with empty text; i counts them in draw order.
		void Slot(int i) => Click(HostInput.Drawn.Where(d => d.Kind == "Button" && d.Text == "").ElementAt(i));
		void Buy(string tab, int i) { Click(tab); Slot(i); Click("Accept"); Reply(); }
		Buy("COLOUR", 1); Buy("LOGO", 2); Buy("EQUIPMENT", 1);
		// Starting from 120 resources, the three purchases cost 100 together, leaving 20.
		Assert.Equal(20, dp.dat_RESOURCES);
		Click("COLOUR"); Click("SECONDARY"); Click("ACCESSORY"); Slot(8); Reply();   // an owned accessory, worn whatever colour tab was open
		Click("COLOUR"); Slot(2);   // 20 left: no purchase is offered, and the service refuses one
		Assert.False(Shows("Purchase this color?"));
		// Calls the purchase directly, since the menu offered none, to check that the service
		// refuses it too.
		dp.store_requestPurchase(0, 0, 2, true); Reply();
		Assert.True(Shows("Not enough resources"));
		Start();
		Login("johnny", "secret1");
		Assert.Equal(20, dp.dat_RESOURCES);
		Assert.True(dp.unlockedColors[1] && dp.unlockedBackGrounds[2] && dp.unlockedEquipments[1] && !dp.unlockedColors[2]);
		// The choices made above are expected back after logging in again: colour 1, logo 2,
		// equipment 1 and accessory 8.
		Assert.Equal((1, 2, 1, 8), (g.GAME_playerSelectedColorArr[0], g.GAME_playerSelectedIconArr[0], g.GAME_playerSelectedEquipment, g.GAME_playerSelectedAccessory[0]));
	}

	[Fact]
	public void MatchResultsAreUploadedAndTheNextLoginShowsThem() {
		s.Register("johnny", "secret1");
		s.Stop(); s.Set("johnny", "Kills", 10); s.Set("johnny", "Exp", 100); s.Start();
		Start();
		Login("johnny", "secret1");
		// The host's own player joins its game: the game asks the service for the profile (requestURL) ...
		Network.InitializeServer(1, World.FreePort());
		g.GAME_isOFFLINE = true;   // not listed with the master server
		g.GAMEcurrentState = g.GameState_Lobby;
		g.SPAWNManagement_Script.cl_SendInitialDataToServer(Network.AllocateViewID());
		var sw = Stopwatch.StartNew();
		// Steps frames until the server has recorded the joining player, for at most 10 s.
		while (nm.playerList.Count == 0 && sw.ElapsedMilliseconds < 10000) { Host.Step(0.02f); Thread.Sleep(2); }
		var me = (PlayerData)nm.playerList[0];
		// The server's record carries the tag in brackets, while nm.playerTag holds it bare.
		Assert.Equal(("johnny", "[free]", 10), (me.playerName, me.playerTag, me.dat_totKILLS));
		// ... plays a match, and "GO TO LOBBY" uploads the results (uploadURL).
		me.dat_totKILLS += 3; me.dat_totDEATHS += 2; me.dat_totFIRED += 40; me.dat_totHITS += 12; me.dat_totWON++; me.playerBonus = 60;
		nm.client_RequestAccomplishmentProcessing(Network.player, true); Reply();
		nm.NET_closeServer();
		Start();
		Login("johnny", "secret1");
		// Experience 160 is the stored 100 plus the 60 bonus. Kills are 10 + 3 = 13, and the games
		// count goes from 0 to 1.
		Assert.Equal((160, 13, 2, 1, 40, 12, 1), (dp.dat_EXPERIENCE, dp.dat_totKILLS, dp.dat_totDEATHS, dp.dat_totGAMES, dp.dat_totFIRED, dp.dat_totHITS, dp.dat_totWON));
		Assert.True(Shows("13 / 2") && Shows("1 / 0") && Shows("12 / 40"));
	}
}
