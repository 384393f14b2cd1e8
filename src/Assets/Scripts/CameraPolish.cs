/*
 * Leans the camera from its starting position toward the average position of the Player-tagged
 * objects found at Start. It eases there with SmoothDamp and keeps the starting z.
 */
using UnityEngine;

public class CameraPolish : MonoBehaviour {
	GameObject[] players;

	Vector3 startPos;
	Vector3 desiredPos;

	public float maxMove = 1;//in - out
	public float howFarCanHeBe = 5;

	public float smoothTime = 1f;
	private Vector3 velocity = Vector3.zero;


	// Start is called before the first frame update
	void Start() {
		startPos = transform.position;
		desiredPos = startPos;
		players = GameObject.FindGameObjectsWithTag("Player");

	}

	// Update is called once per frame
	void Update() {
		Vector3 dir = GetAvgDirection();
		float ratio = dir.magnitude / howFarCanHeBe;

		// The lean is the camera-to-average distance divided by howFarCanHeBe, times maxMove, and
		// it is not clamped: with the defaults, an average 10 units away gives a 2-unit lean.
		ratio *= maxMove;

		desiredPos = startPos + ratio * dir.normalized;
		desiredPos.z = startPos.z;

		transform.position = Vector3.SmoothDamp(transform.position, desiredPos, ref velocity, smoothTime);
	}

	private Vector3 GetAvgDirection() {
		Vector3 avgPosition = Vector3.zero;
		//get avg position
		foreach (GameObject player in players) {
			avgPosition += player.transform.position;
		}
		avgPosition /= players.Length;

		return (avgPosition - transform.position);
	}
}
