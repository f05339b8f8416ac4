/*
 * Slides this object right at 7 units per second until a click comes while its x lies strictly
 * between Level27.x and Level27.x1, which turns off kinematic mode and hands it to physics. On
 * collision it moves to layer 18 once after touching layer 17 or 18, and touching layer 16 sets
 * Level27.isfinish.
 */
using UnityEngine;

public class coliderfor27 : MonoBehaviour {
	bool isfirst;
	bool ismove=true;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		
		if(Input.GetMouseButtonDown(0))
		{
			if(transform.position.x<Level27.x1)
			{
				if(transform.position.x>Level27.x)
				{
					GetComponent<Rigidbody2D>().isKinematic = false;
					ismove = false;
				}
			}
		}
		
		if(ismove)
		{
			transform.Translate (Vector3.right * Time.deltaTime * 7);
		}
	}
	void OnCollisionEnter2D(Collision2D coll)
	{
		if(coll.gameObject.layer==17 || coll.gameObject.layer==18)
		{
			if(!isfirst)
			{
				isfirst = true;
				gameObject.layer = 18;
			}
		}
		if(coll.gameObject.layer==16)
		{
			Level27.isfinish = true;
		}
	}
}
