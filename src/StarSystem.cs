/*
 * Scatters a fixed number of star particles on a sphere around this object and spins the object
 * every frame. During a time transition it spins faster, in a direction set by the transition. It
 * registers with GameController as a transition observer in Start and unregisters in OnDestroy.
 * The StartTransition callbacks set the direction flags, and StartPast and StartFuture clear them.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleEmitter))]
public class StarSystem : MonoBehaviour, TransitionObserver {

    public int numberOfStars;
    public float startDistance;
    public float minSize;
    public float maxSize;
    public Vector3 rotation;
    public float transitionMultiplier;

    public bool transToPast;
    public bool transToFuture;
    
    void Start() {
        // The particles must exist before the array below is read, or it would be empty.
        particleEmitter.Emit(numberOfStars);

        GameController gameController = GameController.instance;
        if (gameController != null)
            gameController.addTransitionObserver(this);

        Particle[] p = particleEmitter.particles;

        for (int i = 0; i < p.Length; i++) {
            p[i].position = Random.onUnitSphere * startDistance;
            p[i].size = minSize + Random.value * (maxSize - minSize);

        }

        // The edits reach the emitter only when the array is assigned back.
        particleEmitter.particles = p;
    }

    public void OnDestroy() {
        GameController gameController = GameController.instance;
        if (gameController != null)
            gameController.removeTransitionObserver(this);
    }

    void Update() {
        // Rotation is in Euler degrees per second. With rotation (0,2,0) and multiplier 10, the
        // stars turn 2°/s normally, 20°/s toward the future and −20°/s toward the past. If both
        // flags are set, the past direction wins.
        if (transToPast)
            transform.Rotate(-rotation * transitionMultiplier * Time.deltaTime);
        else if (transToFuture)
            transform.Rotate(rotation * transitionMultiplier * Time.deltaTime);
        else
            transform.Rotate(rotation * Time.deltaTime);
    }

    #region TransitionObserver implementation

    public void StartTransitionToPast() {
        transToPast = true;
    }

    public void StartTransitionToFuture() {
        transToFuture = true;
    }

    public void StartPast() {
        transToFuture = transToPast = false;
    }

    public void StartFuture() {
        transToFuture = transToPast = false;
    }

    #endregion
}
