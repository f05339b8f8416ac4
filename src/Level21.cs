/*
 * Catch mini-game with eight physics cubes: 0 to 3 launch from the left and 4 to 7 from the right.
 * Two coroutines start once when play begins, and each one keeps restarting itself. Each tick
 * waits a fixed delay and picks a random cube from its half; if that cube is inactive, the
 * coroutine activates it and gives it an upward impulse. Update returns cubes that fall below y
 * -10 to their side's launch point and deactivates them. A tap on a cube tagged "cube" does the
 * same and scores one point. Start loads the saved best score and sets the timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(AudioSource))]
public class Level21 : MonoBehaviour
{

    public AudioClip touch;

    public GameObject[] cube = new GameObject[8];

    int count;

    float time;

    bool istime;


    float x1;
    float y1;

    float x2;
    float y2;

    float S;

    float ax;
    float ay;

    int vectorx;
    int vectory;

    bool isputcube;

    bool isstart = false;


    void Start()
    {

        //чтение сохраненного и зашифрованного результата игры

        string key_result_not21 = Shifr.Encrypt("level21", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);

        if (PlayerPrefs.HasKey(key_result_not21))
        {
            string not21 = Shifr.Decrypt(PlayerPrefs.GetString(key_result_not21), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
            Result.savescore = System.Convert.ToInt32(not21);
        }
        else
        {
            Result.savescore = 0;
        }

        //процесс игры перешел в состояние продолжить

        if (MainScript.iscontinue == false)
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



    void OnDisable()
    {
        StopCoroutine(StartCubeleft());
        StopCoroutine(StartCuberight());
    }

    IEnumerator StartCubeleft()
    {
        // The left launcher ticks every 0.4 seconds and the right one every 0.3.
        yield return new WaitForSeconds(0.4f);

        int rand = UnityEngine.Random.Range(0, 4);

        // Integer Range gives an x impulse of 2 to 6, pushing left cubes toward the centre, and a
        // y impulse of 10 to 14.
        int randForcex = UnityEngine.Random.Range(2, 7);
        int randForcey = UnityEngine.Random.Range(10, 15);

        // Only an inactive cube is launched, so a cube already in the air never gets a second
        // impulse. If the pick is active, that tick launches nothing.
        if (cube[rand].activeInHierarchy == false)
        {
            cube[rand].SetActive(true);

            cube[rand].GetComponent<Rigidbody2D>().AddForce(new Vector2(randForcex, randForcey), ForceMode2D.Impulse);
        }

        // Each tick starts a fresh coroutine instance before this one ends, which keeps the
        // launches going for as long as the object runs coroutines.
        StartCoroutine(StartCubeleft());
    }

    IEnumerator StartCuberight()
    {
        yield return new WaitForSeconds(0.3f);

        int rand = UnityEngine.Random.Range(4, 8);

        int randForcex = UnityEngine.Random.Range(-3, -7);
        int randForcey = UnityEngine.Random.Range(10, 15);

        if (cube[rand].activeInHierarchy == false)
        {
            cube[rand].SetActive(true);

            cube[rand].GetComponent<Rigidbody2D>().AddForce(new Vector2(randForcex, randForcey), ForceMode2D.Impulse);
        }


        StartCoroutine(StartCuberight());
    }








    void Update()
    {



        if (MainScript.isstart == true && MainScript.ispause == false)
        {
            if (isstart == false)
            {

                StartCoroutine(StartCubeleft());
                StartCoroutine(StartCuberight());

                isstart = true;
            }


            for (int i = 0; i < 4; i++)
            {


                if (cube[i].activeInHierarchy == true)
                {
                    // Sends the cube back to the left launch point at x -5.02, y -7.82; the loop
                    // below uses x 5.02 for the right side.
                    if (cube[i].transform.position.y < -10)
                    {
                        cube[i].transform.position = new Vector3(-5.02f, -7.82f, 5);
                        cube[i].SetActive(false);
                    }
                }


            }

            for (int i = 4; i < 8; i++)
            {


                if (cube[i].activeInHierarchy == true)
                {
                    if (cube[i].transform.position.y < -10)
                    {
                        cube[i].transform.position = new Vector3(5.02f, -7.82f, 5);
                        cube[i].SetActive(false);
                    }
                }


            }



            if (Input.GetMouseButtonDown(0))
            {

                // The sound plays on every tap, whether or not a cube is hit.
                if (Menu.isvoice == true)
                {

                    GetComponent<AudioSource>().PlayOneShot(touch);
                }



                // A ray with zero direction tests only the world point under the tap, converted
                // from screen space by the main camera.
                RaycastHit2D raycasthit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

                if (raycasthit && raycasthit.transform.tag == "cube")
                {
                    // A tapped cube goes back to its own launcher: cubes 0 to 3 left, 4 to 7 right.
                    raycasthit.transform.position = new Vector3(System.Array.IndexOf(cube, raycasthit.transform.gameObject) < 4 ? -5.02f : 5.02f, -7.82f, 5);
                    // Deactivating the cube makes it available to its launcher again.
                    raycasthit.transform.gameObject.SetActive(false);

                    MainScript.score += 1;
                }


            }
        }



        //выход из игры 
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("levels");
        }




    }



}
