using System.Linq;
using UnityEngine;
using Xunit;

// One scene, built by the example, for the whole run; each test starts a round.
public class GameTests
{
	static readonly CarController left, right;
	static readonly Spawner[] spawners;

	static GameTests()
	{
		Program.BuildScene(false);
		left = Program.cars[0];
		right = Program.cars[1];
		// The spawners are found in scene order, which is the order BuildScene created them, one
		// per SpawnerType value.
		spawners = Engine.scene.Select(g => g.GetComponent<Spawner>()).Where(s => s != null).ToArray();
	}

	static void Wait(float seconds)
	{
		// This uses the same rounding as the example's wait, so 0.5 s is 25 frames.
		for (int n = (int)System.Math.Round(seconds / 0.02f); n > 0; n--)
			Engine.Frame();
	}

	static void Play(bool mobile)
	{
		foreach (CarController car in Program.cars)
			car.isMobile = mobile;
		GameManager.Instance.PlayGame();
		// After the round starts, 100 frames run before the test acts.
		Wait(2);
	}

	// One frame with a touch of that phase at screen x, or with no phase mouse button 0 held there.
	static void Press(float x, TouchPhase? phase = null)
	{
		Input.mousePosition = new Vector3(x, 0, 0);
		// Without a phase the press is a mouse button; with a phase the button stays up and only
		// the touch is set.
		Input.mouseButtons[0] = phase == null;
		Input.touches = phase == null ? new Touch[0] : new[] { new Touch { position = Input.mousePosition, phase = phase.Value } };
		Engine.Frame();
		Input.mouseButtons[0] = false;
		Input.touches = new Touch[0];
	}

	static GameObject Spawned(GameObject prefab)
	{
		// This takes a copy from the pool and activates it, as a spawn would, without any spawner
		// running.
		GameObject obj = ObjectPool.current.GetObject(prefab);
		obj.SetActive(true);
		return obj;
	}

	static void Hit(CarController car, GameObject obj) { car.SendMessage("OnTriggerEnter2D", obj.GetComponent<Collider2D>()); }

	/// <summary>
	/// The lookup matches by name and includes inactive copies, because pooled clones stay in the
	/// scene list.
	/// </summary>
	static GameObject[] Made(string name) { return Engine.scene.Where(g => g.name == name).ToArray(); }

	[Fact]
	public void PlayAfterACrashStartsAFreshRoundFromTheStart()
	{
		Play(false);
		Hit(left, Spawned(spawners[0].greenCircle));
		Hit(left, Spawned(spawners[0].redSquare));
		GameManager.Instance.PlayGame();
		Assert.Equal(GameManager.States.GAME_PLAY, GameManager.GameState);
		Assert.Equal(0, GameManager.Instance.score);
		Assert.False(GameManager.Instance.isCarCrash);
		Assert.Equal(left.ResetPos, left.transform.position);
		Assert.Contains(left.GetComponent<UISprite>().spriteName, left.ListcarSpritesName);
		Wait(1);
		Assert.Equal(-3, left.transform.position.x);
	}

	[Fact]
	public void ANewTouchMovesTheCarOfItsHalfToTheOtherLaneTiltedThenLevel()
	{
		Play(true);
		Press(200, TouchPhase.Began);
		Wait(0.5f);
		// Half a second in, the left car is midway between -3 and -1. A rotation z between -0.05
		// and -0.04 is a tilt of roughly -4.6 to -5.7 degrees.
		Assert.InRange(left.transform.position.x, -2.05f, -1.95f);
		Assert.InRange(left.transform.rotation.z, -0.05f, -0.04f);
		Wait(2);
		Assert.Equal(-1, left.transform.position.x);
		Assert.InRange(left.transform.rotation.z, -0.001f, 0.001f);
	}

	[Fact]
	public void MouseButtonZeroMovesTheCarOfItsHalf()
	{
		Play(false);
		// An x of 600 lies in the right half of the stub's 800-pixel screen, so only the right car
		// changes lane, from 2 to 3.
		Press(600);
		Wait(1);
		Assert.Equal(3, right.transform.position.x);
		Assert.Equal(-3, left.transform.position.x);
	}

	[Fact]
	public void ATouchOnTheMiddleAHeldTouchAndATouchDuringAMoveMoveNothing()
	{
		Play(true);
		Press(400, TouchPhase.Began);
		Press(200, TouchPhase.Stationary);
		Wait(1);
		Assert.Equal(-3, left.transform.position.x);
		Assert.Equal(1, right.transform.position.x);
		Press(200, TouchPhase.Began);
		Wait(0.5f);
		// This second new touch comes while the car is still moving, so it is ignored and the car
		// ends at -1 rather than returning to -3.
		Press(200, TouchPhase.Began);
		Wait(1);
		Assert.Equal(-1, left.transform.position.x);
	}

