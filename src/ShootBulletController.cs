/*
 * Removes the bullet on its first collision or trigger contact with anything.
 */
using UnityEngine;

public class ShootBulletController : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnCollisionEnter2D(Collision2D incoming){
		DestroyObj();
	}

	void OnTriggerEnter2D( Collider2D incoming ){
		DestroyObj();
	}

	private void DestroyObj()
	{
		Destroy(this.gameObject);
	}
}
