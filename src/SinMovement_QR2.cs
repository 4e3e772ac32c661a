using UnityEngine;

public class SinMovement_QR2 : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
        // Oscillates along x between -5 and 5, and one full cycle takes about 12.6 seconds.
        transform.position = new Vector3(Mathf.Sin(Time.time*0.5f) * 5, 0, 0);
	}
}
