/*
 * A component whose Start and Update are empty, so it has no behavior.
 */
using UnityEngine;

public class GuiStartScreen : MonoBehaviour
{
	void Start()
	{

		
	}
    
	//////////////////////////////////////////////////////////////////////////

	void Update()
	{
	}
}
