/*
 * Moves one of two cars back and forth between a left and a right end position when the player
 * presses on this car's half of the screen. Update reads the input and calls MoveCarleftRight,
 * which records the start point, the end point and a tilt target. FixedUpdate then moves the car
 * over timeTakenDuringLerp, tilts it over timeTakenDuringSlerp, and sets isStartMove again when
 * the move ends, so the next swerve can start. GameManager's reset events restore the car or pick
 * it a new sprite, and that sprite's index is raised on the static event for the car's side.
 * Trigger contacts with obstacles end the game, and contacts with score circles add score.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarController : MonoBehaviour {

	//Save All Sprites Name of CAr
	
	public List<string> ListcarSpritesName = new List<string>();
	public CurrentCar carSide;
	bool _isLerping;       // flag to indicate we are lerping
    Vector3 _startPosition; // the position we started from
    Vector3 _endPosition;   // the position we are lerping to

    public Vector3 endPosleftSide;
    public Vector3 endPosRightSide;
    public Vector3 ResetPos;
    float _timeStartedLerping;
    public bool isMoveLeft;
    public bool isStartMove;
    bool Startdirection;
    int Screenmid;
    public bool isMobile;
    public bool iszerorot;

    
    //LERP
	public float timeTakenDuringLerp = 1f;
	public float timeTakenDuringSlerp = 1f;
	public float distanceToMove = 10f;


	Quaternion startRot=Quaternion.identity;
	Quaternion targetRot=Quaternion.identity;
	public float speedRot = 5f;// rotaional speed so that vechile rotate smoothly
	public float DesireAngle = 10f;
	float currentSlerpTime;

	public GameObject explosion;

	UISprite carSprite;

	public delegate void SelectRandomLeftsideDelegate(int i);

	public delegate void SelectRandomRightSideDelegate(int i);
	public static event SelectRandomLeftsideDelegate OnSelectRandomLeftSide;//say which side the obstacle is comming fromw

	public static event SelectRandomRightSideDelegate OnSelectRandomRightSide;//say which side the obstacle is comming fromw

	void OnGameReset()
	{
		isStartMove = false;
		// Restores the direction saved in Start, so after a reset the first swerve goes the same
		// way it did at launch.
		isMoveLeft = Startdirection;
		transform.position = ResetPos;

	}
	void OnCarReset()
	{
		
		SelectRandomCar();
		isStartMove = true;
		// The end positions take the car's current y and z, so a swerve changes only x.
		endPosleftSide.y = transform.position.y;
        endPosleftSide.z = transform.position.z;
         endPosRightSide.y = transform.position.y;
        endPosRightSide.z = transform.position.z;
        GameManager.Instance.isCarCrash = false;
        // isStartMove was just set to true, so this starts a swerve at once.
        MoveCarleftRight();

	}

	void Awake()
	{
		GameManager.OnGameReset += OnGameReset;
		GameManager.OnCarReset += OnCarReset;
	}
	void Start () {
		
		tween = gameObject.GetComponent<TweenScale>();
		ResetPos = transform.position;
		Startdirection = isMoveLeft;
		// Integer division, so a width of 1081 gives 540.
		Screenmid = Screen.width / 2;
		startRot = transform.rotation;//At what angle u wanna start it...at what angle car is facing
		targetRot = transform.rotation; //where u wanna rotate it...currently it is the car's current rotation

	}

	void MoveCarleftRight () {
		
		// Both branches need isStartMove, which stays false until FixedUpdate finishes the current
		// move, so presses during a move are ignored. When isMoveLeft is false the car heads to
		// endPosleftSide and the flag flips, so the sides alternate.
		if(!isMoveLeft && isStartMove)
        {
            _isLerping = true;
            isStartMove = false;
			iszerorot = false;//ROTATION
            _timeStartedLerping = Time.time;
            currentSlerpTime = 0f;

		gameObject.SendMessage("StartEffect", 2);
		_startPosition = transform.position;
			
		_endPosition = endPosleftSide;
		startRot = transform.rotation;//At what angle u wanna start it...at what angle car is facing
		// The car tilts to +DesireAngle about z going left and to -DesireAngle going right.
		targetRot = Quaternion.Euler(0,0,DesireAngle); //where u wanna rotate it
		isMoveLeft = true;

    }
     else if(isMoveLeft && isStartMove)
        {
            isStartMove = false;
            _isLerping = true;
            iszerorot = false;
            _timeStartedLerping = Time.time;
            currentSlerpTime = 0f;
		
		gameObject.SendMessage("StartEffect", 2);
		_startPosition = transform.position;
			
		_endPosition = endPosRightSide;
		startRot = transform.rotation;//At what angle u wanna start it...at what angle car is facing
		targetRot = Quaternion.Euler(0,0,-DesireAngle); //where u wanna rotate it
        isMoveLeft = false;
        }

	}
	
	// Update is called once per frame
	void Update () {
	
	if(GameManager.GameState == GameManager.States.GAME_PLAY && !GameManager.Instance.isCarCrash)
	{
		if(isMobile)
		{
			TouchInput();
		}
		else
		{
			MouseInput();
		}
	}

	}
	void FixedUpdate()
	{
		if(GameManager.GameState == GameManager.States.GAME_PLAY)
		{
		currentSlerpTime += Time.deltaTime;
		
		// Once the tilt time runs out, the time is clamped and iszerorot switches to easing back
		// toward level.
		if(currentSlerpTime > timeTakenDuringSlerp)
		{
			currentSlerpTime = timeTakenDuringSlerp;
			iszerorot = true;
	}
		
			
		float t = currentSlerpTime / timeTakenDuringSlerp;
		if(!iszerorot)
		{
		transform.localRotation =Quaternion.Slerp(startRot,targetRot,t);
	}
	else
	{
		// Each step closes a fraction of the remaining angle: with speedRot 5 and a step of 0.02
		// s, t is 0.1, so it closes 10% per step and never snaps exactly.
		transform.localRotation = Quaternion.Slerp(transform.rotation, Quaternion.identity, Time.deltaTime * speedRot);
	}
		
		if(_isLerping)
		{
			float timeSinceStarted = Time.time - _timeStartedLerping;
			// With 0.5 s elapsed and timeTakenDuringLerp 1, this gives 0.5, which is halfway.
			// Vector3.Lerp clamps values above 1, so the car lands on the end point.
			float percentageComplete = timeSinceStarted / timeTakenDuringLerp;

			transform.position = Vector3.Lerp (_startPosition, _endPosition, percentageComplete);
			if(percentageComplete >= 1.0f)
			{
					 _isLerping = false;
                 
                  isStartMove = true;
			}
		}

	}

	}

	void OnTriggerEnter2D(Collider2D c)
	{
		// The isCarCrash check stops a second crash or score after the first crash in a round.
		if(c.gameObject.tag.Equals("Obstacle") && !GameManager.Instance.isCarCrash)
		{
			GameManager.Instance.isCarCrash = true;
			c.gameObject.SetActive(false);

			Instantiate(explosion, transform.position, Quaternion.identity);

			GameManager.Instance.GameOver();
			Debug.Log("Obstacle collide");
		}
		if(c.gameObject.tag.Equals("ScoreCircle") && !GameManager.Instance.isCarCrash)
		{
			GameManager.Instance.AddScore();
			tween.PlayForward();
			gameObject.SendMessage("StartEffect", 1);
			c.gameObject.SetActive(false);
		}
	}

	TweenScale tween;
	int randomCar;

	public void SelectRandomCar()
	{
		carSprite = gameObject.GetComponent<UISprite>();
		// The int overload excludes the upper bound, so with 12 names the index runs from 0 to 11.
		randomCar = Random.Range(0, ListcarSpritesName.Count);
			carSprite.spriteName = ListcarSpritesName[randomCar];

		if(carSide == CurrentCar.LEFT_SIDE_CAR)
		{
			Debug.Log("LeftSideeeeeeeeecar "+randomCar);
			
			OnSelectRandomLeftSide(randomCar);
			
		}
		else if(carSide == CurrentCar.RIGHT_SIDECAR)
		{
			Debug.Log("Right sid carrrr"+ randomCar);
			
			OnSelectRandomRightSide(randomCar);
			
		}
	}

	public enum CurrentCar
	{
		LEFT_SIDE_CAR,
		RIGHT_SIDECAR
	}

	public void MouseInput()
	{
		// GetMouseButton is true on every frame the button is held, so holding it chains swerves
		// each time one finishes. Touch input reacts only to TouchPhase.Began, so it gives one
		// swerve per tap.
		if(Input.GetMouseButton(0))
		{
			Vector2 pos = Input.mousePosition;

			// A press exactly on the middle column matches neither car and is skipped.
			if(pos.x == Screenmid)
			{
				return;
			}

			
			if(pos.x < Screenmid && carSide == CurrentCar.LEFT_SIDE_CAR)
			{
				MoveCarleftRight();
				return;
			}
			
			if(pos.x > Screenmid && carSide == CurrentCar.RIGHT_SIDECAR)
				{
					MoveCarleftRight();
					return;
				}
		}

	}

	public void TouchInput()
	{
		for (int finger = 0; finger < Input.touchCount; ++ finger)
		{
			Touch touch = Input.GetTouch(finger);
			bool fingerStateClicked = touch.phase == TouchPhase.Began;
			
				if(fingerStateClicked)
				{
					if(touch.position.x < Screenmid && carSide == CurrentCar.LEFT_SIDE_CAR)
					{
						MoveCarleftRight();
					}
					else if(touch.position.x > Screenmid && carSide == CurrentCar.RIGHT_SIDECAR)
						{
							MoveCarleftRight();
						}
			}
		}
	}

}
