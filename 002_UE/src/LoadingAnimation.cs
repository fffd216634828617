/*
 * Shows or hides a loading overlay as the top sibling while blocking input. Showing saves the
 * current EasyTouch state, then turns off canvas raycasts and EasyTouch; hiding restores EasyTouch
 * and turns raycasts back on. Instance is set on the first call here, not in Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LoadingAnimation : MonoBehaviour
{
	public static LoadingAnimation Instance;

	[SerializeField]
	private List<Image> _loadingImages = new List<Image>();
	public float DistanceBetween = 0.5f;

	public TextPos textPosOn;

    private bool statteForEasyTouch;

    private bool hasSavedTouchState;

    public void ShowTheLoadingAnimation(bool isActive) {
        if (Instance == null) {
            Instance = this;
        }

        // The last sibling draws above the others under the same parent.
        transform.SetAsLastSibling();

        gameObject.SetActive(isActive);

        // Scale is reset to 0.8 on both show and hide.
        transform.localScale = Vector3.one*0.8f;
        if (isActive) {
            statteForEasyTouch = CommonTools.GetEasyTouchEnable();
            hasSavedTouchState = true;

            CommonTools.SetTheCanvasRaycastEnable ( false );
            CommonTools.SetEasyTouchEnable(false);
        } else {
            // Restoring relies on an earlier call with true; without one the touch state is left
            // as it is.
            if (hasSavedTouchState) {
                CommonTools.SetEasyTouchEnable(statteForEasyTouch);
            }
            CommonTools.SetTheCanvasRaycastEnable(true);
        }
    }
}
