/*
 * Switches to the scene named in sceneToLoad when this component's Start runs.
 */
using UnityEngine;


public class LoadAScene : MonoBehaviour
{
    public string sceneToLoad;

    public LoadAScene()
    {
    }

    private void Start()
    {
        Application.LoadLevel(this.sceneToLoad);
    }
}
