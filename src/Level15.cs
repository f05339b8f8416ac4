/*
 * Runs a pairs-in-order round on eight buttons. The values in num form four pairs, and the player
 * must tap both buttons of 1, then both of 2, and so on up to 4. Each correct tap locks and
 * recolours the button, and each finished pair adds one point. After the fourth pair, all buttons
 * are reset and Generate shuffles the four row heights, which PressClick then assigns pair by
 * pair. Start and Update only load the best score, set MainScript's timer fields and show the
 * buttons once the round starts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(AudioSource))]
public class Level15 : MonoBehaviour {

    public Button[] bttn = new Button[8];
    public Color sFirst, sSecond;
    /// <summary>
    /// Button i carries num[i], so buttons 0 and 1 are pair 1, buttons 2 and 3 are pair 2, and so
    /// on. num never changes.
    /// </summary>
    public int[] num = new int[] { 1, 1, 2, 2, 3, 3, 4, 4 };
    /// <summary>
    /// num1 stays a permutation of 0 to 3 and picks a row height in pos for each pair.
    /// </summary>
    public int[] num1 = new int[] { 0, 1, 2, 3 };

    /// <summary>
    /// isclick stops a taken button from counting twice within a set.
    /// </summary>
    bool[] isclick = new bool[8];

    int count;
    public int number = 1;
    float[] pos = new float[] { -113, -48, 17, 82 };

    public string namebtn = string.Empty;
    bool isstart;

    public AudioClip touch;
    void Start () {

        string hash = Shifr.Encrypt("level15", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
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
            for (int i = 0; i < 8; i++)
                bttn[i].gameObject.SetActive(true);
            isstart = true;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("levels");
        }
    }

    public void PressClick(int i)
    {
        // A button that is already taken ignores taps entirely, including the sound.
        if (!isclick[i]) {

            Debug.Log(i);

            if (!MainScript.ispause)
            {
                if (Menu.isvoice)
                    GetComponent<AudioSource>().PlayOneShot(touch);

                // A wrong tap plays only the sound. count counts taps on buttons that carry the
                // current number.
                if (num[i] == number)
                {
                    isclick[i] = true;
                    bttn[i].GetComponent<Image>().color = sSecond;
                    count++;
                    if (count == 2)
                    {
                        number++;
                        MainScript.score++;
                        count = 0;

                        if (number == 5)
                        {
                            number = 1;
                            for (int j = 0; j < 8; j++)
                            {
                                bttn[j].GetComponent<Image>().color = sFirst;
                                isclick[j] = false;
                            }

                            Generate();
                            int k = -1;

                            // k walks from 0 to 7 two at a time, so pair j (buttons 2j and 2j+1)
                            // moves to height pos[num1[j]] while keeping its x. For example, num1
                            // = {2,0,3,1} puts pair 1 at 17 and pair 2 at -113.
                            for (int j = 0; j < 4; j++)
                            {
                                k++;
                                bttn[k].GetComponent<RectTransform>().anchoredPosition = new Vector2(bttn[k].GetComponent<RectTransform>().anchoredPosition.x, pos[num1[j]]);
                                k++;
                                bttn[k].GetComponent<RectTransform>().anchoredPosition = new Vector2(bttn[k].GetComponent<RectTransform>().anchoredPosition.x, pos[num1[j]]);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Swaps each index with a random one. Range(0,4) yields 0 to 3, so num1 stays a permutation.
    /// </summary>
    void Generate()
    {
        for (int i = 0; i < 4; i++)
        {
            int j = Random.Range(0, 4);
            int f = num1[j];
            num1[j] = num1[i];
            num1[i] = f;
        }
    }
}
