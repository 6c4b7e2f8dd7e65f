/*
 * At start, sets the object's default animation clip to loop and multiplies its speed by
 * initAniSpeedFactor.
 */
using UnityEngine;
using Astar;

public class TrailerAnimationSetup : MonoBehaviour {

    public float initAniSpeedFactor = 1f;

    public void Start()
    {
        string name = animation.clip.name;

        animation[name].wrapMode = WrapMode.Loop;
        animation[name].speed *= initAniSpeedFactor;

    }

}
