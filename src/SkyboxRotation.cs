/*
 * Spins its object continuously. As a transition observer registered with GameController, it spins
 * faster by transitionMultiplier during transitions: backward toward the past, forward toward the
 * future.
 */
using UnityEngine;

public class SkyboxRotation : MonoBehaviour, TransitionObserver {

	public Vector3 rotation;
	public float transitionMultiplier;
    public bool transToPast, transToFuture;

	// Use this for initialization
	void Start () {
        GameController con = GameController.instance;
        // Registration is skipped when no GameController exists. OnDestroy removes it again, so
        // the controller keeps no destroyed observer.
        if (con != null)
        {
            con.addTransitionObserver(this);
        }
	}

    public void OnDestroy()
    {
        GameController con = GameController.instance;
        if (con != null)
        {
            con.removeTransitionObserver(this);
        }
    }
	
	// Update is called once per frame
	void Update () {
        // transToPast wins if both flags are set. StartPast and StartFuture clear both, returning
        // to the base rotation.
        if (transToPast)
        {
            transform.Rotate((-rotation * transitionMultiplier) * Time.deltaTime);
        }
        else
        {
            if (transToFuture)
            {
                transform.Rotate((rotation * transitionMultiplier) * Time.deltaTime);
            }
            else
            {
                transform.Rotate(rotation * Time.deltaTime);
            }
        }
	}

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
}
