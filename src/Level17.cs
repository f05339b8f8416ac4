/*
 * Order-tapping mini-game: five buttons show a shuffle of 1 to 5 at random horizontal offsets, and
 * the player must press them in rising order. PressClickOn marks a button in isclick only when it
 * holds NumberMin, the value wanted next. Any PressClickOff call during play clears every mark and
 * restarts the sequence from 1. Update counts the marks each frame, and when all five are set it
 * adds one to MainScript.score and generates a new layout. Start loads the saved best score and
 * sets the timer as the other levels do.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class Level17 : MonoBehaviour
{


    public AudioClip touch;

    public Button[] Cube = new Button[5];

    public Text[] textCube = new Text[5];

    public int[] NumberArray = new int[5] { 1, 2, 3, 4, 5 };

    public int NumberMin = 1;

    public int count;

    public bool[] isclick = new bool[5];

    bool issuccess = true;

    bool isstart = false;


    //генерация кубиков
    void Generate()
    {

        NumberMin = 1;

        for (int i = 0; i < 5; i++)
        {
            // Swaps each slot with a random slot, possibly itself. Only swaps are done, so the
            // values stay a permutation of 1 to 5.
            int random = UnityEngine.Random.Range(0, 5);
            int temp = NumberArray[i];
            NumberArray[i] = NumberArray[random];
            NumberArray[random] = temp;
        }

        for (int i = 0; i < 5; i++)
        {

            Cube[i].gameObject.SetActive(true);
            // Only x is randomized, from -61 to 60 because integer Range excludes 61. The button
            // keeps its y and z.
            Cube[i].GetComponent<RectTransform>().localPosition = new Vector3(UnityEngine.Random.Range(-61, 61), Cube[i].GetComponent<RectTransform>().localPosition.y, Cube[i].GetComponent<RectTransform>().localPosition.z);
            textCube[i].text = NumberArray[i].ToString();
        }
    }


    void Start()
    {

        //чтение сохраненного и зашифрованного результата игры

        string key_result_not71 = Shifr.Encrypt("level17", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);

        if (PlayerPrefs.HasKey(key_result_not71))
        {
            string not71 = Shifr.Decrypt(PlayerPrefs.GetString(key_result_not71), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
            Result.savescore = System.Convert.ToInt32(not71);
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

        //если игра началась
        if (MainScript.isstart == true && MainScript.ispause == false && isstart == false)
        {

            Generate();

            isstart = true;
        }

        // count is rebuilt from the flags every frame and zeroed in both branches below, so it
        // never carries over between frames.
        for (int i = 0; i < 5; i++)
        {
            if(isclick[i] == true)
            {
                count++;
            }
        }

        if(count == 5)
        {
            MainScript.score++;

            issuccess = true;

            // A new array clears every mark before Generate sets up the next layout.
            isclick = new bool[5];

            Generate();

            count = 0;
        }
        else
        {
            count = 0;
        }

        //выход из игры 
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("levels");
        }


    }


    public void PressClickOn(int num)
    {

        if (MainScript.ispause == false && MainScript.isstart == true)
        {
            if (Menu.isvoice == true)
            {

                GetComponent<AudioSource>().PlayOneShot(touch);
            }

            // num is 1-based, so button n reads index n-1. A press that is out of order is ignored
            // and does not reset the marks.
            if (NumberArray[num - 1] == NumberMin)
            {
                Debug.Log("Enter");

                isclick[num - 1] = true;

                NumberMin++;

            }
        }

    }


    public void PressClickOff(int num)
    {
        if (MainScript.ispause == false && MainScript.isstart == true)
        {


            for (int i = 0; i < 5; i++)
            {
                isclick[i] = false;
            }

            NumberMin = 1;
        }
    }






}
