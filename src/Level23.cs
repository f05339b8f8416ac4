/*
 * Runs a colour-matching round in which a column of seven coloured circles scrolls downward. A
 * click scores when the circle inside the band around y = 0 has the colour shown on mainCircle.
 * Start loads the stored best score and sets the round length. Once the shared MainScript flags
 * report a running, unpaused round, Update paints the colours, moves the column, judges clicks and
 * recycles circles that drop off the bottom. Score, timers and pause state live in static
 * MainScript fields shared with the other levels.
 */
using System;
using UnityEngine;

public class Level23 : MonoBehaviour
{
    public GameObject[] circle = new GameObject[7];
    public GameObject mainCircle;
    public Color[] ArrayColor = new Color[7];
    public int[] ArrayNumber = new int[7];
    public GameObject moveobj;
    public int thisNumber;
    public AudioClip touch;
    private float speed;
    private bool isstart;
    void Start()
    {
        // The level name is encrypted with Shifr to build the PlayerPrefs key, and the stored
        // string is decrypted and parsed as an int. With no saved key, the best score starts at 0.
        string key = Shifr.Encrypt("level23", "PASSWORD_PLACEHOLDER", "SALT_PLACEHOLDER", "SHA1", 2, "16CHARSLONG12345", 256);
        if (PlayerPrefs.HasKey(key))
        {
            string result = Shifr.Decrypt(PlayerPrefs.GetString(key), "PASSWORD_PLACEHOLDER", "SALT_PLACEHOLDER", "SHA1", 2, "16CHARSLONG12345", 256);
            Result.savescore = Convert.ToInt32(result);

        }
        else
        {
            Result.savescore = 0;
        }
        // A fresh run clears the score and gives 60 seconds. A continued run keeps the score,
        // gives 10 seconds and sets speed to 15, so the column moves at full pace from the first
        // frame.
        if (!MainScript.iscontinue)
        {
            MainScript.score = 0;
            MainScript.timergame = 60;
        }
        else
        {
            MainScript.timergame = 10;
            speed = 15f;
        }
		MainScript.timer = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (MainScript.isstart && !MainScript.ispause)
        {
            // This runs only on the first frame of a running round. Circle i gets ArrayColor[i],
            // so a circle's index is also its colour index, which lets i == thisNumber stand for a
            // colour match.
            if (!isstart)
            {
                int rand = UnityEngine.Random.Range(0, 7);
                mainCircle.GetComponent<SpriteRenderer>().color = ArrayColor[rand];
                thisNumber = rand;
                isstart = true;
                for (int i = 0; i < 7; i++)
                {
                    circle[i].GetComponent<SpriteRenderer>().color = ArrayColor[i];
                }
            }
            // Speed copies the elapsed round timer until it reaches 15, then stops updating. For
            // example, at timer 4.2 the column moves 4.2 units per second.
            if (speed < 15f)
            {
                speed = MainScript.timer;
            }
            moveobj.transform.Translate(Vector3.down * speed * Time.deltaTime);
            if (Input.GetMouseButtonUp(0))
            {
                if (Menu.isvoice)
                {
                    GetComponent<AudioSource>().PlayOneShot(touch);
                }
                // Only the first circle with y strictly between -1 and 1 is judged, and the break
                // ends the scan whether or not it matched. A wrong colour costs nothing, and a
                // right one draws a new random target, which may repeat the old one.
                for (int i = 0; i < 7; i++)
                {
                    if (circle[i].transform.position.y < 1f)
                    {
                        if (circle[i].transform.position.y > -1f)
                        {
                            if (i == thisNumber)
                            {
                                MainScript.score++;
                                int rand = UnityEngine.Random.Range(0, 7);
                                mainCircle.GetComponent<SpriteRenderer>().color = ArrayColor[rand];
                                thisNumber = rand;
                            }
                            break;
                        }
                    }
                }
            }
            // A circle below y = -10 moves to 3 units above the circle before it in index order
            // (circle 0 uses circle 6). This keeps the loop spaced 3 apart in a fixed colour
            // order.
            for (int i = 0; i < 7; i++)
            {
                if (circle[i].transform.position.y < -10f)
                {
                    if (i != 0)
                    {
                        circle[i].transform.position = new Vector3(circle[i].transform.position.x, circle[i - 1].transform.position.y + 3f, circle[i].transform.position.z);
                    }
                    else
                    {
                        circle[i].transform.position = new Vector3(circle[i].transform.position.x, circle[6].transform.position.y + 3f, circle[i].transform.position.z);
                    }
                }
            }
        }
        // Escape returns to the "levels" scene whether or not the round is running or paused.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("levels");
        }
    }
}
