/*
 * Drives the game on this device with Player taps, waits and typing, while other players act on
 * their own devices through JSON actions sent with Game.Other and through direct writes to App42
 * storage and queues. Each test calls Start, which launches the game, passes the one-time notice
 * and creates the listed accounts on the server; Game.LogIn then signs one of them in here. Checks
 * read on-screen texts and buttons, the menu badge's scale, and the local file named by
 * App42Store.FileName, which holds the stored queues and device tokens. Waits of Game.Answer,
 * Game.Slide or Poll let replies, screen slides and notification polling finish before each
 * assertion.
 */
using System.IO;
using System.Linq;
using com.shephertz.app42.paas.sdk.csharp;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 18, 19 and 23: chat, friend requests, push registration.</summary>
[Collection("game")]
public class ChatTests
{
	/// <summary>Seconds of a round of the notification polling.</summary>
	const float Poll = 12f;

	/// <summary>Registers the player (on another device); the session.</summary>
	static string Account(string name)
	{
		// The same login object is sent twice: first a copy (new JObject(login)) with Email added,
		// then the original, which never gets the Email field; only the second call's SessionId is
		// returned.
		var login = new JObject { ["Action"] = "Login", ["AccessMethod"] = "Plain", ["Username"] = name, ["Password"] = "segreto1", ["versionNumber"] = "1.3" };
		Game.Other("LoginService", new JObject(login) { ["Email"] = name + "@example.com" });
		return (string)Game.Other("LoginService", login)["SessionId"];
	}

	/// <summary>
	/// The waits let each slide finish and the final reply arrive, so a caller can log another
	/// player in right after.
	/// </summary>
	static void LogOut()
	{
		Player.Tap("Impostazioni");
		Player.Wait(Game.Slide);
		Player.Tap("Account");
		Player.Wait(Game.Slide);
		Player.Tap("Disconnetti");
		Player.Tap("Si");
		Player.Wait(Game.Answer);
	}

	/// <summary>
	/// The sessions that Account returns are dropped here; tests that need one call Account again
	/// for that player.
	/// </summary>
	static void Start(params string[] accounts)
	{
		Game.Start();
		Player.Tap("DuePuntoZeroAvanti");
		foreach (string name in accounts)
			Account(name);
	}

	static void Send(string text)
	{
		Player.Tap("Scrivi");
		Player.Type(text);
	}

	static void OpenChatWith(string name)
	{
		Player.Tap("Chat");
		Player.Wait(Game.Answer);
		Player.Tap("Chat_" + name);
		Player.Wait(Game.Slide);
	}

	/// <summary>
	/// The order matters: IndietroChat leaves the conversation for the list, and ChiudiChat is
	/// tapped on that list once the slide has ended.
	/// </summary>
	static void CloseChat()
	{
		Player.Tap("IndietroChat");
		Player.Wait(Game.Slide);
		Player.Tap("ChiudiChat");
	}

	/// <summary>
	/// True only when the red dot's local scale is exactly Vector3.one; any other scale counts as
	/// no badge.
	/// </summary>
	static bool Badge { get { return MenuPrincipaleManager.instance.bollinoRosso.transform.localScale == Vector3.one; } }

	/// <summary>The user's currencies document (UserValute) in App42 storage.</summary>
	static JObject Valute(string name)
	{
		// Single throws unless exactly one document matches the username, so a missing or
		// duplicated record fails the test instead of one being picked.
		return JObject.Parse(App42Store.FindByKeyValue("TestDb", "Valute_Collection", "Username", name).Single());
	}

