/*
 * Runs a colour-pairing round. Once the shared start flag is set and the game is not paused, it
 * shuffles 24 colours and tags onto 24 buttons. Each click either remembers a button's tag or,
 * when the tag equals the remembered one, scores a match. Start loads the stored best score and
 * sets the round timer through MainScript's shared fields, and after twelve matches the board is
 * dealt again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


[RequireComponent(typeof(AudioSource))]
public class Level4 : MonoBehaviour
{
    public AudioClip touch;

    public Button[] bttn = new Button[24];

    public Color[] spColor = new Color[24];

    public string[] tagColor = new string[24];
    
    public string nowTag = string.Empty;

    private int count = 0;
    private bool isstart = false;

    void Start()
    {
        // The PlayerPrefs key is the Shifr.Encrypt result for the level name, and the stored value
        // is passed back through Shifr.Decrypt and parsed as an int.
        string key = Shifr.Encrypt("level4", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256); 
        if (PlayerPrefs.HasKey(key))
        {
            string decrypt = Shifr.Decrypt(PlayerPrefs.GetString(key), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256); 

            Result.savescore = Convert.ToInt32(decrypt);
        }
        else
        {
            Result.savescore = 0;
        }

        // A fresh round clears the score and sets timergame to 60, while a continued round keeps
        // its score and gets only 10.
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

    private void Generate()
    {
        // Colours and tags are swapped with the same random index, so each button's colour stays
        // matched to its tag.
        for (int i = 0; i < 24; i++) // перемешиваем цвета
        {
            int rand = UnityEngine.Random.Range(0, 24);
            Color tmp = spColor[i];

            spColor[i] = spColor[rand];
            spColor[rand] = tmp;

            string tmpTag = tagColor[i];
            tagColor[i] = tagColor[rand];
            tagColor[rand] = tmpTag;
        }

        for(int i = 0; i < 24; i++)
        {
            bttn[i].gameObject.SetActive(true);
            bttn[i].GetComponent<Image>().color = spColor[i];
            bttn[i].tag = tagColor[i];
        }
    }

    void Update()
    {
        // Выход в меню по кнопке escape
        if (Input.GetKeyDown(KeyCode.Escape)) //Если нажали кнопку escape...
        {
            SceneManager.LoadScene("levels"); //...выход в меню
        }

        if(MainScript.isstart && !MainScript.ispause && !isstart)
        {
            Generate();
            isstart = true;
        }
    }

    public void PressClick(Button btn)
    {
        if (!MainScript.ispause)
        {
            if (Menu.isvoice == true)
            {
                GetComponent<AudioSource>().PlayOneShot(touch);
            }
            // A click whose tag differs from a non-empty remembered tag changes nothing beyond the
            // sound.
            if(nowTag == btn.tag)
            {
                nowTag = string.Empty;
                btn.gameObject.SetActive(false);
                MainScript.score++;
                count++;
            }
            else if(nowTag == string.Empty)
            {
                nowTag = btn.tag;
                btn.gameObject.SetActive(false);
            }

            // Each match needs one first pick and one matching click, and each of those hides a
            // button, so twelve matches hide all 24 and Generate shows and deals them again.
            if(count == 12)
            {
                count = 0;
                Generate();
            }
        }
    }
}
