/*
 * Moves the player diagonally each physics step at SPEED_PLAYER, plus a bonus on belts. Gravity
 * zones set whether it climbs or falls. Holding the mouse freezes it, and score accrues only while
 * it moves. Triggers handle death, gravity flips, tutorial end and stars, all through Constant
 * statics shared with GameEvent, GameOver and TutorialEvent.
 */
using System;
using UnityEngine;

public class Player : MonoBehaviour
{
    public GameObject prefabStar;

    private Rigidbody2D rigidBody;
    private bool isStop;
    private Vector2 lastVelocity;
    private float lastAngularVelocity;
	private float offSetScore;
    /// <summary>
    /// Set on a hurdle hit; from then on FixedUpdate and later triggers do nothing.
    /// </summary>
    public bool isDie;
	/// <summary>
	/// Set by UP, cleared by DOWN; it picks the sign of the vertical speed.
	/// </summary>
	public bool isGravityChange;
	/// <summary>
	/// Refreshed by OnTriggerStay2D during physics.
	/// </summary>
	public bool isBelt;
    private Animator player;
	private int index;
    private float timeSleep;
    // Use this for initialization
    void Start ()
    {
        timeSleep = 0;
		offSetScore = 0.1f;
		isStop = false;
		isGravityChange = false;
		Constant.USER_INPUT = true;
		InitData();
        rigidBody = GetComponent<Rigidbody2D>();
		player = transform.GetChild(0).GetComponent<Animator> ();
    }

	private void InitData()
	{

		// Help mode starts moving at once; main mode waits for GameEvent.BtnTap.
		if (Constant.GAME_MODE == Constant.GAME_HELP) {
			Constant.GAME_OVER = false;
			Constant.GAME_START = true;
			Constant.SCORE = 0;
		} else {
			Constant.GAME_OVER = false;
			Constant.GAME_START = false;
			Constant.SCORE = 0;
		}

		index = UserRecord.GetPlayerCrt ();

	}

    void FixedUpdate()
    {

		if (!Constant.GAME_START || isDie  || !Constant.HELP_TUTO) {
            return;
		}


		// Pausing clears USER_INPUT, which holds the body still.
		if (!Constant.USER_INPUT) {
			rigidBody.velocity = Vector2.zero;
			return;
		}

        if (  !Constant.GAME_OVER)
        {
			if (!isStop) {
				if (isBelt) {
					rigidBody.AddForce (Vector3.right * (Constant.SPEED_PLAYER+Constant.SPEED_BELT_MULTI));

					if (isGravityChange) {
						rigidBody.velocity = new Vector2 (Constant.SPEED_PLAYER+Constant.SPEED_BELT_MULTI, Constant.SPEED_PLAYER+Constant.SPEED_BELT_MULTI);
					} else {
						// The belt bonus adds to the downward speed as well.
						rigidBody.velocity = new Vector2 (Constant.SPEED_PLAYER+Constant.SPEED_BELT_MULTI, -(Constant.SPEED_PLAYER+Constant.SPEED_BELT_MULTI));
					}
				} else {
					rigidBody.AddForce (Vector3.right * Constant.SPEED_PLAYER);

					if (isGravityChange) {
						rigidBody.velocity = new Vector2 (Constant.SPEED_PLAYER, Constant.SPEED_PLAYER);
					} else {
						rigidBody.velocity = new Vector2 (Constant.SPEED_PLAYER, -Constant.SPEED_PLAYER);
					}
				}

                // With a velocity.x of 4, each step adds 4 / 200 + 0.1 = 0.12.
                Constant.SCORE += (rigidBody.velocity.x / 200)+offSetScore;
					
			} else if (isBelt) {
				rigidBody.AddForce (Vector3.right * Constant.SPEED_BELT_SINGLE);

				if (isGravityChange) {
					rigidBody.velocity = new Vector2 (Constant.SPEED_BELT_SINGLE, Constant.SPEED_BELT_SINGLE);
				} else {
					rigidBody.velocity = new Vector2 (Constant.SPEED_BELT_SINGLE, -Constant.SPEED_BELT_SINGLE);
				}

                Constant.SCORE += (rigidBody.velocity.x / 200)+offSetScore;
			}
        }
    }

