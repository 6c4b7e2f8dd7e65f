using UnityEngine;

/// <summary>
/// Swaps credit textures through the material's "_MainTex" and "_BlendTex" slots on each transition
/// and spins the ring while a transition runs.
/// </summary>
public class DynamicCreditsTexture : MonoBehaviour, TransitionObserver {
	public Texture2D[] creditslist;
	private int nameCount; //Counting variable for the array.
	public bool transToPast;
	public bool transToFuture;
	public Vector3 rotation; //What's supposed to be the speed with which the ring rotates.
	public GameObject ring;
	public float transitionMultiplier = 20.0f;

	void Start() {
		CreditsController controller = CreditsController.instance;

		if(controller != null) {
			controller.addTransitionObserver(this);
		}
	}

	public void OnDestroy() {
		CreditsController controller = CreditsController.instance;
		if(controller != null) {
			controller.removeTransitionObserver(this);
		}
	}

	void Update () {
		if(CreditsController.instance == null) return;
		// Transition alpha is inverted so blend factor 1 shows the future texture slot at alpha 0
		// and the past slot at alpha 1.
		float blendFactor = 1f - CreditsController.instance.GetTransitionAlpha();
        renderer.material.SetFloat("_BlendFactor", blendFactor);
		
		//Certain parameters which affect the belt rotation speed as well as the overall evolution of the 
		//texture switching process. INSIDE Update
		if (transToPast) {
      		// After the first two textures are shown the ring turns twice as fast; the sign picks
      		// the spin direction for each transition.
      		ring.transform.Rotate((nameCount>1 ? -2 * rotation : -rotation) * transitionMultiplier * Time.deltaTime) ;
   		}
   		else if (transToFuture) {
     		ring.transform.Rotate((nameCount>1 ? 2 * rotation : rotation) * transitionMultiplier * Time.deltaTime);
   		} 
	}

    //TransitionObserver functions that need to be defined.
	//Memberfunction that is called when we transition from future to past.
	public void StartTransitionToPast() {
  		transToPast = true;
     	
  		// Each transition start consumes one entry, so nameCount must stay below
  		// creditslist.Length or the index throws.
  		Texture2D croppedTexture = creditslist[nameCount]; //Setting the texture for a name in the past
  		Debug.Log(nameCount);
   		if(croppedTexture) {
   			// The past texture goes into the blend slot, and the counter advances only when a
   			// texture is assigned, so a null entry is retried next time.
   			gameObject.renderer.material.SetTexture("_BlendTex", croppedTexture);
   			nameCount += 1;
   		}
  
	}
	//Memberfunction that is called when we transition from past to future.
	public void StartTransitionToFuture() {
 		transToFuture = true;
 	
  		Texture2D croppedTexture = creditslist[nameCount]; //Setting the texture for a name in the future.
  		Debug.Log(croppedTexture != null);
  		if (croppedTexture) {
  			// The future texture goes into the main slot.
  			gameObject.renderer.material.SetTexture("_MainTex", croppedTexture);
  			nameCount += 1;
  		}
	}
	//Called at the end of the transition from future to past.
	public void StartPast() {
		// Clearing both flags stops the ring once the transition has ended.
		transToFuture = transToPast = false; //Setting those to a default state to prevent it from turning around when the texture is supposed to stand still.
	}
	//Called at the end of the transition from past to future.
	public void StartFuture() {
		transToFuture = transToPast = false; //See StartPast()
	}
}
