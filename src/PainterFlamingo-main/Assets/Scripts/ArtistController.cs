/*
 * Drives one player's car-like body from two input axes and reacts to trigger tags for pickups,
 * deliveries, the finish line and hazards. FixedUpdate applies thrust along the body's up axis,
 * speed-scaled steering, a sideways counter-force and a speed cap, while Update runs the immunity
 * and drawing timers. StaticVar.isDrawing decides whether a pickup counts at once or starts a
 * timed pause that freezes the player. In that mode scores go to GameManager.instance at the
 * finish line; otherwise they go at the Safehouse.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(Rigidbody2D))]
public class ArtistController : MonoBehaviour {
	//Input Options
	[Space]
	[Header("Input Axes")]
	public string horizontalAxis = "Horizontal";

	public string verticalAxis = "Vertical";
	//Set these to be unique between players

	//Game Variables
	[Space]
	[Header("Game Variables")]
	public string pickupTag = "Painting";
	public string finishTag = "FinishLine";
	public Player playerNumber;
	public int carriedPaintings = 0;
	public float immunityTime = 2f;
	private float currentTime;
	private bool immunity = false;

	private Vector3 startScale;


	[Header("Sounds")]
	public AudioClip paintingStoredSound;
	public AudioClip paintingPaintedSound;
	public AudioClip paintingDroppedSound;

	private AudioSource audioSource;

	private Rigidbody2D rb;
	[HideInInspector] public float maxSpeed = 5;
	[HideInInspector] public float acceleration = 1;
	[HideInInspector] public float steering = 1;
	private float currentSpeed = 0;


	private bool drawing = false;
	private float drawingTimer;
	private float drawingTime = 2f;
	private bool controllable = true;

	void Start() {
		currentTime = immunityTime;
		rb = GetComponent<Rigidbody2D>();
		audioSource = GetComponent<AudioSource>();
		startScale = transform.localScale;
	}

	void FixedUpdate() {
		// The value is negated so that a positive axis turns clockwise, because a positive
		// Rigidbody2D rotation turns counterclockwise.
		float steer = -Input.GetAxis(horizontalAxis);
		float accel = Input.GetAxis(verticalAxis);
		if (!controllable)
        {
			steer = 0;
			accel = 0;
        }    

		// While drawing, input is ignored until Update has counted drawingTime down to zero. After
		// that, the first nonzero input ends the pause, restores drawingTime from drawingTimer and
		// counts the painting, so with the default 2 seconds a painting touched at time 10 can be
		// claimed from about time 12.
		if (drawing && drawingTime > 0) {
			steer=0;
			accel = 0;
		} else if (drawing) {
			if(steer!=0 || accel !=0)
            {
				drawingTime = drawingTimer;
				drawing = false;

				carriedPaintings++;
				audioSource.PlayOneShot(paintingPaintedSound);
				GameManager.instance.PaintingPicked(playerNumber);
				PaintingsManager.instance.HidePainting(playerNumber);
			}
        }


		//determine direction of forward, apply
		Vector2 force = transform.up * (accel * acceleration);
		rb.AddForce(force);
		

		float forwspeed = Vector2.Dot(rb.velocity, rb.GetRelativeVector(Vector2.up));
		// Steering flips when the body moves backwards, like reversing a car, and it scales with
		// speed: steering 1 at speed 2.5 with maxSpeed 5 turns 0.5 degrees per physics step. Below
		// a speed of 0.1, a fixed half rate lets the body turn almost in place.
		if (forwspeed >= 0) {
			if (rb.velocity.magnitude >= 0.1f)
				rb.rotation += steer * steering * (rb.velocity.magnitude / maxSpeed);
			else
				rb.rotation += steer * steering * 0.5f;
		} else {
			if (rb.velocity.magnitude >= 0.1f)
				rb.rotation -= steer * steering * (rb.velocity.magnitude / maxSpeed);
			else
				rb.rotation -= steer * steering * 0.5f;
		}

		//orthogonal velocity * gain to simulate drift for fun
		float driftForce = Vector2.Dot(rb.velocity, rb.GetRelativeVector(Vector2.left)) * 2f;

		// Pushes against the sideways slide at twice its speed: sliding left at 1 unit per second
		// gives a force of 2 to the right in local space.
		Vector2 relForce = Vector2.right * driftForce;
		Debug.DrawLine(rb.position, rb.GetRelativePoint(relForce), Color.green);

		rb.AddForce(rb.GetRelativeVector(relForce));

		if (rb.velocity.magnitude > maxSpeed) {
			rb.velocity = rb.velocity.normalized * maxSpeed;
		}

		currentSpeed = rb.velocity.magnitude;
	}

	void Update() {
		//Countdown from immunityTime to zero, during this time you can't take damage
		if (immunity) {
			currentTime -= Time.deltaTime;
			if (currentTime <= 0) {
				currentTime = immunityTime;
				immunity = false;
			}
		}
		if (drawing) {
			drawingTime -= Time.deltaTime;
		}
		// Restores the starting scale once no tween is running, since shake tweens can leave the
		// scale changed.
		if(!DOTween.IsTweening(transform) && transform.localScale != startScale)
        transform.DOScale(startScale, 0.1f);
	}

	private void OnCollisionEnter2D(Collision2D col) {

		if (!DOTween.IsTweening(transform)) {
			transform.DOShakeScale(.3f, 0.1f, 10, 90, true);
			Camera.main.DOShakePosition(0.2f, 0.05f, 10, 90, true);
		}
	}

	//When player interacts with item
	private void OnTriggerEnter2D(Collider2D col) {

		//Pickup
		if (col.gameObject.tag == pickupTag) {
			// Outside drawing mode a pickup counts at once. In drawing mode it stops the body,
			// starts the timed pause handled in FixedUpdate and shows the painting through
			// PaintingsManager.
			if (!StaticVar.isDrawing)
			{ 
					carriedPaintings++;
					audioSource.PlayOneShot(paintingPaintedSound);
					Destroy(col.gameObject);
					GameManager.instance.PaintingPicked(playerNumber);
			}			
			else
            {
				drawing = true;
				drawingTimer = drawingTime;
				rb.velocity = Vector2.zero;
				Destroy(col.gameObject);
				PaintingsManager.instance.ShowPainting(playerNumber,gameObject);
            }
		}

		//Finish
		if (col.gameObject.tag == finishTag) {
			// In drawing mode, paintings are scored here. SaveScore runs before the count is
			// cleared, so it receives the number being carried.
			if (StaticVar.isDrawing) {
				GameManager.instance.SaveScore(carriedPaintings, playerNumber);
				if (carriedPaintings > 0) {
					audioSource.PlayOneShot(paintingStoredSound);
					carriedPaintings = 0;
				}
			}
			GameManager.instance.FinishCrossed(playerNumber);
		}

		//Finish artUI
		if (col.gameObject.tag == "Safehouse"&& !StaticVar.isDrawing) {
			
			GameManager.instance.SaveScore(carriedPaintings, playerNumber);

			if (carriedPaintings > 0) {
				audioSource.PlayOneShot(paintingStoredSound);
				Auction.instance.DeliveredAnimation();
				carriedPaintings = 0;
			}
		}

		//Hazard
		if (col.gameObject.tag == "Hazard" && immunity == false) {
			immunity = true;
			// Only one painting is lost per hit, and none is lost in drawing mode.
			if(carriedPaintings > 0 && !StaticVar.isDrawing) { 
				audioSource.PlayOneShot(paintingDroppedSound);

			carriedPaintings--;
			GetComponentInChildren<ArtContainer>().RemoveCarriedArt();
			}

			var patrol = col.gameObject.GetComponent<Patrol>();
			var timed = col.gameObject.GetComponent<Timed>();

			Vector2 direction;

			if (patrol) {
				direction = patrol.bounceVector;
			} else if (timed) {
				direction = timed.bounceVector;
			} else {
				// The fallback pushes away from the hazard's centre without normalizing: a player
				// at (3,1) and a hazard at (1,1) give (2,0), which becomes an impulse of (100,0).
				direction = new Vector2(transform.position.x - col.gameObject.transform.position.x, transform.position.y - col.gameObject.transform.position.y);
			}

			rb.AddForce(direction * 50f,ForceMode2D.Impulse);

			controllable = false;
			transform.DOShakeScale(1f, 1f, 10, 90, true);
			transform.DOShakeRotation(1f, 360f*Vector3.forward, 10, 90, true).OnComplete(() => controllable = true);

			//HAZARD SPIN COLLISION

			if (!DOTween.IsTweening(col.gameObject.transform)) {
				col.gameObject.transform.DOShakeScale(1f, 1f, 10, 90, true);
				col.gameObject.transform.DOShakeRotation(1f, 90f, 10, 90, true);
			}

			Camera.main.DOShakePosition(0.5f, 0.1f, 10, 90, true);
		}
	}
}
