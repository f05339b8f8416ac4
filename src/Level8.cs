/*
 * Runs a timed path-tracing round: each layout places fifteen tile transforms along a path, puts
 * the marker obj on the first tile and records a finish point. The player holds the pointer and
 * touches objects named Pl1, Pl2, ... in order, and the marker eases from tile to tile toward the
 * finish. Start loads the stored best score and resets the shared MainScript score and timers.
 * Update waits for MainScript.isstart, builds the first layout through change(), moves the marker
 * each frame, and on arrival adds a point and calls change() again. Each layout method rewrites
 * tile positions, finishpos, finalpos and the marker position together, so the marker and its
 * target always start out equal.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Level8 : MonoBehaviour {

	public AudioClip touch, touchfinish;
	public RaycastHit2D hit;
	public Ray2D ray;
	public string movetext = "";
	public Transform cube0, cube1, cube2, cube3, cube4, cube5, cube6, cube7, cube8, cube9, cube10, cube11, cube12, cube13, cube14, obj;
	public Transform start, finish, mat;
	public bool left, right, up, down;
	public int x, x1, y, y1, schet;
	/// <summary>
	/// Target the marker eases toward while the pointer is held; each layout sets it to the start
	/// tile, and a correct touch moves it to that tile.
	/// </summary>
	private Vector3 finalpos;
	/// <summary>
	/// Finish point at the marker's z of 4.9; layouts 1 to 5 take it from cube9, and layouts 6 to
	/// 11 take it from cube14.
	/// </summary>
	private Vector3 finishpos;
	/// <summary>
	/// Set from mouse-down until mouse-up; touches and movement are handled only while it is set,
	/// and reaching the finish clears it so the next layout needs a fresh press.
	/// </summary>
	private bool istup;
	public int check;
	public Color cl1, cl2;
	public int rand;
	private string[] text1 = {"r", "d", "r","d", "d", "l", "d", "d", "r"};
	/// <summary>
	/// Layout number change() chose last, compared with the next roll to avoid an immediate repeat.
	/// </summary>
	private int savenum;
	public string res = "";
	/// <summary>
	/// Number of the next tile to touch, starting at Pl1; it rises by one per matching touch and
	/// goes back to 1 at the finish.
	/// </summary>
	public int count = 1;
	/// <summary>
	/// Local flag, separate from MainScript.isstart, so Update builds the first layout only once
	/// after the round begins.
	/// </summary>
	bool isstart;

	private bool[] gran = new bool[]{true, true, false, false, false, false, false, false, false, false};

	/// <summary>
	/// Row y values and column x values used by the first five layouts, spaced about 1.4 to 1.5
	/// units apart; the later layouts use literal coordinates instead.
	/// </summary>
	private float[] valy = new float[]{4.7f,  3.3f,  1.8f,  0.3f, -1.1f, -2.5f, -4f,  -5.4f};
	private float[] valx = new float[]{-2.9f, -1.4f, 0f,    1.4f,  2.9f};

	void Start () 
	{
		// The PlayerPrefs key is itself produced by Shifr.Encrypt, so the stored best score is
		// looked up and decrypted with the same parameters.
		string key = Shifr.Encrypt ("level8", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
		if(PlayerPrefs.HasKey(key))
		{
			string result = Shifr.Decrypt (PlayerPrefs.GetString(key), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
			// Convert.ToInt32 throws on text that is not an integer, which would end Start before
			// the score and timer resets below.
			Result.savescore = System.Convert.ToInt32 (result);
		}
		else
		{
			Result.savescore = 0;
		}
		// A fresh round clears the score and gets 60 on timergame; a continued round keeps its
		// score and gets 10.
		if(MainScript.iscontinue==false)
		{
			MainScript.score = 0;
			MainScript.timergame = 60;
		}
		else
		{
			MainScript.timergame = 10;
		}
		MainScript.timer = 0;

	}
	/// <summary>
	/// Used for roll 2. cube0 to cube9 form the path at z 5, tracing (-1.4,3.3) right, down, right,
	/// down, down, left, down, down, right to cube9 at (1.4,-4). cube10 to cube14 are parked at z
	/// 11 in a fixed group.
	/// </summary>
	void cubepos1()
	{
		cube0.transform.position = new Vector3 (valx[1], valy[1], 5f);
		cube1.transform.position = new Vector3 (valx[2], valy[1], 5f);

		cube2.transform.position = new Vector3 (valx[2], valy[2], 5f);
		cube3.transform.position = new Vector3 (valx[3], valy[2], 5f);

		cube4.transform.position = new Vector3 (valx[3], valy[3], 5f);
		cube5.transform.position = new Vector3 (valx[3], valy[4], 5f);
		cube6.transform.position = new Vector3 (valx[2], valy[4], 5f);
		cube7.transform.position = new Vector3 (valx[2], valy[5], 5f);
		cube8.transform.position = new Vector3 (valx[2], valy[6], 5f);
		cube9.transform.position = new Vector3 (valx[3], valy[6], 5.1f);


		cube10.transform.position = new Vector3 (0f, 4.18f, 11f);
		cube11.transform.position = new Vector3 (1.52f, 4.18f, 11f);
		cube12.transform.position = new Vector3 (3.04f, 4.18f, 11f);
		cube13.transform.position = new Vector3 (3.04f, 2.67f, 11f);
		cube14.transform.position = new Vector3 (3.04f, 1.17f, 11f);


		// cube9 is the finish tile here, coloured cl1 and set at z 5.1 rather than 5.
		cube9.GetComponent<SpriteRenderer> ().color = cl1;
		finishpos = new Vector3 (cube9.transform.position.x, cube9.transform.position.y, 4.9f);
		// The marker is put on the start tile at z 4.9, and finalpos is set to match so it does
		// not drift toward an old target.
		obj.transform.position = new Vector3 (cube0.transform.position.x, cube0.transform.position.y, 4.9f);
		finalpos = obj.transform.position;
	}

	/// <summary>
	/// Same pattern as cubepos1, with the path running from (1.4,-4) to finish cube9 at (-1.4,3.3).
	/// </summary>
	void cubepos2()
	{

		cube0.transform.position = new Vector3 (valx[3], valy[6], 5f);
		cube1.transform.position = new Vector3 (valx[2], valy[6], 5f);

		cube2.transform.position = new Vector3 (valx[2], valy[5], 5f);
		cube3.transform.position = new Vector3 (valx[1], valy[5], 5f);

		cube4.transform.position = new Vector3 (valx[1], valy[4], 5f);
		cube5.transform.position = new Vector3 (valx[1], valy[3], 5f);
		cube6.transform.position = new Vector3 (valx[0], valy[3], 5f);
		cube7.transform.position = new Vector3 (valx[0], valy[2], 5f);
		cube8.transform.position = new Vector3 (valx[0], valy[1], 5f);
		cube9.transform.position = new Vector3 (valx[1], valy[1], 5.1f);

		cube10.transform.position = new Vector3 (0f, 4.18f, 11f);
		cube11.transform.position = new Vector3 (1.52f, 4.18f, 11f);
		cube12.transform.position = new Vector3 (3.04f, 4.18f, 11f);
		cube13.transform.position = new Vector3 (3.04f, 2.67f, 11f);
		cube14.transform.position = new Vector3 (3.04f, 1.17f, 11f);

		cube9.GetComponent<SpriteRenderer> ().color = cl1;
		finishpos = new Vector3 (cube9.transform.position.x, cube9.transform.position.y, 4.9f);
		obj.transform.position = new Vector3 (cube0.transform.position.x, cube0.transform.position.y, 4.9f);
		finalpos = obj.transform.position;
	}
	/// <summary>
	/// Used for roll 3; rows are literal y values, and the path runs from (2.9,4) to finish cube9
	/// at (0,-3.2).
	/// </summary>
	void cubepos3()
	{

		cube0.transform.position = new Vector3 (valx[4], 4f, 5f);
		cube1.transform.position = new Vector3 (valx[3], 4f, 5f);

		cube2.transform.position = new Vector3 (valx[3], 2.6f, 5f);
		cube3.transform.position = new Vector3 (valx[2], 2.6f, 5f);

		cube4.transform.position = new Vector3 (valx[1], 2.6f, 5f);
		cube5.transform.position = new Vector3 (valx[1], 1.1f, 5f);
		cube6.transform.position = new Vector3 (valx[1], -0.4f, 5f);
		cube7.transform.position = new Vector3 (valx[1], -1.8f, 5f);
		cube8.transform.position = new Vector3 (valx[2], -1.8f, 5f);
		cube9.transform.position = new Vector3 (valx[2], -3.2f, 5.1f);

		cube10.transform.position = new Vector3 (0f, 4.18f, 11f);
		cube11.transform.position = new Vector3 (1.52f, 4.18f, 11f);
		cube12.transform.position = new Vector3 (3.04f, 4.18f, 11f);
		cube13.transform.position = new Vector3 (3.04f, 2.67f, 11f);
		cube14.transform.position = new Vector3 (3.04f, 1.17f, 11f);

		cube9.GetComponent<SpriteRenderer> ().color = cl1;
		finishpos = new Vector3 (cube9.transform.position.x, cube9.transform.position.y, 4.9f);
		obj.transform.position = new Vector3 (cube0.transform.position.x, cube0.transform.position.y, 4.9f);
		finalpos = obj.transform.position;
	}
	/// <summary>
	/// Used for roll 4; the path runs from (-1.4,-4) to finish cube9 at (0,1.8).
	/// </summary>
	void cubepos4()
	{

		cube0.transform.position = new Vector3 (-1.4f, -4f, 5f);
		cube1.transform.position = new Vector3 (valx[2], -4f, 5f);
		cube2.transform.position = new Vector3 (valx[3], -4f, 5f);

		cube3.transform.position = new Vector3 (valx[3], valy[5], 5f);
		cube4.transform.position = new Vector3 (valx[3], valy[4] , 5f);

		cube5.transform.position = new Vector3 (valx[2], valy[4], 5f);
		cube6.transform.position = new Vector3 (valx[1], valy[4], 5f);

		cube7.transform.position = new Vector3 (valx[1], valy[3], 5f);
		cube8.transform.position = new Vector3 (valx[1], valy[2], 5f);
		cube9.transform.position = new Vector3 (valx[2], valy[2], 5.1f);

		cube10.transform.position = new Vector3 (0f, 4.18f, 11f);
		cube11.transform.position = new Vector3 (1.52f, 4.18f, 11f);
		cube12.transform.position = new Vector3 (3.04f, 4.18f, 11f);
		cube13.transform.position = new Vector3 (3.04f, 2.67f, 11f);
		cube14.transform.position = new Vector3 (3.04f, 1.17f, 11f);

		cube9.GetComponent<SpriteRenderer> ().color = cl1;
		finishpos = new Vector3 (cube9.transform.position.x, cube9.transform.position.y, 4.9f);
		obj.transform.position = new Vector3 (cube0.transform.position.x, cube0.transform.position.y, 4.9f);
		finalpos = obj.transform.position;
	}
	/// <summary>
	/// Used for roll 5; the path runs from (-1.4,-1.1) up to finish cube9 at (2.8,4).
	/// </summary>
	void cubepos5()
	{

		cube0.transform.position = new Vector3 (valx[1], valy[4], 5f);
		cube1.transform.position = new Vector3 (valx[2], valy[4], 5f);
		cube2.transform.position = new Vector3 (valx[2], valy[3], 5f);

		cube3.transform.position = new Vector3 (valx[2], valy[2], 5f);
		cube4.transform.position = new Vector3 (valx[1], valy[2], 5f);

		cube5.transform.position = new Vector3 (valx[1], 3f, 5f);
		cube6.transform.position = new Vector3 (valx[1], 4f, 5f);
		cube7.transform.position = new Vector3 (valx[2], 4f, 5f);

		cube8.transform.position = new Vector3 (valx[3], 4f, 5f);
		cube9.transform.position = new Vector3 (2.8f, 4f, 5.1f);

		cube10.transform.position = new Vector3 (0f, 4.18f, 11f);
		cube11.transform.position = new Vector3 (1.52f, 4.18f, 11f);
		cube12.transform.position = new Vector3 (3.04f, 4.18f, 11f);
		cube13.transform.position = new Vector3 (3.04f, 2.67f, 11f);
		cube14.transform.position = new Vector3 (3.04f, 1.17f, 11f);

		cube9.GetComponent<SpriteRenderer> ().color = cl1;
		finishpos = new Vector3 (cube9.transform.position.x, cube9.transform.position.y, 4.9f);
		obj.transform.position = new Vector3 (cube0.transform.position.x, cube0.transform.position.y, 4.9f);
		finalpos = obj.transform.position;
	}
	/// <summary>
	/// Used for roll 6. From this layout on, all fifteen tiles are on the path at z 5 and cube14 is
	/// the finish. Tiles keep their state between layouts, so cube9 is recoloured cl2 here,
	/// replacing the cl1 given by layouts 1 to 5.
	/// </summary>
	void cubepos6()
	{

		cube0.transform.position = new Vector3 (-3f, 2.67f, 5f);
		cube1.transform.position = new Vector3 (-1.52f, 2.67f, 5f);
		cube2.transform.position = new Vector3 (0f, 2.67f, 5f);

		cube3.transform.position = new Vector3 (0.02f, 4.18f, 5f);
		cube4.transform.position = new Vector3 (1.54f, 4.18f, 5f);

		cube5.transform.position = new Vector3 (3.04f, 4.18f, 5f);
		cube6.transform.position = new Vector3 (3.04f, 2.67f, 5f);

		cube7.transform.position = new Vector3 (3.04f, 1.17f, 5f);
		cube8.transform.position = new Vector3 (3.04f, -0.3f, 5f);

		cube9.transform.position = new Vector3 (1.52f, -0.3f, 5f);

		cube10.transform.position = new Vector3 (0.02f, -0.3f, 5f);

		cube11.transform.position = new Vector3 (0.02f, -1.81f, 5f);
		cube12.transform.position = new Vector3 (0.02f, -3.33f, 5f);

		cube13.transform.position = new Vector3 (-1.43f, -3.33f, 5f);
		cube14.transform.position = new Vector3 (-1.43f, -4.82f, 5f);

		cube9.GetComponent<SpriteRenderer> ().color = cl2;
		finishpos = new Vector3 (cube14.transform.position.x, cube14.transform.position.y, 4.9f);
		obj.transform.position = new Vector3 (cube0.transform.position.x, cube0.transform.position.y, 4.9f);
		finalpos = obj.transform.position;
	}
	/// <summary>
	/// Used for roll 7; the path runs from (0,2.67) to finish cube14 at (3.04,-0.3).
	/// </summary>
	void cubepos7()
	{

		cube0.transform.position = new Vector3 (0f, 2.67f, 5f);
		cube1.transform.position = new Vector3 (-1.52f, 2.67f, 5f);
		cube2.transform.position = new Vector3 (-3f, 2.67f, 5f);

		cube3.transform.position = new Vector3 (-3f, 1.17f, 5f);
		cube4.transform.position = new Vector3 (-3f, -0.3f, 5f);

		cube5.transform.position = new Vector3 (-1.52f, -0.3f, 5f);
		cube6.transform.position = new Vector3 (-1.52f, -1.81f, 5f);

		cube7.transform.position = new Vector3 (-1.52f, -3.33f, 5f);
		cube8.transform.position = new Vector3 (-1.52f, -4.82f, 5f);

		cube9.transform.position = new Vector3 (0f, -4.82f, 5f);
		cube10.transform.position = new Vector3 (1.52f, -4.82f, 5f);

		cube11.transform.position = new Vector3 (3.04f, -4.82f, 5f);
		cube12.transform.position = new Vector3 (3.04f, -3.33f, 5f);

		cube13.transform.position = new Vector3 (3.04f, -1.81f, 5f);
		cube14.transform.position = new Vector3 (3.04f, -0.3f, 5f);


		cube9.GetComponent<SpriteRenderer> ().color = cl2;
		finishpos = new Vector3 (cube14.transform.position.x, cube14.transform.position.y, 4.9f);
		obj.transform.position = new Vector3 (cube0.transform.position.x, cube0.transform.position.y, 4.9f);
		finalpos = obj.transform.position;
	}
	/// <summary>
	/// Used for roll 8; the path runs from (0,2.67) to finish cube14 at (-1.52,-4.82).
	/// </summary>
	void cubepos8()
	{

		cube0.transform.position = new Vector3 (0f, 2.67f, 5f);
		cube1.transform.position = new Vector3 (-1.52f, 2.67f, 5f);
		cube2.transform.position = new Vector3 (-3f, 2.67f, 5f);

		cube3.transform.position = new Vector3 (-3f, 1.17f, 5f);
		cube4.transform.position = new Vector3 (-3f, -0.3f, 5f);

		cube5.transform.position = new Vector3 (-1.52f, -0.3f, 5f);
		cube6.transform.position = new Vector3 (-1.52f, -1.81f, 5f);

		cube7.transform.position = new Vector3 (0f, -1.81f, 5f);
		cube8.transform.position = new Vector3 (1.52f, -1.81f, 5f);

		cube9.transform.position = new Vector3 (3.04f, -1.81f, 5f);
		cube10.transform.position = new Vector3 (3.04f, -3.33f, 5f);
		cube11.transform.position = new Vector3 (3.04f, -4.82f, 5f);

		cube12.transform.position = new Vector3 (1.52f, -4.82f, 5f);
		cube13.transform.position = new Vector3 (0f, -4.82f, 5f);
		cube14.transform.position = new Vector3 (-1.52f, -4.82f, 5f);


		cube9.GetComponent<SpriteRenderer> ().color = cl2;
		finishpos = new Vector3 (cube14.transform.position.x, cube14.transform.position.y, 4.9f);
		obj.transform.position = new Vector3 (cube0.transform.position.x, cube0.transform.position.y, 4.9f);
		finalpos = obj.transform.position;
	}
	/// <summary>
	/// Used for roll 9. Tiles are assigned from cube14 down to cube0, but cube0 is still the start
	/// at (-1.52,-4.82) and cube14 the finish at (-1.52,4.06).
	/// </summary>
	void cubepos9()
	{

		cube14.transform.position = new Vector3 (-1.52f, 4.06f, 5f);
		cube13.transform.position = new Vector3 (-1.52f, 2.67f, 5f);

		cube12.transform.position = new Vector3 (-3f, 2.67f, 5f);
		cube11.transform.position = new Vector3 (-3f, 1.17f, 5f);
		cube10.transform.position = new Vector3 (-3f, -0.3f, 5f);

		cube9.transform.position = new Vector3 (-1.52f, -0.3f, 5f);
		cube8.transform.position = new Vector3 (-1.52f, -1.81f, 5f);
		cube7.transform.position = new Vector3 (0f, -1.81f, 5f);

		cube6.transform.position = new Vector3 (1.52f, -1.81f, 5f);
		cube5.transform.position = new Vector3 (3.04f, -1.81f, 5f);

		cube4.transform.position = new Vector3 (3.04f, -3.33f, 5f);
		cube3.transform.position = new Vector3 (3.04f, -4.82f, 5f);

		cube2.transform.position = new Vector3 (1.52f, -4.82f, 5f);
		cube1.transform.position = new Vector3 (0f, -4.82f, 5f);
		cube0.transform.position = new Vector3 (-1.52f, -4.82f, 5f);


		cube9.GetComponent<SpriteRenderer> ().color = cl2;
		finishpos = new Vector3 (cube14.transform.position.x, cube14.transform.position.y, 4.9f);
		obj.transform.position = new Vector3 (cube0.transform.position.x, cube0.transform.position.y, 4.9f);
		finalpos = obj.transform.position;
	}
	/// <summary>
	/// Used for roll 10; the path runs from (0,2.67) to finish cube14 at (3.04,2.67).
	/// </summary>
	void cubepos10()
	{
		cube0.transform.position = new Vector3 (0f, 2.67f, 5f);
		cube1.transform.position = new Vector3 (-1.52f, 2.67f, 5f);
		cube2.transform.position = new Vector3 (-3f, 2.67f, 5f);

		cube3.transform.position = new Vector3 (-3f, 1.17f, 5f);
		cube4.transform.position = new Vector3 (-3f, -0.3f, 5f);
		cube5.transform.position = new Vector3 (-3f, -1.81f, 5f);

		cube6.transform.position = new Vector3 (-3f, -3.33f, 5f);
		cube7.transform.position = new Vector3 (-1.52f, -3.33f, 5f);
		cube8.transform.position = new Vector3 (0f, -3.33f, 5f);

		cube9.transform.position = new Vector3 (1.52f, -3.33f, 5f);
		cube10.transform.position = new Vector3 (3.04f, -3.33f, 5f);

		cube11.transform.position = new Vector3 (3.04f, -1.81f, 5f);
		cube12.transform.position = new Vector3 (3.04f, -0.3f, 5f);

		cube13.transform.position = new Vector3 (3.04f, 1.17f, 5f);
		cube14.transform.position = new Vector3 (3.04f, 2.67f, 5f);


		cube9.GetComponent<SpriteRenderer> ().color = cl2;
		finishpos = new Vector3 (cube14.transform.position.x, cube14.transform.position.y, 4.9f);
		obj.transform.position = new Vector3 (cube0.transform.position.x, cube0.transform.position.y, 4.9f);
		finalpos = obj.transform.position;
	}
	/// <summary>
	/// Used for roll 11; the path reaches a lower row at y -5.9 and ends on cube14 at (0,-5.9).
	/// </summary>
	void cubepos11()
	{
		cube0.transform.position = new Vector3 (0f, 2.67f, 5f);
		cube1.transform.position = new Vector3 (-1.52f, 2.67f, 5f);
		cube2.transform.position = new Vector3 (-3f, 2.67f, 5f);

		cube3.transform.position = new Vector3 (-3f, 1.17f, 5f);
		cube4.transform.position = new Vector3 (-3f, -0.3f, 5f);

		cube5.transform.position = new Vector3 (-1.52f, -0.3f, 5f);
		cube6.transform.position = new Vector3 (-1.52f, -1.81f, 5f);

		cube7.transform.position = new Vector3 (-1.52f, -3.33f, 5f);
		cube8.transform.position = new Vector3 (0f, -3.33f, 5f);

		cube9.transform.position = new Vector3 (1.52f, -3.33f, 5f);
		cube10.transform.position = new Vector3 (3.04f, -3.33f, 5f);

		cube11.transform.position = new Vector3 (3.04f, -4.82f, 5f);
		cube12.transform.position = new Vector3 (3.04f, -5.9f, 5f);
		cube13.transform.position = new Vector3 (1.52f, -5.9f, 5f);

		cube14.transform.position = new Vector3 (0f, -5.9f, 5f);

		cube9.GetComponent<SpriteRenderer> ().color = cl2;
		finishpos = new Vector3 (cube14.transform.position.x, cube14.transform.position.y, 4.9f);
		obj.transform.position = new Vector3 (cube0.transform.position.x, cube0.transform.position.y, 4.9f);
		finalpos = obj.transform.position;
	}
	/// <summary>
	/// Random.Range with int arguments excludes the upper bound, so a roll is 2 to 11. Roll 2 maps
	/// to cubepos1 and rolls 3 to 11 map to the layout of the same number. Example: the last layout
	/// was 7 and 7 is rolled again, so it becomes 8 and cubepos8 runs.
	/// </summary>
	void change()
	{
		rand = Random.Range (2, 12);
		// Rerolling the same layout twice in a row is avoided by stepping to a neighbour: a repeat
		// of 11 becomes 4, any other repeat becomes rand+1, and savenum then holds the bumped value.
		if (savenum != rand) {
			savenum = rand;
		} else {
			if (rand == 1) {
				rand = 3;
			} else {
				if (rand == 11) {
					rand = 4;
				} else {
					rand++;
				}
			}
			savenum = rand;
		}
		if (rand == 2) {
			cubepos1 ();
		}
		if (rand == 3) {
			cubepos3 ();
		}
		if (rand == 4) {
			cubepos4 ();
		}
		if (rand == 5) {
			cubepos5 ();
		}
		if (rand == 6) {
			cubepos6 ();
		}
		if (rand == 7) {
			cubepos7 ();
		}
		if (rand == 8) {
			cubepos8 ();
		}
		if (rand == 9) {
			cubepos9 ();
		}
		if (rand == 10) {
			cubepos10 ();
		}
		if (rand == 11) {
			cubepos11 ();
		}
	}
	void Update () 
	{
		
		// Escape returns to the levels scene even while paused or before the round has started.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			SceneManager.LoadScene ("levels");
		}
		if (MainScript.isstart == true && MainScript.ispause == false)
		{
			// The first layout is built only once the round is running, not in Start.
			if (!isstart) {
				change ();
				finalpos = obj.transform.position;
				isstart = true;
			}

			if (Input.GetMouseButtonDown (0))
			{
				istup = true;
			}
			if (istup) 
			{
				// A zero direction makes the raycast a point query, returning the collider under
				// the pointer's world position.
				RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
				// Objects named Pl0 are never counted; any other hit name is stored in res even
				// when it is not the next tile.
				if (hit && hit.transform.name != "Pl0") 
				{
					res = hit.transform.name;
					// Only the next tile in order counts; skipping ahead does nothing. After count
					// rises, the same tile no longer matches, so holding on it counts once.
					if (hit.transform.name == "Pl" + count) 
					{
						finalpos = new Vector3 (GameObject.Find ("Pl" + count).transform.position.x, GameObject.Find ("Pl" + count).transform.position.y, 4.9f);
						count++;
						if (Menu.isvoice) {
							GetComponent<AudioSource> ().PlayOneShot (touch);
						}
					}
				}
				// The step is 50 times deltaTime: at 60 fps this is about 0.83 of the remaining
				// distance per frame. At 20 fps it is 2.5, which Lerp clamps to 1, so the marker
				// jumps straight to the target. The marker moves only while the pointer is held.
				obj.transform.position = Vector3.Lerp (obj.transform.position, finalpos, 0.5f * Time.deltaTime * 100f);
			} 
			if (Input.GetMouseButtonUp (0)) {
				istup = false;
			}
			// Arrival is checked every frame within 0.1 on both x and y, because easing approaches
			// the target without necessarily landing exactly on it.
			if (System.Math.Abs (finishpos.x - obj.transform.position.x) < 0.1f) {
				if (System.Math.Abs (finishpos.y - obj.transform.position.y) < 0.1f) {
					MainScript.score++;
					if (Menu.isvoice) {
						GetComponent<AudioSource> ().PlayOneShot (touchfinish);
					}
					// Clearing istup and resetting count before change() makes the new layout
					// start at Pl1 and wait for a new press. Since change() moves the marker back
					// to a start tile, the arrival check does not fire again on the next frame.
					istup = false;
					count = 1;
					change ();
				}
			}
		}
	}
}
