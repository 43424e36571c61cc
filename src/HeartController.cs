/*
 * Heart pickup: a BodyCharacter entering its trigger adds one health through MainGameController's
 * clamped setter, hides the sprite, shows heartParticle and destroys the heart 0.5 s later.
 */
using UnityEngine;

public class HeartController : MonoBehaviour {

	private SpriteRenderer useSpriteRenderer;
	public GameObject heartParticle;

	void Start () {
		useSpriteRenderer = (SpriteRenderer)this.gameObject.GetComponent<Renderer>();
	}
	
	void Update () {
	
	}


	void OnTriggerEnter2D( Collider2D incoming ){
		if(incoming.gameObject.tag == "BodyCharacter"){
			MainGameController.TotalHealthStat++;
			useSpriteRenderer.enabled = false;
			heartParticle.SetActive(true);
			Invoke("DestroyObj",.5f);
		}
	}

	void OnCollisionEnter2D(Collision2D incoming){

	}

	private void DestroyObj()
	{
		Destroy(this.gameObject);
	}
}
