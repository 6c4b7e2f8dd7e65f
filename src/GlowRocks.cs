/*
 * Green-coloured Stone whose shader glow follows the controller's transition alpha while it lies
 * free, and stays at full strength while carried. Pickup sets the glow to 10, and the carried flag
 * stops Update from overwriting it. Drop clears the flag, so the alpha-driven value resumes.
 */
using UnityEngine;

public class GlowRocks : Stone, TransitionObserver {

	public bool carried;

	public override void Start () {
		base.Start();

		pedestalColor = PedestalPuzzle.PedestalColor.Green;

		GameController.instance.addTransitionObserver( this );

		lightColor = Color.green;
	}

	public override void OnDestroy () {
		GameController controller = GameController.instance;
		if(controller != null) {
			controller.removeTransitionObserver( this );
		}
	}
	
	/// <summary>
	/// Glow is ten times the alpha; for example, alpha 0.5 gives 5, against the fixed 10 used while
	/// carried.
	/// </summary>
	public void Update () {

		if(carried) {
			return;
		}

		// get transition alpha
		float alpha = GameController.instance.GetTransitionAlpha();

		// put alpha onto material
		renderer.material.SetFloat( "_GlowIntensity", 10 * alpha );
	}

	public override void Pickup () {
		ColliderDisable();
		if(auPickup != null) auPickup.PlayAudio();
		carried = true;

		renderer.material.SetFloat( "_GlowIntensity", 10 );
	}

	public override void Drop () {
		ColliderEnable();
		carried = false;
	}

	public void StartTransitionToPast () {
	}

	public void StartTransitionToFuture () {
	}

	public void StartPast () {
	}
	
	public void StartFuture () {
	}
}
