using UnityEngine;

// The player camera: shakeCam = true shakes it for a moment, then it stands still again.
public class PlayerCamera : MonoBehaviour
{
	public bool shakeCam;
	public float shakeTime = 0.3f, shakeAmount = 0.1f;
	Vector3 restPosition;
	float shakeEnd;

	void Update ()
	{
		if (!shakeCam)
			return;
		if (shakeEnd == 0) {
			restPosition = transform.position;
			shakeEnd = Time.time + shakeTime;
			Debug.Log ("camera shakes");
		}
		transform.position = restPosition + new Vector3 (Random.Range (-1f, 1f), Random.Range (-1f, 1f), 0) * shakeAmount;
		if (Time.time >= shakeEnd) {
			transform.position = restPosition;
			shakeEnd = 0;
			shakeCam = false;
		}
	}
}
