using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 修改昵称的对话框；Proc 把名字里的敏感词过滤掉（WordFilter）
/// </summary>
public class TipsForChangeNameUiManager : MonoBehaviour
{
    public static TipsForChangeNameUiManager Instance;

    /// <summary>
    /// 名字为空或者全部被过滤时使用的名字（与 MSDKMessage.UserName 的默认值相同）
    /// </summary>
    public const string DefaultName = "美少女玩家";

    [SerializeField] private GameObject _myGameObject;
    [SerializeField] private Text _tipsNameText;
    [SerializeField] private InputField _nameInputField;
    [SerializeField] private Button _sureButton;
    [SerializeField] private Button _cancelButton;

    private UnityAction _closeAction;

    [UsedImplicitly]
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    [UsedImplicitly]
    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// 过滤名字：去掉首尾空白，敏感词替换成 '*'
    /// </summary>
    public static string Proc([CanBeNull] string name)
    {
        if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(name.Trim()))
        {
            return DefaultName;
        }
        string result;
        WordFilter.filter(name, out result, 1, false, true);
        if (string.IsNullOrEmpty(result) || result.Replace("*", string.Empty).Trim().Length == 0)
        {
            return DefaultName;
        }
        return result;
    }

    /// <summary>
    /// 打开修改昵称的对话框
    /// </summary>
    public void Init([CanBeNull] UnityAction closeAction = null)
    {
        _closeAction = closeAction;
        CommonTools.SetTheTextString(_tipsNameText, PlayerDataUtil.GetUserName());
        _nameInputField.text = PlayerDataUtil.GetUserName();
        CommonTools.SetTheButtonListener(_sureButton, SureTheName);
        CommonTools.SetTheButtonListener(_cancelButton, CloseTheUi);
        CommonTools.SetTheObjsActive(_myGameObject, true, null);
    }

    private void SureTheName()
    {
        string name = Proc(_nameInputField.text);
        PlayerDataUtil.SetUserName(name);
        //玩家数据（包括名字）上传
        PlayerDataUtil.SetCommitDataType(1);
        CommonTools.SetTheTextString(_tipsNameText, name);
        CloseTheUi();
    }

    public void CloseTheUi()
    {
        CommonTools.SetTheObjsActive(_myGameObject, false, () =>
        {
            UnityAction action = _closeAction;
            _closeAction = null;
            if (action != null) action();
        });
    }
}
