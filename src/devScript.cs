/*
 * Checks whether a global game setup object exists. If it does not, loads the main menu when
 * Activate is set, and otherwise enables a test audio listener.
 */
using UnityEngine;
using System.Collections;

public class devScript : MonoBehaviour 
{
    private bool STAMP;
	public bool Activate;
    public AudioListener testListener;
	// Use this for initialization
	void Start ()
    {
        STAMP = Activate;
        processState();
		StartCoroutine("WaitForAction");
	}
	
	/// <summary>
	/// Runs the check one more time, the first time Activate differs from its starting value.
	/// </summary>
	IEnumerator WaitForAction()
	{
		while(Activate == STAMP)
		{
			yield return null;
		}
		
        processState();
	}


    void processState()
    {
        if (GameObject.Find("_GlobalGameSetup") == null)
        {
            if (Activate)
            {
                Application.LoadLevel("MainMenu");
            }
            else
            {
                (testListener).enabled = true;
            }
        }
    }
	
	// Update is called once per frame
	void Update ()
    {

	}
}
