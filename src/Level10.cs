/*
 * Runs a tap-in-order round. Twenty buttons carry the numbers 1 to 20 in shuffled order, and each
 * tap on the button holding the next expected number hides it and adds one point. Start fills the
 * numbers, loads the stored best score into Result.savescore and sets the shared MainScript timer
 * fields. Update waits for MainScript.isstart, then pushes the buttons and calls Generate once,
 * and it hides or shows the play canvas around pauses. PressClick is the button handler, and it
 * reshuffles through Generate once all twenty are taken.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(AudioSource))]
public class Level10 : MonoBehaviour {

    public Button[] Cube = new Button[20];
    public Text[] textCube = new Text[20];
    /// <summary>
    /// NumberArray holds each button's number by index. Start fills it with 1 to 20, and Generate
    /// only swaps entries, so it stays a permutation of 1 to 20.
    /// </summary>
    public int[] NumberArray = new int[20];
    /// <summary>
    /// The next number the player must tap runs from 1 to 21, where 21 means the whole set is
    /// cleared.
    /// </summary>
    public int NumberMin = 1;
    public AudioClip touch;

    /// <summary>
    /// isstart marks that the one-time start has run. ispause remembers a pause this script saw, so
    /// the resume branch in Update runs only once.
    /// </summary>
    bool isstart, ispause;

    public RectTransform canvasigr;

    /// <summary>
    /// Swaps each slot with a random slot, resets the expected number to 1, and shows all buttons
    /// again with their new labels.
    /// </summary>
    void Generate()
    {
        NumberMin = 1;
        for (int i = 0; i < 20; i++)
        {
            // The int overload excludes 20, so j is a valid index from 0 to 19. When j equals i,
            // the slot is left unchanged.
            int j = Random.Range(0, 20);
            int f = NumberArray[i];
            NumberArray[i] = NumberArray[j];
            NumberArray[j] = f;
        }

        for (int i = 0; i < 20; i++)
        {
            Cube[i].gameObject.SetActive(true);
            // The number 9 is shown with a trailing dot; every other number is shown as plain
            // digits.
            if (NumberArray[i] != 9)
                textCube[i].text = NumberArray[i].ToString();
            else
                textCube[i].text = "9.";
        }
    }

    void Start () {
        // This must run before the first Generate, which only permutes existing values. Without it
        // every entry would stay 0, and no tap would ever match NumberMin.
        for (int i = 0; i < 20; i++)
            NumberArray[i] = i + 1;

        // The level name, passed through Shifr.Encrypt with fixed arguments, is the PlayerPrefs
        // key. The stored value is decrypted the same way and parsed as an int, and a missing key
        // gives a best score of 0.
        string hash = Shifr.Encrypt("level10", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
        if (PlayerPrefs.HasKey(hash))
        {
            string result = Shifr.Decrypt(PlayerPrefs.GetString(hash), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
            Result.savescore = System.Convert.ToInt32(result);
        }
        else
        {
            Result.savescore = 0;
        }

        // A fresh run clears the score and gives 60 seconds. A continued run keeps the score and
        // gets 10 seconds.
        if (!MainScript.iscontinue)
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
    void Update () {

        if (MainScript.isstart && !MainScript.ispause && !isstart)
        {

            for (int i = 0; i < 5; i++)
            {
                Cube[i].gameObject.SetActive(true);
                // These impulses are scaled by Time.deltaTime, so the strength of the starting
                // push depends on the length of that one frame.
                Cube[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(0.001f * Time.deltaTime, 0.0025f * Time.deltaTime), ForceMode2D.Impulse);
            }
            for (int i = 5; i < 10; i++)
            {
                Cube[i].gameObject.SetActive(true);
                Cube[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(-0.0015f * Time.deltaTime, 0.002f * Time.deltaTime), ForceMode2D.Impulse);
            }
            for (int i = 10; i < 15; i++)
            {
                Cube[i].gameObject.SetActive(true);
                Cube[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(0.001f * Time.deltaTime, -0.001f * Time.deltaTime), ForceMode2D.Impulse);
            }
            for (int i = 15; i < 20; i++)
            {
                Cube[i].gameObject.SetActive(true);
                Cube[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(-0.001f * Time.deltaTime, -0.001f * Time.deltaTime), ForceMode2D.Impulse);
            }
            Generate();
            isstart = true;
        }

        // While paused, the play canvas is hidden every frame. The first unpaused frame afterwards
        // shows it again and clears ispause.
        if (MainScript.ispause)
        {
            canvasigr.gameObject.SetActive(false);
            ispause = true;
        }
        else if (ispause)
        {
            canvasigr.gameObject.SetActive(true);
            ispause = false;
            for (int i = 0; i < 5; i++)
            {
                // Each group of five buttons gets its own push, as in Level6 and Level13.
                Cube[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(-0.0002f, -0.00025f), ForceMode2D.Force);
            }
            for (int i = 5; i < 10; i++)
            {

                Cube[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(-0.003f, -0.002f), ForceMode2D.Force);
            }
            for (int i = 10; i < 15; i++)
            {

                Cube[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(-0.0004f, -0.0011f), ForceMode2D.Force);
            }
            for (int i = 15; i < 20; i++)
            {

                Cube[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(-0.0003f, 0.001f), ForceMode2D.Force);
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape loads the levels scene at any time, whether paused or not.
            SceneManager.LoadScene("levels");
        }
    }
    /// <summary>
    /// num is the button's index into Cube, textCube and NumberArray. A wrong tap still plays the
    /// sound but changes nothing. For example, with NumberMin at 3, tapping the button labelled 3
    /// hides it, NumberMin becomes 4 and the score rises by one. After the tap on 20, NumberMin is
    /// 21 and Generate deals a new set.
    /// </summary>
    public void PressClick(int num)
    {
        if (!MainScript.ispause)
        {
            if (Menu.isvoice)
                GetComponent<AudioSource>().PlayOneShot(touch);

            if (NumberArray[num] == NumberMin)
            {

                Cube[num].gameObject.SetActive(false);
                NumberMin++;
                MainScript.score++;
                if (NumberMin == 21)
                {
                    Generate();
                }
            }
        }
    }
}
