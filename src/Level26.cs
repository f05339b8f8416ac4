/*
 * Runs a number-hunt round on a grid of 35 buttons. Each button shows one of ten random values
 * from 1 to 50, and pressing one that shows the target value scores and hides it. Generate fills
 * the grid and picks the target, and ChechSum calls Generate again whenever no visible button
 * still shows the target. PressClick is wired to the buttons with their index. Update shows the
 * game canvas while the round runs and hides it on pause.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class Level26 : MonoBehaviour
{
    public Button[] Cube = new Button[35];
    public Text textMain;
    public Text[] textCube = new Text[35];
    public Image btnMain;
    int[] Number = new int[10];
    int mainnum;
    public AudioClip touch;
    public Color[] cl = new Color[6];
    /// <summary>
    /// Generate fills 35 entries, one for each of the 35 buttons.
    /// </summary>
    int[] Number1 = new int[35];
    private bool isstart, ispause;
    public RectTransform canvasigr;
    void Generate()
    {
        for (int i = 0; i < 10; i++)
        {
            // Integer Random.Range excludes its upper bound, so values run from 1 to 50.
            // Duplicates among the ten are allowed.
            Number[i] = UnityEngine.Random.Range(1, 51);
        }
        for (int i = 0; i < 35; i++)
        {
            Cube[i].gameObject.SetActive(true);
            Number1[i] = Number[UnityEngine.Random.Range(0, 10)];
            textCube[i].text = Number1[i].ToString();
            textCube[i].fontSize = 10;
            Cube[i].GetComponent<Image>().color = cl[UnityEngine.Random.Range(0,6)];
        }
        // The target comes from the same ten values, but the grid might not contain it. ChechSum
        // then calls Generate again, and the two repeat until the target appears on a button.
        mainnum = Number[UnityEngine.Random.Range(0, 10)];
        textMain.text = mainnum.ToString();
        ChechSum();
    }
    void ChechSum()
    {
        bool isexist = false;
        for (int i = 0; i < 35; i++)
        {
            // Hidden buttons are skipped, so pressing the last button that shows the target
            // triggers a fresh grid.
            if (Cube[i].isActiveAndEnabled)
            {
                if (Number1[i] == mainnum)
                {
                    isexist = true;
                }
            }
        }
        if (!isexist)
        {
            Generate();
        }
    }
    void Start()
    {
        string key = Shifr.Encrypt("level13", "PASSWORD_PLACEHOLDER", "SALT_PLACEHOLDER", "SHA1", 2, "16CHARSLONG12345", 256);
        if (PlayerPrefs.HasKey(key))
        {
            string result = Shifr.Decrypt(PlayerPrefs.GetString(key), "PASSWORD_PLACEHOLDER", "SALT_PLACEHOLDER", "SHA1", 2, "16CHARSLONG12345", 256);
            Result.savescore = Convert.ToInt32(result);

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
		MainScript.timer = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (MainScript.isstart && !MainScript.ispause)
        {
            if (!isstart)
            {
                canvasigr.gameObject.SetActive(true);
                btnMain.gameObject.SetActive(true);
                Generate();
                isstart = true;
            }
            canvasigr.gameObject.SetActive(true);
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("levels");
        }
        if (MainScript.ispause)
        {
            canvasigr.gameObject.SetActive(false);
        }
    }
    public void PressClick(int num)
    {
        // Presses are ignored while paused, including the click sound.
        if (!MainScript.ispause)
        {
            if (Menu.isvoice)
            {
                GetComponent<AudioSource>().PlayOneShot(touch);
            }
            // The button's text is parsed back to an int for comparison. Generate writes the same
            // value into Number1 and the text, so both agree.
            if (Convert.ToInt32(textCube[num].text) == mainnum)
            {
                MainScript.score++;
                Cube[num].gameObject.SetActive(false);
                ChechSum();
            }
        }
    }
}
