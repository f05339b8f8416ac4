using System;
using UnityEngine;

// A level 18 cube flags itself as down when it lands on the plank or on a cube already down.
public class cubefor18 : MonoBehaviour {

	void OnCollisionEnter2D(Collision2D coll)
	{
		Level18 level = FindObjectOfType<Level18>();
		int other = Array.IndexOf(level.go, coll.gameObject);
		if(coll.gameObject == level.Planka || (other >= 0 && Level18.isdown[other]))
		{
			Level18.isdown[Array.IndexOf(level.go, gameObject)] = true;
		}
	}
}
