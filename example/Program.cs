/*
 * Runs the game from console text. Start registers the Menu and GamePlay builders with the engine
 * and loads the menu. For each input line, Do turns the line into a button call or a mouse click,
 * the engine then runs four seconds of frames, and Show prints the seats or the board. The
 * builders create the GameObjects, fill the script fields the game reads, and both call Common for
 * the sound and scene-loading objects. Seats and Horses are refilled by the builders and read by
 * Do and Show, so they always describe the scene built last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The engine's part: builds the two scenes, passes on the player's typed clicks and prints what the screen shows.
public static class Program {
	public static UI_PlayerInsert[] Seats = new UI_PlayerInsert[4];
	public static List<CaNgua> Horses = new List<CaNgua>();
	static LoadScene loader;
	static readonly string[] colours = { "Blue", "Red", "Green", "Yellow" };

	public static void Main() {
		Start();
		// The first pass uses an empty line, which matches no case, so the opening screen is
		// printed after four seconds. The loop ends when ReadLine returns null at the end of
		// input.
		for (string line = ""; line != null; line = Console.ReadLine()) {
			Do(line);
			Application.Run(4);
			Show();
		}
	}

	public static void Start() {
		Application.scenes["Menu"] = Menu;
		Application.scenes["GamePlay"] = GamePlay;
		Application.LoadLevel("Menu");
	}

	public static void Do(string line) {
		// The split makes at most three parts, so a name keeps its spaces: "name 2 Ann Lee" gives
		// "name", "2" and "Ann Lee".
		var words = line.Split(' ', 3);
		bool menu = Application.loadedLevelName == "Menu";
		var game = GameController.share;
		// The pattern binds to words[0], giving menu && (words[0] is "name" or "reset"). Seat
		// numbers 1 to 4 pick Seats[0] to Seats[3].
		var seat = menu && words[0] is "name" or "reset" ? Seats[int.Parse(words[1]) - 1] : null;
		switch (words[0]) {
		// Each guard checks that the control is visible, so a command for a hidden control falls
		// through like an unknown word.
		case "name" when menu && seat.InsertName.activeInHierarchy:
			// With no name given, the field is set to an empty string before the seat's insert
			// button is pressed.
			seat.PlayerName.transform.parent.GetComponent<InputField>().text = words.Length > 2 ? words[2] : string.Empty;
			seat.Onclick_InsertName();
			ListUser.share.AddUser(seat.gameObject);
			break;
		case "reset" when menu:
			seat.Onclick_ResetName();
			ListUser.share.RemoveUser(seat.gameObject);
			break;
		case "next" when menu && UI_PanelSelectPlayer.share.NextBtn.activeInHierarchy:
			loader.LoadScenes("GamePlay");
			break;
		case "roll" when !menu && DiceSwipeControl.Instance.BtnXiNgau.activeInHierarchy:
			game.OnClick_PlayerRoll();
			break;
		case "click" when !menu:
			// The camera looks straight down, so screen x, y land on world x, z. Blue horse 1 sits
			// at stable (550, 300) plus (-12, -12), so "click 538 288" hits its radius-10
			// collider. The button is held for exactly one frame, so scripts polling the mouse see
			// a single press.
			Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
			Input.mouseHeld = true;
			Application.Run(Time.deltaTime);
			Input.mouseHeld = false;
			break;
		case "move" when !menu && game.UIMove.activeInHierarchy:
			game.OnClick_ConfirmMove();
			break;
		case "cancel" when !menu && game.UIMove.activeInHierarchy:
			game.OnClick_ShowMove(false);
			break;
		case "menu" when !menu:
			loader.LoadScenes("Menu");
			break;
		case "wait":
			// These seconds are run in addition to the four that Main runs after every line.
			Application.Run(float.Parse(words[1]));
			break;
		}
	}

	static void Show() {
		if (Application.loadedLevelName == "Menu") {
			foreach (var seat in Seats)
				Console.WriteLine(seat.name + ": " + (seat.ShowName.activeSelf ? seat.InsertedName.text : seat.AskName.text + " " + seat.AskName.color));
			Console.WriteLine("Next " + (UI_PanelSelectPlayer.share.NextBtn.activeSelf ? "shows" : "hidden"));
			return;
		}
		var game = GameController.share;
		var dice = DiceSwipeControl.Instance;
		// The first fully opaque flag marks the seat whose turn it is. Its index picks the
		// GameController child whose name is printed.
		int lit = game.PlayerUI.GetComponent<PlayerUI>().ListFlag.FindIndex(f => f.GetComponent<Image>().color.a == 1);
		Console.WriteLine("turn: " + game.transform.GetChild(lit).name + (dice.BtnXiNgau.activeSelf ? ", roll" : ""));
		if (dice.Dice1Img.activeSelf)
			Console.WriteLine("die: " + dice.CurrentValueXiNgau + " (" + dice.Dice1Img.GetComponent<Image>().overrideSprite.name + ")");
		foreach (var horse in Horses)
			Console.WriteLine($"{horse.name} on {horse.transform.parent.name} at {(int)horse.transform.position.x} {(int)horse.transform.position.z}");
		if (game.UIMove.activeSelf)
			Console.WriteLine("move panel: move / cancel");
		if (game.UIWinner.transform.parent.gameObject.activeSelf)
			foreach (Transform row in game.UIWinner.transform)
				Console.WriteLine("result: " + row.GetComponentInChildren<Text>().text + " " + row.GetComponent<Image>().color);
	}

	static GameObject New(string name, GameObject parent = null, bool active = true) {
		var g = new GameObject(name);
		// A null parent leaves the object at the root.
		g.transform.SetParent(parent?.transform);
		g.SetActive(active);
		return g;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() => New(name, parent, active).AddComponent<T>();

	// on the board, seen from above: a ring of squares around (300, 300)
	static void Place(GameObject g, float square, float radius) {
		// Each square is 7.5 degrees (π/24) round the ring. Square 12 gives an angle of π/2, so
		// the position is (300, 0, 300 + radius).
		float angle = square * MathF.PI / 24;
		g.transform.position = new Vector3(300 + radius * MathF.Cos(angle), 0, 300 + radius * MathF.Sin(angle));
	}

	static void Common() {
		var sound = Add<SoundManager>("SoundManager");
		sound.WrongSelection = Add<AudioSource>("WrongSelection", sound.gameObject);
		sound.RightSelection = Add<AudioSource>("RightSelection", sound.gameObject);
		sound.Click = Add<AudioSource>("Click", sound.gameObject);
		loader = Add<LoadScene>("LoadScene");
	}

	static void Menu() {
		// The menu starts with no registered players.
		Add<ListUser>("ListUser").lstPlayer = new string[0];
		var panel = Add<UI_PanelSelectPlayer>("PanelSelectPlayer");
		// Next starts hidden; Show reports whether it has been turned on.
		panel.NextBtn = New("NextBtn", panel.gameObject, false);
		for (int i = 0; i < 4; i++) {
			var seat = Seats[i] = Add<UI_PlayerInsert>("Player" + (i + 1));
			seat.InsertName = New("InsertName", seat.gameObject);
			seat.AskName = Add<Text>("AskName", seat.InsertName);
			seat.AskName.text = "Name of user...";
			seat.AskName.color = Color.white;
			seat.PlayerName = Add<Text>("Text", Add<InputField>("InputField", seat.InsertName).gameObject);
			// ShowName starts hidden. While it is hidden, Show prints the prompt and its colour
			// instead of the inserted name.
			seat.ShowName = New("ShowName", seat.gameObject, false);
			seat.InsertedName = Add<Text>("InsertedName", seat.ShowName);
		}
		Common();
		Add<AdsManager>("AdsManager");
	}

	static void GamePlay() {
		var points = New("Points");
		// There are 48 track points on radius 200. Seat s starts at point 12*s: Blue at 0, Red at
		// 12, Green at 24, Yellow at 36.
		for (int i = 0; i < 48; i++)
			Place(New("P" + i, points), i, 200);
		var game = Add<GameController>("GameController");
		game.ListHome = new List<Home>();
		Horses.Clear();
		for (int seat = 0; seat < 4; seat++) {
			var home = Add<Home>(colours[seat] + " stable");
			// Each stable sits outside the track, at radius 250 and at the same angle as its start
			// point.
			Place(home.gameObject, 12 * seat, 250);
			home.Mau = colours[seat];
			home.Points = points.transform;
			home.StartPoint = points.transform.GetChild(12 * seat);
			home.Goal = New(colours[seat] + " goal").transform;
			for (int i = 1; i <= 6; i++)
				Place(New(colours[seat] + " goal " + i, home.Goal.gameObject), 12 * seat + 1, 200 - 28 * i);
			home.Path = new List<Transform>();
			home.ListNgua = new List<Transform>();
			for (int i = 0; i < 4; i++) {
				var horse = Add<CaNgua>(colours[seat] + " horse " + (i + 1), home.gameObject);
				// The four horses form a 2x2 grid around the stable centre: i = 0 at (-12, -12), 1
				// at (12, -12), 2 at (-12, 12), 3 at (12, 12).
				horse.transform.localPosition = new Vector3(i % 2 * 24 - 12, 0, i / 2 * 24 - 12);
				horse.gameObject.AddComponent<Collider>().radius = 10;
				Add<Animator>("Model", horse.gameObject);
				Horses.Add(horse);
			}
			game.ListHome.Add(home);
		}
		game.UIMove = New("UIMove", null, false);
		// Rows are added under UIWinner, but visibility is set on its hidden ResultPanel parent,
		// which is what Show tests.
		game.UIWinner = New("UIWinner", New("ResultPanel", null, false));
		for (int i = 0; i < 4; i++)
			Add<Text>("Text", Add<Image>("Row" + i, game.UIWinner).gameObject);
		var flags = Add<PlayerUI>("PlayerUI");
		flags.ListFlag = Enumerable.Range(0, 4).Select(i => Add<Image>("Flag" + i, flags.gameObject).gameObject).ToList();
		game.PlayerUI = flags.gameObject;

		var dice = Add<DiceSwipeControl>("DiceTable");
		dice.BanXiNgau = New("BanXiNgau", dice.gameObject);
		dice.Dice1 = Die("Dice1", dice.BanXiNgau);
		dice.Dice2 = Die("Dice2", dice.BanXiNgau);
		dice.Dice1Img = Add<Image>("Dice1Img", null, false).gameObject;
		dice.Dice2Img = Add<Image>("Dice2Img", null, false).gameObject;
		dice.BtnXiNgau = Add<ScaleTarget>("BtnXiNgau", null, false).gameObject;
		// The marker is created under each Finish object, and the list keeps the Finish parents,
		// not the markers.
		dice.ListFinish = Enumerable.Range(1, 4).Select(i => Add<MeshRenderer>("Marker", New("Finish" + i)).transform.parent.gameObject).ToList();

		var effect = Add<EffectStart>("EffectStart");
		var ready = Add<ScaleEffect>("ready", effect.gameObject, false);
		ready.dis = true;
		effect.ready = ready.gameObject;
		effect.go = New("go", effect.gameObject, false);
		Common();
		// The camera's height of 100 becomes the start height of every click ray.
		Add<Camera>("Main Camera").transform.position = new Vector3(300, 100, 300);
	}

	static GameObject Die(string name, GameObject parent) {
		var die = New(name, parent);
		die.AddComponent<Dice>();
		// This Rigidbody gives the die its rolled face by turning it to a random orientation when
		// a force is added.
		die.AddComponent<Rigidbody>();
		die.AddComponent<AudioSource>();
		return die;
	}
}
