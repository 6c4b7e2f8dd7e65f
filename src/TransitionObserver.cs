/// <summary>
/// What hears the time shift: the start of a transition to either time, and the arrival in it.
/// </summary>
public interface TransitionObserver {
	void StartTransitionToPast ();
	void StartTransitionToFuture ();
	void StartPast ();
	void StartFuture ();
}
