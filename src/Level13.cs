/*
 * Runs a target-sum round. Fifteen buttons show random values from 1 to 7, a target is drawn from
 * their total, and each tap adds the tapped value to a running sum and hides that button. Hitting
 * the target exactly adds the target to MainScript.score and deals a new set. Otherwise, ChechSum
 * deals a new set as soon as no visible button would still fit under the target. Start loads the
 * best score and MainScript's timer fields, and Update starts the round once and hides or shows
 * the play canvas around pauses.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(AudioSource))]
public class Level13 : MonoBehaviour {

    public Button[] Cube = new Button[15];
    public Text[] textCube = new Text[15];
    public Text textMain;
    public Image btnMain;
    public Text textMain1;
    public Image btnMain1;
    /// <summary>
    /// Number holds each button's value by index, matching Cube and textCube.
    /// </summary>
    int[] Number = new int[15];
    /// <summary>
    /// max is the total of all fifteen values and sets the upper bound for the target.
    /// </summary>
    int max;
    public int sum;
    int NumberMain;
    public AudioClip touch;

    bool isstart, ispause;

    public RectTransform canvasigr;

    void Generate()
    {
        sum = 0;
        max = 0;
        for (int i = 0; i < 15; i++)
        {
            Cube[i].gameObject.SetActive(true);
            // The int overload excludes the top, so values run from 1 to 7 and max lies between 15
            // and 105.
            Number[i] = Random.Range(1,8);
            max += Number[i];
            textCube[i].text = Number[i].ToString();
        }

        // The upper bound is excluded, so the target runs from 10 to max − 3. For example, values
        // totalling 40 give a target between 10 and 37.
        NumberMain = Random.Range(10, max - 2);

        textMain.text = NumberMain.ToString();
        textMain1.text = sum.ToString();

        // On the first start, Update pushes the buttons and then calls Generate, so they receive
        // this push twice.
        for (int i = 0; i < 5; i++)
        {
            Cube[i].gameObject.SetActive(true);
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
    }

    /// <summary>
    /// Sets the flag if any visible button's value plus the current sum is still at most the
    /// target. For example, with a target of 20, a sum of 17 and only values 5 and 6 left visible,
    /// neither fits. A new set is then dealt, and the sum so far earns nothing.
    /// </summary>
    void ChechSum()
    {
        bool flag = false;
        for(int i = 0; i < 15; i++)
        {
            // isActiveAndEnabled is false for buttons already hidden by taps, so they are skipped.
            if(Cube[i].isActiveAndEnabled && sum + Number[i] <= NumberMain)
            {
                flag = true;
            }
        }

        if(flag == false)
            Generate();

    }

    void Start () {
        string hash = Shifr.Encrypt("level13", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
        if (PlayerPrefs.HasKey(hash))
        {
            string result = Shifr.Decrypt(PlayerPrefs.GetString(hash), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
            Result.savescore = System.Convert.ToInt32(result);
        }
        else
        {
            Result.savescore = 0;
        }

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
            btnMain.gameObject.SetActive(true);
            canvasigr.gameObject.SetActive(true);
            Generate();
            isstart = true;
        }

        if (MainScript.ispause)
        {
            canvasigr.gameObject.SetActive(false);
            ispause = true;
        }
        else if (ispause) {
            // Unlike the start impulses, the pushes on resume are not scaled by Time.deltaTime.
            canvasigr.gameObject.SetActive(true);
            for (int i = 0; i < 5; i++)
                Cube[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(0.0001f, 0.0015f), ForceMode2D.Impulse);
            for (int i = 5; i < 10; i++)
                Cube[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(-0.0015f, 0.0001f), ForceMode2D.Impulse);
            for (int i = 10; i < 15; i++)
                Cube[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(0.0001f, -0.0001f), ForceMode2D.Impulse);
            ispause = false;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("levels");
        }
    }
    public void PressClick(int num)
    {
        if (!MainScript.ispause) {
            if (Menu.isvoice)
                GetComponent<AudioSource>().PlayOneShot(touch);

            // The value is added before the check. If the sum overshoots the target, no value of 1
            // or more can fit, so ChechSum deals a new set.
            sum += Number[num];
            textMain1.text = sum.ToString();
            Cube[num].gameObject.SetActive(false);

            if (sum == NumberMain)
            {
                // The points awarded equal the target, not the number of taps.
                MainScript.score += NumberMain;
                Generate();
            }

            else
            {
                ChechSum();
            }
        }
    }
}
