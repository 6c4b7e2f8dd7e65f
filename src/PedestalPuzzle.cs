/*
 * Whenever a pedestal reports an attach, checks whether every child Pedestal holds a stone of its
 * own colour. When all match, it plays the completion sound and starts endLevelThree's end
 * sequence.
 */
using UnityEngine;

public class PedestalPuzzle : MonoBehaviour {
	public enum PedestalColor { Red, Blue, Green, Yellow, Purple };
		
	public EndLevelThree endLevelThree;

	protected Pedestal[] pedestals;

	public AudioRandomizer auPuzzleComplete;

	private void Awake () {
		// Pedestals are gathered once in Awake, before any pedestal's Start attaches its first
		// stone; pedestals added later are ignored.
		pedestals = GetComponentsInChildren<Pedestal>();

		if( endLevelThree == null ) {
			Debug.LogError( name + " has no endLevelThree assigned" );
		}
	}

	public void AttachedStone () {
		
		bool puzzleComplete = true;
		
		foreach( Pedestal pd in pedestals ) {
			bool correct = pd.HasCorrectStone();

			if(correct) {
				Debug.Log( pd.name + " has CORRECT stone" );
			} else {
				Debug.Log( pd.name + " has INCORRECT stone" );
			}

			// Every pedestal is still visited and logged after a mismatch, and with no pedestals
			// the puzzle counts as complete.
			puzzleComplete = puzzleComplete && correct;
		}

		if(puzzleComplete) {

			Debug.Log("**** pedestal puzzle is now correct");

			if(auPuzzleComplete != null) auPuzzleComplete.PlayAudio();

			endLevelThree.PlayEndLevel();
		} else {
			Debug.Log("**** pedestal puzzle is NOT correct");	
		}
	}
}