	[Fact]
	public void EachSpawnerSendsItsOwnCarsSquareOrCircleFromItsSpawnPoint()
	{
		// Rounds are restarted until the cars' sprite names start with different letters, which
		// means different colour groups, so each side's spawners must show distinct pairs.
		do
			GameManager.Instance.PlayGame();
		while (left.GetComponent<UISprite>().spriteName[0] == right.GetComponent<UISprite>().spriteName[0]);
		// Deactivating every clone hands them back to the pool, so only objects spawned after this
		// point count.
		foreach (GameObject obj in Engine.scene.Where(g => g.name.EndsWith("(Clone)")))
			obj.SetActive(false);
		Wait(2.52f);
		foreach (Spawner s in spawners)
		{
			// Spawner types below LINE_TWO_LEFTSIDE are tied to the left car.
			CarController car = s.spawnerSide < Spawner.SpawnerType.LINE_TWO_LEFTSIDE ? left : right;
			// For example, "BlueCar4" at index 4 gives group 1. The allowed name is then
			// "GreenSquareBlueCircle", and Contains accepts "GreenSquare" or "BlueCircle" as
			// substrings of it.
			int group = car.ListcarSpritesName.IndexOf(car.GetComponent<UISprite>().spriteName) / 3;
			GameObject[] spawned = Engine.scene.Where(g => g.activeSelf && g.transform.parent == s.transform).ToArray();
			Assert.NotEmpty(spawned);
			foreach (GameObject obj in spawned)
			{
				Assert.Contains(obj.name.Replace("(Clone)", ""), new[] { "BlueSquareYellowCircle", "GreenSquareBlueCircle", "RedSquareGreenCircle", "YellowSquareRedCircle" }[group]);
				Assert.Equal(s.spawPosition.position, obj.transform.position);
				Assert.Equal(new Vector3(1, 1, 1), obj.transform.localScale);
			}
		}
	}

	[Fact]
	public void EachGroupOfThreeSpritesGivesItsSquareAndCircle()
	{
		GameManager.Instance.PlayGame();
		Spawner s = spawners[0];
		// The pairs are ordered square then circle for each group. For example, i = 7 is group 2,
		// which expects pairs[4], redSquare, and pairs[5], greenCircle.
		GameObject[] pairs = { s.blueSquare, s.yellowCirle, s.greenSquare, s.blueCircle, s.redSquare, s.greenCircle, s.yellowSquare, s.redCircle };
		for (int i = 0; i < 12; i++)
		{
			s.SendMessage("OnSelectRandomCar", i);
			s.SendMessage("SelectObstacle", null);
			Assert.Same(pairs[i / 3 * 2], s.squareObstcale);
			Assert.Same(pairs[i / 3 * 2 + 1], s.CircleObstacle);
		}
	}

	[Fact]
	public void AnObstacleCrashesTheCarAndEndsTheGame()
	{
		Play(false);
		GameObject square = Spawned(spawners[0].redSquare);
		// Explosion copies from earlier tests remain in the scene, so only the increase is
		// checked.
		int explosions = Made("Explosion(Clone)").Length;
		Hit(left, square);
		Assert.True(GameManager.Instance.isCarCrash);
		Assert.False(square.activeSelf);
		Assert.Equal(GameManager.States.GAME_OVER, GameManager.GameState);
		Assert.Equal(explosions + 1, Made("Explosion(Clone)").Length);
		Assert.Equal(left.transform.position, Made("Explosion(Clone)").Last().transform.position);
	}

	[Fact]
	public void AfterACrashNoInputNoSpawnAndNoSecondHitCounts()
	{
		Play(true);
		Hit(right, Spawned(spawners[2].redSquare));
		GameObject square = Spawned(spawners[2].redSquare), circle = Spawned(spawners[2].greenCircle);
		// This snapshot lets the test prove that later hits, the touch and three seconds of frames
		// neither create nor activate anything.
		int objects = Engine.scene.Count, active = Engine.scene.Count(g => g.activeSelf);
		Hit(right, square);
		Hit(right, circle);
		Press(600, TouchPhase.Began);
		Wait(3);
		Assert.Equal(objects, Engine.scene.Count);
		Assert.Equal(active, Engine.scene.Count(g => g.activeSelf));
		Assert.Equal(0, GameManager.Instance.score);
	}

	[Fact]
	public void ACircleScoresPlaysTheTweenAndGoesBackToThePool()
	{
		Play(false);
		// The scale is reset so that the tween's 0.2 s run to 1.2 is observable after 0.3 s.
		left.transform.localScale = new Vector3(1, 1, 1);
		GameObject circle = Spawned(spawners[0].greenCircle);
		Hit(left, circle);
		Assert.Equal(1, GameManager.Instance.score);
		Assert.False(circle.activeSelf);
		Wait(0.3f);
		Assert.Equal(1.2f, left.transform.localScale.x);
	}

	[Fact]
	public void ALaneChangeAndAPickupShowTheirEffectsAtTheCar()
	{
		Play(false);
		int lane = Made("LaneEffect(Clone)").Length, pickup = Made("PickupEffect(Clone)").Length;
		Press(600);
		Hit(right, Spawned(spawners[2].greenCircle));
		Assert.Equal(lane + 1, Made("LaneEffect(Clone)").Length);
		Assert.Equal(pickup + 1, Made("PickupEffect(Clone)").Length);
		Assert.Equal(right.transform.position, Made("PickupEffect(Clone)").Last().transform.position);
	}

	[Fact]
	public void PoolHandsBackAnInactiveCopyAndMakesANewOneOnlyWhenAllAreInUse()
	{
		GameManager.Instance.PlayGame();
		// A fresh prefab starts with an empty pool list, so the first call creates an inactive
		// copy, and that same copy is returned until it is activated.
		GameObject prefab = new GameObject("Square");
		GameObject first = ObjectPool.current.GetObject(prefab);
		Assert.Same(first, ObjectPool.current.GetObject(prefab));
		first.SetActive(true);
		GameObject second = ObjectPool.current.GetObject(prefab);
		Assert.NotSame(first, second);
		Assert.False(second.activeSelf);
	}
}
