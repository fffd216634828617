/*
 * Plays a role intro over the main game and then removes itself. Awake hides BG, destroys
 * sceneWhite, activates MainGame and destroys the parent object. Start resets timeScale, waits 1.2
 * s and calls Init. Init loads the current role's prefab from Resources and passes its RoleBase to
 * ld. It then shows and tweens obj and starts OnnEXT. OnnEXT waits part of the intro animation,
 * shows BG, waits part of BG's animation, activates MainGame, invokes uac and destroys the parent.
 */
using JetBrains.Annotations;
using UnityEngine;

public class CameraForLive2DManager : MonoBehaviour
{
    public Animator ani;
    public static CameraForLive2DManager Instance;
    [SerializeField]
    Live2DManager ld;
    public Canvas Canvas;
    public GameObject BG;
    public GameObject obj;
    public MainControl MainGame;
    public GameObject effect;
    public UnityEngine.Events.UnityAction uac;
    public GameObject sceneWhite;

    [UsedImplicitly]
    void Awake()
    {
        if (Instance == null)
            Instance = this;
        BG.SetActive(false);
        Destroy(sceneWhite);
        MainGame.gameObject.SetActive(true);
        Destroy(transform.parent.gameObject);
    }

    System.Collections.IEnumerator Start()
    {
        // WaitForSeconds uses scaled time, so the time scale is set to 1 first or the wait could
        // stall.
        Time.timeScale = 1;
        yield return new WaitForSeconds(1.2f);
        Init(null);
    }
    public System.Collections.IEnumerator OnnEXT()
    {
        // For example, a 2 s state makes the wait 0.8 s; the second wait is 0.45 of BG's state
        // length.
        yield return new WaitForSeconds(ani.GetCurrentAnimatorStateInfo(0).length * 0.4f);
        BG.SetActive(true);
        float time = BG.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length / 2;
        yield return new WaitForSeconds(time * 0.9f);
        MainGame.gameObject.SetActive(true);
        if (uac != null)
            uac();
        Destroy(transform.parent.gameObject);
    }
    public void Init(UnityEngine.Events.UnityAction uac_)
    {
        var iitem = Resources.Load<GameObject>("Prefabs/Role/" + GameManager.Instance.roleInfo.roleName);
        if (iitem)
        {
            // This local copy is used only to hand its RoleBase to ld and is destroyed right
            // after. this.obj is a separate object.
            var obj = GameObject.Instantiate(iitem);
            obj.transform.SetParent(transform);
            this.obj.transform.localScale = Vector3.one * 12;
            this.obj.transform.localPosition = Vector3.zero;
            RoleBase role = obj.GetComponent<RoleBase>();
            ld.Init(role);
            Destroy(obj);
        }
        uac = uac_;
        this.obj.transform.localPosition = new Vector3(0, 7, 0);
        this.obj.gameObject.SetActive(true);
        this.obj.GetComponent<MeshRenderer>().sortingOrder = 18;
        StartCoroutine(OnnEXT());
        DoTweenAnimationCtrl.MoveTargetToPos(this.obj.transform, new Vector3(100, 0.5f, 0), 0.4f, DG.Tweening.Ease.Linear, null);
        StartCoroutine(ld.Init());
    }
}
