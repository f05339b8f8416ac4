/*
 * Runs a bonus round in which a cube with a Rigidbody2D is pushed left or right by two buttons
 * while images appear at three spawn points. Start resets the shared mainscriptbonus score and
 * timer and picks the round length. Update waits for mainscriptbonus.isstart, then starts the
 * Generate coroutine once, shows the cube, recentres it after three idle seconds, and hides the
 * game canvas while mainscriptbonus.ispause is set. Generate reschedules itself after a random
 * delay until the shared game-over flag is set or timer1 runs out.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class bonuslevel14 : MonoBehaviour {
	public AudioClip touch;
	public GameObject Cube;
	/// <summary>
	/// Slots 0–4 spawn at the left point, 5–9 at the right point and 10–14 at the centre; Start
	/// reads those three points from slots 0, 9 and 10.
	/// </summary>
	public Image[] img = new Image[15];
	public Vector3 vectRight;
	public Vector3 vectLeft;
	public Vector3 vectCenter;
	/// <summary>
	/// Set by the press handlers and cleared by Update, where it resets the idle timer.
	/// </summary>
	public bool move;
	bool isstart;
	bool ispause;
	public RectTransform canvasigr;
	float timer;


	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60; 
		vectRight = img[9].transform.position;
		vectLeft = img[0].transform.position;
		vectCenter = img [10].transform.position;
		mainscriptbonus.score = 0;
		// Weighted round length: rand 0–4 (half the draws) gives 5–9 seconds, 5–8 gives 10–14, and
		// only 9 gives 15–19, because integer Random.Range excludes its upper bound.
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
		StopCoroutine (Generate ());
	}
	IEnumerator Generate ()
	{
		yield return new WaitForSeconds (Random.Range (0.1f, 0.8f));
		// One draw of 0–8 picks the pattern: 0–1 spawns on both sides, 2–4 right only, 5–7 left
		// only, 8 centre only. An image that is already active is left where it is, so that spawn
		// is simply skipped.
		int rand = Random.Range (0, 9);
		if(rand==0 || rand==1)
		{
			int randRight = Random.Range (5, 10);
			int randLeft = Random.Range (0, 5);
			if(!img[randRight].isActiveAndEnabled)
			{
			img [randRight].gameObject.SetActive (true);
			img [randRight].transform.position = vectRight;
			
			}
			if(!img[randLeft].isActiveAndEnabled)
			{
			img [randLeft].gameObject.SetActive (true);
				img [randLeft].transform.position = vectLeft;
			}
		}
		if(rand==2 || rand==3 || rand==4)
		{
			int randRight = Random.Range (5, 10);
			
			if(!img[randRight].isActiveAndEnabled)
			{
			img [randRight].gameObject.SetActive (true);
			img [randRight].transform.position = vectRight;
			}
		
		}
		if(rand==5 || rand==6 || rand==7)
		{
			int randLeft = Random.Range (0, 5);
			if(!img[randLeft].isActiveAndEnabled)
			{
				img [randLeft].gameObject.SetActive (true);
				img [randLeft].transform.position = vectLeft;
			}
		}
		if(rand==8)
		{
			int randcenter = Random.Range (10, 15);
			if(!img[randcenter].isActiveAndEnabled)
			{
				img [randcenter].gameObject.SetActive (true);
				img [randcenter].transform.position = vectCenter;
			}
		}
		if(!mainscriptbonus.isgameover && mainscriptbonus.timer1>0)
		StartCoroutine (Generate ());
		

	}
	// Update is called once per frame
	void Update () {
	
		// Snaps the cube back to x = 0 if it leaves the band from -7 to 7, keeping its y and z.
		if(Cube.transform.position.x<-7 || Cube.transform.position.x>7)
		{
			Cube.transform.position = new Vector3 (0, Cube.transform.position.y, Cube.transform.position.z);
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
		SceneManager.LoadScene("levels");
		}
		if(mainscriptbonus.isstart)
		{
			// This guard keeps later frames from starting a second Generate chain.
			if(!isstart)
			{
			StartCoroutine (Generate ());
			Cube.SetActive (true);
			isstart = true;
			}
			// Counts seconds since the last button press; after more than 3 seconds without one,
			// the cube returns to x = 0.
			timer+=1*Time.deltaTime;
			if(move)
			{
			timer = 0;
			move = false;
			}
			if(timer>3)
			{
				Cube.transform.position = new Vector3 (0, Cube.transform.position.y, Cube.transform.position.z);
				timer = 0;
			}
			
		}
		if(mainscriptbonus.ispause)
		{
			canvasigr.gameObject.SetActive (false);
			ispause = true;
		}
		else
		{
		// The local flag remembers that the canvas was hidden, so it is shown again only once, on
		// the frame the pause ends.
		if(ispause)
			{
				canvasigr.gameObject.SetActive (true);
				ispause = false;
			}
		}
	
	}
	public void PressClickRight()
	{
		if(isstart)
		{
		// The impulse is scaled by Time.deltaTime, so at the 60 fps set in Start one press gives
		// about 10000 × 0.0167 ≈ 167 units. The push therefore varies with frame time.
		Cube.GetComponent<Rigidbody2D> ().AddForce (Vector2.right * Time.deltaTime * 10000, ForceMode2D.Impulse);
		move = true;
		}
	}
	public void PressClickLeft()
	{
		if(isstart)
		{
		Cube.GetComponent<Rigidbody2D> ().AddForce (Vector2.left * Time.deltaTime * 10000, ForceMode2D.Impulse);
		move = true;
		}
	}
}
