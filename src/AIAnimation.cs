using UnityEngine;

// Animations for the ai!!!
public class AIAnimation : MonoBehaviour
{
    // The minimum move speed for running animation
    public float minimumRunSpeed = 1.0f;

    public void Start ()
    {
    }

    public void SetSpeed (float speed)
    {		
    }
}
