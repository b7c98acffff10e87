using UnityEngine;

// Once the player is set, the coin flies from Pos to the player, then is put away.
public class coinControl : MonoBehaviour
{
	public Vector3 Pos;
	public Transform playerTaransform;
	public float flyTime = 0.3f;
	float flown;

	void Update ()
	{
		if (playerTaransform == null)
			return;
		flown += Time.deltaTime;
		transform.position = Vector3.Lerp (Pos, playerTaransform.position, flown / flyTime);
		if (flown >= flyTime)
			gameObject.SetActive (false);
	}
}
