/*
 * Touchable trigger that asks the linked plant to play animationName and plays a sound. It is
 * touchable only while the plant reports it can be clicked.
 */
using UnityEngine;

public class PlantInteractionAnimation : Interactible {
	public Plant plant;
	public string animationName;

	public AudioRandomizer auActivate;

	public override void Touch () {
		plant.TriggerAnimation( animationName );
		if(auActivate != null) auActivate.PlayAudio();
	}
	
	public override bool CanBeTouched () {
		return plant.CanBeClicked();
	}
}
