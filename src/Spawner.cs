using UnityEngine;

public class Spawner : MonoBehaviour {

	/// <summary>
	/// Holds the car sprite index last raised by the car of this spawner's road; SelectObstacle maps it in
	/// groups of three, so 0-2, 3-5, 6-8 and 9-11 each pick one colour pair.
	/// </summary>
	private int carIndex;
	public SpawnerType spawnerSide;
	public float timer;
	public Transform spawPosition;

	private GameObject spawnObstacle;
	
	//Red Circle Obstacles
	public GameObject redCircle;
	public GameObject blueCircle;
	public GameObject greenCircle;
	public GameObject yellowCirle;

	//Square Obstacles
	public GameObject redSquare;
	public GameObject blueSquare;
	public GameObject greenSquare;
	public GameObject yellowSquare;

	//Final Obstacles
	public GameObject squareObstcale;
	public GameObject CircleObstacle;

	public float maxTime;
	public bool isSpawn;
	public enum SpawnerType
	{
		LINE_ONE_LEFTSIDE,
		LINE_ONE_RIGHTSIDE,
		LINE_TWO_LEFTSIDE,
		LINE_TWO_RIGHTSIDE,
	}

	void OnSelectRandomCar(int car)
	{
		carIndex = car;
	}

	void SelectObstacle()
	{
		
				// An index above 11 matches no group and leaves the previous pair in place.
				if(carIndex == 0 || carIndex == 1 || carIndex == 2)
				{
					squareObstcale = blueSquare;
					CircleObstacle = yellowCirle;
				}
				if(carIndex == 3 || carIndex == 4 || carIndex == 5)
				{
					squareObstcale = greenSquare;
					CircleObstacle = blueCircle;
				}	if(carIndex == 6 || carIndex == 7 || carIndex == 8)
				{
					squareObstcale = redSquare;
					CircleObstacle = greenCircle;
				}
				if(carIndex == 9 || carIndex == 10 || carIndex == 11)
				{
					squareObstcale = yellowSquare;
					CircleObstacle = redCircle;
				}
				
	
	}

void Awake()
{
	// The LINE_ONE spawners (the left road) follow the left-side car's colour and the LINE_TWO
	// spawners (the right road) the right-side car's.
	if(spawnerSide == SpawnerType.LINE_ONE_LEFTSIDE || spawnerSide == SpawnerType.LINE_ONE_RIGHTSIDE)
	{
		CarController.OnSelectRandomLeftSide += OnSelectRandomCar;
	}
	else
	{
		CarController.OnSelectRandomRightSide += OnSelectRandomCar;
	}
}
void Start () {
	
}

// Update is called once per frame
void Update () 
{
	if(GameManager.GameState == GameManager.States.GAME_PLAY && !GameManager.Instance.isCarCrash)
	{
		timer += Time.deltaTime;
		if(timer >= maxTime)
		{
			
			spawn();
			
		}
		
	}
}

void spawn()
{
	
	timer = 0f;
	// Each gap between spawns is drawn again, between 2 and 2.5 seconds.
	maxTime = Mathf.Abs(Random.Range(2f, 2.5f));
	float randomObstacle = Mathf.Abs(Random.Range(0f,1f));
	
				
				SelectObstacle();

				// About 40% of spawns take the square and the rest the circle; a draw of exactly
				// 0.4 matches neither branch and reuses the previous obstacle.
				if(randomObstacle < 0.4f)
				{
					spawnObstacle = squareObstcale;
					
				}
				if(randomObstacle > 0.4f)
				{
					spawnObstacle = CircleObstacle;
				}
				
		// The pooled object is placed and parented before SetActive so it never shows a frame at
		// its old spot.
		GameObject obj = ObjectPool.current.GetObject(spawnObstacle);
			obj.transform.position = spawPosition.position;
			obj.transform.rotation = spawPosition.rotation;
			obj.transform.parent = this.gameObject.transform;
			obj.transform.localScale = new Vector3(1f, 1f, 1f);
			obj.SetActive(true);
			
	}

}
