// The host's part, what the Unity player does for the game: builds in code the objects that the
// scene and the prefabs hold, with the inspector's field values, runs frames of 1/60 s and turns
// commands on standard input into taps, swipes, keys, collisions and visibility changes.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Length of one frame. Every command moves time on in whole frames of this size, so "wait 0.5"
	/// runs 30 frames.
	/// </summary>
	const float mFrame = 1 / 60f;

	/// <summary>
	/// Builds the world once, then runs standard input line by line until it ends. State carries
	/// over between lines, and a failing command only prints its message, so later lines still run.
	/// </summary>
	public static void Main ()
	{
		Build ();
		string tLine;
		while ((tLine = Console.ReadLine ()) != null) {
			try {
				Run (tLine);
			} catch (Exception e) {
				Console.WriteLine ("error: " + e.Message);
			}
		}
	}

	/// <summary>
	/// The parent is set before the local position, so the coordinates are taken relative to the
	/// parent. A null parent leaves the object at the root.
	/// </summary>
	static GameObject Obj (string _name, GameObject _parent, float _x = 0, float _y = 0, float _z = 0)
	{
		var tObj = new GameObject (_name);
		tObj.transform.parent = _parent?.transform;
		tObj.transform.localPosition = new Vector3 (_x, _y, _z);
		return tObj;
	}

	/// <summary>Sets a field as the inspector would, private [SerializeField] ones too.</summary>
	static void Set (object _target, string _field, object _value)
	{
		// Walks up the base types because reflection on a derived type does not return private
		// fields declared in its bases, such as mTarget and mMessage of DRARIRAButton when the
		// target is a BTNPlay.
		for (var t = _target.GetType (); ; t = t.BaseType) {
			var tField = t.GetField (_field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (tField != null) {
				tField.SetValue (_target, _value);
				return;
			}
		}
	}

	/// <summary>
	/// Makes count sprite slots named name0, name1 and so on, 0.5 apart. With a count of 4 they sit
	/// at local x 0, 0.5, 1 and 1.5.
	/// </summary>
	static SpriteRenderer[] Digits (string _name, GameObject _parent, int _count, float _y = 0) =>
		Enumerable.Range (0, _count).Select (i => Obj (_name + i, _parent, i * 0.5f, _y).AddComponent<SpriteRenderer> ()).ToArray ();

	/// <summary>
	/// The collider lets Tap reach the button. A null target makes DRARIRAButton send the message
	/// to the button's own object.
	/// </summary>
	static T Button<T> (string _name, GameObject _parent, GameObject _target, string _message, float _x, float _y) where T : DRARIRAButton, new ()
	{
		var tObj = Obj (_name, _parent, _x, _y);
		tObj.AddComponent<Collider> ();
		var tButton = tObj.AddComponent<T> ();
		Set (tButton, "mTarget", _target);
		Set (tButton, "mMessage", _message);
		return tButton;
	}

	static void Can (string _name, GameObject _parent, float _x, float _z)
	{
		var tCan = Obj (_name, _parent, _x, 5, _z);
		tCan.AddComponent<Rigidbody> ();
		tCan.AddComponent<Collider> ();
		tCan.AddComponent<canPointsAdder> ();
	}

	/// <summary>
	/// Path markers sit 8 up and at depth 20, the same height and depth as the platform that moves
	/// between them.
	/// </summary>
	static Transform Marker (string _name, GameObject _parent, float _x) => Obj (_name, _parent, _x, 8, 20).AddComponent<Renderer> ().transform;

	/// <summary>Starts an empty engine and builds the scene; prefabs stay under an inactive holder so only their clones run.</summary>
	public static void Build ()
	{
		// Reset comes first, so objects, timers, input and PlayerPrefs from an earlier build are
		// gone.
		Engine.Reset ();
		Application.loadedLevelName = "Level1";
		// Both holders start inactive, so AddComponent wakes nothing while fields are still being
		// set. The scene wakes at the end; the prefab holder never does.
		var tScene = new GameObject ("Scene");
		tScene.SetActive (false);
		var tPrefabs = new GameObject ("Prefabs");
		tPrefabs.SetActive (false);
		// Sprites named 0 to 9, so the sprite at index n shows digit n.
		var tNums = Enumerable.Range (0, 10).Select (i => new Sprite { name = "" + i }).ToArray ();

		var tCam = Obj ("Camera", tScene, 0, 0, -10).AddComponent<Camera> ();
		var tSound = Obj ("Sound", tScene);
		// Eleven sources whose clips are 1 to 11 s long, in that order, so each clip can be told
		// apart by its length.
		for (int i = 0; i < 11; i++) tSound.AddComponent<AudioSource> ().clip = new AudioClip { length = i + 1 };
		tSound.AddComponent<Sound> ();
		Obj ("ScreenShot", tScene).AddComponent<takeScreenShot> ();

		var tTitle = Obj ("WNDTitle", tPrefabs);
		var tModes = Obj ("ModeTween", tTitle, 0, 2).AddComponent<ModeTween> ();
		tModes.casualObj = Obj ("casual", tModes.gameObject, -1);
		tModes.levelObj = Obj ("level", tModes.gameObject, 1);
		Button<BTNPlay> ("Casual", tTitle, null, "ClickCasual", -1, 0);
		Button<BTNPlay> ("Level", tTitle, null, "ClickLevel", 1, 0);
		// The lock sits at the Level button's x and y but 1 unit nearer the camera. While the lock
		// is active, a tap on Level reaches the lock instead, because Tap picks the smallest z (-1
		// before 0).
		var tLock = Obj ("levelModeLock", tTitle, 1, 0, -1);
		tLock.AddComponent<Collider> ();
		tLock.AddComponent<levelModeLock> ();
		Set (Button<BTNRank> ("Rank", tTitle, null, "ClickRank", -1, -2), "mCam", tCam);
		Button<BTNMore> ("More", tTitle, null, "ClickGames", 1, -2);

		var tPlay = Obj ("WNDPlay", tPrefabs);
		var tGame = tPlay.AddComponent<GameController> ();
		var tUI = Obj ("UIControl", tPlay).AddComponent<UIControl> ();
		var tScore = Obj ("ScoreDisplayer", tPlay, 0, 6).AddComponent<ScoreDisplayer> ();
		var tBalls = Obj ("BallCount", tScore.gameObject, -2);
		var tPoints = Obj ("PointCount", tScore.gameObject, 1);
		Set (tScore, "mBallCount", tBalls);
		Set (tScore, "mGoalCount", tPoints);
		Set (tScore, "mSrcNums", tNums);
		Set (tScore, "mBallNums", Digits ("Ball", tBalls, 2));
		Set (tScore, "mGoalNums", Digits ("Point", tPoints, 4));
		tUI.inGameScore = tScore.gameObject;
		Set (tGame, "mScoreDisplayer", tScore);
		Set (tGame, "mUIControl", tUI);

		// The result panel starts hidden and is filled in through the fields below.
		var tResult = Obj ("Result", tPlay, 0, 1, -2).AddComponent<Result> ();
		tResult.gameObject.SetActive (false);
		Set (tResult, "mSrcNums", tNums);
		Set (tResult, "mScoreNums", Digits ("Score", tResult.gameObject, 4));
		Set (tResult, "mBestNums", Digits ("Best", tResult.gameObject, 4, -1));
		Button<BTNRetry> ("Retry", tResult.gameObject, null, "ClickRetry", -1, -3);
		Button<DRARIRAButton> ("Facebook", tResult.gameObject, tResult.gameObject, "ClickFacebook", 1, -3);
		Set (tUI, "mResult", tResult);

		Button<DRARIRAButton> ("Pause", tPlay, tUI.gameObject, "showPauseBoard", 2, 7);
		tUI.pauseBoard = Obj ("PauseBoard", tPlay, 4);
		Button<DRARIRAButton> ("Resume", tUI.pauseBoard, tUI.gameObject, "hidePauseBoard", 0, 0);
		tUI.fullBlackTransBackGround = Obj ("BlackBackground", tPlay, 0, 0, 1);
		tUI.fullBlackTransBackGround.SetActive (false);

		tUI.leveScoreCard = Obj ("LevelScoreCard", tPlay, 0, 12);
		var tStars = tUI.displaystars = tUI.leveScoreCard.AddComponent<starDisplayController> ();
		tStars.starObjs = new[] { Obj ("Star1", tUI.leveScoreCard, -1, 1), Obj ("Star2", tUI.leveScoreCard, 0, 1), Obj ("Star3", tUI.leveScoreCard, 1, 1) };
		tStars.originalScale = new Vector3[3];
		tUI.LevelRankStatus = Obj ("LevelRankStatus", tUI.leveScoreCard).AddComponent<TextMesh> ();
		tUI.LevelRankStatus.gameObject.SetActive (false);
		tUI.ButtonGroup_levelMode = Obj ("LevelButtons", tUI.leveScoreCard, 0, -6);
		Button<BTNRetry> ("LevelRetry", tUI.ButtonGroup_levelMode, null, "ClickRetry", 0, 0);
		// The tutorial is built under the inactive prefab holder, so this copy never wakes.
		// UIControl gets only the reference.
		tUI.tutorialObject = Obj ("Tutorial", tPrefabs).AddComponent<TutorialDestroy> ().gameObject;

		var tMessage = Obj ("messageDisplayer", tPlay, 0, 3).AddComponent<messageDisplayer> ();
		tMessage.gameObject.SetActive (false);
		tMessage.sliderParent = Obj ("Slider", tMessage.gameObject).transform;
		tMessage.messageDisplayerTextMesh = Obj ("Message", tMessage.sliderParent.gameObject).AddComponent<TextMesh> ();
		tMessage.messageDisplayerShadowTextMesh = Obj ("MessageShadow", tMessage.sliderParent.gameObject).AddComponent<TextMesh> ();
		tMessage.tweenStartPosition = new Vector3 (-8, 0, 0);
		tMessage.tweenEndPosition = new Vector3 (8, 0, 0);
		Set (tGame, "mMessageDisplayer", tMessage.gameObject);

		// Cans 1 to 3 land at x -1, 0 and 1, each at y 5 and depth 20.
		for (int i = 1; i <= 3; i++) Can ("can" + i, tPlay, i - 2, 20);
		var tPlatform = Obj ("platfrom", tPlay, -3, 8, 20).AddComponent<lineMover> ();
		tPlatform.speed = 2;
		tPlatform.targets = new[] { Marker ("Target1", tPlay, -3), Marker ("Target2", tPlay, 3) };
		// can4 is a child of the platform at local (0, 5, 0). It starts at world (-3, 13, 20) and
		// moves with the platform, because a child's position adds the parent's.
		Can ("can4", tPlatform.gameObject, 0, 0);
		Obj ("wall", tPlay, 0, 5, 25).AddComponent<shakeCamera> ().gameObject.AddComponent<Collider> ();
		Obj ("floor", tPlay, 0, 0, 20).AddComponent<Collider> ();
		var tSide = Obj ("SideObj", tPlay, 6, 5, 20);
		tSide.tag = "SideObj";
		tSide.AddComponent<Collider> ();
		Obj ("Background", tPlay, 0, 0, 30).AddComponent<Renderer> ().gameObject.AddComponent<ScrollingUVs> ();
		var tFan = Obj ("fan", tPlay, 4, 8, 20);
		tFan.AddComponent<Collider> ();
		tFan.AddComponent<simpleRotate> ().speed = 90;
		var tSign = Obj ("sign", tPlay, -4, 8, 20);
		tSign.AddComponent<Animation> ();
		var tSlow = tSign.AddComponent<slowAnimationSpeed> ();
		tSlow.animName = "swing";
		tSlow.speed = 0.5f;
		Obj ("xtraPopUp", tPlay, 0, 3, -1).AddComponent<Renderer> ().gameObject.AddComponent<xtraPopUp> ();

		// GameController clones this prefab for each ball. The clone goes live because only the
		// holder is inactive, not Ball itself.
		var tBall = Obj ("Ball", tPrefabs);
		tBall.AddComponent<Renderer> ();
		tBall.AddComponent<Rigidbody> ();
		tBall.AddComponent<AudioSource> ();
		tBall.AddComponent<Collider> ();
		var tGrow = tBall.AddComponent<ballScale> ();
		tGrow.ballOriginalScale = 1;
		tGrow.ballStartPosition = new Vector3 (0, -3, 5);
		tBall.AddComponent<BallControl> ();
		var tMover = tBall.AddComponent<ballMover> ();
		tMover.speed = 2;
		tMover.targetPosition = new Vector3 (0, 5, 20);
		tMover.normalBallMaterial = new Material { name = "normal" };
		tMover.forceBallMaterial = new Material { name = "force" };
		tMover.Rotar = Obj ("Rotar", tBall);
		Set (tGame, "mBallPrefab", tBall);

		// App is added last, so at activation its Awake runs after those of Camera, Sound and
		// ScreenShot; waking follows child order.
		var tApp = Obj ("App", tScene).AddComponent<App> ();
		Set (tApp, "mWNDTitle", tTitle);
		Set (tApp, "mWNDPlay", tPlay);
		// Activating the scene runs Awake and OnEnable through the whole tree, now that every
		// field is set. Start waits for the first Step.
		tScene.SetActive (true);
	}

	/// <summary>Runs one command: wait S, click NAME, swipe X0 Y0 X1 Y1 [S], key K, hit A B, out A, show.</summary>
	public static void Run (string _line)
	{
		// Empty entries are dropped, so runs of spaces are fine and a blank line does nothing.
		var a = _line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return;
		switch (a[0]) {
		case "wait":
			// Returns early because Wait already stepped, so no extra frame follows.
			Wait (float.Parse (a[1]));
			return;
		case "click":
			Tap (Find (a[1]));
			break;
		case "swipe":
			// The pointer is pressed at the start point for one frame so GetKeyDown is seen, held
			// for the wait, then released; the release frame is the Step at the end. Example:
			// "swipe 240 100 240 500" with the default 0.2 s gives a distance of 400 over a height
			// of 800, which is 0.5. Press to release takes 13 frames, about 0.217 s, so
			// BallControl gets a velocity near 2.3.
			Input.mousePosition = new Vector3 (float.Parse (a[1]), float.Parse (a[2]), 0);
			Input.keysDown.Add (KeyCode.Mouse0);
			Engine.Step (mFrame);
			Wait (a.Length > 5 ? float.Parse (a[5]) : 0.2f);
			Input.mousePosition = new Vector3 (float.Parse (a[3]), float.Parse (a[4]), 0);
			Input.keysUp.Add (KeyCode.Mouse0);
			break;
		case "key":
			// The name must match a KeyCode member (G or Mouse0 here). Anything else throws, and
			// Main prints the error.
			Input.keysDown.Add (Enum.Parse<KeyCode> (a[1]));
			break;
		case "hit":
			// The second object becomes the collision's other side, as if the first had struck it.
			Find (a[1]).SendMessage ("OnCollisionEnter", new Collision (Find (a[2])), SendMessageOptions.DontRequireReceiver);
			break;
		case "out":
			Find (a[1]).SendMessage ("OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
			break;
		case "show":
			Show ();
			return;
		default:
			Console.WriteLine ("unknown command: " + _line);
			return;
		}
		// One frame lets the message or input take effect. Step clears the key sets at its end, so
		// a key counts for this frame only.
		Engine.Step (mFrame);
	}

	static void Wait (float _seconds)
	{
		// The frame count is the rounded quotient: 1 s gives 60 frames, 0.01 s gives round(0.6) =
		// 1, and 0.005 s gives none.
		for (int i = 0; i < Math.Round (_seconds / mFrame); i++) Engine.Step (mFrame);
	}

	/// <summary>
	/// Only active objects are found, and when names repeat, the first in creation order wins.
	/// </summary>
	static GameObject Find (string _name) => GameObject.Find (_name) ?? throw new ArgumentException ("no active object " + _name);

	/// <summary>A tap goes to the front-most collider at the object's place, as a touch would.</summary>
	static void Tap (GameObject _target)
	{
		// The candidates are the target itself plus every active object with an enabled collider
		// at exactly the same world x and y. The one with the smallest z, nearest the camera at
		// -10, gets OnMouseUpAsButton; an inactive or disabled cover lets the tap fall through to
		// the target.
		var tPos = _target.transform.position;
		Engine.objects.Where (g => g == _target || g.activeInHierarchy && g.GetComponent<Collider> () is Collider c && c.enabled && g.transform.position.x == tPos.x && g.transform.position.y == tPos.y)
			.OrderBy (g => g.transform.position.z).First ().SendMessage ("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
	}

	static void Show ()
	{
		// Lists active objects in creation order with world position, local scale and, where
		// present, the sprite name and text.
		foreach (var g in Engine.objects.Where (g => g.activeInHierarchy)) {
			var tSprite = g.GetComponent<SpriteRenderer> ()?.sprite;
			var tText = g.GetComponent<TextMesh> ()?.text;
			Console.WriteLine ($"{g.name} {g.transform.position} scale {g.transform.localScale}" + (tSprite ? " sprite " + tSprite.name : "") + (tText != null ? $" text \"{tText}\"" : ""));
		}
		// The saved ints are printed in the dictionary's order, after the objects.
		Console.WriteLine ("PlayerPrefs " + string.Join (", ", PlayerPrefs.all.Select (p => p.Key + "=" + p.Value)));
	}
}
