using UnityEngine;

// Blinks the mesh while enabled.
public class FlickerRenderer : MonoBehaviour
{
	public Renderer mesh;
	public float interval = 0.1f;

	void Update ()
	{
		mesh.enabled = (int) (Time.time / interval) % 2 == 0;
	}
}
