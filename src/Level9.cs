/*
 * Runs a five-cube level in which the player keeps falling cubes in play. Start loads the saved
 * best score into Result.savescore and sets the shared MainScript timers. Update launches the
 * cubes once MainScript starts play, lets the mouse drag objects tagged "s1" sideways, and counts
 * cubes lost below the screen. When no cubes remain, it raises MainScript.isgameover.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(AudioSource))]
public class Level9 : MonoBehaviour
{

    public AudioClip touch;//Звук при отжимания.
    public GameObject[] Cube=new GameObject[5];//Массив кубов
    public static int count = 5;//Кол-во кубов.
    public GameObject panel;//Панелька

    private bool isstart;//булевое значение для проверки запустили мы курсор мыши или нет.

    void Start()
    {
        // count is static and outlives the scene, so it must be reset here, or a leftover zero
        // would end the next run on its first frame.
        count = 5;
        MainScript.isgameover = false;
        var key = Shifr.Encrypt("level9", "PASSPHRASE", "SALT", "SHA1", 2, "16CHARSLONG12345", 256);
        if (PlayerPrefs.HasKey(key))
        {
            var result = Shifr.Decrypt(PlayerPrefs.GetString(key), "PASSPHRASE", "SALT", "SHA1", 2, "16CHARSLONG12345", 256);
            Result.savescore = System.Convert.ToInt32(result);
        }
        else
        {
            Result.savescore = 0;
        }



        // если не нажали time ticket
        if (!MainScript.iscontinue)
        {
            MainScript.score = 0;
            MainScript.timergame = 60;
        }
        // если нажали time ticket
        else
        {
            // A time-ticket continue keeps the earlier score and gives 10 seconds instead of 60.
            MainScript.timergame = 10;
        }

        MainScript.timer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (MainScript.isstart == true && MainScript.ispause == false)
        {
            // The local isstart flag limits the launch impulse and panel activation to the first
            // unpaused frame of play.
            if (isstart == false)
            {
                for (int i = 0; i < 5; i++)
                {
                    Cube[i].SetActive(true);
                    Cube[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(0.0004f, 0.0006f), ForceMode2D.Impulse);
                }
                panel.SetActive(true);
                isstart = true;
            }

            if (Input.GetMouseButton(0))
            {
                RaycastHit2D hit =  Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                if (hit && hit.transform.tag == "s1")
                {
                    // Only x follows the pointer, so the object slides horizontally.
                    hit.transform.position = new Vector3(hit.point.x, hit.transform.position.y, 1);
                }
                else{

                }

            }

            for (int i = 0; i < 5; i++)
            {
                if (Cube[i].activeInHierarchy == true)
                {
                    if(Cube[i].transform.position.y < -7)
                    {
                        // Deactivating the cube in the same step keeps each cube from being
                        // counted more than once; five lost cubes take count from 5 to 0.
                        count--;
                        Cube[i].SetActive(false);
                    }
                }
            }

        }

        if(count==0)
        {
            MainScript.isgameover = true;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("levels");
        }
    }
}