	[Fact]
	public void Job18_AWritesToBWhoReadsAndAnswers()
	{
		Start("bobby");
		// alice's challenge puts bobby among her opponents, which is what gives her a Chat_bobby
		// entry to open.
		Game.Other("NumbersService", new JObject { ["Action"] = "SendChallenge", ["SessionId"] = Account("alice"), ["ChallengedUsername"] = "bobby" });
		Game.LogIn("alice");
		OpenChatWith("bobby");
		Assert.True(Game.Shows("write now to bobby!"));
		Send("ciao bobby");
		Send("");
		Player.Wait(Game.Answer);
		// Both counts fit a start of 100 credits: one message leaves alice 99, and bobby's reply
		// plus the 99 loop messages below bring his counter to 0.
		Assert.True(Game.Shows("ciao bobby") && Game.Shows("99"));
		// Assert.Single also proves that the empty Send added no second document for alice.
		Assert.Single(App42Store.FindByKeyValue("TestDb", "alice_bobby_CHAT", "username", "alice"));
		CloseChat();
		LogOut();

		Game.LogIn("bobby");
		// One full Poll round after the login gives the notification polling time to run before
		// the badge and marker are checked.
		Player.Wait(Poll);
		Assert.True(Badge && Game.Shows("(!)"));
		Player.Tap("Chat");
		Player.Wait(Game.Answer);
		Assert.True(Game.Shows("(!)"));
		Player.Tap("Chat_alice");
		Player.Wait(Game.Slide);
		Assert.True(Game.Shows("ciao bobby"));
		Send("ciao alice");
		// bobby's reply goes into the same alice_bobby_CHAT collection, because the pair name is
		// ordered by name and not by sender, as Writes builds it.
		Assert.Single(App42Store.FindByKeyValue("TestDb", "alice_bobby_CHAT", "message", "ciao alice"));

		// The credits run out: the write button is dimmed.
		for (int i = 0; i < 99; i++)
		{
			// Each round types with Engine.TypeIntoKeyboard and steps two frames, with no
			// Game.Answer wait; the Poll wait after the loop gives the replies time to arrive.
			Player.Tap("Scrivi");
			Engine.TypeIntoKeyboard("messaggio " + i);
			Player.Step();
			Player.Step();
		}
		Player.Wait(Poll);
		Assert.DoesNotContain("Scrivi", Player.Buttons());
		Assert.Contains("0", Player.Texts());
		Player.Tap("IndietroChat");
		Player.Wait(Game.Slide);
		// Reading alice's messages cleared both the list marker and, below, the menu badge.
		Assert.False(Game.Shows("(!)"));
		Player.Tap("ChiudiChat");
		Assert.False(Badge);
	}

	[Fact]
	public void Job19_BAcceptsOneRequestAndRejectsAnother()
	{
		// The requests come from the players' profiles (job 15) on their devices.
		Start("bobby");
		// Each Account call creates the sender on the server before its request to bobby goes out,
		// with an empty Message.
		foreach (string name in new[] { "alice", "carla" })
			Game.Other("FriendsService", new JObject { ["Action"] = "SendFriendRequest", ["SessionId"] = Account(name), ["FriendUsername"] = "bobby", ["Message"] = "" });
		Game.LogIn("bobby");
		Player.Tap("Impostazioni");
		Player.Wait(Game.Slide);
		Player.Tap("Notifiche");
		Player.Wait(Game.Answer);
		Assert.Contains("Richiesta_alice", Player.Buttons());
		Player.Tap("Accetta_alice");
		Assert.True(Game.Shows("Accept the friend request?"));
		Player.Tap("Si");
		Player.Wait(Game.Answer);
		// A drag short of the break point springs back; a longer one asks to reject.
		Vector2 p = Engine.ScreenPointOf(GameObject.Find("Richiesta_carla")).Value;
		Engine.TouchDown(0, p);
		Player.Step();
		Engine.TouchMove(0, p - new Vector2(150, 0));
		Player.Step();
		Engine.TouchUp(0);
		Player.Wait(1);
		Assert.False(Game.Shows("Reject the friend request?"));
		// Player.Drag from the row onto Accetta_carla goes farther than the 150 px drag above.
		Player.Drag("Richiesta_carla", "Accetta_carla");
		Assert.True(Game.Shows("Reject the friend request?"));
		Player.Tap("Si");
		Player.Wait(Game.Answer);
		// One request accepted and one rejected leave none.
		Assert.True(Game.Shows("You have no friend requests!"));
		Player.Tap("Indietro");
		Player.Wait(Game.Slide);
		Player.Tap("Indietro");
		Player.Tap("NuovaPartita");
		Player.Wait(Game.Slide);
		Player.Tap("GiocaConAmici");
		Player.Wait(Game.Answer);
		// Only the accepted request made a friend: alice is offered under GiocaConAmici and carla
		// is not.
		Assert.Contains("Gioca_alice", Player.Buttons());
		Assert.DoesNotContain("Gioca_carla", Player.Buttons());
	}

