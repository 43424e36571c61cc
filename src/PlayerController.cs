/*
 * Controls the player from keyboard keys or from on-screen button methods that do the same things:
 * walking at an accelerating speed, one jump plus one extra jump in the air, firing bullets while
 * ammunition lasts, and taking damage. statePlayer is the shared state. Walking coroutines run
 * only while it holds their walk state, jumps move it to Jump and DoubleJump states, and
 * OnCollisionEnter2D returns it to walking or idle. Health and bullet counts live in
 * MainGameController's static properties, which this script changes.
 */
using UnityEngine;
using System.Collections;

public enum PlayerMoveState
{
	IdleLeft, 
	IdleRight,
	WalkLeft,
	WalkRight,
	JumpLeft, 
	JumpRight,
	DoubleJumpLeft,
	DoubleJumpRight
}

public class PlayerController : MonoBehaviour {

	private Animator playerAnimator;
	private PlayerMoveState statePlayer;
	/// <summary>
	/// True means facing right and false facing left; it sets the direction of jumps and shots.
	/// </summary>
	private bool direction = true;
	private string hitObjName;
	/// <summary>
	/// True while a direction key or button is held; read on landing to decide whether to resume
	/// walking.
	/// </summary>
	private bool moving;
	/// <summary>
	/// True when a first jump is allowed; the first jump clears it and any collision sets it again.
	/// </summary>
	private bool flagMoving;
	/// <summary>
	/// While true, enemy triggers do no damage; ChangeColorBody sets and clears it.
	/// </summary>
	private bool safeTime;

	[Header("Bullet")]
	public GameObject bulletShoot;

	void Awake()
	{
	}

	// Use this for initialization
	void Start () 
	{
		playerAnimator = this.gameObject.GetComponent<Animator>();
		direction = true;
		flagMoving = true;
		statePlayer = PlayerMoveState.IdleRight;
	}
	
