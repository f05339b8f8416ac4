/*
 * Runs a bonus round in which cubes are launched upward from the left and right, and the player
 * taps them to score or loses on a red one. Start resets the shared mainscriptbonus score and
 * timer and picks a weighted round length. Once mainscriptbonus.isstart is set, Update starts two
 * self-repeating launch coroutines a single time, recycles cubes that fall below y = -10, and
 * raycasts each click. Slots 0–3 of cube belong to the left launcher and 4–7 to the right, and
 * each is parked at its side's start point when deactivated.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class bonuslevel21 : MonoBehaviour {
	public AudioClip touch;
	int count;
	float time;
	bool istime;
	float x1,y1,x2,y2,S,ax,ay;
	int vectorx,vectory;
	public AudioClip bomb;
	public GameObject[] cube = new GameObject[8];
	bool isputcube;
	bool isstart;
	// Use this for initialization
	void Start () {
		
		mainscriptbonus.score = 0;
		// Same weighting as the other bonus round: 0–4 gives 5–9 s, 5–8 gives 10–14 s, and 9 gives
		// 15–19 s.
		int rand = Random.Range (0, 10);
		if(rand<5)
		{
			mainscriptbonus.timergame = Random.Range (5, 10);
		}
		if(rand>=5 && rand<9)
		{
			mainscriptbonus.timergame = Random.Range (10, 15);
		}
		if(rand==9)
		{
			mainscriptbonus.timergame = Random.Range (15, 20);
		}
		mainscriptbonus.timer = 0;
	}
	void OnDisable()
	{
		StopCoroutine (StartCubeleft ());
		StopCoroutine (StartCuberight ());
	}
	IEnumerator StartCubeleft()
	{
		// Every 0.4 s this tries one random left cube (0–3). An active cube is skipped rather than
		// relaunched, so this side never has more than four in flight.
		yield return new WaitForSeconds (0.4f);
		int randcube = Random.Range (0, 4);
		// Integer ranges exclude the upper bound: the x impulse is 2–6 to the right and the y
		// impulse is 10–14 upward.
		int randForcex = Random.Range (2, 7);
		int randForcey = Random.Range (10, 15);
		if(!cube[randcube].activeInHierarchy)
		{
			cube[randcube].SetActive(true);
			cube[randcube].GetComponent<Rigidbody2D> ().AddForce (new Vector2(randForcex, randForcey), ForceMode2D.Impulse);
		}
		if(!mainscriptbonus.isgameover&& mainscriptbonus.timer1>0)
		StartCoroutine (StartCubeleft ());
	}
	IEnumerator StartCuberight()
	{
		// The right launcher fires every 0.3 s and draws only from cubes 4–7.
		yield return new WaitForSeconds (0.3f);
		int randcube = Random.Range (4, 8);
		int randForcex = Random.Range (-3, -7);
		int randForcey = Random.Range (10, 15);
		if(!cube[randcube].activeInHierarchy)
		{
			cube[randcube].SetActive(true);
			cube[randcube].GetComponent<Rigidbody2D> ().AddForce (new Vector2(randForcex, randForcey), ForceMode2D.Impulse);
		}
		if(!mainscriptbonus.isgameover && mainscriptbonus.timer1>0)
		StartCoroutine (StartCuberight ());
	}
	// Update is called once per frame
	void Update () {
		if(mainscriptbonus.isstart)
		{
			if(!isstart)
			{
			StartCoroutine (StartCubeleft ());
			StartCoroutine (StartCuberight ());
			isstart = true;
			}
			// Cubes below y = -10 are moved back to their launcher point and hidden, so the
			// coroutines can reuse them.
			for(int i=0;i<4;i++)
			{
			if(cube[i].activeInHierarchy)
			{
			if(cube[i].transform.position.y<-10)
				{
					cube[i].transform.position = new Vector3 (-5.02f, -7.82f, 5);
					cube[i].SetActive (false);
				}
			}
			}
			for(int i=4;i<8;i++)
			{
				if(cube[i].activeInHierarchy)
				{
					if(cube[i].transform.position.y<-10)
					{
						cube[i].transform.position = new Vector3 (5.02f, -7.82f, 5);
						cube[i].SetActive (false);
					}
				}
			}
			if (Input.GetMouseButtonDown (0)) {
				if (Menu.isvoice) {
					GetComponent<AudioSource> ().PlayOneShot (touch);
				}
				// A zero-direction raycast from the click's world point works as a point query for
				// the collider under the cursor.
				RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
					if (hit) {
						if (hit.transform.tag == "cube") {
							// The cube's index in the array picks the return side: an index below
							// 4 goes left (-5.02) and any other goes right (5.02). An object not
							// in the array gives -1 and goes left.
							hit.transform.position = new Vector3 (System.Array.IndexOf (cube, hit.transform.gameObject) < 4 ? -5.02f : 5.02f, -7.82f, 5);
							hit.transform.gameObject.SetActive (false);
							mainscriptbonus.score++;
						}
						// Hitting a red-tagged object ends the round through the shared isgameover
						// flag, which also stops both launch chains at their next check.
						if (hit.transform.tag == "red") {
							hit.transform.position = new Vector3 (-5.02f, -7.82f, 5);
							hit.transform.gameObject.SetActive (false);
							mainscriptbonus.isgameover = true;
						if (Menu.isvoice) {
							GetComponent<AudioSource> ().PlayOneShot (bomb);
						}
						}
					}
			}
		}
	
		// Escape returns to the levels scene at any time, even before the round starts.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			SceneManager.LoadScene("levels");
		}
	}
}
