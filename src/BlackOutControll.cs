/*
 * Deactivates the GameObject it sits on whenever hide is called.
 */
using UnityEngine;

public class BlackOutControll : MonoBehaviour {
	
	public void hide ()
	{
		gameObject.SetActive(false);
	}
    public void Main()
    {
    }
}
