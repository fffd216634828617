/*
 * Copies inspector debug switches into global state: the all-role flag in Awake and the
 * run-in-background setting in Start.
 */
using UnityEngine;

public class TestDebug : MonoBehaviour 
{
    public bool isOpenAllRole = false;
    public bool isRunInBackground = false;

	private void Awake() 
    {
        ApkForDebugTest.IsOpenAllRole = this.isOpenAllRole;
	}

    private void Start()
    {
        Application.runInBackground = this.isRunInBackground;
    }
}
