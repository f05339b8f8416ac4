/*
 * Ascending-number tapping mini-game with eight buttons and a spinning circle. Start fills Number
 * with the first eight values of a shuffle of 1 to 10, so all start distinct. A press scores only
 * when its button holds the current minimum. That button then gets a random value from max+1 to
 * max+5, placing it above all others, so the next minimum moves up. Update shows the buttons on
 * the first active frame and turns Circle by 100 degrees per second about its own position.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class Level22 : MonoBehaviour
{

    public AudioClip touch;

    public GameObject Circle;

    /// <summary>
    /// Static, so every instance shares the same eight values.
    /// </summary>
    public static int[] Number = new int[8];


    bool isstart = false;

    public Button[] btn = new Button[8];

    public Text[] btnText = new Text[8];

    public int[] NumArray = new int[10]; 




    int MaxNum()
    {
        int max = 0;

        for (int i = 0; i < 8; i++)
        {
            if(Number[i] > max)
            {
                max = Number[i];
            }
        }

        // One above the largest value, which is the lowest number a pressed button may be given
        // next.
        return max+1;
    }

    int MinNum()
    {
        // A large starting value that any entry replaces.
        int min = 100000000;

        for (int i = 0; i < 8; i++)
        {
            if (Number[i] < min)
            {
                min = Number[i];
            }
        }

        return min;
    }



    void Start()
    {




        for (int i = 0; i < 10; i++)
        {
            NumArray[i] = i + 1;
        }

        // Swap shuffle of 1 to 10; only the first eight results are used.
        for (int i = 0; i < 10; i++)
        {
            int random = UnityEngine.Random.Range(0, 10);
            int temp = NumArray[i];
            NumArray[i] = NumArray[random];
            NumArray[random] = temp;
        }


        for (int i = 0; i < 8; i++)
        {
            



            Number[i] = NumArray[i];

            // A value of 9 is shown with a trailing dot.
            if (Number[i] == 9)
            {
                btnText[i].text = Number[i].ToString() + ".";
            }
            else
            {
                btnText[i].text = Number[i].ToString();
            }
        }


        //чтение сохраненного и зашифрованного результата игры

        string key_result_not22 = Shifr.Encrypt("level22", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);

        if (PlayerPrefs.HasKey(key_result_not22))
        {
            string not22 = Shifr.Decrypt(PlayerPrefs.GetString(key_result_not22), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
            Result.savescore = System.Convert.ToInt32(not22);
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

    void Update()
    {

        if (MainScript.isstart == true && MainScript.ispause==false)
        {
            if (isstart == false)
            {
                for (int i = 0; i < 8; i++)
                {
                    btn[i].gameObject.SetActive(true);
                }

                isstart = true;
            }




            Circle.transform.RotateAround(Circle.transform.position, Vector3.forward, 100 * Time.deltaTime);
        }
      


        //выход из игры 
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("levels");
        }

    }




    public void PressClick(int num)
    {

        

        // Only the pause flag is checked here, not MainScript.isstart.
        if (MainScript.ispause == false )
        {

            if (Menu.isvoice == true)
            {

                GetComponent<AudioSource>().PlayOneShot(touch);
            }


            // Example: with values including 1 and a largest of 10, pressing the 1 scores and
            // gives that button 11 to 15, and the next smallest value becomes the target.
            if (Number[num] == MinNum())
            {
                MainScript.score += 1;

                int var = MaxNum();

                // Integer Range excludes var+5, so the new value lies from max+1 to max+5.
                Number[num] = UnityEngine.Random.Range(var, var+5);


                btnText[num].text = Number[num].ToString() + (Number[num] == 9 ? "." : "");
            }



        }

    }

}
