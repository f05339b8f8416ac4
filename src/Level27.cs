/*
 * Runs a spawning round. A coroutine creates a clone of one of six prefabs every 1.5 seconds at
 * (-8, 4.1), gives it a random colour and records it in goobj so all clones can be destroyed
 * together. The static fields x, x1, istup and isfinish are shared with other scripts. Start
 * records the x of the left and right markers, any press sets istup, and when isfinish is raised
 * Update scores a point and destroys every recorded clone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level27 : MonoBehaviour
{
    public GameObject[] go = new GameObject[6];
    public GameObject left;
    public GameObject right;
    public static float x = 0;
    public static float x1;
    /// <summary>
    /// countgoobj is the number of clones stored in goobj. It goes back to 0 only after a finish
    /// clears them.
    /// </summary>
    private GameObject[] goobj = new GameObject[400];
    public static bool istup;
    public static bool isfinish;
    public Color[] cl = new Color[6];
    int countgoobj = 0;
    private bool isstart, ispause;
    void Start()
    {
        x = left.transform.position.x;
        x1 = right.transform.position.x;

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
                StartCoroutine(Generate());
                isstart = true;
            }
        }
        // istup is set on any press, even before the round starts or while paused, and is never
        // cleared in this script.
        if (Input.GetMouseButtonDown(0))
        {
            istup = true;
        }
        if (isfinish)
        {
            isfinish = false;
            MainScript.score++;
            for (int i = 0; i < countgoobj; i++)
            {
                Destroy(goobj[i]);
            }
            countgoobj = 0;

        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("levels");
        }
    }
    /// <summary>
    /// Spawns one clone, waits 1.5 seconds, then starts a fresh copy of itself. Nothing here checks
    /// pause, so spawning continues while paused.
    /// </summary>
    IEnumerator Generate()
    {
        var clone = Instantiate(go[UnityEngine.Random.Range(0, 6)]);
        clone.gameObject.SetActive(true);
        clone.transform.position = new Vector3(-8f, 4.1f, 5f);
        clone.GetComponent<SpriteRenderer>().color = cl[UnityEngine.Random.Range(0,6)];
        goobj[countgoobj] = clone;
        countgoobj++;
        yield return new WaitForSeconds(1.5f);
        StartCoroutine(Generate());
    }
}
