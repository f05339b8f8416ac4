/*
 * Spawns images at a left, right or centre point after random delays, while two button handlers
 * push a cube sideways. Start caps the frame rate, takes the three spawn points from the images'
 * scene positions, and loads the best score and MainScript's timer fields. Update starts the
 * spawning coroutine and shows the cube once MainScript.isstart is set. It also returns the cube
 * to x = 0 when it leaves -7 to 7 or after three seconds without a push, and hides the play canvas
 * during a pause.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(AudioSource))]
public class Level14 : MonoBehaviour
{

    public GameObject Cube;
    public Vector3 vectRight, vectLeft, vectCenter;
    /// <summary>
    /// Indices 0 to 4 are the left group, 5 to 9 the right group and 10 to 14 the centre group.
    /// Start reads the spawn points from images 0, 9 and 10.
    /// </summary>
    public Image[] img = new Image[15];
    /// <summary>
    /// A push sets move, and Update clears it while restarting the idle timer.
    /// </summary>
    public bool move;
    public AudioClip touch;
    bool isstart;
    bool ispause;

    public RectTransform canvasigr;
    float timer;

    void Start()
    {
        Application.targetFrameRate = 60;
        vectRight = img[9].transform.position;
        vectLeft = img[0].transform.position;
        vectCenter = img[10].transform.position;

        string hash = Shifr.Encrypt("level14", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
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

    void OnDisable()
    {
        StopCoroutine(Generate());
    }

    /// <summary>
    /// Waits 0.1 to 0.8 s, then draws rand from 0 to 8. A draw of 0 or 1 spawns one right and one
    /// left image (2 in 9), 2 to 4 spawns one right image, 5 to 7 one left image, and 8 one centre
    /// image (1 in 9). It then starts a fresh run of itself, so spawning repeats until the object's
    /// coroutines stop.
    /// </summary>
    IEnumerator Generate()
    {
        yield return new WaitForSeconds(Random.Range(0.1f, 0.8f));
        int rand = Random.Range(0, 9);

        if (rand == 0 || rand == 1)
        {
            int randRight = Random.Range(5, 10);
            int randLeft = Random.Range(0, 5);

            // An image that is already visible is left where it is, so that draw spawns nothing on
            // that side.
            if (!img[randRight].isActiveAndEnabled)
            {
                img[randRight].gameObject.SetActive(true);
                img[randRight].transform.position = vectRight;
            }
            if (!img[randLeft].isActiveAndEnabled)
            {
                img[randLeft].gameObject.SetActive(true);
                img[randLeft].transform.position = vectLeft;
            }
        }

        if (rand == 2 || rand == 3 || rand == 4)
        {
            int randRight = Random.Range(5, 10);
            if (!img[randRight].isActiveAndEnabled)
            {
                img[randRight].gameObject.SetActive(true);
                img[randRight].transform.position = vectRight;
            }
        }

        if (rand == 5 || rand == 6 || rand == 7)
        {
            int randLeft = Random.Range(0, 5);
            if (!img[randLeft].isActiveAndEnabled)
            {
                img[randLeft].gameObject.SetActive(true);
                img[randLeft].transform.position = vectLeft;
            }
        }

        if (rand == 8)
        {
            int randcenter = Random.Range(10, 15);
            if (!img[randcenter].isActiveAndEnabled)
            {
                img[randcenter].gameObject.SetActive(true);
                img[randcenter].transform.position = vectCenter;
            }
        }
        StartCoroutine(Generate());
    }
    void Update()
    {
        // This bounds check runs on every frame, even before the start and during a pause.
        if (Cube.transform.position.x < -7 || Cube.transform.position.x > 7)
        {
            Cube.transform.position = new Vector3(0f, Cube.transform.position.y, Cube.transform.position.z);
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("levels");
        }

        if (MainScript.isstart && !MainScript.ispause)
        {
            if (!isstart)
            {
                StartCoroutine(Generate());
                Cube.SetActive(true);
                isstart = true;
            }
            // For example, with no taps, the timer passes 3 about three seconds after the last
            // push, and the cube snaps to x = 0 while keeping its y and z.
            timer += 1 * Time.deltaTime;
            if (move)
            {
                timer = 0;
                move = false;
            }
            if (timer > 3)
            {
                Cube.transform.position = new Vector3(0f, Cube.transform.position.y, Cube.transform.position.z);
                timer = 0;
            }
        }

        if (MainScript.ispause)
        {
            canvasigr.gameObject.SetActive(false);
            ispause = true;
        }
        else if (ispause)
        {
            canvasigr.gameObject.SetActive(true);
            ispause = false;
        }

    }

    public void PressClickRight()
    {
        // Taps before the round starts are ignored. The pause flag is not checked here.
        if (isstart)
        {
            // The impulse is scaled by Time.deltaTime. At the 60 fps set in Start, that is about
            // 0.0167 × 10000 ≈ 167.
            Cube.GetComponent<Rigidbody2D>().AddForce(Vector2.right * Time.deltaTime * 10000f, ForceMode2D.Impulse);
            move = true;
        }
    }
    public void PressClickLeft()
    {
        if (isstart)
        {
            Cube.GetComponent<Rigidbody2D>().AddForce(Vector2.left * Time.deltaTime * 10000f, ForceMode2D.Impulse);
            move = true;
        }
    }
}
