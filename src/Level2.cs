/*
 * Two-square tapping mini-game. Pressing the dark square switches to the light background and
 * shows the light square at a random spot; pressing the light square does the reverse. Each press
 * adds one point. Every press also lowers the static alphas alfa and alfa1 by 0.02 down to a
 * floor, so both squares grow more transparent as play goes on. Because the alphas are static, a
 * continued round keeps the faded state, and only a fresh game resets them to 1. Start loads the
 * saved best score and sets the timer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(AudioSource))]
public class Level2 : MonoBehaviour
{

    public AudioClip touch;

    public Sprite spDurk;
    public Sprite spLight;

    public Image imgDurk;
    public Image imgLight;

    public Color clDurk;

    public Image Background;

    /// <summary>
    /// alfa is the light square's alpha and alfa1 the dark square's. Start applies them and each
    /// press updates them.
    /// </summary>
    public static float alfa=1;
    public static float alfa1=1;


    void Start()
    {

        //чтение сохраненного и зашифрованного результата игры

        string key_result_not2 = Shifr.Encrypt("level2", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);

        if (PlayerPrefs.HasKey(key_result_not2))
        {
            string not2 = Shifr.Decrypt(PlayerPrefs.GetString(key_result_not2), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
            Result.savescore = System.Convert.ToInt32(not2);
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


            alfa = 1;
            alfa1 = 1;
        }
        else
        {
            MainScript.timergame = 10;
        }
        MainScript.timer = 0;

        // Applies the carried-over alphas at scene start, so a continued round resumes at the same
        // transparency.
        imgDurk.GetComponent<Image>().color = new Color(imgDurk.GetComponent<Image>().color.r, imgDurk.GetComponent<Image>().color.g, imgDurk.GetComponent<Image>().color.b, alfa1);
        imgLight.color = new Color(imgLight.color.r, imgLight.color.g, imgLight.color.b, alfa);
    }



    void Update()
    {


        //выход из игры 
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("levels");
        }
    }

    //нажатие на темный квадрат
    public void PressDurk()
    {

        if (MainScript.isstart == true && MainScript.ispause == false)
        {

            // alfa1 stops once it is at or below 0.05. From 1 it reaches about 0.04 after 48
            // presses.
            if (alfa1 > 0.05f)
            {

                alfa1 -= 0.02f;
            }
            // alfa has a lower floor of 0.03. From 1 it reaches about 0.02 after 49 presses.
            if (alfa > 0.03f)
            {

                alfa -= 0.02f;
            }

            Background.sprite = spDurk;
            imgDurk.gameObject.SetActive(false);
            imgLight.gameObject.SetActive(true);

            float x;
            float y;

            // Integer Range excludes the upper bound, so x falls from -75 to 74 and y from -135 to
            // 81.
            x = UnityEngine.Random.Range(-75, 75);
            y = UnityEngine.Random.Range(-135, 82);

            imgLight.rectTransform.localPosition = new Vector2(x, y);

            imgLight.color = new Color(imgLight.color.r, imgLight.color.g, imgLight.color.b, alfa);

            MainScript.score += 1;

            if(Menu.isvoice == true)
            {

                GetComponent<AudioSource>().PlayOneShot(touch);
            }
        }
    }

    //нажатие на светлый квадрат
    public void PressLight()
    {
        if (MainScript.isstart == true && MainScript.ispause == false)
        {

            if (alfa > 0.03f)
            {
                alfa -= 0.02f;
            }

            if (alfa1 > 0.05f)
            {
                alfa1 -= 0.02f;
            }

            Background.sprite = spLight;
            imgDurk.gameObject.SetActive(true);
            imgLight.gameObject.SetActive(false);
            float x;
            float y;

            // The dark square's y range ends at 79, two units lower than the light square's.
            x = UnityEngine.Random.Range(-75, 75);
            y = UnityEngine.Random.Range(-135, 80);

            imgDurk.rectTransform.localPosition = new Vector2(x, y);
            imgDurk.GetComponent<Image>().color = new Color(imgDurk.GetComponent<Image>().color.r, imgDurk.GetComponent<Image>().color.g, imgDurk.GetComponent<Image>().color.b, alfa1);

            MainScript.score += 1;

            if (Menu.isvoice == true)
            {

                GetComponent<AudioSource>().PlayOneShot(touch);
            }

        }
    }
}
