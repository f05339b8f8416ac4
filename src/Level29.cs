/*
 * Runs a round with eight physics cubes that the player flicks across the centre line x = 0.
 * isleft and isright record each cube's side. A cube crossing scores only in the current scoring
 * direction, which flips once one side is emptied. For example, with all eight on the left, moving
 * three right scores 3, sending one back left scores 0, and emptying the left makes right-to-left
 * crossings the scoring ones. Every frame, Update refreshes the side flags, counts the cubes on
 * the left and turns a press-and-release on a cube into an impulse.
 */
using System;
using UnityEngine;

public class Level29 : MonoBehaviour
{
    public static bool isfinish = false;
    public AudioClip touch;
    public bool[] isleft = new bool[8];
    public bool[] isright = new bool[8];
    public bool isleftall = true;
    public bool isrightall = false;
    public GameObject[] go = new GameObject[8];
    private bool istuch;
    int countfig;
    int count;
    private bool isstart, ispause;
    // Use this for initialization
    void Start()
    {
        string key = Shifr.Encrypt("level13", "PASSWORD_PLACEHOLDER", "SALT_PLACEHOLDER", "SHA1", 2, "16CHARSLONG12345", 256);
        if (PlayerPrefs.HasKey(key))
        {
            string result = Shifr.Decrypt(PlayerPrefs.GetString(key), "PASSWORD_PLACEHOLDER", "SALT_PLACEHOLDER", "SHA1", 2, "16CHARSLONG12345", 256);
            Result.savescore = Convert.ToInt32(result);

        }
        else
        {
            Result.savescore = 0;
        }
        if (!MainScript.iscontinue)
        {
            MainScript.score = 0;
            MainScript.timergame = 60;
        }
        else
        {
            MainScript.timergame = 10;
        }
		MainScript.timer = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (MainScript.isstart && !MainScript.ispause)
        {
            if (!isstart)
            {
                // The first running frame puts every cube on the left and makes left-to-right
                // crossings the scoring direction.
                for (int i = 0; i < 8; i++)
                {
                    isleft[i] = true;
                    isright[i] = false;
                }
                isleftall = true;
                isrightall = false;
                isstart = true;
            }
        }
        // The side update runs every frame, even before the round starts or while paused.
        count = 0;
        for (int i = 0; i < 8; i++)
        {
            if (isleft[i])
            {
                // count counts cubes marked left before this frame's crossing, so a direction
                // switch shows up one frame after the last cube crosses.
                count++;
                if (go[i].transform.position.x > 0)
                {
                    if (isleftall)
                    {
                        MainScript.score++;
                    }
                    isleft[i] = false;
                    isright[i] = true;
                }
            }
            if (isright[i])
            {
                if (go[i].transform.position.x < 0)
                {
                    if (isrightall)
                    {
                        MainScript.score++;
                    }
                    isleft[i] = true;
                    isright[i] = false;
                }
            }
        }
        // With count 0 every cube is on the right, so right-to-left crossings now score. With
        // count 8 the direction goes back to left-to-right.
        if (count == 0)
        {
            isrightall = true;
            isleftall = false;
        }
        if (count == 8)
        {
            isleftall = true;
            isrightall = false;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("levels");
        }
        if (Input.GetMouseButtonDown(0))
        {
            if (Menu.isvoice)
            {
                GetComponent<AudioSource>().PlayOneShot(touch);
            }
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit)
            {
                if (hit.transform.tag == "cube")
                {
                    istuch = true;
                    // The cube's object name is parsed as its index into go, so the cubes must be
                    // named 0 to 7.
                    countfig = Convert.ToInt32(hit.transform.name);
                }
            }
        }
        if (Input.GetMouseButtonUp(0) && istuch)
        {
            istuch = false;

            // The impulse is the release point in world space times 15, with z dropped, so it
            // points from the world origin toward the release point rather than from the cube. For
            // example, releasing at (2, 1) gives (30, 15).
            go[countfig].GetComponent<Rigidbody2D>().AddForce(Camera.main.ScreenToWorldPoint(Input.mousePosition) * 15f, ForceMode2D.Impulse);
            countfig = -1;
        }
    }
}
