using UnityEngine;

// The tap circle: each tap starts its animation again.
public class circlelevel18 : MonoBehaviour {

	public static bool isclick = false;

	void Update () {
		if (isclick)
		{
			isclick = false;
			GetComponent<Animator>().enabled = false;
			GetComponent<Animator>().enabled = true;
		}
	}
}
