using UnityEngine;

public class StartShake : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void Camera_Shake()
    {
        // Magnitude and roughness 50, with a 2 second fade in and a 2 second fade out.
        EZCameraShake.CameraShaker.Instance.ShakeOnce(50f,50f,2f, 2f);
    }
}
