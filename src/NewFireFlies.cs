using UnityEngine;
using System.Collections;

/// <summary>
/// Firefly swarm that follows followPosition and can delete itself after the next move to the
/// future.
/// </summary>
[RequireComponent (typeof(ParticleEmitter))]
public class NewFireFlies : MonoBehaviour, TransitionObserver {
	// the swarm follows a position that can be reassigned to the stone on attach,
	// and deletes itself when done
	public Transform followPosition;
	public int numberOfFireflies;
	public float speed;
	public float turnigSpeed;
	public bool goTo;
	private bool selfDelete = false;

	public float spawnSize = 5.0f;
	public float maxChangeDirectionTime = 5.0f;

	public void Start () {
		GameController.instance.addTransitionObserver ( this );

		// One fixed burst of numberOfFireflies is emitted at start; no new particles appear later.
		particleEmitter.emit = false;
		particleEmitter.Emit(numberOfFireflies);
				
		// Starts in follow mode, flying straight at followPosition.
		goTo = true;

	}

	public void OnDestroy () {
		GameController controller = GameController.instance;
		if(controller != null) {
			controller.removeTransitionObserver( this );
		}
	}

	public void StartTransitionToFuture () {
		goTo = true;
	}

	public void StartTransitionToPast () {
		// In the past the swarm switches to the random orbit.
		goTo = false;
	}

	public void StartPast () {
	}
	
	public void StartFuture () {
		if( selfDelete ) {
			// Delete is delayed by one transition duration so the swarm stays visible through the
			// transition.
			StartCoroutine(WaitForDelete( GameController.instance.transitionDuration ));
		}
	}

	/// <summary>
	/// Marks the swarm for deletion only; the object goes at the next StartFuture.
	/// </summary>
	public void DeleteSelf () {
		selfDelete = true;
	}

	// easy workaround to let this thing go after the transition has finished
	IEnumerator WaitForDelete(float wait) {
		yield return new WaitForSeconds(wait);
		Destroy( gameObject );
	}
	
	// Update is called once per frame
	public void Update () {
		UpdateFirefly();
	}
	
	private void UpdateFirefly()
	{
		Particle[] particles = particleEmitter.particles;
		for (int i = 0; i< particles.Length; i++) {

			if(goTo) {
				// A unit direction times speed, so every particle moves at the same rate straight
				// to the target.
				particles[i].velocity = (followPosition.position - particles[i].position).normalized;
				particles[i].position += particles[i].velocity * Time.deltaTime * speed;
			} else {
				// the turning speed drives the orbiting velocity
				particles[i].velocity = Vector3.Lerp(
					particles[i].velocity, (Random.insideUnitSphere * spawnSize + followPosition.position - particles[i].position).normalized,
					Time.smoothDeltaTime * turnigSpeed
				);
				particles[i].position += particles[i].velocity.normalized * speed * Time.smoothDeltaTime;
			}
		}
		particleEmitter.particles = particles;
	}
}
