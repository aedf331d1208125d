/*
 * On each left click, pushes every Rigidbody found at Start away from the clicked world point.
 */
using UnityEngine;

public class ExplotionAtMouseclick : MonoBehaviour {
	private Rigidbody[] rigidbodies;
	public float force;
	public float radius;
	
	// Use this for initialization
	void Start () {
		// The bodies are gathered once, so bodies created later are not pushed.
		rigidbodies = FindObjectsOfType (typeof(Rigidbody)) as Rigidbody[];
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)) {
			Vector3 mousePos = Input.mousePosition;
			// A z of 1 places the clicked point one unit in front of the main camera.
			mousePos.z = 1;
			Vector3 mouseDownPosition = Camera.main.ScreenToWorldPoint(mousePos);
			foreach(Rigidbody body in rigidbodies) {
				body.AddExplosionForce(force, mouseDownPosition, radius);
			}
		}
	}
}