	void Update()
	{

		if(Constant.GAME_OVER || !Constant.GAME_START || !Constant.USER_INPUT || UserRecord.GetHelp() == 0 || !Constant.HELP_TUTO)
			return;

		if (Input.GetMouseButtonDown(0))
		{
			// Only the Main scene has a GameEvent to hide the touch hint.
			if(Application.loadedLevelName.Equals("Main"))
			GameEvent.instance.HideHelp ();
			isStop = true;
			SoundManager.instance.PlaySFX(SoundManager.instance.STOP);
			// Saved on press and restored on release so motion resumes where it stopped.
			lastVelocity = rigidBody.velocity;
			lastAngularVelocity = rigidBody.angularVelocity;
			rigidBody.velocity = Vector2.zero;
			rigidBody.angularVelocity = 0;
		}
		if (Input.GetMouseButtonUp (0)) {
			isStop = false;
			rigidBody.velocity = lastVelocity;
			rigidBody.angularVelocity = lastAngularVelocity;
		}


        if (!isStop)
        {
            // Counts seconds the body sleeps while not held; any wake or hold resets it.
            if (rigidBody.IsSleeping())
            {
                timeSleep += Time.deltaTime;
                if (timeSleep >= 2)
                {
                }
            }
            else
            {
                timeSleep = 0;
            }
        }
        else
        {
            timeSleep = 0;
        }
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (isDie)
			return;
		
		if (other.tag.Equals("HURDLE") && !isDie && !Constant.IS_NOT_DIE)
		{
			SoundManager.instance.PlaySFX(SoundManager.instance.DIE);
            isDie = true;
            rigidBody.velocity = Vector2.zero;
            rigidBody.angularVelocity = 0;
			// Child 1 is shown and child 0 hidden.
			transform.GetChild(1).gameObject.SetActive(true);
			transform.GetChild(0).gameObject.SetActive(false);
			Constant.GAME_OVER = true;

			if (Constant.GAME_MODE == Constant.GAME_HELP) {
				// Tutorial reloads after 1 s; main mode shows game over after 0.5 s.
				Invoke ("ReloadHelp", 1);
			} else {
				GameOver.instance.Invoke ("GameOverLogic", 0.5f);
			}
		} 
		else if (other.tag.Equals ("UP")) {
			isGravityChange = true;
			// A scale of -1 pulls the body upward.
			rigidBody.gravityScale = -1;
		} 
		else if(other.tag.Equals("DOWN"))
		{
			isGravityChange = false;
			rigidBody.gravityScale = 1;
		}
		else if (other.tag.Equals ("DONE")) {
			Constant.GAME_OVER = true;
			player.SetTrigger ("Idel");
			TutorialEvent.instance.TutorialDone ();
			Invoke ("StopTrail", 0.5f);
		}
		else if(other.tag.Equals("STAR"))
		{
			SoundManager.instance.PlaySFX(SoundManager.instance.STAR);
			// The effect is destroyed after 2 s; the star is only deactivated.
			GameObject temp = Instantiate(prefabStar, other.transform.position, prefabStar.transform.rotation) as GameObject;
			Destroy(temp, 2f);
			other.gameObject.SetActive(false);
			Constant.STAR++;
			GameEvent.instance.SetStarInGame();
		}
	}

    void PlayerDie()
    {
      
    }

	private void StopTrail()
	{
		transform.GetChild (0).GetChild (0).GetComponent<ParticleSystem>().Stop ();
		rigidBody.velocity = Vector3.zero;
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		if (other.transform.GetComponent<MovingPlate> () != null) {
			SoundManager.instance.PlaySFX (SoundManager.instance.MOVING_PLATE);
		}
	}

	void OnTriggerStay2D(Collider2D other) 
	{

		if (isDie) {
			isBelt = false;
			return;
		}

		// Each overlapping trigger calls this, so when several overlap, the last call in a step
		// sets isBelt.
		if (other.tag.Equals ("BALT")) {
			isBelt = true;
		} else {
			isBelt = false;
		} 
	}

	void ReloadHelp()
	{
		// Setting HELP_TUTO lets FixedUpdate and Update act after the reload.
		Constant.HELP_TUTO = true;
		Application.LoadLevel("Tutorial");
	}
}
