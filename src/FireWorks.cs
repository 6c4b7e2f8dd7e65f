/*
 * Start turns off continuous emission on every child emitter. Each time start is set, the next
 * Update clears it and emits numberOfParticle particles from each emitter once.
 */
using UnityEngine;

public class FireWorks : MonoBehaviour {

	public bool start;
	public int numberOfParticle;
	private ParticleEmitter[] emitters;
	// Use this for initialization
	void Start () {
		emitters = gameObject.GetComponentsInChildren<ParticleEmitter>();
		foreach(ParticleEmitter emitter in emitters)
		{
			emitter.emit = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(start)
		{
			start = false;
			StartFireWorks();
		}
	}
	
	public void StartFireWorks()
	{
		foreach(ParticleEmitter emitter in emitters)
		{
			emitter.Emit(numberOfParticle);
		}
	}
}
