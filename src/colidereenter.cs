/*
 * Gives any body that collides with this object a tiny random impulse, scaled by frame time.
 */
using UnityEngine;

public class colidereenter : MonoBehaviour {
	public AudioClip boom;
	void OnCollisionEnter2D(Collision2D coll)
	{
		coll.gameObject.GetComponent<Rigidbody2D> ().AddForce (new Vector2(Random.Range (-0.01f, 0.01f)*Time.deltaTime,Random.Range (-0.01f, 0.01f)*Time.deltaTime), ForceMode2D.Impulse);
	}
}
