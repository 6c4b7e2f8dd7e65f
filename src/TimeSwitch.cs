/*
 * The past object is active unless alpha is 1 and the future one unless it is 0, so both are
 * active mid-transition.
 */
using UnityEngine;

public class TimeSwitch : MonoBehaviour {
  public GameObject pastObject;
  public GameObject futureObject;
  
  public void FixedUpdate() {
    float alpha = GameController.instance.GetTransitionAlpha();
    
    pastObject.active = (alpha != 1);

    futureObject.active = (alpha != 0);
  }
}
