using UnityEngine;

public class CarEffect : MonoBehaviour {

	public GameObject[] effects;

	// 1 for a score pickup, 2 for a lane change.
	void StartEffect(int effect)
	{
		Instantiate(effects[effect - 1], transform.position, Quaternion.identity);
	}
}
