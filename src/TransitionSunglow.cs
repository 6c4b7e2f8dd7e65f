using UnityEngine;

public class TransitionSunglow : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Emits one burst of 60 particles; Update destroys the object once they have all died.
        particleEmitter.emit = false;
        particleEmitter.Emit(60);
	}
	
	// Update is called once per frame
	public void Update () {
		if (particleEmitter.particleCount == 0) {
			DestroyObject (gameObject);
		}
	}
}
