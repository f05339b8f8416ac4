using UnityEngine;

// The tap circle: each tap starts its animation again.
public class circlelevel7 : MonoBehaviour {

	public static bool isclick1 = false;

	void Update () {
		if (isclick1)
		{
			isclick1 = false;
			GetComponent<Animator>().enabled = false;
			GetComponent<Animator>().enabled = true;
		}
	}
}
