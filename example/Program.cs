// The host's part: builds the scene as the game's scene would, plays frames of the stand-in engine
// and takes typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// One controller for each CurrentCar value, in enum order; the tests and the hit command take
	/// index 0 as the left car and 1 as the right.
	/// </summary>
	public static CarController[] cars;
	static readonly List<GameObject> live = new List<GameObject>();

	// Prefabs are inactive, as assets are outside the scene.
	static GameObject Prefab(string name, string tag = "Untagged")
	{
		// The prefab is set inactive, so Engine.Frame never sends it messages and every copy made
		// from it starts inactive until something activates it.
		GameObject prefab = new GameObject(name);
		prefab.tag = tag;
		prefab.SetActive(false);
		return prefab;
	}

	public static void BuildScene(bool mobile)
	{
		new GameObject("GameManager").AddComponent<GameManager>();
		new GameObject("ObjectPool").AddComponent<ObjectPool>();
		// There are eight prefabs, taken colour by colour in Red, Blue, Green, Yellow order. Each
		// square sits at an even index and its circle at the next, so p[0] is RedSquare and p[7]
		// is YellowCircle, which the spawner fields below rely on.
		GameObject[] p = new[] { "Red", "Blue", "Green", "Yellow" }.SelectMany(c => new[] { Prefab(c + "Square", "Obstacle"), Prefab(c + "Circle", "ScoreCircle") }).ToArray();
		foreach (GameObject prefab in p)
			prefab.AddComponent<Collider2D>();
		cars = Enum.GetValues<CarController.CurrentCar>().Select(side =>
		{
			// Lanes are one unit either side of the car's start, so the left car at -2 moves
			// between -3 and -1.
			float x = side == CarController.CurrentCar.LEFT_SIDE_CAR ? -2 : 2;
			GameObject g = new GameObject(side.ToString());
			g.transform.position = new Vector3(x, -4, 0);
			g.AddComponent<UISprite>();
			TweenScale tween = g.AddComponent<TweenScale>();
			tween.to = new Vector3(1.2f, 1.2f, 1);
			tween.duration = 0.2f;
			g.AddComponent<CarEffect>().effects = new[] { Prefab("PickupEffect"), Prefab("LaneEffect") };
			CarController car = g.AddComponent<CarController>();
			car.carSide = side;
			car.endPosleftSide = new Vector3(x - 1, 0, 0);
			car.endPosRightSide = new Vector3(x + 1, 0, 0);
			// i / 3 picks the colour, so indices 0-2 are Yellow, 3-5 Blue, 6-8 Green and 9-11 Red.
			// For example, i = 4 gives "BlueCar4".
			car.ListcarSpritesName = Enumerable.Range(0, 12).Select(i => new[] { "Yellow", "Blue", "Green", "Red" }[i / 3] + "Car" + i).ToList();
			car.explosion = Prefab("Explosion");
			car.isMobile = mobile;
			return car;
		}).ToArray();
		foreach (Spawner.SpawnerType type in Enum.GetValues<Spawner.SpawnerType>())
		{
			Spawner s = new GameObject(type.ToString()).AddComponent<Spawner>();
			s.spawnerSide = type;
			s.spawPosition = s.transform;
			// An enum member numbered 0 stands at x -3, 1 at -1, 2 at 1 and 3 at 3, all at height
			// 6.
			s.transform.position = new Vector3(2 * (int)type - 3, 6, 0);
			s.maxTime = 2;
			s.redSquare = p[0];
			s.redCircle = p[1];
			s.blueSquare = p[2];
			s.blueCircle = p[3];
			s.greenSquare = p[4];
			s.greenCircle = p[5];
			s.yellowSquare = p[6];
			s.yellowCirle = p[7];
		}
		// One frame runs every Awake, so GameManager.Instance and ObjectPool.current are set
		// before any command uses them.
		Frame();
	}

	static void Frame()
	{
		Engine.Frame();
		Track();
	}

	// Keeps the active spawned objects, oldest first.
	static void Track()
	{
		// Deactivated clones drop out first, then clones that became active are appended, which
		// keeps the list in activation order.
		live.RemoveAll(g => !g.activeSelf);
		live.AddRange(Engine.scene.Where(g => g.activeSelf && g.name.EndsWith("(Clone)") && !live.Contains(g)));
	}

	public static void Main(string[] args)
	{
		// Passing "touch" as the first argument makes the cars read touches instead of the mouse.
		BuildScene(args.Length > 0 && args[0] == "touch");
		for (string line; (line = Console.ReadLine()) != null; )
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// The scene size before the command; the status line lists everything created after
			// this index.
			int made = Engine.scene.Count;
			float number = 0;
			if (w.Length == 1 && w[0] == "play")
				GameManager.Instance.PlayGame();
			else if (w.Length == 2 && w[0] == "tap" && float.TryParse(w[1], out number))
			{
				// The press is set both as a touch and as mouse button 0, so either input mode
				// sees it. It lasts exactly one frame before being cleared.
				Input.touches = new[] { new Touch { position = new Vector3(number, 0, 0), phase = TouchPhase.Began } };
				Input.mousePosition = new Vector3(number, 0, 0);
				Input.mouseButtons[0] = true;
				Frame();
				Input.touches = new Touch[0];
				Input.mouseButtons[0] = false;
			}
			else if (w.Length == 2 && w[0] == "wait" && float.TryParse(w[1], out number))
				for (int n = (int)Math.Round(number / 0.02f); n > 0; n--)
					Frame();
			else if (w.Length == 3 && w[0] == "hit" && (w[1] == "left" || w[1] == "right"))
			{
				// The oldest active clone with that tag is picked.
				GameObject obj = live.FirstOrDefault(g => g.tag == w[2]);
				if (obj == null)
					Console.WriteLine("no active " + w[2]);
				else
					cars[w[1] == "left" ? 0 : 1].SendMessage("OnTriggerEnter2D", obj.GetComponent<Collider2D>());
				// Tracking runs again because the hit may have deactivated the object.
				Track();
			}
			else
			{
				Console.WriteLine("commands: play | tap X | wait S | hit left|right TAG");
				// An unknown command prints the usage and skips the status line.
				continue;
			}
			GameManager gm = GameManager.Instance;
			Console.WriteLine($"{GameManager.GameState} score {gm.score} crash {gm.isCarCrash}" + string.Concat(cars.Select(c =>
				$" | {c.carSide} {c.GetComponent<UISprite>().spriteName} x {c.transform.position.x:0.00} tilt {2 * Math.Atan2(c.transform.rotation.z, c.transform.rotation.w) * 180 / Math.PI:0.0} scale {c.transform.localScale.x:0.00}"))
				+ " | active: " + string.Join(" ", live.Select(g => g.name)) + " | new: " + string.Join(" ", Engine.scene.Skip(made).Select(g => g.name)));
		}
	}
}
