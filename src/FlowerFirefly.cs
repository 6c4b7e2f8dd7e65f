/*
 * Steers the particles of this object's emitter around its own position each frame. Start disables
 * continuous emission and begins a self-rescheduling coroutine that picks a random target
 * direction at random intervals. Update reads the particle array and blends each particle's
 * velocity toward the emitter position plus random jitter. It then moves the particle at speed and
 * writes the array back. When goTo is set, particles are also pulled straight toward the emitter.
 */
using UnityEngine;
using System.Collections;

public class FlowerFirefly : MonoBehaviour
{	
	public bool goTo;
	public float speed;
	public float turnigSpeed;

	public float spawnSize = 5.0f;
	public float maxChangeDirectionTime = 5.0f;
	
	private Vector3 nextPosition = Vector3.zero;
	private Vector3 nextPosition2 = Vector3.zero;
	
	private Vector3 direction = Vector3.zero;
	private Vector3 newDirection = Vector3.zero;
		
	
	void Start ()
	{
		particleEmitter.emit = false;
		
		// A zero wait computes the first target on the coroutine's first step, and each step
		// schedules the next after up to maxChangeDirectionTime seconds.
		StartCoroutine(WaitAndChange(0.0f));
		direction = Vector3.right;
	}
	
	void Update ()
	{	
		Particle[] particles = particleEmitter.particles;
		for (int i = 0; i< particles.Length; i++)
		{
			direction = new Vector3(Mathf.Lerp(
									direction.x,
									newDirection.x,
									turnigSpeed * Time.smoothDeltaTime),Mathf.Lerp(
									direction.y,
									newDirection.y,
									turnigSpeed * Time.smoothDeltaTime),Mathf.Lerp(
									direction.z,
									newDirection.z,
									turnigSpeed * Time.smoothDeltaTime)).normalized;
			
			particles[i].velocity = Vector3.Lerp(particles[i].velocity, (transform.position - particles[i].position + (Random.insideUnitSphere)), Time.smoothDeltaTime);
			// After normalizing, speed alone controls how far a particle moves per second.
			particles[i].velocity = particles[i].velocity.normalized;
			particles[i].position += particles[i].velocity * speed * Time.smoothDeltaTime;
			
			if (goTo)
			{
				particles[i].position = Vector3.Lerp(particles[i].position, transform.position, Time.smoothDeltaTime);
			}
		}
		// The particles property hands out a copy, so the changes take effect only when assigned
		// back.
		particleEmitter.particles = particles;
	}
	
	IEnumerator WaitAndChange (float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		// Targets lag one step: the newly drawn point waits in nextPosition2 until the next call,
		// so the first direction aims at the world origin.
		nextPosition = nextPosition2;
		nextPosition2 = Random.insideUnitSphere * spawnSize;
		newDirection = (nextPosition - transform.position).normalized;
		StartCoroutine(WaitAndChange(Random.value * maxChangeDirectionTime));
		
	}
		
	/// <summary>
	/// Quadratic Bézier with weights (1−T)², 2(1−T)T and T²; at T = 0.5 these are 0.25, 0.5 and
	/// 0.25.
	/// </summary>
	Vector3 BezierQuadratic (Vector3 InputA, Vector3 InputB, Vector3 InputC, float T)
	{
		Vector3 Output = new Vector3();
		
		float MinusT = 1.0f - T;

		float First = MinusT * MinusT;
		float Second = MinusT * T * 2.0f;
		float Third = T * T;
		
		Output.x = InputA.x * First + InputB.x * Second + InputC.x * Third;
		Output.y = InputA.y * First + InputB.y * Second + InputC.y * Third;
		Output.z = InputA.z * First + InputB.z * Second + InputC.z * Third;
		
		return Output;
  }
}
