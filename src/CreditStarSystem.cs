/*
 * Creates numberOfStars particles once and scatters them over a sphere of radius startDistance
 * with random sizes. It then spins the whole system at the normal rate, or transitionMultiplier
 * times faster in the signed direction while a CreditsController transition runs.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleEmitter))]
public class CreditStarSystem : MonoBehaviour, TransitionObserver {
	
	public int numberOfStars;
	public float startDistance;
	public float minSize;
	public float maxSize;
	
	public Vector3 rotation;
	public float transitionMultiplier;
	public bool transToPast;
	public bool transToFuture;
	void Start () {
		
		// The particles are emitted first so that the array read below includes them.
		particleEmitter.Emit(numberOfStars);
		
		CreditsController controller = CreditsController.instance;
		if (controller != null)
			controller.addTransitionObserver(this);
		
		Particle[] particles = particleEmitter.particles;
		for (int i = 0; i < particles.Length; i++) {
			particles[i].position = Random.onUnitSphere * startDistance;
			// Size is uniform between minSize and maxSize: Random.value 0.5 with sizes 1 and 3
			// gives 2.
			particles[i].size = minSize + Random.value * (maxSize - minSize);
		}
		// Assigning the array back applies the new positions and sizes.
		particleEmitter.particles = particles;
	}
	
	public void OnDestroy () {
		CreditsController controller = CreditsController.instance;
		if (controller != null)
			controller.removeTransitionObserver(this);
	}
	
	void Update () {
		if (transToPast) {
			transform.Rotate(- rotation * transitionMultiplier * Time.deltaTime);
			return;
		}
		if (transToFuture) {
			transform.Rotate(+ rotation * transitionMultiplier * Time.deltaTime);
			return;
		}
		
		transform.Rotate(+ rotation * Time.deltaTime);
	}
	
	#region TransitionObserver implementation
	public void StartTransitionToPast () {
		transToPast = true;
	}
	
	public void StartTransitionToFuture () {
		transToFuture = true;
	}
	
	public void StartPast () {
		transToPast = transToFuture =false;
	}
	
	public void StartFuture () {
		transToPast = transToFuture =false;
	}
	#endregion
}
