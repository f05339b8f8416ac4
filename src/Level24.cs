/*
 * Runs a lane-dodging round. A repeating coroutine switches on random line objects, they fall at a
 * speed that grows with the round timer, and each one that leaves the bottom adds a point.
 * Horizontal swipes move mainCube between three lanes at x -3, 0 and 3, and the cube eases toward
 * its chosen lane every frame. Update starts the coroutine once the round runs, then moves lines,
 * reads swipes and moves the cube. dist and speed are static, so Start must reset them on every
 * load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Level24 : MonoBehaviour
{
    public GameObject[] line = new GameObject[7];
    /// <summary>
    /// finishpos is the lane the cube is currently easing toward. finishpos1, finishpos2 and
    /// finishpos3 are the left, middle and right lanes.
    /// </summary>
    Vector3 finishpos = new Vector3(0f, -6.28f, 5f);
    Vector3 finishpos1 = new Vector3(-3f, -6.28f, 5f);
    Vector3 finishpos2 = new Vector3(0f, -6.28f, 5f);
    Vector3 finishpos3 = new Vector3(3f, -6.28f, 5f);
    public AudioClip touch;
    public GameObject mainCube;
    /// <summary>
    /// number tracks the current lane as -1, 0 or 1, matching finishpos1, finishpos2 and
    /// finishpos3.
    /// </summary>
    private  int number = 0;
    public static float dist = 2.4f;
    public static float speed = 2f;
    float pos1,pos2;
    private bool isstart;

    void Start()
    {
        string key = Shifr.Encrypt("level24", "PASSWORD_PLACEHOLDER", "SALT_PLACEHOLDER", "SHA1", 2, "16CHARSLONG12345", 256);
        if (PlayerPrefs.HasKey(key))
        {
            string result = Shifr.Decrypt(PlayerPrefs.GetString(key), "PASSWORD_PLACEHOLDER", "SALT_PLACEHOLDER", "SHA1", 2, "16CHARSLONG12345", 256);
            Result.savescore = Convert.ToInt32(result);

        }
        else
        {
            Result.savescore = 0;
        }
        // A continued run starts with speed 13 and a 0.55-second spawn interval. Because 0.55 is
        // already below the 0.6 floor, Generate never shortens that interval further.
        if (!MainScript.iscontinue)
        {
            MainScript.score = 0;
            MainScript.timergame = 60;
            speed = 2f;
            dist = 2.4f;

        }
        else
        {
            MainScript.timergame = 10;
            speed = 13f;
            dist = 0.55f;
        }
        MainScript.timer = 0f;
    }
    void OnDisable()
    {
        StopCoroutine(Generate());

    }

    /// <summary>
    /// Waits dist seconds, then, if the round is unpaused and speed is nonzero, spawns and shortens
    /// the interval by 0.05 while it is above 0.6 (2.4, 2.35, 2.3 and so on). It then starts a new
    /// copy of itself by name, so the loop keeps running.
    /// </summary>
    IEnumerator Generate()
    {
        yield return new WaitForSeconds(dist);
        if (speed != 0f && !MainScript.ispause)
        {
            int rand = UnityEngine.Random.Range(0, 7);
            // If the randomly chosen line is already falling, this tick spawns nothing.
            if (!line[rand].activeInHierarchy) line[rand].SetActive(true);

            if (dist > 0.6f)
            {
                dist -= 0.05f;
            }

        }
        StartCoroutine("Generate");
    }
    // Update is called once per frame
    void Update()
    {
        if (MainScript.isstart && !MainScript.ispause)
        {
            if (!isstart)
            {
                isstart = true;
                StartCoroutine("Generate");
            }
            // Each frame adds timer/2200 to the speed until the timer reaches 38, so the growth
            // per frame rises over the round. For example, at timer 22 each frame adds 0.01.
            // Because this is per frame, the increase depends on frame rate.
            if (speed != 0f && MainScript.timer < 38f) speed += MainScript.timer / 2200f;
            for (int i = 0; i < 7; i++)
            {
                if (line[i].activeInHierarchy)
                {
                    line[i].transform.Translate(Vector3.down * speed * Time.deltaTime);
                    // A line passing y = -9 counts as dodged: it is moved back to y = 9, switched
                    // off for reuse and scores a point.
                    if (line[i].transform.position.y < -9f)
                    {
                        line[i].transform.position = new Vector3(line[i].transform.position.x, 9f, line[i].transform.position.z);
                        line[i].SetActive(false);
                        MainScript.score++;
                    }
                }
            }
            // A swipe is the horizontal distance in pixels between press and release, and it must
            // exceed 10 pixels to count.
            if (Input.GetMouseButtonDown(0))
            {
                pos1 = Input.mousePosition.x;
            }
            if (Input.GetMouseButtonUp(0))
            {

                pos2 = Input.mousePosition.x;
                if (pos1 != pos2)
                {
                    if (pos2 > pos1)
                    {
                        if (pos2 > pos1 + 10f)
                        {
                            // The two checks are ordered so a swipe moves at most one lane. After
                            // 0 becomes 1, the test for -1 fails in the same pass; the left branch
                            // mirrors this.
                            if (number == 0)
                            {
                                finishpos = finishpos3;
                                number++;
                            }
                            if (number == -1)
                            {
                                finishpos = finishpos2;
                                number++;
                            }
                        }
                    }
                    else
                    {
                        if (pos1 > pos2 + 10f)
                        {
                            if (number == 0)
                            {
                                finishpos = finishpos1;
                                number--;
                            }
                            if (number == 1)
                            {
                                finishpos = finishpos2;

                                number--;
                            }
                        }
                    }
                }
            }
            // Lerp closes a fraction deltaTime*20 of the remaining gap each frame. At 60 fps that
            // is about a third of the distance per frame, giving a quick ease rather than a jump.
            mainCube.transform.position = Vector3.Lerp(mainCube.transform.position, finishpos, Time.deltaTime * 20f);
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("levels");
        }
    }
}
