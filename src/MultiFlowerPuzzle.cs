/*
 * Counts the RandomFunnyFlower children gathered in Awake and reports completion once that many
 * have been activated. It hides stoneSpawn at Start and each frame scales that object's light by
 * the transition alpha.
 */
using UnityEngine;

public class MultiFlowerPuzzle : MonoBehaviour {
	public int numberOfFlowers;
	public int flowersActivated;
	public float lightIntensity;
	protected RandomFunnyFlower[] flowers;
	public Stone stoneSpawn;

	void Start () {
		if( stoneSpawn == null ) {
			Debug.LogError( name + " has no stoneSpawn assigned" );
			return;
		}

		stoneSpawn.gameObject.SetActiveRecursively( false );
	}

	void Awake () {

		flowers = gameObject.GetComponentsInChildren<RandomFunnyFlower>();
		numberOfFlowers = flowers.Length;
	}

	void Update () {
		stoneSpawn.gameObject.light.intensity = lightIntensity * GameController.instance.GetTransitionAlpha();
	}

	public void increaseActiveFlowers () {
		flowersActivated++;
	}

	public bool isLastFlowerOpened {
		get {
			return numberOfFlowers == flowersActivated;
		}
	}
}
