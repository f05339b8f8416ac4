/*
 * Scrolls ten platforms downward at a shared Speed. Each platform that falls below y = -8 is moved
 * to sit 1.5 units above a neighbour, and its five cubes are re-rolled as blue or red. Clicks are
 * raycast at the pointer, and a blue cube under it is hidden and scores a point. Start loads the
 * stored best score and, through MainScript's shared fields, sets up a fresh or continued round.
 * Update runs the motion and clicks only while the shared start flag is set and the game is not
 * paused.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


[RequireComponent(typeof(AudioSource))]
public class Level5 : MonoBehaviour
{
    /// <summary>
    /// Static, so the speed reached survives a scene reload, and only a fresh round resets it to 2.
    /// </summary>
    public static float Speed = 2f;

    public AudioClip touch;

    public GameObject[] pl = new GameObject[10];
    /// <summary>
    /// Cube j belongs to platform j / 5, so platform 3 owns cubes 15 to 19.
    /// </summary>
    public GameObject[] cube = new GameObject[50];

    public Color colorRed;
    public Color colorBlue;
 

    private bool isstart = false;
    
    void Start()
    {
        string key = Shifr.Encrypt("level5", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256); 
        if (PlayerPrefs.HasKey(key))
        {
            string decrypt = Shifr.Decrypt(PlayerPrefs.GetString(key), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256); 

            Result.savescore = Convert.ToInt32(decrypt);
        }
        else
        {
            Result.savescore = 0;
        }

        if(!MainScript.iscontinue)
        {
            MainScript.score = 0;
            MainScript.timergame = 60;
            Speed = 2f;
        }
        else
        {
            MainScript.timergame = 10;
        }
        MainScript.timer = 0f;
    }

    void Update()
    {
        if(MainScript.isstart && !MainScript.ispause)
        {

            if(!MainScript.iscontinue)
            {
                // Growth follows the shared timer: with timer at 100, Speed rises by 0.005 each
                // frame. A continued round keeps its speed fixed.
                Speed += MainScript.timer / 20000f;
            }

            if(!isstart)
            {
                 // The platforms are shown only once, on the first running frame.
                 for (int i = 0; i < 10; i++)
                {
                    pl[i].SetActive(true);   
                }
                isstart = true;
            }


            for (int i = 0; i < 10; i++)
            {
                // Scaled by Time.deltaTime, so platforms fall Speed units per second whatever the
                // frame rate.
                pl[i].transform.Translate(Vector3.down * Speed * Time.deltaTime); // перемещение платформ
                
                // телепортация платформ в начало
                if (pl[i].transform.position.y < -8)
                {
                    // Platform 9 stacks onto platform 0 and every other platform onto the next
                    // index, so the ten form a ring. During this loop pl[0] has already moved this
                    // frame, while pl[i + 1] has not.
                    if(i == 9)
                    {
                        pl[i].transform.position = new Vector3(pl[i].transform.position.x, pl[0].transform.position.y + 1.5f, pl[i].transform.position.z);
                        
                        // The recycled cubes are shown again, since clicks may have hidden them.
                        for (int j = i * 5; j < (i + 1) * 5; j++)
                        {
                            if (!cube[j].activeInHierarchy) // если куб не активен то делаем его активным
                            {
                                cube[j].SetActive(true);
                            }

                            // Range with int bounds excludes the upper value, so num is 0 or 1, an
                            // even split between blue and red.
                            int num = UnityEngine.Random.Range(0, 2); // генерируем случайные кубы
                            if (num == 0)
                            {
                                cube[j].GetComponent<SpriteRenderer>().color = colorBlue;
                                cube[j].tag = "blue";
                            }
                            else
                            {
                                cube[j].GetComponent<SpriteRenderer>().color = colorRed;
                                cube[j].tag = "red";
                            }

                        }
                    }
                    else
                    {
                        pl[i].transform.position = new Vector3(pl[i].transform.position.x, pl[i + 1 ].transform.position.y + 1.5f, pl[i].transform.position.z);
                        
                        for (int j = i * 5; j < (i + 1) * 5; j++)
                        {
                            if (!cube[j].activeInHierarchy) // если куб не активен то делаем его активным
                            {
                                cube[j].SetActive(true);
                            }

                            int num = UnityEngine.Random.Range(0, 2); // генерируем случайные кубы
                            if (num == 0)
                            {
                                cube[j].GetComponent<SpriteRenderer>().color = colorBlue;
                                cube[j].tag = "blue";
                            }
                            else
                            {
                                cube[j].GetComponent<SpriteRenderer>().color = colorRed;
                                cube[j].tag = "red";
                            }

                        }
                    }
                }
            }

            // проверка кликов для определения и удаления кубов
            if (Input.GetMouseButtonDown(0)) // нажали кнопку
            {
                // The sound plays on every click, hit or miss.
                if (Menu.isvoice == true)
                {
                    GetComponent<AudioSource>().PlayOneShot(touch);
                }

                // A ray with zero direction only tests the collider under the pointer's world
                // position.
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                if(hit)
                {
                    // Red cubes are ignored, and only blue ones are removed and scored.
                    if(hit.transform.tag == "blue")
                    {
                        hit.transform.gameObject.SetActive(false);
                        MainScript.score++;
                    }
                }
            }

        }

            // Выход в меню по кнопке escape
        if (Input.GetKeyDown(KeyCode.Escape)) //Если нажали кнопку escape...
        {
            // Checked outside the running block, so Escape loads the "levels" scene even before
            // start or during a pause.
            SceneManager.LoadScene("levels"); //...выход в меню
        }

    }
}