	[Fact]
	public void Job23_ALoginStoresTheDeviceTokenALogoutDeletesIt()
	{
		Start("bobby");
		Game.LogIn("bobby");
		string file = Path.Combine(Application.persistentDataPath, App42Store.FileName);
		// Index [0] checks the first token stored for bobby; after logout the whole bobby key is
		// gone, which the JObject indexer reports as null.
		Assert.Equal(AndroidJavaObject.DeviceToken, (string)JObject.Parse(File.ReadAllText(file))["DeviceTokens"]["bobby"][0]);
		LogOut();
		Assert.Null(JObject.Parse(File.ReadAllText(file))["DeviceTokens"]["bobby"]);
		Assert.Contains("LoginCalneza", Player.Buttons());
	}

	/// <summary>A player's device writes to another: the message in their chat and the notification on the other's queue.</summary>
	static void Writes(string from, string to, string text)
	{
		// string.Compare puts the smaller name first, so both directions share one collection:
		// Writes("carla", "bobby", …) and Writes("bobby", "carla", …) both use bobby_carla_CHAT.
		string chat = string.Compare(from, to) < 0 ? from + "_" + to : to + "_" + from;
		new com.shephertz.app42.paas.sdk.csharp.storage.StorageService("", "").InsertJSONDocument("TestDb", chat + "_CHAT",
			new JObject { ["username"] = from, ["message"] = text }.ToString(), null);
		var queue = new com.shephertz.app42.paas.sdk.csharp.message.QueueService("", "");
		// The queue is created before the send; the payload holds only the sender and the local
		// time as a string.
		queue.CreatePullQueue(to + "_GENERAL_NOTIFY", "", null);
		queue.SendMessage(to + "_GENERAL_NOTIFY", new JObject { ["username"] = from, ["dateTime"] = System.DateTime.Now.ToString() }.ToString(), long.MaxValue, null);
		Player.Wait(1);
	}

	/// <summary>The list with no recent opponent, by notification date and filtered by name; opening a conversation consumes only its sender's notifications.</summary>
	[Fact]
	public void TheListAndTheConsumptionOfTheNotifications()
	{
		Start("bobby");
		Game.LogIn("bobby");
		Player.Tap("Chat");
		Player.Wait(Game.Answer);
		// Alpha 1 means the no-users message is fully shown while bobby has no opponents yet.
		Assert.Equal(1f, ChatSectionFSM.instance.messaggioNoUtenti.color.a);
		Player.Tap("ChiudiChat");

		foreach (string name in new[] { "alice", "carla" })
		{
			Game.Other("NumbersService", new JObject { ["Action"] = "SendChallenge", ["SessionId"] = Account(name), ["ChallengedUsername"] = "bobby" });
			// carla challenges and writes after alice, so the list, ordered by notification date,
			// puts her first.
			Writes(name, "bobby", "ciao da " + name);
		}
		Player.Wait(Poll);
		Assert.True(Badge);
		Player.Tap("Chat");
		Player.Wait(Game.Answer);
		var texts = Player.Texts();
		Assert.True(texts.IndexOf("carla") < texts.IndexOf("alice"));
		Assert.Equal(2, texts.Count(t => t == "(!)"));
		Player.Tap("FiltroChat");
		Player.Type("car");
		// Only chat entries are compared, and after "car" just carla's is left; the filter is
		// emptied again before Chat_alice is tapped.
		Assert.Equal(new[] { "Chat_carla" }, Player.Buttons().Where(b => b.StartsWith("Chat_")));
		Player.Tap("FiltroChat");
		Player.Type("");

		Player.Tap("Chat_alice");
		Player.Wait(Poll);
		// Single throws unless exactly one notification is left, and it must be carla's: opening
		// alice's chat removed only alice's.
		var pending = JObject.Parse(File.ReadAllText(Path.Combine(Application.persistentDataPath, App42Store.FileName)))["Queues"]["bobby_GENERAL_NOTIFY"];
		Assert.Equal("carla", (string)JObject.Parse((string)pending.Single()["PayLoad"])["username"]);
		Player.Tap("IndietroChat");
		Player.Wait(Game.Slide);
		// carla's notification is still pending, so one marker and the menu badge stay.
		Assert.Single(Player.Texts(), t => t == "(!)");
		Player.Tap("ChiudiChat");
		Assert.True(Badge);
	}

