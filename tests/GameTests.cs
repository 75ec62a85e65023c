/*
 * Drives the board game through the text commands of Program.Do and the simulated clock of
 * Application.Run, then checks state through the shared singletons such as GameController.share
 * and DiceSwipeControl.Instance. Console output is captured so that sounds and ads can be checked
 * as printed text. Helpers seat players, force a die face, click horses by board position, or move
 * horses directly with a chosen step. Parallel runs are disabled because the console and the
 * singletons are shared across tests.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from the menu, as the start does, and drives the game with the start's commands.
public class GameTests {
	/// <summary>
	/// Rotations indexed by face minus one: turning the die to faces[n-1] should make it read n,
	/// even after an extra 90 degrees about y, as the first test checks. For example, face 3 is
	/// (180,0,0).
	/// </summary>
	static readonly Vector3[] faces = { new Vector3(90, 0, 0), new Vector3(0, 0, 90), new Vector3(180, 0, 0), Vector3.zero, new Vector3(0, 0, 270), new Vector3(270, 0, 0) };
	readonly StringWriter log = new StringWriter();

	/// <summary>
	/// Console is redirected before Program.Start so that start-up output also lands in this test's
	/// log; the short run lets the menu appear.
	/// </summary>
	public GameTests() {
		Console.SetOut(log);
		Program.Start();
		Application.Run(.1f);
	}

	/// <summary>
	/// Returns what was printed since the last call and empties the buffer, so a later Contains
	/// check cannot match older output.
	/// </summary>
	string Output() {
		var output = log.ToString();
		log.GetStringBuilder().Clear();
		return output;
	}

	// names typed into the seats Player1 to Player4, an empty one left to an AI
	static void Play(params string[] names) {
		// Seat index 0 becomes the command "name 1 …"; empty names are skipped so that seat keeps
		// no name.
		for (int seat = 0; seat < names.Length; seat++)
			if (names[seat] != string.Empty)
				Program.Do($"name {seat + 1} {names[seat]}");
		Program.Do("next");
		// One frame after "next" lets the game be built before a test inspects it.
		Application.Run(Time.deltaTime);
	}

	/// <summary>
	/// Sets the die's rotation directly so the value read next is fixed, e.g. Face(6) sets
	/// (270,0,0).
	/// </summary>
	static void Face(int face) => DiceSwipeControl.Instance.Dice1.transform.eulerAngles = faces[face - 1];

	// the die is turned to the face once its punch is over, before it is read
	static void Roll(int face) {
		Program.Do("roll");
		Application.Run(1.2f);
		Face(face);
		// This 1.1 s, on top of 1.2 s, gives the roll time to be read; the roll test finds the
		// value set 1.8 s after "roll".
		Application.Run(1.1f);
	}

	/// <summary>
	/// Only x and z are sent, since the click position is taken on the board plane.
	/// </summary>
	static void Click(CaNgua horse) => Program.Do($"click {horse.transform.position.x} {horse.transform.position.z}");

	// a move as the players' own code makes it, with the die showing that step
	static void Move(CaNgua horse, int step) {
		DiceSwipeControl.Instance.CurrentValueXiNgau = step;
		horse.Run(step);
		// 0.6 s is the same wait that follows "move" in the human test, long enough for the horse
		// to land.
		Application.Run(.6f);
	}

	/// <summary>
	/// Sets the die value as Move does, but only asks the horse, leaving it where it is.
	/// </summary>
	static bool CanMove(CaNgua horse, int step) {
		DiceSwipeControl.Instance.CurrentValueXiNgau = step;
		return horse.CheckAvailable(step);
	}

	/// <summary>
	/// ListNgua holds the home's horses still in play; the finishing test expects a horse to drop
	/// out of it at the end of its path.
	/// </summary>
	static CaNgua[] HorsesOf(int seat) => GameController.share.ListHome[seat].ListNgua.Select(h => h.GetComponent<CaNgua>()).ToArray();

	[Fact]
	public void DiceReadsTheFaceTurnedUp() {
		var dice = new GameObject().AddComponent<Dice>();
		for (int face = 1; face <= 6; face++) {
			dice.transform.eulerAngles = faces[face - 1] + new Vector3(0, 90, 0);
			Assert.Equal(face, dice.GetDiceCount());
		}
	}

	[Fact]
	public void ASeatShowsItsNameOrAsksForOne() {
		var seat = Program.Seats[0];
		Program.Do("name 1 An");
		Assert.Equal("An", seat.InsertedName.text);
		Assert.True(seat.ShowName.activeSelf);
		Assert.False(seat.InsertName.activeSelf);
		Assert.Contains("sound: RightSelection", Output());
		Program.Do("reset 1");
		Assert.Equal("Name of user...", seat.AskName.text);
		Assert.Equal(Color.white, seat.AskName.color);
		Assert.Equal(string.Empty, seat.PlayerName.text);
		Assert.False(seat.ShowName.activeSelf);
		Assert.Contains("sound: WrongSelection", Output());
		Program.Do("name 1");
		Assert.Equal("Press to insert", seat.AskName.text);
		Assert.Equal(Color.red, seat.AskName.color);
		Assert.Contains("sound: WrongSelection", Output());
	}

	[Fact]
	public void SeatsFillThePlayerListAndNextShowsWhileOneIsNamed() {
		// Maps seat to list index: seat 2 fills index 3 and seat 4 fills index 1, which also fixes
		// which home each name plays.
		int[] players = { 0, 3, 2, 1 };
		for (int seat = 1; seat <= 4; seat++) {
			Program.Do($"name {seat} P{seat}");
			Assert.Equal("P" + seat, ListUser.share.lstPlayer[players[seat - 1]]);
			Assert.True(UI_PanelSelectPlayer.share.NextBtn.activeSelf);
		}
		for (int seat = 1; seat <= 4; seat++) {
			Assert.True(UI_PanelSelectPlayer.share.NextBtn.activeSelf);
			Program.Do($"reset {seat}");
			Assert.Equal(string.Empty, ListUser.share.lstPlayer[players[seat - 1]]);
		}
		Assert.False(UI_PanelSelectPlayer.share.NextBtn.activeSelf);
	}

	[Fact]
	public void NextStartsAGameWithAnAIForEachEmptySeat() {
		Play("An");
		var game = GameController.share;
		var players = Enumerable.Range(0, 4).Select(i => game.transform.GetChild(i).gameObject).ToArray();
		Assert.Equal(new[] { "An", "Player 2", "Player 3", "Player 4" }, players.Select(p => p.name));
		Assert.Same(game.ListHome[0], players[0].GetComponent<PlayerController>().home);
		for (int i = 1; i < 4; i++)
			Assert.Same(game.ListHome[i], players[i].GetComponent<AIController>().home);
		Application.Run(.5f);
		Assert.True(EffectStart.share.ready.activeSelf);
		Application.Run(2);
		Assert.False(EffectStart.share.ready.activeSelf);
		var flags = game.PlayerUI.GetComponent<PlayerUI>().ListFlag.Select(f => f.GetComponent<Image>().color.a);
		// Only the current player's flag is opaque; the others are at 0.2 alpha.
		Assert.Equal(new[] { 1, .2f, .2f, .2f }, flags);
		var menu = UI_PanelSelectPlayer.share;
		Program.Do("menu");
		Assert.NotSame(menu, UI_PanelSelectPlayer.share);
	}

	[Fact]
	public void ARollShowsTheFaceTheDieRestsOn() {
		Play("An");
		// 3.3 s passes the ready effect, which shows at 0.5 s and is gone by 2.5 s.
		Application.Run(3.3f);
		var dice = DiceSwipeControl.Instance;
		Program.Do("roll");
		Assert.False(dice.BtnXiNgau.activeSelf);
		Assert.Contains("sound: Dice1", Output());
		Application.Run(1.8f);
		int face = dice.Dice1.GetComponent<Dice>().GetDiceCount();
		Assert.InRange(face, 1, 6);
		Assert.Equal(face, dice.CurrentValueXiNgau);
		Assert.Equal("Faces_" + (face - 1), dice.Dice1Img.GetComponent<Image>().overrideSprite.name);
		Assert.False(dice.BanXiNgau.activeSelf);
	}

	[Fact]
	public void AHumanMovesTheOwnHorseClickedIfItCanMove() {
		Play("An", "Binh", "Chi", "Dung");
		var game = GameController.share;
		Application.Run(3.3f);
		Roll(3);
		// After seat 0 rolls a 3, play passes to home 3, not home 1.
		Assert.Equal(3, game.CurrentPlayer);
		var home = game.ListHome[3];
		var horses = HorsesOf(3);
		var selection = game.transform.GetChild(3).GetComponent<PlayerController>().selection;
		Application.Run(3.3f);
		Roll(6);
		// Clears the log so the sound check sees only the click.
		Output();
		Click(horses[0]);
		Assert.Contains("sound: RightSelection", Output());
		Assert.True(game.UIMove.activeSelf);
		Assert.True(selection.activeSelf);
		Assert.Same(horses[0].transform, selection.transform.parent);
		Program.Do("move");
		Application.Run(.6f);
		// A 6 brings the horse out of its stable to StartPoint; from there a 3 lands on Path[3].
		Assert.Same(home.StartPoint, horses[0].transform.parent);
		Application.Run(3.3f);
		Roll(3);
		Click(horses[1]);
		Assert.Contains("sound: WrongSelection", Output());
		Assert.False(game.UIMove.activeSelf);
		Click(horses[0]);
		Program.Do("cancel");
		Assert.False(game.UIMove.activeSelf);
		Click(horses[0]);
		Program.Do("move");
		Application.Run(.6f);
		Assert.Same(home.Path[3], horses[0].transform.parent);
	}

	[Fact]
	public void AnAIPassesOrMovesAHorseThatCanMove() {
		// Seat 4's name goes to list index 1, so home 3 is played by an AI here.
		Play("", "", "", "Dung");
		var game = GameController.share;
		var dice = DiceSwipeControl.Instance;
		Application.Run(5);
		Face(3);
		Application.Run(2);
		Assert.False(dice.BanXiNgau.activeSelf);
		Assert.Equal(3, game.CurrentPlayer);
		Application.Run(4.5f);
		Assert.True(dice.BanXiNgau.activeSelf);
		Face(6);
		Application.Run(2);
		// On a 6 the AI brings one horse out and keeps the turn.
		Assert.Single(game.ListHome[3].ListNgua, h => h.parent == game.ListHome[3].StartPoint);
		Assert.Equal(3, game.CurrentPlayer);
	}

	[Fact]
	public void AnAdShowsAfter300SecondsOfPlay() {
		Assert.True(Advertisement.isInitialized);
		Play("An");
		Output();
		// 301 s is just past the 300 s mark.
		Application.Run(301);
		Assert.Contains("ad shown", Output());
	}

	[Fact]
	public void AHorseLeavesItsStableOnOneOrSixOnlyAndNotOntoItsOwn() {
		Play("An", "Binh", "Chi", "Dung");
		var blue = HorsesOf(0);
		var red = HorsesOf(1);
		Move(red[0], 6);
		Move(red[0], 6);
		// Three 6s take the red horse out and 12 steps along, onto blue's StartPoint.
		Move(red[0], 6);
		Assert.False(CanMove(blue[0], 3));
		Move(blue[0], 1);
		Assert.Same(GameController.share.ListHome[0].StartPoint, blue[0].transform.parent);
		// Leaving on a 1 onto the red horse sends it back to red's home.
		Assert.Same(GameController.share.ListHome[1].transform, red[0].transform.parent);
		Assert.False(CanMove(blue[1], 6));
		// A horse without a model, placed in the blue home and given one frame to set up, still
		// cannot leave.
		var bare = new GameObject("Blue horse without a model").AddComponent<CaNgua>();
		bare.transform.SetParent(GameController.share.ListHome[0].transform);
		Application.Run(Time.deltaTime);
		Assert.False(CanMove(bare, 6));
	}

	[Fact]
	public void AHorseMayNotPassOrLandOnItsOwnNorPassAnOpponentButTakesIt() {
		Play("An", "Binh", "Chi", "Dung");
		var blue = HorsesOf(0);
		var red = HorsesOf(1);
		Move(red[0], 6);
		Move(red[0], 6);
		// Red[0] ends on Path[8] and red[1] on Path[6], with blue's StartPoint at red Path[12].
		Move(red[0], 2);
		Move(red[1], 6);
		Move(red[1], 6);
		Move(blue[0], 6);
		Assert.False(CanMove(red[1], 2));
		Assert.False(CanMove(red[1], 3));
		Assert.True(CanMove(red[1], 1));
		// A 5 would carry red[0] past blue, while a 4 lands on blue and sends it home.
		Assert.False(CanMove(red[0], 5));
		Move(red[0], 4);
		Assert.Same(GameController.share.ListHome[1].Path[12], red[0].transform.parent);
		Assert.Same(GameController.share.ListHome[0].transform, blue[0].transform.parent);
	}

	[Fact]
	public void OneOrSixPlaysAgainUnlessTheHomeIsFinishedAndOtherValuesPassTheTurn() {
		Play("An", "Binh", "Chi", "Dung");
		var game = GameController.share;
		var dice = DiceSwipeControl.Instance;
		dice.CurrentValueXiNgau = 6;
		// A 6 keeps the turn with player 0.
		game.NextTurn();
		Assert.Equal(0, game.CurrentPlayer);
		int turns = 0;
		foreach (int seat in new[] { 3, 2, 1, 0 }) {
			dice.CurrentValueXiNgau = 3;
			game.NextTurn();
			Application.Run(.4f);
			Assert.Equal(seat, game.CurrentPlayer);
			// Each passed turn turns the die a further -90 degrees about y: -90, -180, -270, -360,
			// with no wrap.
			Assert.Equal(-90 * ++turns, dice.transform.eulerAngles.y);
		}
		// A finished home no longer plays again on a 1.
		game.ListHome[0]._finish = true;
		dice.CurrentValueXiNgau = 1;
		game.NextTurn();
		Assert.Equal(3, game.CurrentPlayer);
	}

	[Fact]
	public void ThreeFinishedHomesShowTheResultInFinishingOrder() {
		Play("An", "Binh", "Chi", "Dung");
		var game = GameController.share;
		foreach (int seat in new[] { 0, 3, 2 }) {
			var home = game.ListHome[seat];
			foreach (var horse in home.ListNgua.ToArray())
				for (int moves = 0; moves < 20 && home.ListNgua.Contains(horse); moves++)
					Move(horse.GetComponent<CaNgua>(), home.Path.Count - 1 - home.Path.IndexOf(horse.parent) >= 6 ? 6 : 1);
			Assert.Empty(home.ListNgua);
			// A finished home's material takes the home's Mau name.
			Assert.Equal(home.Mau, home.GetComponentInChildren<MeshRenderer>().material.name);
		}
		Assert.True(game.UIWinner.transform.parent.gameObject.activeSelf);
		var rows = game.UIWinner.transform;
		// Rows follow finishing order, homes 0, 3 and 2, then home 1, which hold list names An,
		// Binh, Chi and Dung.
		Assert.Equal(new[] { "An", "Binh", "Chi", "Dung" }, Enumerable.Range(0, 4).Select(i => rows.GetChild(i).GetComponentInChildren<Text>().text));
		Assert.Equal(new[] { Color.blue, Color.yellow, Color.green, Color.red }, Enumerable.Range(0, 4).Select(i => rows.GetChild(i).GetComponent<Image>().color));
	}
}
