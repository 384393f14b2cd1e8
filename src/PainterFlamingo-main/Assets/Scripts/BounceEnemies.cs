/*
 * Reacts to collisions for one of two player bodies. On hitting otherPlayer, matched by name, it
 * plays a full-volume bounce with random pitch and shakes the camera. If this body was the faster
 * one, it also pushes the other body away. It then ignores further player hits until
 * bounceCooldown elapses. Any other collision plays a quieter bounce at most every 0.5 seconds.
 * FixedUpdate ticks both cooldowns and records the velocity.
 */
using UnityEngine;
using DG.Tweening;
using Welsavio;

[RequireComponent(typeof(Rigidbody2D))]
public class BounceEnemies : MonoBehaviour {
	public float bounceForce = 5;
	public float bounceCooldown = 0.5f;
	public float bounceThreshold = 2f;

	public AudioClip bounceSound;

	private Rigidbody2D rb;
	private Timer timerBounceCd;
	private AudioSource audioSource;

	public BounceEnemies otherPlayer;
	public Vector2 lastVelocity;
	private Vector2 lastRel;

	private Timer soundCD;



	// Start is called before the first frame update
	void Start() {
		rb = GetComponent<Rigidbody2D>();
		timerBounceCd = new Timer(bounceCooldown);
		audioSource = GetComponent<AudioSource>();
		soundCD = new Timer(0.5f);
	}

	// Update is called once per frame
	void FixedUpdate() {
		if (!timerBounceCd.IsDone())
			timerBounceCd.DoFixedUpdate();
		if (!soundCD.IsDone())
			soundCD.DoFixedUpdate();

		// Records the velocity before the physics step resolves contacts, so both players can
		// compare pre-impact speeds in OnCollisionEnter2D.
		lastVelocity = rb.velocity;
		Debug.DrawLine(transform.position, transform.position + (Vector3) lastRel);
	}

	void OnCollisionEnter2D(Collision2D col) {

		// If bounced another player
		if (col.gameObject.name == otherPlayer.name) {
			if (!timerBounceCd.IsDone()) return;

			audioSource.volume = 1;
			audioSource.pitch = 1+Random.Range(-0.5f, 0.52f);
			audioSource.PlayOneShot(bounceSound);
			Camera.main.DOShakePosition(0.5f, 0.2f, 10, 90, true);

			if (col.relativeVelocity.magnitude >= bounceThreshold && lastVelocity.magnitude > otherPlayer.lastVelocity.magnitude) {

				Debug.Log(gameObject.name + " is faster.");
				// The direction from the other body to this one, times -bounceForce, pushes the
				// other body directly away from this one.
				col.rigidbody.AddForce(((Vector2)transform.position - (Vector2)col.transform.position).normalized * -bounceForce, ForceMode2D.Impulse);
			}

			timerBounceCd.Reset();
		} else {
			if (!soundCD.IsDone())
				return;
			audioSource.pitch = 1+Random.Range(-0.5f, 0.52f);
			audioSource.volume = 0.3f;
			audioSource.PlayOneShot(bounceSound);
			soundCD.Reset();
		}
	}
}
