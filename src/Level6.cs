/*
 * Deals 15 distinct numbers from 1 to 100 onto 15 physics-driven buttons and shows one of them as
 * the target. Pressing the button that holds the target scores a point and deals again. Start
 * fills the number pool and sets up the round through MainScript's shared fields. Update launches
 * the buttons once the shared start flag is set and the game is not paused. While paused the game
 * canvas is hidden, and on resume the buttons get fresh pushes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


[RequireComponent(typeof(AudioSource))]
public class Level6 : MonoBehaviour
{
    public AudioClip touch;

    /// <summary>
    /// Number[k] is the value shown on Cube[k] through textCube[k], so the three arrays share
    /// indices.
    /// </summary>
    private int[] Number = new int[15];
    /// <summary>
    /// Swaps only reorder this pool, so it stays a permutation of 1 to 100 and any 15 slots hold
    /// distinct values.
    /// </summary>
    private int[] NumberArray = new int[100];
    private int NumberMain;

    public Text textMain;

    public Image btnMain;

    public Button[] Cube = new Button[15];
    public Text[] textCube = new Text[15];

    public RectTransform canvasigr;

    private bool isstart = false;
    /// <summary>
    /// A local copy of the pause state, used to catch the first frame on which MainScript.ispause
    /// turns false again.
    /// </summary>
    private bool ispause = false;

    void Start()
    {
        // All 100 slots are filled with 1 to 100, so no 0 can be dealt onto a button.
        for (int i = 0; i < 100; i++)
        {
            NumberArray[i] = i + 1;
        }


        string key = Shifr.Encrypt("level6", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256); 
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
        }
        else
        {
            MainScript.timergame = 10;
        }
        MainScript.timer = 0f;
    }

    void Update()
    {

        if (MainScript.isstart && !MainScript.ispause && !isstart)
        {
            // The buttons move in three groups of five, each with its own impulse direction. The
            // impulses are scaled by Time.deltaTime, so at 0.016 s the first group gets (0.000016,
            // 0.00004).
            for(int i = 0; i < 5; i++)
            {
                Cube[i].gameObject.SetActive(true);
                Cube[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(0.0010f * Time.deltaTime, 0.0025f * Time.deltaTime), ForceMode2D.Impulse);
            }
            for(int i = 5; i < 10; i++)
            {
                Cube[i].gameObject.SetActive(true);
                Cube[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(-0.0015f * Time.deltaTime, 0.0020f * Time.deltaTime), ForceMode2D.Impulse);
            }
            for (int i = 10; i < 15; i++)
            {
                Cube[i].gameObject.SetActive(true);
                Cube[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(0.0010f * Time.deltaTime, -0.0010f * Time.deltaTime), ForceMode2D.Impulse);
            }

            btnMain.gameObject.SetActive(true);
            Generate();
     
            isstart = true;
        }

        // This branch runs on every paused frame, and the else branch runs once, on the first
        // unpaused frame after a pause.
        if(MainScript.ispause)
        {
            canvasigr.gameObject.SetActive(false);
            ispause = true;
        }
        else if(ispause)
        {
            canvasigr.gameObject.SetActive(true);
            Debug.Log("Move!!!");
            ispause = false;

            // The resume impulses are fixed values, not scaled by Time.deltaTime.
            for(int i = 5; i < 10; i++)
            {
                Cube[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(0.0001f, 0.00025f), ForceMode2D.Impulse);
            }
            for(int i = 0; i < 5; i++)
            {
                Cube[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(-0.00015f, -0.00020f), ForceMode2D.Impulse);
            }
            for (int i = 10; i < 15; i++)
            {
                Cube[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(0.0001f, -0.0001f), ForceMode2D.Impulse);
            }
        }

        // Выход в меню по кнопке escape
        if (Input.GetKeyDown(KeyCode.Escape)) //Если нажали кнопку escape...
        {
            SceneManager.LoadScene("levels"); //...выход в меню
        }
    }

    private void Generate()
    {
        for(int i = 0; i < 100; i++) // перемешиваем
        {
            int rand = UnityEngine.Random.Range(0, 100);
            int tmp = NumberArray[i];
            NumberArray[i] = NumberArray[rand];
            NumberArray[rand] = tmp;
        }

        // Only the first 15 shuffled values are dealt.
        for(int i = 0; i < 15; i++) // создаем числа для виласчей
        {
            Number[i] = NumberArray[i];
            textCube[i].text = Number[i].ToString();
        }

        // добавляем силу вылащам
        for(int i = 5; i < 10; i++)
        {
            // Each deal adds another impulse on top of the buttons' current motion. Here groups
            // 0–4 and 5–9 take each other's launch directions, and group 10–14 pushes upward
            // instead of downward.
            Cube[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(0.0010f * Time.deltaTime, 0.0025f * Time.deltaTime), ForceMode2D.Impulse);
        }
        for(int i = 0; i < 5; i++)
        {
            Cube[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(-0.0015f * Time.deltaTime, 0.0020f * Time.deltaTime), ForceMode2D.Impulse);
        }
        for (int i = 10; i < 15; i++)
        {
            Cube[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(0.0010f * Time.deltaTime, 0.0010f * Time.deltaTime), ForceMode2D.Impulse);
        }


        // The target is drawn from the 15 dealt slots, so exactly one button always shows it. For
        // example, if slot 7 is drawn, Cube[7] is the right one.
        NumberMain = NumberArray[UnityEngine.Random.Range(0, 15)];
        textMain.text = NumberMain.ToString();
    }

    /// <summary>
    /// num is the button's index into Number and must be 0 to 14, and a wrong press only plays the
    /// sound.
    /// </summary>
    public void PressClick(int num)
    {
        if (MainScript.isstart && !MainScript.ispause)
        {
            if (Menu.isvoice == true)
            {
                GetComponent<AudioSource>().PlayOneShot(touch);
            }

            if (Number[num] == NumberMain)
            {
                MainScript.score++;
                Generate();
            }
        }
    }
}
