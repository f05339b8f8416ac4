/*
 * Keeps one physics cube moving and scores each click that lands on it. After each hit the cube is
 * stopped and pushed in one of eight directions, with a strength that grows slightly per hit.
 * Start loads the stored best score, sets the round timer through MainScript's shared fields and
 * stops the cube. While the shared start flag is set and the game is not paused, Update gives the
 * cube a first push on a fresh start or a downward push on a continued one, then handles clicks.
 * The static force carries over between scene loads unless a fresh round resets it.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(AudioSource))]
public class Level7 : MonoBehaviour
{
    public AudioClip touch;
    public AudioClip touch1;

    public GameObject Cube;

    /// <summary>
    /// The multiplier for every push: reset to 2 on a fresh round, raised on each hit until it
    /// passes 5, and kept through a continued round.
    /// </summary>
    public static float force;
    private bool isstart = false;

    public int randx; 
    public int randy;


    void Start()
    {
            string key = Shifr.Encrypt("level7", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256); 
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

                force = 2f;
             }
            else
            {
                MainScript.timergame = 10;
            }
            MainScript.timer = 0f;

            // Zeroing the velocity between the two kinematic switches leaves the cube still before
            // the round begins.
            Cube.GetComponent<Rigidbody2D>().isKinematic = true;
            Cube.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            Cube.GetComponent<Rigidbody2D>().isKinematic = false;

    }

    // Update is called once per frame
    void Update()
    {

        if(MainScript.isstart && !MainScript.ispause)
        {
            // The opening push is given only on a fresh round. With force 2 and deltaTime 0.02 it
            // is (0.00012, 0.0002).
            if(!isstart && !MainScript.iscontinue)
            {
                Cube.GetComponent<Rigidbody2D>().AddForce(new Vector2(force * 0.0030f * Time.deltaTime, force * 0.0050f * Time.deltaTime), ForceMode2D.Impulse);
                isstart = true;
            }

            if(MainScript.iscontinue)
            {
                randx = UnityEngine.Random.Range(-1, 2);
                randy = UnityEngine.Random.Range(-1, 2);
                if(randx != randy && randx != 0)
                {
                    randx = 0;
                    randy = 2;
                }
                if(randx == 0 || randy == 0)
                {
                    randx = 2;
                    randy = 0;
                }
                 
                Cube.GetComponent<Rigidbody2D>().isKinematic = true;
                Cube.GetComponent<Rigidbody2D>().isKinematic = false;
                // A continued round relaunches the cube straight down. With force 2 and deltaTime
                // 0.02 the impulse is (0, -0.0008).
                Cube.GetComponent<Rigidbody2D>().AddForce(new Vector2(force * 0 * 0.01f * Time.deltaTime, force * -2 * 0.01f * Time.deltaTime), ForceMode2D.Impulse);

                // Clearing the flag makes this relaunch happen once, and also lets a later fresh
                // start in the same session reset score and time; the opening kick is not given.
                MainScript.iscontinue = false;
                isstart = true;
            }

            if(Input.GetMouseButtonDown(0))
            {
                // A ray with zero direction only tests the collider under the pointer's world
                // position.
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

                if(hit)
                {
                    // The hit is matched by object name, not tag, and unlike the other levels the
                    // sound plays only on a hit.
                    if(hit.transform.name == "Cube")
                    {
                        if (Menu.isvoice == true)
                        {
                            GetComponent<AudioSource>().PlayOneShot(touch);
                        }

                        MainScript.score++;
                        circlelevel7.isclick1 = true;

                        // Each hit adds 0.0001, so going from 2 to 5 takes about 30000 hits, and
                        // the check lets force end at most one step above 5.
                        if(force < 5f)
                        {
                            force += 0.0001f;
                        }

                        // The cube is stopped before the new push, so the next direction does not
                        // add to its old velocity.
                        Cube.GetComponent<Rigidbody2D>().isKinematic = true;
                        Cube.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
                        Cube.GetComponent<Rigidbody2D>().isKinematic = false;

                        // Range(0, 8) gives 0 to 7, one case per direction: four diagonals built
                        // from 2 and 3 and four pushes along an axis, all scaled by force * 0.01 *
                        // deltaTime. With force 2 and deltaTime 0.02, case 5 pushes (0.0012, 0).
                        int rand = UnityEngine.Random.Range(0, 8);

                        if(rand == 0)
                        {
                            Cube.GetComponent<Rigidbody2D>().AddForce(new Vector2(force * 3 * 0.01f * Time.deltaTime, force * 2 * 0.01f * Time.deltaTime), ForceMode2D.Impulse);
                        }
                        if(rand == 1)
                        {
                            Cube.GetComponent<Rigidbody2D>().AddForce(new Vector2(force * -3 * 0.01f * Time.deltaTime, force * -2 * 0.01f * Time.deltaTime), ForceMode2D.Impulse);
                        }
                        if(rand == 2)
                        {
                            Cube.GetComponent<Rigidbody2D>().AddForce(new Vector2(force * -2 * 0.01f * Time.deltaTime, force * -3 * 0.01f * Time.deltaTime), ForceMode2D.Impulse);
                        }
                        if(rand == 3)
                        {
                            Cube.GetComponent<Rigidbody2D>().AddForce(new Vector2(force * 2 * 0.01f * Time.deltaTime, force * 3 * 0.01f * Time.deltaTime), ForceMode2D.Impulse);
                        }
                        if(rand == 4)
                        {
                            Cube.GetComponent<Rigidbody2D>().AddForce(new Vector2(force * 0 * 0.01f * Time.deltaTime, force * 2 * 0.01f * Time.deltaTime), ForceMode2D.Impulse);
                        }
                        if(rand == 5)
                        {
                            Cube.GetComponent<Rigidbody2D>().AddForce(new Vector2(force * 3 * 0.01f * Time.deltaTime, force * 0 * 0.01f * Time.deltaTime), ForceMode2D.Impulse);
                        }
                        if(rand == 6)
                        {
                            Cube.GetComponent<Rigidbody2D>().AddForce(new Vector2(force * 0 * 0.01f * Time.deltaTime, force * -2 * 0.01f * Time.deltaTime), ForceMode2D.Impulse);
                        }
                        if(rand == 7)
                        {
                            Cube.GetComponent<Rigidbody2D>().AddForce(new Vector2(force * -3 * 0.01f * Time.deltaTime, force * 0 * 0.01f * Time.deltaTime), ForceMode2D.Impulse);
                        }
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
