/*
 * Handles a head trigger on an enemy: when a FootCharacter enters it, this collider and
 * enemyChild's collider are switched off, this object's sprite is shown, and the enemy's sprite is
 * hidden.
 */
using UnityEngine;

public class EnemyHeadController : MonoBehaviour {
	public GameObject enemy;
	public GameObject enemyChild;
	private SpriteRenderer useSpriteRenderer ;
	private SpriteRenderer useEnemySpriteRenderer ;
	
	void Start () {
		useSpriteRenderer = (SpriteRenderer)this.gameObject.GetComponent<Renderer>();
		useEnemySpriteRenderer = (SpriteRenderer)enemy.GetComponent<Renderer>();
	}
	
	void Update () {
	
	}
	
	void OnTriggerEnter2D( Collider2D incoming ){
		if(incoming.gameObject.tag == "FootCharacter"){

			BoxCollider2D useBoxCollider2D = this.gameObject.GetComponent<BoxCollider2D>();
			BoxCollider2D childBoxCollider2D  = enemyChild.gameObject.GetComponent<BoxCollider2D>();

			childBoxCollider2D.enabled = false;
			useBoxCollider2D.enabled = false;
			useSpriteRenderer.enabled = true;
			// If enemy carries an EnemyController, hiding this sprite is what makes that
			// controller schedule its own removal.
			useEnemySpriteRenderer.enabled = false;

		}
	}
}
