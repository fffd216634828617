/*
 * Shows one target entry. Every Init overload sets the image from a drop sprite name, and the
 * others either set a count label or toggle the arrow and highlight objects. Overloads that don't
 * touch the arrow and light leave those objects as they were.
 */
using UnityEngine;
using UnityEngine.UI;

public class TargetImageItemMangers : MonoBehaviour {

    [SerializeField]
    public Image targetImage;
    [SerializeField]
    private Text targetNumText;
    [SerializeField]
    private GameObject _arrowGameObject;
    [SerializeField]
    private GameObject _lightGameObject;

    public void Init(string image,int num)
    {
        CommonTools.SetTheSpriteOfImage(targetImage, ResourceManager.Instance.GetDorpSprit(image));
        CommonTools.SetTheTextString(targetNumText, num);
    }
    public void Init(string image)
    {
        CommonTools.SetTheSpriteOfImage(targetImage, ResourceManager.Instance.GetDorpSprit(image));
    }

    public void Init(string image, bool isLight, bool isShowArrow)
    {
        CommonTools.SetTheSpriteOfImage(targetImage, ResourceManager.Instance.GetDorpSprit(image));
        _arrowGameObject.SetActive(isShowArrow);
        _lightGameObject.SetActive(isLight);
    }

}
