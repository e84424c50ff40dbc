using UnityEngine;

public class GameManager : MonoBehaviour {

	public enum States
	{
		MENU,
		GAME_PLAY,
		GAME_OVER
	}

	public static States GameState = States.MENU;
	public static GameManager Instance;

	public delegate void GameResetDelegate();

	public delegate void CarResetDelegate();

	public static event GameResetDelegate OnGameReset;//cars go back to their start

	public static event CarResetDelegate OnCarReset;//cars pick a sprite and set off

	public bool isCarCrash;
	public int score;

	void Awake()
	{
		Instance = this;
	}

	// Called by the play button.
	public void PlayGame()
	{
		score = 0;
		GameState = States.GAME_PLAY;
		// Both events are called with no null check, so each needs a subscriber before PlayGame
		// runs.
		OnGameReset();
		OnCarReset();
	}

	public void GameOver()
	{
		GameState = States.GAME_OVER;
	}

	public void AddScore()
	{
		score++;
	}
}
