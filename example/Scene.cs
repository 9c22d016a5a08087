// The start: does the engine's part that the Unity editor and player would do, and nothing more. It
// builds the scene in code, runs frames, and feeds the commands typed on standard input in as input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scene
{
	private static readonly List<GameObject> roots = new List<GameObject>();

	public static void Main()
	{
		Build();
		Show();
		for (string line; (line = Console.ReadLine()) != null;)
		{
			if (line.Trim().Length == 0 || line.StartsWith("#"))
				continue;
			Console.WriteLine("> " + line);
			try
			{
				Do(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("  " + e.Message);
			}
			Show();
		}
	}

	/// <summary>Commands, one a line, in screen pixels (0 0 is the bottom left of 960 x 640).</summary>
	public static void Do(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float N(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
		switch (w[0])
		{
			case "click": Drag(N(1), N(2), N(1), N(2)); break;
			case "drag": Drag(N(1), N(2), N(3), N(4)); break;
			case "wait": Engine.Run(N(1)); break;
			case "send":
				// An NGUI button: a message to the named object.
				GameObject target = GameObject.Find(w[1]);
				if (w.Length > 3)
					target.SendMessage(w[2], bool.TryParse(w[3], out bool b) ? b : (object)int.Parse(w[3]));
				else
					target.SendMessage(w[2]);
				Engine.Frame();
				break;
			default: Console.WriteLine("  commands: click X Y | drag X1 Y1 X2 Y2 | wait SECONDS | send OBJECT METHOD [ARG]"); break;
		}
	}

	private static void Drag(float x1, float y1, float x2, float y2)
	{
		Input.Press(x1, y1);
		Engine.Frame();
		Input.Move(x2, y2);
		Engine.Frame();
		Input.Release(x2, y2);
		Engine.Frame();
	}

	/// <summary>Prints the texts on screen, with where they stand in screen pixels.</summary>
	public static void Show()
	{
		foreach (TextMesh t in Object.FindObjectsOfType(typeof(TextMesh)).Cast<TextMesh>())
		{
			TweenAlpha fade = t.GetComponent<TweenAlpha>();
			if (t.text.Length == 0 || fade != null && fade.value == 0)
				continue;
			Vector3 p = Camera.main.WorldToScreenPoint(t.transform.position);
			Console.WriteLine($"  {t.name} at {p.x:0} {p.y:0}: {t.text}");
		}
	}

	/// <summary>What the Unity editor would hold: a new start with the whole scene, after one frame.</summary>
	public static void Build()
	{
		Engine.Reset();
		roots.Clear();

		// The main camera: 10 pixels a world unit, the board from (-48, -32) to (48, 32).
		GameObject cam = Obj("Main_Camera", null, "MainCamera", 0, 0);
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>().orthographicSize = 32;
		cam.AddComponent<AudioSource>();
		SoundManager sound = cam.AddComponent<SoundManager>();
		foreach (var clip in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			clip.SetValue(sound, new AudioClip(clip.Name));
		MainScript main = cam.AddComponent<MainScript>();
		main.soundManagerScriptRef = sound;

		Obj("AdmobAdListener").AddComponent<AdmobAdListener>();

		GameObject hud = Obj("HUD");
		GameObject blast = Sprite(Button(hud, "Blast_Button", "BLAST", 8, PlaceObject.OBJECT_POSITION.BOTTOM_RIGHT));
		blast.AddComponent<SortingOfSpritesReal>().sortingOrder = 10;
		Button(hud, "Back_Button", "BACK", 6, PlaceObject.OBJECT_POSITION.TOP_LEFT);
		main.replayButton = Button(hud, "Replay_Button", "REPLAY", 6, PlaceObject.OBJECT_POSITION.TOP_RIGHT);
		main.replayButton.AddComponent<TweenScale>().to = new Vector3(1.3f, 1.3f, 1);
		GameObject icon = Box(Obj("Bomb_Icon", hud), 4, 4);
		icon.AddComponent<PlaceObject>().objectPosition = PlaceObject.OBJECT_POSITION.BOTTOM_LEFT;
		GameObject bombsLeft = Text(Box(Obj("Num_Of_Bombs", hud), 6, 4), "");
		bombsLeft.AddComponent<Sorting>().sortingOrder = 5;
		PlaceObject beside = bombsLeft.AddComponent<PlaceObject>();
		beside.objectPosition = PlaceObject.OBJECT_POSITION.RIGHT_SIDE;
		beside.targetObject = icon;
		GameObject forStar = Text(Obj("Bombs_For_Star", hud, x: -10, y: 28), "");
		Text(Obj("Bombs_For_Star_Shadow", hud), "").AddComponent<ScriptForTextBombForStar>().parentOfThis = forStar;

		GameObject bomb = Prefab(Sprite(Box(Obj("Bomb", null, "Bomb"), 2, 2)));
		bomb.GetComponent<BoxCollider>().isTrigger = true;
		bomb.AddComponent<Bomb_Script>();
		Particles(bomb, "Bomb_Sparks").AddComponent<SortingSprite>().sortingOrder = 15;
		main.bombPrefab = bomb;
		GameObject flash = Prefab(Obj("Camera_Flash"));
		flash.AddComponent<SpriteRenderer>();

		UIManager manager = Obj("UIManager").AddComponent<UIManager>();
		manager.mainScriptRef = main;
		manager.soundManagerScriptRef = sound;
		manager.levelSelectionScreen = Text(Obj("Level_Selection"), "Choose a level: send UIManager loadLevel N");
		manager.levelSelectionScreen.AddComponent<ShowText>();
		manager.levelCompleteScreen = Text(Obj("Level_Complete"), "LEVEL COMPLETE");
		manager.star = Text(Obj("Star", manager.levelCompleteScreen, y: -4), "* STAR *");
		manager.levelFailedScreen = Text(Obj("Level_Failed"), "LEVEL FAILED");
		manager.totalBombs = new[] { 3, 5 };
		manager.bombsForStar = new[] { 2, 4 };

		// Level 1: a creature at each end of the platform, the fire one on an ice block.
		GameObject level1 = Level("Level1");
		Creature<RandomThoughtsPlayerMileyCirus>(level1, "Player", "Player", -13, -7);
		Particles(Creature<RandomThoughtsFire>(level1, "Fire", "Fire", 13, -3), "Fire_Sparks").AddComponent<Sorting1>().sortingOrder = 3;
		GameObject ice = Box(Obj("Ice", level1, x: 13, y: -7), 4, 4);
		ice.AddComponent<tk2dSpriteAnimator>().clips = new[] { new tk2dSpriteAnimationClip { name = "Ice_Animation", length = 1 } };
		ice.AddComponent<Ice_Script>();
		GameObject hint = Text(Obj("Hint", level1, y: 20), "Click to drop a bomb, then press BLAST");
		hint.AddComponent<TweenAlpha>().enabled = false;
		hint.AddComponent<ChangeAlphaAfterSomeTime>().timeAfterWhichAlphaBecomeZero = 5;

		// Level 2: two ledges above the platform, the main player at its right end.
		GameObject level2 = Level("Level2");
		Box(Obj("Ledge_Left", level2, x: -30, y: 10), 20, 2);
		Box(Obj("Ledge_Right", level2, x: 30, y: 10), 20, 2);
		Creature<RandomThoughtsAntiGravityNickieMinaj>(level2, "Heavy_Player", "HeavyPlayer", -13, -7);
		Creature<RandomThoughtsBumpy>(level2, "Bumpy", "Bumpy", -22, 13);
		Creature<RandomThoughtsCameraMan>(level2, "Camera_Man", "Player", 22, 13).GetComponent<RandomThoughtsCameraMan>().flashObject = flash;
		Creature<RandomThoughtsAntiGravityKK>(level2, "Anti_Gravity", "AnityGravityPlayer", 0, 15).rigidbody.useGravity = false;
		Box(Obj("Main_Player", level2, "Main_Player", 13, -7), 4, 4, true).AddComponent<Game_Object_Script>();
		manager.levels = new[] { level1, level2 };

		foreach (GameObject root in roots)
			root.SetActive(true);
		Engine.Frame();
	}

	/// <summary>A new object; one without a parent waits inactive until the whole scene is built.</summary>
	private static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", float x = 0, float y = 0)
	{
		var g = new GameObject(name) { tag = tag };
		if (parent == null)
		{
			g.SetActive(false);
			roots.Add(g);
		}
		else
			g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	/// <summary>An inactive object plays the part of a prefab asset.</summary>
	private static GameObject Prefab(GameObject g)
	{
		roots.Remove(g);
		return g;
	}

	private static GameObject Box(GameObject g, float width, float height, bool body = false)
	{
		g.AddComponent<BoxCollider>().size = new Vector3(width, height, 1);
		if (body)
			g.AddComponent<Rigidbody>();
		return g;
	}

	private static GameObject Text(GameObject g, string text)
	{
		g.AddComponent<TextMesh>().text = text;
		g.AddComponent<Renderer>();
		return g;
	}

	private static GameObject Sprite(GameObject g)
	{
		g.AddComponent<tk2dSprite>();
		g.AddComponent<Renderer>();
		return g;
	}

	private static GameObject Particles(GameObject parent, string name)
	{
		GameObject g = Obj(name, parent);
		g.AddComponent<ParticleSystem>();
		g.AddComponent<Renderer>();
		return g;
	}

	private static GameObject Button(GameObject hud, string name, string label, float width, PlaceObject.OBJECT_POSITION corner)
	{
		GameObject g = Box(Obj(name, hud, name), width, 4);
		g.AddComponent<PlaceObject>().objectPosition = corner;
		Text(Obj(name + "_Label", g), label);
		return g;
	}

	/// <summary>A level root tagged Scene, with its platform and the boundaries that take the creatures off.</summary>
	private static GameObject Level(string name)
	{
		GameObject level = Prefab(Obj(name, null, "Scene"));
		Box(Obj("Platform", level, y: -10), 30, 2);
		Box(Obj("Bottom_Boundry", level, "Bottom_Boundry", 0, -31), 400, 2);
		Box(Obj("Top_Boundry", level, "Top_Boundry", 0, 31), 400, 2);
		return level;
	}

	/// <summary>A creature with its rigidbody, its Game_Object_Script, and its thoughts with their bubble.</summary>
	private static GameObject Creature<T>(GameObject level, string name, string tag, float x, float y) where T : MonoBehaviour, new()
	{
		GameObject c = Box(Obj(name, level, tag, x, y), 4, 4, true);
		c.AddComponent<Game_Object_Script>();
		GameObject bubble = Obj(name + "_Thought", c);
		dynamic thoughts = c.AddComponent<T>();
		thoughts.randomDialogueBox = bubble;
		thoughts.text1 = Text(Obj(name + "_Line1", bubble), "");
		thoughts.text2 = Text(Obj(name + "_Line2", bubble, y: -2), "");
		return c;
	}
}
