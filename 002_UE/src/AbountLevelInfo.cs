using UnityEngine;

public class AbountLevelInfo : MonoBehaviour {
    string key = "keyLvl";
	// Use this for initialization
	void Start () {
        // Only seeds the level on first run, so an existing saved value is never reset to 1.
        if (!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetInt(key, 1);
        }

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
