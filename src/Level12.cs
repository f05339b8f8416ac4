/*
 * Runs a flick round with six coloured sprites. A press is accepted only on the sprite named with
 * the next number, and the release turns the drag's size and duration into an impulse. Any active
 * sprite whose position leaves the box from -6.5 to 6.5 in x and -8.5 to 8.5 in y is hidden and
 * scores a point. When six have left, Generate reshuffles the colours and places all six again.
 * Start loads the best score and MainScript's timer fields, and Update does the work once
 * MainScript.isstart is set and no pause is active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(AudioSource))]
public class Level12 : MonoBehaviour {

    public GameObject[] cube = new GameObject[6];
    public Color[] spCube = new Color[6];
    public AudioClip touch;
    /// <summary>
    /// count is the number of sprites that have left the box in this set. A press checks for the
    /// name count + 1, while the impulse goes to cube[count].
    /// </summary>
    int count;
    /// <summary>
    /// granx and grany are the half-width and half-height of the area where Generate places the
    /// sprites.
    /// </summary>
    float granx = 2.5f, grany = 3.5f, granx1 = 3.5f, grany1 = 3.5f;

    float time;
    bool istime;
    float x1, y1, x2, y2;
    float S;
    float ax, ay;

    int vectorx, vectory;
    public string name1;

    bool isstart;

    bool isputcube;

    float posx, posy, posx1,posy1;

    void Start () {

        string hash = Shifr.Encrypt("level12", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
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

        if (MainScript.isstart && !MainScript.ispause)
        {
            if (!isstart)
            {
                for(int i = 0; i < 6; i++)
                {
                    cube[i].SetActive(true);
                }
                isstart = true;
                Generate();
            }

            if (istime)
            {
                time += 1 * Time.deltaTime;
            }
            if (Input.GetMouseButtonDown(0))
            {
                if (Menu.isvoice)
                    GetComponent<AudioSource>().PlayOneShot(touch);

                // A zero-length ray cast from the touch point returns the collider under it, if
                // there is one.
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

                if (hit)
                {
                    // Only the sprite named count + 1 starts a drag. A press anywhere else still
                    // plays the sound but records nothing.
                    if (hit.transform.name == (count + 1).ToString())
                    {
                        name1 = hit.transform.name;
                        istime = true;
                        x1 = hit.point.x;
                        y1 = hit.point.y;
                        isputcube = true;
                    }
                }
            }

            if (Input.GetMouseButtonUp(0))
            {
                // A release without an accepted press does nothing.
                if (isputcube)
                {
                    istime = false;
                    x2 = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
                    y2 = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;

                    S = Mathf.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));

                    // For example, a drag from (0,0) to (1,2) in 0.5 s gives ax = 4 and ay = 8.
                    // The impulse is then (1 × |1| × 4 / 3, 1 × |2| × 8 / 3), or about (1.33,
                    // 5.33). The release point's distance from the world origin also scales the
                    // push, so the same swipe made near the centre pushes less.
                    ax = Mathf.Abs(2 * (x2 - x1) / time);
                    ay = Mathf.Abs(2 * (y2 - y1) / time);

                    if (x1 < x2)
                        vectorx = 1;
                    else
                        vectorx = -1;
                    if (y1 < y2)
                        vectory = 1;
                    else
                        vectory = -1;

                    cube[count].GetComponent<Rigidbody2D>().AddForce(new Vector2(vectorx * Mathf.Abs(x2) * ax / 3, vectory * Mathf.Abs(y2) * ay / 3), ForceMode2D.Impulse);
                    isputcube = false;
                    x1 = 0; y1 = 0; x2 = 0; y2 = 0;
                    time = 0;
                }
            }

            // Every active sprite is checked on every frame. Hiding a sprite as soon as it leaves
            // keeps it from being counted twice.
            for(int i = 0; i < 6; i++){
                if (cube[i].activeInHierarchy)
                {
                    if (!(cube[i].transform.position.x > -6.5f && cube[i].transform.position.x < 6.5f && cube[i].transform.position.y > -8.5f && cube[i].transform.position.y < 8.5f))
                    {
                        cube[i].SetActive(false);
                        count++;
                        MainScript.score++;
                    }
                }
            }

            // count reaches 6 only after all six sprites have left. It is then reset, so the name
            // check starts again from 1.
            if (count == 6)
            {
                Generate();
                count = 0;
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("levels");
        }
    }

    /// <summary>
    /// Shuffles the six colours. It places sprite 0 anywhere within ±granx by ±grany, and places
    /// each later sprite relative to the one before it.
    /// </summary>
    void Generate()
    {
        for (int i = 0; i < 6; i++)
        {
            int j = Random.Range(0, 6);
            var f = spCube[i];
            spCube[i] = spCube[j];
            spCube[j] = f;
        }

        for (int i = 0; i < 6; i++)
        {
            float x = 0f, y = 0f;

            if (i == 0)
            {
                cube[i].SetActive(true);
                x = Random.Range(-granx, granx);
                y = Random.Range(-grany, grany);
                cube[i].transform.position = new Vector3(x, y, cube[i].transform.position.z);
                cube[i].GetComponent<SpriteRenderer>().color = spCube[i];
            }

            else {

                cube[i].SetActive(true);
                posx = cube[i - 1].transform.position.x;
                posy = cube[i - 1].transform.position.y;

                // For example, with granx 2.5 and the previous x at 1, the next x is drawn from
                // -1.5 to 2.5. With the previous x at -1, it is drawn from -2.5 to 1.5. A previous
                // value of exactly 0 keeps the full range.
                if(posx > 0)
                {
                    x = Random.Range(-granx + posx, granx);
                }
                else if(posx < 0)
                {
                    x = Random.Range(-granx, granx + posx);
                }
                else
                {
                    x = Random.Range(-granx, granx);
                }

                if (posy > 0)
                {
                    y = Random.Range(-grany + posy, grany);
                }
                else if (posy < 0)
                {
                    y = Random.Range(-grany, grany + posy);
                }
                else
                {
                    y = Random.Range(-grany, grany);
                }

                // z is kept, so the sprite's depth does not change.
                cube[i].transform.position = new Vector3(x, y, cube[i].transform.position.z);
                cube[i].GetComponent<SpriteRenderer>().color = spCube[i];
            }
        }
    }
}
