/*
 * Forwards a star sound request, by index, to the shared SoundControl.
 */
using UnityEngine;

public class SuccessSoundCtrl : MonoBehaviour {

	public void PlaySound (int index) {
        SoundControl.Instance.PlayStarSound(index);
	}
	
}
