/*
 * Runs a smallest-first round: five buttons show five distinct numbers from 1 to 99, and the
 * player must press them in ascending order. Start fills MainArray with 1 to 99 once. Each new set
 * reshuffles it and takes the first five values. PressCube, wired to the buttons with their index,
 * compares the pressed text with the current minimum of Array. Found values are replaced by 100,
 * so the next minimum moves up.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class Level3 : MonoBehaviour
{
    public Button[] btn = new Button[5];
    public Text[] textBtn = new Text[5];
    public int[] Array = new int[5];
    public int[] MainArray = new int[99];// numbers from 1 to 99
    public AudioClip touch;
    int count;
    private bool isstart;
   

    void GenarateNumberArray()
    {
        for (int i = 0; i < 99; i++)
        {
            MainArray[i] = (i + 1);
        }
    }
    void GenerateRandomArray()
    {
        for (int i = 0; i < 99; i++)
        {
            // Values are only swapped, so MainArray stays a permutation of 1 to 99 and the five
            // numbers in a set are always distinct.
            int rand = UnityEngine.Random.Range(0, 99);
            int tempContainer = MainArray[rand];
            MainArray[rand] = MainArray[i];
            MainArray[i] = tempContainer;
        }
    }

    void GenerateArray()
    {
        GenerateRandomArray();
        for (int i = 0; i < 5; i++)
        {
            Array[i] = MainArray[i];
            btn[i].gameObject.SetActive(true);
            // The scale is reset and the Animator disabled so a button animated by an earlier
            // correct press comes back at normal size.
            btn[i].transform.localScale = new Vector3(1, 1, 1);
            btn[i].gameObject.GetComponent<Animator>().enabled = false;
            textBtn[i].text = MainArray[i].ToString();
            // Integer Random.Range gives -75 to 74, which becomes the button's horizontal offset.
            float rand = UnityEngine.Random.Range(-75, 75);
            btn[i].GetComponent<RectTransform>().localPosition = new Vector2(rand, btn[i].GetComponent<RectTransform>().localPosition.y);
        }
    }

    // Use this for initialization
    void Start()
    {
        GenarateNumberArray();
        string key = Shifr.Encrypt("level3", "PASSWORD_PLACEHOLDER", "SALT_PLACEHOLDER", "SHA1", 2, "16CHARSLONG12345", 256);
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
                GenerateArray();
                isstart = true;
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("levels");
        }
    }
    public void PressCube(int number)
    {
        if (Menu.isvoice)
        {
            GetComponent<AudioSource>().PlayOneShot(touch);
        }
        // For example, with the set {12, 40, 7, 88, 3}: pressing 3 scores and stores 100 in its
        // slot, so the minimum becomes 7. A wrong press only plays the sound, and pressing 3 again
        // no longer matches.
        if (textBtn[number].text == Enumerable.Min(Array).ToString())
        {
            MainScript.score++;
            btn[number].gameObject.GetComponent<Animator>().enabled = true;
            // 100 is larger than any value from 1 to 99, so a marked slot can never be the minimum
            // again.
            Array[number] = 100;
            count++;
        }
        // After five correct presses a new set is dealt and the counter restarts.
        if (count == 5)
        {
            count = 0;
            GenerateArray();
        }


    }
}
