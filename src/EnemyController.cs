/*
 * Moves an enemy back and forth at a fixed speed and removes it after it is shot, touches a
 * DeathFloor, or has its sprite hidden. Start picks a walking coroutine from the inspector
 * direction. Each trigger contact that reverses direction starts the opposite coroutine, and the
 * older loop exits at its next check because direction no longer matches. flagDestroy is shared by
 * the loops and FixedUpdate: once it is set, walking stops and no second removal is queued.
 */
using UnityEngine;
using System.Collections;

public enum StartDirection
{
    MoveLeft,
    MoveRight
};

public class EnemyController : MonoBehaviour {

    public StartDirection direction = StartDirection.MoveLeft;
    private SpriteRenderer useSpriteRenderer;

    private bool flagDestroy;

    void Start () {
        // The cast throws if the object's Renderer is not a SpriteRenderer.
        useSpriteRenderer = (SpriteRenderer)this.gameObject.GetComponent<Renderer>();

        if(direction == StartDirection.MoveLeft && flagDestroy == false){
            StartCoroutine(WalkLeft());
        }   
        if(direction == StartDirection.MoveRight && flagDestroy == false){
            StartCoroutine(WalkRight());   
        }
    }
    
    void Update () {
    }

    void FixedUpdate(){
        // A hidden sprite, such as one hidden by EnemyHeadController, starts a 0.5 s removal;
        // setting flagDestroy first stops later physics steps from queuing it again.
        if(useSpriteRenderer.enabled == false && flagDestroy == false){
            flagDestroy = true;
            Invoke("DestroyObj",0.5f);
        }
    }

    void OnCollisionEnter2D(Collision2D incoming){

    }

    void OnTriggerEnter2D( Collider2D incoming ){
        // Any trigger contact except Floor or BodyCharacter reverses the walk.
        if(incoming.gameObject.tag != "Floor" && incoming.gameObject.tag != "BodyCharacter"){
            if(direction == StartDirection.MoveLeft){
                direction = StartDirection.MoveRight;
                StartCoroutine(WalkRight());

            }else if(direction == StartDirection.MoveRight){
                direction = StartDirection.MoveLeft;
                StartCoroutine(WalkLeft());
            }
        }

        // Only the object named Enemy4 also turns on Floor contacts, and it zeroes its horizontal
        // velocity first so the turn starts from a standstill.
        if(this.gameObject.name == "Enemy4"){
            if(incoming.gameObject.tag == "Floor"){
                if(direction == StartDirection.MoveLeft){
                    this.GetComponent<Rigidbody2D>().velocity = new Vector2(0,this.GetComponent<Rigidbody2D>().velocity.y);
                    direction = StartDirection.MoveRight;
                    StartCoroutine(WalkRight());

                }else if(direction == StartDirection.MoveRight){
                    this.GetComponent<Rigidbody2D>().velocity = new Vector2(0,this.GetComponent<Rigidbody2D>().velocity.y);
                    direction = StartDirection.MoveLeft;
                    StartCoroutine(WalkLeft());
                }
            }
        }


        if(incoming.gameObject.tag == "BulletShoot"){
            BoxCollider2D thisCollider = this.gameObject.GetComponent<BoxCollider2D>();
            // Turning the collider into a trigger stops it acting as a solid body during the 2 s
            // wait.
            thisCollider.isTrigger = true;
            flagDestroy = true;
            Invoke("DestroyObj",2f);
        }
        if(incoming.gameObject.tag == "DeathFloor"){
            Invoke("DestroyObj",2f);
        }
    }

    private void DestroyObj()
    {
        Destroy(this.gameObject);
    }


    IEnumerator WalkLeft()
    {
        this.transform.rotation = Quaternion.AngleAxis(180, Vector3.up); 
        while(direction == StartDirection.MoveLeft && flagDestroy == false)
        {
            // Re-applies -2 units/s every 0.1 s and keeps the vertical speed, so gravity still
            // acts; the 180° Y rotation above mirrors the sprite.
            this.GetComponent<Rigidbody2D>().velocity = new Vector2(-2,this.GetComponent<Rigidbody2D>().velocity.y);
            yield return new WaitForSeconds(.1f);
        }
    }

    IEnumerator WalkRight()
    {   
        this.transform.rotation = Quaternion.AngleAxis(0, Vector3.up);
        while(direction == StartDirection.MoveRight && flagDestroy == false)
        {
            this.GetComponent<Rigidbody2D>().velocity = new Vector2(2,this.GetComponent<Rigidbody2D>().velocity.y);
            yield return new WaitForSeconds(.1f);
        }
    }
}
