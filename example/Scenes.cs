/*
 * Builds the two scenes in code and registers their builders with Engine, which runs one at each
 * load. Each builder makes game objects, fills the game's scripts' fields, then hides what must
 * start hidden. An inactive object stays in the scene but is not awoken, updated or found until it
 * is activated. Objects passed to Engine.prefab leave the scene and are only copied later, with
 * their references and listeners turned to point at the copy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The game's two scenes, built in code as Unity would load them from their scene files.
public static class Scenes
{
	public static void register ()
	{
		Engine.register ("Main", main);
		Engine.register ("GamePlay", gamePlay);
	}

	/// <summary>
	/// A child is attached with worldPositionStays false, so it keeps its local position, the
	/// origin, under the parent.
	/// </summary>
	static GameObject make (string name, GameObject parent, params Type[] types)
	{
		var obj = new GameObject (name, types);
		if (parent != null)
			obj.transform.SetParent (parent.transform, false);
		return obj;
	}

	static Text text (string name, GameObject parent)
	{
		return make (name, parent, typeof (Text)).GetComponent<Text> ();
	}

	static Button button (string name, GameObject parent, UnityEngine.Events.UnityAction click)
	{
		var button = make (name, parent, typeof (Button)).GetComponent<Button> ();
		button.onClick.AddListener (click);
		return button;
	}

	static AudioClip clip (string name)
	{
		// A clip carries only its name, which is printed when it plays.
		return new AudioClip { name = name };
	}

	static void camera ()
	{
		// Camera.main looks the camera up by this tag.
		make ("Main Camera", null, typeof (Camera)).tag = "MainCamera";
	}

	static void main ()
	{
		camera ();
		var game = make ("GameController", null, typeof (CheckDailyBonuns), typeof (GameController));
		var dailyBonus = make ("DailyBonus", null, typeof (DailyBonusUiController));
		game.GetComponent<CheckDailyBonuns> ().DailyBonus = dailyBonus;
		var daily = dailyBonus.GetComponent<DailyBonusUiController> ();
		daily.RewardImages = new List<Button> ();
		daily.RewardAmount = new List<int> { 100, 200, 300, 400, 500, 750, 1000 };
		for (int day = 1; day <= 7; day++) {
			// Binds RewardCollected_Day1 to Day1, and so on to Day7, by method name on the
			// controller; creating the delegate throws if one of these names is missing.
			var dayButton = button ("Day" + day, dailyBonus, (UnityEngine.Events.UnityAction)Delegate.CreateDelegate (typeof (UnityEngine.Events.UnityAction), daily, "RewardCollected_Day" + day));
			make ("Tick" + day, dayButton.gameObject, typeof (Image)).SetActive (false);
			text ("Amount" + day, dayButton.gameObject);
			daily.RewardImages.Add (dayButton);
		}
		daily.CoinsEffect = Engine.prefab (new GameObject ("CoinsEffect"));
		daily.CoinSound = clip ("coins");
		button ("Close", dailyBonus, daily.ClosePress);
		// The panel starts inactive, so its Day and Close buttons can't be clicked by name until
		// it is activated.
		dailyBonus.SetActive (false);

		var messages = make ("MessageBox", null, typeof (MessageBoxSady)).GetComponent<MessageBoxSady> ();
		messages.messageBox = make ("Box", messages.gameObject, typeof (AudioSource));
		messages.messageBox.GetComponent<AudioSource> ().clip = clip ("typing");
		messages.messageBoxText = text ("Message", messages.messageBox);
		messages.message = "Welcome, sniper.";
		messages.messageBox.SetActive (false);
		button ("Talk", messages.gameObject, messages.InteractEvent);

		var moreGames = make ("MoreGames", null, typeof (CanvasGroup), typeof (MoreGames_Exit));
		var exit = moreGames.GetComponent<MoreGames_Exit> ();
		// Index 0 is the exit menu, starting inactive, and index 1 the exit dialog, starting at
		// scale zero.
		exit.OtherObjs = new[] { make ("ExitMenu", null), make ("ExitDialog", null, typeof (RectTransform)) };
		exit.OtherObjs [0].SetActive (false);
		exit.OtherObjs [1].transform.localScale = new Vector3 (0, 0, 0);
		button ("Exit", moreGames, exit.Destroy_this);
	}

	static void gamePlay ()
	{
		camera ();
		var player = make ("Player", null);
		player.tag = "Player";
		make ("Analytics", null, typeof (GoogleAnalyticsV4));
		var gp = make ("GamePlay", null, typeof (GamePlayController), typeof (AudioSource)).GetComponent<GamePlayController> ();
		gp.Musics = gp.GetComponent<AudioSource> ();
		gp.Musics.clip = clip ("music");
		gp.click = clip ("click");
		gp.CanvasObj = make ("Canvas", null, typeof (Canvas));
		gp.blacky = make ("Blacky", gp.CanvasObj, typeof (Image)).GetComponent<Image> ();
		gp.GameTimerTxt = text ("Timer", gp.CanvasObj);
		gp.hitText = text ("Hit", gp.CanvasObj);
		gp.targetText = text ("Target", gp.CanvasObj);
		gp.progressTxt = text ("Progress", gp.CanvasObj);
		gp.scoreTxt = text ("Score", gp.CanvasObj);
		gp.ControllerObj = make ("Controls", gp.CanvasObj);
		button ("Pause", gp.ControllerObj, () => gp.Hud ("pause"));

		var popUp = make ("PopUp", null, typeof (PopUp)).GetComponent<PopUp> ();
		popUp.titleText = text ("Title", popUp.gameObject);
		popUp.messageText = text ("Text", popUp.gameObject);
		// buttonText is the Text on the OK button's Label child, not on the pop-up itself.
		popUp.buttonText = text ("Label", button ("OK", popUp.gameObject, popUp.closePopUp).gameObject);
		// Engine.prefab removes the pop-up and its children from the scene; the OK button's
		// listener, bound to this PopUp, is turned to the copy's PopUp when the prefab is
		// instantiated.
		gp.PopObj = Engine.prefab (popUp.gameObject);
		gp.LoadingObj = Engine.prefab (make ("Loading", null, typeof (Loading)));
		var menu = make ("PauseMenu", null);
		button ("Replay", menu, () => gp.pauseButtonsAction ("replay"));
		button ("MainMenu", menu, () => gp.pauseButtonsAction ("main"));
		// The captured menu belongs to the prefab; when the prefab is copied, the closure is
		// cloned and its menu field remapped, so Resume destroys the copy it sits in, while gp,
		// not part of the prefab, stays the scene's controller.
		button ("Resume", menu, () => {
			gp.setPauseStatus (false);
			UnityEngine.Object.Destroy (menu);
		});
		gp.pauseMenu = Engine.prefab (menu);

		var bullet = Engine.prefab (new GameObject ("Bullet"));
		var first = make ("Level1", null);
		enemy (first, SniperEnemies.Enemies.Chief, SniperEnemies.Behave.STANDING, new Vector3 (0, 0, 40), bullet);
		enemy (first, SniperEnemies.Enemies.Soldier, SniperEnemies.Behave.WALKING, new Vector3 (20, 0, 50), bullet);
		enemy (first, SniperEnemies.Enemies.Ranger, SniperEnemies.Behave.AIMING_RANDOM, new Vector3 (-20, 5, 60), bullet);
		var second = make ("Level2", null);
		var truck = make ("Truck", second, typeof (hoMove));
		truck.transform.position = new Vector3 (30, 0, 80);
		// TruckStop stays at Level2's origin, and TruckStart is moved to the truck's starting
		// point, (30, 0, 80).
		truck.GetComponent<hoMove> ().waypoints = new[] { make ("TruckStop", second).transform, make ("TruckStart", second).transform };
		truck.GetComponent<hoMove> ().waypoints [1].position = truck.transform.position;
		// An enemy on the truck gets no iMove of its own; its local position (0, 2, 0) puts it at
		// (30, 2, 80), and it moves with the truck.
		enemy (truck, SniperEnemies.Enemies.Commandor, SniperEnemies.Behave.AIMING_WALKING_PLAYER, new Vector3 (0, 2, 0), bullet);
		enemy (second, SniperEnemies.Enemies.Soldier, SniperEnemies.Behave.AIMING_PLAYER, new Vector3 (-10, 0, 70), bullet);
		enemy (second, SniperEnemies.Enemies.Chief, SniperEnemies.Behave.AIMING_RANDOM, new Vector3 (10, 8, 90), bullet);
		gp.Levels = new[] { first, second };
		// Both levels start inactive, so none of their enemies is awoken or updated until a level
		// is activated.
		first.SetActive (false);
		second.SetActive (false);
	}

	static void enemy (GameObject parent, SniperEnemies.Enemies type, SniperEnemies.Behave behave, Vector3 position, GameObject bullet)
	{
		var obj = make (type.ToString (), parent, typeof (Animator), typeof (AudioSource), typeof (SniperEnemies));
		obj.transform.localPosition = position;
		var enemy = obj.GetComponent<SniperEnemies> ();
		enemy.TypeOfEnemies = type;
		enemy.CurrentBehave = behave;
		// The name takes an s, so a Chief's MyName is "Chiefs".
		enemy.MyName = type + "s";
		// An enemy not on a hoMove gets an iMove between two waypoints made under its parent: Stop
		// 15 units along x from the enemy and Start at its place. A Soldier at (20, 0, 50) in
		// Level1 gets Stop (35, 0, 50) and Start (20, 0, 50).
		if (parent.GetComponent<hoMove> () == null) {
			var mover = obj.AddComponent<iMove> ();
			mover.waypoints = new[] { make (type + "Stop", parent).transform, make (type + "Start", parent).transform };
			mover.waypoints [0].position = obj.transform.position + new Vector3 (15, 0, 0);
			mover.waypoints [1].position = obj.transform.position;
		}
		var canvas = make ("Health", obj, typeof (Canvas));
		enemy.HealthBar = make ("HealthBar", canvas, typeof (Image)).GetComponent<Image> ();
		enemy.mainTargetPointer = make ("TargetPointer", canvas, typeof (Image)).GetComponent<Image> ();
		enemy.gun = make ("Gun", obj, typeof (MeshRenderer));
		enemy.bullet = bullet;
		enemy.bulletSpawnPoint = enemy.gun.transform;
		enemy.FireSound = new[] { clip ("shot"), clip ("shot echo") };
		enemy.StandingAnim = new[] { 0.1f, 0.7f };
		enemy.aimingX = 30;
		enemy.aimingY = 20;
		enemy.score = 100;
		enemy.cashReward = 50;
	}
}
