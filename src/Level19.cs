/*
 * Loop-tracing mini-game over 16 image segments indexed 0 to 15. The first PressBtn resets every
 * segment's colour, darkens the pressed one and sets the next index as expected, wrapping after
 * 15. Each later press of the expected segment darkens it and moves on. When the expected index
 * comes back to the starting segment, the loop is closed: one point is scored and count returns to
 * -1. Start loads the saved best score and sets the timer as the other levels do.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Level19 : MonoBehaviour
{

    public AudioClip touch;

    public Button[] btn = new Button[18];

    public Image[] img = new Image[16];

    public int startbtn;

    /// <summary>
    /// -1 means no loop is in progress. Otherwise it holds the index of the segment expected next.
    /// </summary>
    public int count = -1;

    public Sprite spPerimetr;
    public Sprite spShaded;


    void Start()
    {

        SetColor();

        //чтение сохраненного и зашифрованного результата игры

        string key_result_not = Shifr.Encrypt("level19", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);

        if (PlayerPrefs.HasKey(key_result_not))
        {
            string not = Shifr.Decrypt(PlayerPrefs.GetString(key_result_not), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
            Result.savescore = System.Convert.ToInt32(not);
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

        //выход из игры 
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("levels");
        }


    }





    void SetColor()
    {
        for (int i = 0; i < 16; i++)
        {
            img[i].GetComponent<Image>().color = new Color(0.89411765f, 0.23921569f, 0.34901962f,1f);
        }
    }


    public void PressBtn(int num)
    {
        if(MainScript.isstart==true && MainScript.ispause == false)
        {

            if (count == -1)
            {
                SetColor();

                startbtn = num;

                img[num].GetComponent<Image>().color = new Color(0.20392157f, 0f,  0.18039216f, 1f);

              

                count = startbtn;
                // Example: starting on segment 15 gives (15+1)%16 = 0, so the next expected
                // segment is 0.
                count = (count + 1) % 16;
            }
            else
            {

                // A wrong segment is ignored and the loop is not reset.
                if (num == count)
                {

                    count += 1;


                    img[num].GetComponent<Image>().color = new Color(0.20392157f, 0f, 0.18039216f, 1f);
                }

                // Wraps later steps the same way, so after 15 the expected segment is 0.
                if (count == 16)
                {
                    count = 0;
                }


                // count only moves on a correct press, so this is reached on the press just before
                // startbtn. Starting on 3, the loop closes when segment 2 is pressed, 15 presses
                // after the first.
                if (count == startbtn)
                {

                    MainScript.score += 1;

                    if(Menu.isvoice == true)
                    {

                        GetComponent<AudioSource>().PlayOneShot(touch);
                    }


                    count = -1;
                    startbtn = 0;



                    img[num].GetComponent<Image>().color = new Color(0.20392157f, 0f, 0.18039216f, 1f);
                }


            }

        }
        


    }



}
