/*
 * Drives one falling block in a five-column stacking game. It spawns at a random column at y = 10
 * and falls at 7 units per second. A horizontal swipe of more than 10 pixels moves it one column
 * (1.3 units), but only while it is still above the target column's height in Level28.maxpos. On
 * landing it either clears against a same-tagged block or freezes and raises its column's height.
 */
using UnityEngine;

public class collider28 : MonoBehaviour {
	float pos1,pos2;
	/// <summary>
	/// Column x positions, indexed by number (0–4).
	/// </summary>
	float[] pos = new float[]{-2.6f,-1.3f,0,1.3f,2.6f};
	int number;
Vector3 finishpos;
	bool ismove=true;
	// Use this for initialization
	void Start () {
		int rand = Random.Range (0, 5);
		transform.position = new Vector3 (pos [rand],10,5);
		number = rand;
		finishpos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(ismove)
		{
		transform.Translate (Vector3.down * Time.deltaTime * 7);
		if(Input.GetMouseButtonDown(0))
		{
			pos1 = Input.mousePosition.x;
		}
		if(Input.GetMouseButtonUp(0))
		{
			pos2 = Input.mousePosition.x;
			if(pos1!=pos2)
			{
			if(pos2>pos1)
			{
				if(pos2>pos1+10)
				{
				if(number<4)
				{
					if(transform.position.y>Level28.maxpos[number+1])
					{
						finishpos = new Vector3 (finishpos.x+1.3f, finishpos.y, finishpos.z);
						number++;
					}
				}
				}
			}
			else
			{
				if(pos1>pos2+10)
				{
				if(number>0)
				{
					if(transform.position.y>Level28.maxpos[number-1])
					{
						finishpos = new Vector3 (finishpos.x-1.3f, finishpos.y, finishpos.z);
						number--;
					}
				}
				}
			}
			}
		}
		// Only x is eased toward finishpos; y keeps falling from the Translate above.
		transform.position =Vector3.Lerp(transform.position,new Vector3(finishpos.x,transform.position.y,transform.position.z),
			Time.deltaTime*100);
		}
	}
	void OnCollisionEnter2D(Collision2D coll)
	{
		// Both blocks are destroyed and a point is scored only when this block is already frozen
		// (layer 12) and a same-tagged block hits it.
		if(coll.transform.tag==tag)
		{
			if(gameObject.layer==12)
			{
				Destroy (coll.gameObject);
				MainScript.score++;
				Level28.isstartmove = true;
				Destroy (gameObject);
			}
		}
		else
		{
			gameObject.layer = 12;
			ismove = false;
			Level28.isstartmove = true;
			// The new column limit is this block's y plus 1; for example, a block resting at y =
			// -3 sets that column's limit to -2.
			if(transform.position.y>Level28.maxpos[number])
			{
				Level28.maxpos[number] = transform.position.y+1;
			
			}
		}
	}
}
