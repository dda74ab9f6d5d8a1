using UnityEngine;

/// <summary>
/// All handlers are empty, so attaching this component adds no behaviour.
/// </summary>
public class PlayerCursorScreenLocked : MonoBehaviour
{
    public PlayerCursorScreenLocked()
    {
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void OnGUI()
    {
    }
}