	void FixedUpdate () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		KeyboardEvent();
	}

	/// <summary>
	/// On-screen button counterpart of pressing the left arrow in KeyboardEvent.
	/// </summary>
	public void PressDownMoveLeft()
	{
		direction = false;
		moving = true;
		statePlayer = PlayerMoveState.WalkLeft;
		transform.rotation = Quaternion.AngleAxis(180, Vector3.up); 
		StartCoroutine(WalkingLeft());
	}

	/// <summary>
	/// Zeroes horizontal speed but keeps vertical speed, so releasing mid-jump does not stop the
	/// fall; the Idle state ends the walking loop.
	/// </summary>
	public void PressUpMoveLeft()
	{
		this.GetComponent<Rigidbody2D>().velocity = new Vector2(0,this.GetComponent<Rigidbody2D>().velocity.y);
		statePlayer = PlayerMoveState.IdleLeft;
		moving = false;
		playerAnimator.SetBool("bWalk",false);
	}

	public void PressDownMoveRight()
	{
		direction = true;
		moving = true;
		statePlayer = PlayerMoveState.WalkRight;
		transform.rotation = Quaternion.AngleAxis(0, Vector3.up); 
		StartCoroutine(WalkingRight());
	}

	public void PressUpMoveRight()
	{
		this.GetComponent<Rigidbody2D>().velocity = new Vector2(0,this.GetComponent<Rigidbody2D>().velocity.y);
		statePlayer = PlayerMoveState.IdleRight;
		moving = false;
		playerAnimator.SetBool("bWalk",false);
	}

	public void PressDownButtonA()
	{
		JumpPress();
	}

	public void PressButtonA()
	{
		JumpPress();
	}

	public void PressUpButtonA()
	{
	}


	public void PressButtonB()
	{
		ShootBullet();
	}

	public void PressDownButtonB()
	{
		ShootBullet();
	}

	public void PressUpButtonB()
	{
	}



	public void KeyboardEvent()
	{
		if(Input.GetKeyDown(KeyCode.LeftArrow))
		{
			direction = false;
			moving = true;
			statePlayer = PlayerMoveState.WalkLeft;
			transform.rotation = Quaternion.AngleAxis(180, Vector3.up); 
			StartCoroutine(WalkingLeft());
		}
		if(Input.GetKeyUp(KeyCode.LeftArrow))
		{
			this.GetComponent<Rigidbody2D>().velocity = new Vector2(0,this.GetComponent<Rigidbody2D>().velocity.y);
			statePlayer = PlayerMoveState.IdleLeft;
			moving = false;
			playerAnimator.SetBool("bWalk",false);
		}

		if(Input.GetKeyDown(KeyCode.RightArrow))
		{
			direction = true;
			moving = true;
			statePlayer = PlayerMoveState.WalkRight;
			transform.rotation = Quaternion.AngleAxis(0, Vector3.up); 
			StartCoroutine(WalkingRight());
		}
		if(Input.GetKeyUp(KeyCode.RightArrow))
		{
			this.GetComponent<Rigidbody2D>().velocity = new Vector2(0,this.GetComponent<Rigidbody2D>().velocity.y);
			statePlayer = PlayerMoveState.IdleRight;
			moving = false;
			playerAnimator.SetBool("bWalk",false);
		}

		if(Input.GetKeyDown(KeyCode.Space))
		{
			JumpPress();
		}

		if(Input.GetKeyDown(KeyCode.Return))
		{
			ShootBullet();
		}
	}

	void JumpPress()
	{
		// bJump is set even when no jump follows; the next collision clears it again.
		playerAnimator.SetBool("bJump",true);
		if(direction == true)
		{
			transform.rotation = Quaternion.AngleAxis(0, Vector3.up); 

			// The double jump is checked before the flagMoving guard because flagMoving is already
			// false in the air, and after the guard it could never run. From a DoubleJump state no
			// branch matches, so a third press does nothing.
			if(statePlayer == PlayerMoveState.JumpRight)
			{
				AudioEffect.Current.PlayPlayerJump();
				DoubleJumpingRightAction();
				this.GetComponent<Rigidbody2D>().velocity = new Vector2(this.GetComponent<Rigidbody2D>().velocity.x , 10);
			}
			if(flagMoving == false)
			{
				return;
			}
			// A first jump needs flagMoving and an idle or walking state; it sets vertical speed
			// to 10 and keeps horizontal speed.
			if(statePlayer == PlayerMoveState.IdleRight && flagMoving == true)
			{
				flagMoving = false;
				AudioEffect.Current.PlayPlayerJump();
				JumpingRightAction();
				this.GetComponent<Rigidbody2D>().velocity = new Vector2(this.GetComponent<Rigidbody2D>().velocity.x , 10);
			}
			if(statePlayer == PlayerMoveState.WalkRight && flagMoving == true)
			{
				flagMoving = false;
				AudioEffect.Current.PlayPlayerJump();
				JumpingRightAction();
				this.GetComponent<Rigidbody2D>().velocity = new Vector2(this.GetComponent<Rigidbody2D>().velocity.x , 10);
			}
		}
		else
		{
			transform.rotation = Quaternion.AngleAxis(180, Vector3.up); 

			if(statePlayer == PlayerMoveState.JumpLeft)
			{
				AudioEffect.Current.PlayPlayerJump();
				DoubleJumpingLeftAction();
				this.GetComponent<Rigidbody2D>().velocity = new Vector2(this.GetComponent<Rigidbody2D>().velocity.x , 10);
			}

			if(flagMoving == false)
			{
				return;
			}
			if(statePlayer == PlayerMoveState.IdleLeft && flagMoving == true)
			{
				flagMoving = false;
				AudioEffect.Current.PlayPlayerJump();
				JumpingLeftAction();
				this.GetComponent<Rigidbody2D>().velocity = new Vector2(this.GetComponent<Rigidbody2D>().velocity.x , 10);
			}
			if(statePlayer == PlayerMoveState.WalkLeft && flagMoving == true)
			{
				flagMoving = false;
				AudioEffect.Current.PlayPlayerJump();
				JumpingLeftAction();
				this.GetComponent<Rigidbody2D>().velocity = new Vector2(this.GetComponent<Rigidbody2D>().velocity.x , 10);
			}
		}
	}

	void ShootBullet()
	{
		// With no bullets nothing happens; the decrement goes through the clamped setter.
		if (MainGameController.TotalBulletAmount <= 0) 
		{
			return;
		}
		MainGameController.TotalBulletAmount--;
		if(direction == true)
		{
			// Spawns 1.5 units ahead of and slightly below the player, moving at 20 units/s in the
			// facing direction.
			Vector3 spawnPosition = new Vector3(1.5f ,-0.1f, 0.01f) + this.transform.position;
			GameObject bullet = Instantiate(bulletShoot, spawnPosition, Quaternion.Euler(0, 180, 0));
			bullet.transform.GetComponent<Rigidbody2D>().velocity = new Vector2(20, 0); 
		} else 
		{
			Vector3 spawnPosition = new Vector3(-1.5f ,-0.1f, 0.01f) + this.transform.position;
			GameObject bullet = Instantiate(bulletShoot, spawnPosition, Quaternion.Euler(0, 180, 0));
			bullet.transform.GetComponent<Rigidbody2D>().velocity = new Vector2(-20, 0); 
		}
		AudioEffect.Current.PlayShootBullet();
	}

	IEnumerator WalkingRight()
	{
		// Speed starts at 3 and grows by 0.5 each 0.1 s tick: 3.5 on the first tick, capped at 7
		// from the eighth tick on (3 + 8 × 0.5).
		float speedStart = 3;
		playerAnimator.SetBool("bWalk",true);
		// The loop ends once any other state is set, such as a jump or idle, and then turns the
		// walk animation off.
		while(statePlayer == PlayerMoveState.WalkRight)
		{
			speedStart += 0.5f;
			if(speedStart > 7)
			{
				speedStart = 7;
			}
			this.GetComponent<Rigidbody2D>().velocity = new Vector2(speedStart,this.GetComponent<Rigidbody2D>().velocity.y);
			yield return new WaitForSeconds(.1f);
		}
		playerAnimator.SetBool("bWalk",false);
	}
	
	IEnumerator WalkingLeft()
	{
		playerAnimator.SetBool("bWalk",true);
		// Mirror of WalkingRight with negative speeds, from -3.5 down to a cap of -7.
		float speedStart = -3;

		while(statePlayer == PlayerMoveState.WalkLeft)
		{
			speedStart += -0.5f;
			if(speedStart < -7)
			{
				speedStart = -7;
			}

			this.GetComponent<Rigidbody2D>().velocity = new Vector2(speedStart,this.GetComponent<Rigidbody2D>().velocity.y);
			yield return new WaitForSeconds(.1f);
		}
		playerAnimator.SetBool("bWalk",false);
	}
	
	void SetIdleDefault()
	{
		playerAnimator.SetTrigger("isIdleRight");
	}
	
	void JumpingRightAction()
	{
		statePlayer = PlayerMoveState.JumpRight;
	}
	
	void JumpingLeftAction()
	{
		statePlayer = PlayerMoveState.JumpLeft;
	}

	void DoubleJumpingRightAction()
	{
		statePlayer = PlayerMoveState.DoubleJumpRight;
	}

	void DoubleJumpingLeftAction()
	{
		statePlayer = PlayerMoveState.DoubleJumpLeft;
	}
	
	void OnCollisionEnter2D (Collision2D get)
	{
		// Any collision counts as landing for jump purposes, whatever was hit.
		flagMoving = true;
		// After a first or double jump, landing resumes walking and restarts the speed ramp if a
		// direction is still held, and otherwise idles; each check matches only when the jump
		// state's side equals direction.
		if(statePlayer == PlayerMoveState.JumpRight && direction == true)
		{
			if(moving == true)
			{
				statePlayer = PlayerMoveState.WalkRight;
				StartCoroutine(WalkingRight());
			}else{
				statePlayer = PlayerMoveState.IdleRight;
			}
		}
		if(statePlayer == PlayerMoveState.DoubleJumpRight && direction == true)
		{
			if(moving == true)
			{
				statePlayer = PlayerMoveState.WalkRight;
				StartCoroutine(WalkingRight());
			}else{
				statePlayer = PlayerMoveState.IdleRight;
			}
		}

		if(statePlayer == PlayerMoveState.JumpLeft && direction == false)
		{
			if(moving == true)
			{
				statePlayer = PlayerMoveState.WalkLeft;
				StartCoroutine(WalkingLeft());
			}else{
				statePlayer = PlayerMoveState.IdleLeft;
			}
		}
		if(statePlayer == PlayerMoveState.DoubleJumpLeft && direction == false)
		{
			if(moving == true)
			{
				statePlayer = PlayerMoveState.WalkLeft;
				StartCoroutine(WalkingLeft());
			}else{
				statePlayer = PlayerMoveState.IdleLeft;
			}
		}
		playerAnimator.SetBool("bJump",false);
	}

	void OnTriggerEnter2D( Collider2D incoming )
	{
		// safeTime blocks repeated damage while ChangeColorBody runs; each hit removes one health
		// through the clamped setter.
		if(incoming.tag == "Enemy" && safeTime == false)
		{
            StartCoroutine(ChangeColorBody());
			AudioEffect.Current.PlayEnemyDamage();
			MainGameController.TotalHealthStat--;
		}
		if(incoming.tag == "Water")
		{
			AudioEffect.Current.PlayGameOver();
			// MainGameController's health poll sees zero health and sets GameOver.
			MainGameController.TotalHealthStat = 0;
		}
	}
	
	void IdleAction()
	{
		if(direction == true){
			statePlayer = PlayerMoveState.IdleRight;
		}else{
			statePlayer = PlayerMoveState.IdleLeft;
		}
	}

	IEnumerator ChangeColorBody()
	{
		// Ten steps of 0.1 s (count 0 to 9): even steps draw at half alpha and odd steps opaque,
		// so the sprite blinks for about a second.
		int count = 0;
		safeTime = true;
		SpriteRenderer spriteRenderer = (SpriteRenderer)this.gameObject.GetComponent<Renderer>();
		while(count <= 9)
		{
			if (count == 0 || count == 2 || count == 4 || count == 6 || count == 8)
			{
				spriteRenderer.color = new Color(1, 1, 1, 0.5f);
			} else 
			{
				spriteRenderer.color = new Color(1, 1, 1, 1);
			}
			// Protection ends at the fourth step, about 0.3 s after the hit, while the blinking
			// continues.
			if (count == 3) 
			{
				safeTime = false;
			}
			count++;
			yield return new WaitForSeconds(.1f);
		}
		safeTime = false;
	}
}
