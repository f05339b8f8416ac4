using UnityEngine;

public class forlevel3 : MonoBehaviour {

	public static bool isput;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Deactivates the object once its x scale drops below 0.1; a negative scale also
		// qualifies.
		if(transform.localScale.x<0.1f)
		{
			gameObject.SetActive(false);

		}
	}
}