	[Fact]
	public void AMessageSpendsACreditUnlessTheChatIsBought()
	{
		Start("bobby");
		Game.Other("NumbersService", new JObject { ["Action"] = "SendChallenge", ["SessionId"] = Account("alice"), ["ChallengedUsername"] = "bobby" });
		// alice spent all her message credits but one on another device: her record in the cloud says so.
		App42Store.Insert("TestDb", "Valute_Collection", Newtonsoft.Json.JsonConvert.SerializeObject(new UserValute("alice") { messaggi = 1 }));
		Game.LogIn("alice");
		OpenChatWith("bobby");
		Assert.Contains("1", Player.Texts());
		Send("l'ultimo");
		Player.Wait(1);
		Assert.DoesNotContain("Scrivi", Player.Buttons());
		Assert.Contains("0", Player.Texts());
		// Sending also lowered the server record from 1 to 0.
		Assert.Equal(0, (int)Valute("alice")["messaggi"]);
		CloseChat();
		// Reopening the chat still gives no Scrivi button, so the zero count outlasts closing the
		// chat.
		OpenChatWith("bobby");
		Assert.DoesNotContain("Scrivi", Player.Buttons());
		CloseChat();

		// The unlimited chat, bought in the shop (the test pays), hides the counter and keeps the button.
		Unibiller.TestCompletePurchase("com.welvotia.funb3rs.chat");
		Player.Tap("Impostazioni");
		Player.Wait(Game.Slide);
		Player.Tap("Negozio");
		Player.Wait(Game.Slide);
		Player.Tap("CambiaScheda");
		Player.Tap("Compra_chat");
		Player.Wait(Game.Answer);
		Player.Tap("Indietro");
		Player.Wait(Game.Slide);
		Player.Tap("Indietro");
		OpenChatWith("bobby");
		Assert.DoesNotContain("InfoMessaggi", Player.Buttons());
		Send("e ancora");
		Player.Wait(1);
		// With the chat bought, Scrivi stays after a send even though the credits were already 0.
		Assert.Contains("Scrivi", Player.Buttons());
		Assert.True(Game.Shows("e ancora"));		CloseChat();
	}

	/// <summary>A new conversation shows the answers; a message with the text of an earlier one still shows; one the server could not store is told.</summary>
	[Fact]
	public void AnswersAndRepeatedTextsShowAnUnstoredMessageIsTold()
	{
		Start("bobby");
		Game.Other("NumbersService", new JObject { ["Action"] = "SendChallenge", ["SessionId"] = Account("alice"), ["ChallengedUsername"] = "bobby" });
		Game.LogIn("bobby");
		OpenChatWith("alice");
		// bobby writes first, so alice's answers arrive in a conversation he opened here.
		Send("ok");
		Writes("alice", "bobby", "ciao");
		Player.Wait(3);
		Assert.True(Game.Shows("ciao"));
		Writes("alice", "bobby", "ok");
		Writes("alice", "bobby", "ciao");
		Player.Wait(3);
		// alice's second "ok" and "ciao" repeat texts already on screen; each counts twice, so
		// equal texts are not merged.
		Assert.Equal(2, Player.Texts().Count(t => t == "ok"));
		Assert.Equal(2, Player.Texts().Count(t => t == "ciao"));

		// Offline is reset in finally so a failed assertion does not leave later tests in the
		// shared collection without a connection.
		App42Service.Offline = true;
		try
		{
			Send("perso");
			Player.Wait(1);
			Assert.True(Game.Shows("GENERIC_ERROR".t()));
			Player.Tap("Ok");
		}
		finally { App42Service.Offline = false; }
		CloseChat();
	}
}
