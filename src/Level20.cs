/*
 * Colour-clearing mini-game over up to 25 buttons. Generate shows the first count buttons and
 * makes each one red or pink at random. The player must hide every red button before other taps
 * take effect: while countput is below countred only red taps score, and after that any tap scores
 * and hides its button. When countput reaches count, the board is generated again. On the first
 * active frame of a fresh game, Update sets count to the number of buttons whose world y is above
 * -6.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(AudioSource))]
public class Level20 : MonoBehaviour
{

    public AudioClip touch;

    public Button[] cube = new Button[25];

    public Color spRed;
    public Color spPink;

    public int countred;
    public int countpink;

    /// <summary>
    /// Static, so the button count from a fresh game carries into a continued round, where Update
    /// skips the recount.
    /// </summary>
    public static int count = 0;

    public int countput;

    public RectTransform Panel;

    public float x;

    bool isstart = false;


    void Start()
    {



        //чтение сохраненного и зашифрованного результата игры

        string key_result_not20 = Shifr.Encrypt("level20", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);

        if (PlayerPrefs.HasKey(key_result_not20))
        {
            string not20 = Shifr.Decrypt(PlayerPrefs.GetString(key_result_not20), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
            Result.savescore = System.Convert.ToInt32(not20);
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


    public void PressImg(int num)
    {
        if (MainScript.isstart == true && MainScript.ispause==false)
        {

            // Turning off the grid layout keeps the remaining buttons in place when one is hidden,
            // instead of letting the layout rearrange them.
            Panel.GetComponent<GridLayoutGroup>().enabled = false;

            // Example: with 4 red among 10 buttons, only red taps count until all four are hidden,
            // and then the six pink ones score on any tap.
            if (countput < countred)
            {

                if (cube[num].tag == "red")
                {
                    if (Menu.isvoice == true)
                    {

                        GetComponent<AudioSource>().PlayOneShot(touch);
                    }

                    MainScript.score += 1;
                    cube[num].gameObject.SetActive(false);
                    countput += 1;
                }


            }
            else
            {
                if (Menu.isvoice == true)
                {

                    GetComponent<AudioSource>().PlayOneShot(touch);
                }


                MainScript.score += 1;
                cube[num].gameObject.SetActive(false);
                countput += 1;
            }

            // Every counted tap hides one button, so this is reached only after every generated
            // button is gone.
            if (countput == count)
            {
                countput = 0;
                countred = 0;
                countpink = 0;

                Generate();
            }

        }





    }




    void Generate()
    {


        // Only indices below count are set up; buttons from count onward are left untouched.
        for (int i = 0; i < count; i++)
        {





            cube[i].gameObject.SetActive(true);



            int VarColor;

            // Integer Range(0, 2) gives 0 or 1, so each colour has even odds. On an all-pink board
            // countred is 0, and every tap scores from the start.
            VarColor = Random.Range(0, 2);

            if (VarColor == 0)
            {
                cube[i].GetComponent<Image>().color = spRed;
                cube[i].tag = "red";
                countred++;
            }
            else
            {
                cube[i].GetComponent<Image>().color = spPink;
                cube[i].tag = "pink";
                countpink++;
            }
        }


    }

    void Update()
    {
        if (MainScript.isstart == true && MainScript.ispause==false)
        {
            if(isstart == false)
            {
                if (MainScript.iscontinue == false)
                {
                    count = 0;

                    for (int i = 0; i < 25; i++)
                    {
                        // Decides how many buttons take part: only those placed above y -6 in
                        // world space are counted.
                        if (cube[i].transform.position.y > -6)
                        {
                            count += 1;
                        }
                    }
                }


                countred = 0;
                countpink = 0;
                countput = 0;

                Generate();

                isstart = true;
            }
            

            x = cube[20].transform.position.y;
        }

    
        //выход из игры 
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("levels");
        }
    }



}
