/*
 * Drop-and-stack mini-game with ten physics cubes. While they are not released, the cubes slide
 * right along a top row, and a tap releases every cube whose x lies between -3.7 and 3.7 so that
 * it falls under gravity. The static isdown array flags cubes that have come down, and nothing in
 * this class sets it true. When a flagged cube is above y 3.4, the distances from centre of all
 * flagged cubes are summed into dsum and turned into 1 to 8 points. Speed and mass then rise by
 * one up to 12, and every cube goes back to the row. Cubes that fall below y -7 or pass x 5 are
 * queued behind the leftmost cube still in the row.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(AudioSource))]
public class Level18 : MonoBehaviour
{


    public AudioClip touch;

    public GameObject[] go = new GameObject[10];

    public GameObject Planka;

    public static bool isfinish = false;

    public static bool[] isdown = new bool[10];


    public float min;

    public bool[] isgravity = new bool[10];

    public bool[] isdowntest = new bool[10];

    /// <summary>
    /// Static, so both values carry into a continued round. Start resets them to 5 only on a fresh
    /// game; on continue it caps Speed at 12 and leaves Massa as it is.
    /// </summary>
    public static float Massa = 5;
    public static int Speed = 5;

    int pos = 10;

    bool isstart = false;


    void Start()
    {
        StartPosGenerate();

        Planka.transform.position = new Vector3(0, -6.676127f, 5);

        for (int i = 0; i < 10; i++)
        {

            isdown[i] = false;
            isfinish = false;

            // Cubes are staggered 9 units apart off the left side, with cube i at x = -9(i+1):
            // cube 0 at -9 and cube 9 at -90.
            go[i].transform.position = new Vector3(-9 * (i + 1), 3.47f, 5);
        }

        //чтение сохраненного и зашифрованного результата игры

        string key_result_not18 = Shifr.Encrypt("level18", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);

        if (PlayerPrefs.HasKey(key_result_not18))
        {
            string not18 = Shifr.Decrypt(PlayerPrefs.GetString(key_result_not18), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
            Result.savescore = System.Convert.ToInt32(not18);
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

            Speed = 5;
            Massa = 5;
        }
        else
        {
            MainScript.timergame = 10;

            if(Speed > 12)
            {
                Speed = 12;
            }
        }
        MainScript.timer = 0;



    }



    //расчет самого левого кубика на позиции
    void LaterCube()
    {

        // Starting at 0 means min stays 0 when no row cube is left of the origin, so a recycled
        // cube is then placed at x -10.
        min = 0;

        for (int i = 0; i < 10; i++)
        {

            // Only cubes still sliding in the row count here; released cubes are skipped.
            if (isgravity[i] == false)
            {

                if (go[i].transform.position.x < min)
                {
                    min = go[i].transform.position.x;
                }
            }

        }




    }

    void OnDisable()
    {
        StopCoroutine(Timer());
    }


    IEnumerator Timer()
    {

        yield return new WaitForSeconds(1);


    }



    void StartPosGenerate()
    {


        for (int i = 0; i < 10; i++)
        {
            // While kinematic with zero gravity, a cube moves only by the Translate in Update
            // until a tap releases it.
            go[i].GetComponent<Rigidbody2D>().isKinematic = true;
            go[i].GetComponent<Rigidbody2D>().gravityScale = 0;
            isgravity[i] = false;
            isdown[i] = false;
            go[i].transform.rotation = Quaternion.Euler(0, 0, 0);



            go[i].transform.position = new Vector3(-9 * (i + 1), 4.2f, 5);

            go[i].GetComponent<Rigidbody2D>().mass = Massa;


        }
    }

    float dsum;

    void Update()
    {

        for (int i = 0; i < 10; i++)
        {
            isdowntest[i] = isdown[i];


        }


        // Puts the base back at its fixed position every frame, undoing any shift from collisions.
        Planka.transform.position = new Vector3(0, -6.676127f, 5);

        //если игра начата
        if (MainScript.isstart == true && MainScript.ispause == false)
        {

            if (isstart == false)
            {
                isstart = true;

                for (int i = 0; i < 10; i++)
                {
                    go[i].SetActive(true);
                }

                StartPosGenerate();
            }

            for (int i = 0; i < 10; i++)
            {


                //кубики двигаюются, когда не подвешены на пружину
                if (isgravity[i] == false)
                {
                    // Row movement is frame-rate independent: at Speed 5 a cube moves 5 units per
                    // second.
                    go[i].transform.Translate(Vector3.right * Time.deltaTime * Speed);
                }


                //куб долетел до основания
                if (isdown[i] == true)
                {


                    // Example: two flagged cubes at x 0.2 and -0.4 give dsum 0.6, which adds 7
                    // points. The bands use strict bounds, so a dsum of exactly 0.5, 1, 1.5, 2, 3,
                    // 4 or 5 matches no band and adds nothing.
                    if (go[i].transform.position.y > 3.4f)
                    {



                        for (int k = 0; k < 10; k++)
                        {
                            if (isdown[k])
                            {
                                dsum += System.Math.Abs(go[k].transform.position.x);
                            }
                        }

                        Debug.Log(dsum);


                        if (dsum < 0.5f)
                        {
                            MainScript.score += 8;
                        }
                        if (dsum < 1f && dsum > 0.5f)
                        {
                            MainScript.score += 7;
                        }
                        if (dsum < 1.5f && dsum > 1f)
                        {
                            MainScript.score += 6;
                        }
                        if (dsum < 2f && dsum > 1.5f)
                        {
                            MainScript.score += 5;
                        }
                        if (dsum < 3f && dsum > 2f)
                        {
                            MainScript.score += 4;
                        }
                        if (dsum < 4f && dsum > 3f)
                        {
                            MainScript.score += 3;
                        }
                        if (dsum < 5f && dsum > 4f)
                        {
                            MainScript.score += 2;
                        }
                        if (dsum > 5f)
                        {
                            MainScript.score += 1;
                        }
                        // dsum is a field and keeps adding up across frames, so it is cleared here
                        // after each scoring.
                        dsum = 0;

                        // Speed and mass step together. From a fresh start at 5, they stop after
                        // seven scorings at 12.
                        if (Speed < 12)
                        {
                            Speed += 1;
                            Massa += 1;


                            Debug.Log("mass" + Massa + " speed" + Speed);

                        }



                        // Clears every isdown flag and puts all cubes back, so this block cannot
                        // run again until a cube is flagged anew.
                        StartPosGenerate();
                    }
                }

                // A cube below the screen or past the right edge becomes kinematic again and goes
                // back into the row.
                if (go[i].transform.position.y < -7 || go[i].transform.position.x > 5)
                {

                    go[i].GetComponent<Rigidbody2D>().isKinematic = true;
                    go[i].GetComponent<Rigidbody2D>().gravityScale = 0;

                    isgravity[i] = false;

                    LaterCube();



                    isdown[i] = false;

                    // Placed 10 units left of the leftmost row cube, keeping the queue spaced: a
                    // min of -45 puts the cube at -55.
                    go[i].transform.position = new Vector3(min - 10, 4.2f, 5);

                    go[i].transform.rotation = Quaternion.Euler(0, 0, 0);
                }





            }


            //кубики падают при нажатии на экран 
            if (Input.GetMouseButtonDown(0))
            {


                if (Menu.isvoice == true)
                {

                    GetComponent<AudioSource>().PlayOneShot(touch);
                }


                for (int i = 0; i < 10; i++)
                {

                    // Every cube in the window is released by the same tap, not only one.
                    if (go[i].transform.position.x > -3.7f && go[i].transform.position.x < 3.7f)
                    {

                        isgravity[i] = true;

                        go[i].GetComponent<Rigidbody2D>().isKinematic = false;
                        // Clearing the constraints lets a released cube tip and rotate as it
                        // lands.
                        go[i].GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
                        go[i].GetComponent<Rigidbody2D>().gravityScale = 1;

                    }
                }
            }


            if (isfinish == true)
            {
                isfinish = false;
            }
        }

        //выход из игры 
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("levels");
        }



    }




}
