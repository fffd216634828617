using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 技能/开场时摄像机前显示的 Live2D 角色 (CameraForLive2DManager): Init(role) copies the role's model,
/// textures and motions (the role object is destroyed right after), Init() then plays its show motion
/// once and ends when the motion has finished.
/// </summary>
public class Live2DManager : MonoBehaviour
{
    private live2d.Live2DModelUnity live2DModel;
    private live2d.MotionQueueManager motionMgr;
    private Matrix4x4 live2DCanvasPos;
    private List<TextAsset> motions = new List<TextAsset>();
    //出场动作
    private int showIndex;

    /// <summary>
    /// 复制角色的模型
    /// </summary>
    public void Init(RoleBase role)
    {
        live2DModel = null;
        motions.Clear();
        if (role == null || role.mocFile == null)
        {
            return;
        }
        live2d.Live2D.init();
        live2DModel = live2d.Live2DModelUnity.loadModel(role.mocFile.bytes);
        if (role.textureFiles != null)
        {
            for (int i = 0; i < role.textureFiles.Length; i++)
            {
                live2DModel.setTexture(i, role.textureFiles[i]);
            }
        }
        float canvasW = live2DModel.getCanvasWidth();
        live2DCanvasPos = Matrix4x4.Ortho(0, canvasW, canvasW, 0, -50.0f, 50.0f);
        motionMgr = new live2d.MotionQueueManager();
        if (role.allMotions != null)
        {
            motions.AddRange(role.allMotions);
        }
        showIndex = role.Show01;
    }

    /// <summary>
    /// 播放出场动作, until it has finished (at once when there is no model or motion)
    /// </summary>
    public IEnumerator Init()
    {
        if (live2DModel == null || showIndex < 0 || showIndex >= motions.Count || motions[showIndex] == null)
        {
            yield break;
        }
        live2d.Live2DMotion motion = live2d.Live2DMotion.loadMotion(motions[showIndex].bytes);
        motion.setLoop(false);
        motionMgr.startMotion(motion, false);
        yield return null;
        while (live2DModel != null && !motionMgr.isFinished())
        {
            yield return null;
        }
    }

    void Update()
    {
        if (live2DModel == null)
        {
            return;
        }
        live2DModel.setMatrix(transform.localToWorldMatrix * live2DCanvasPos);
        motionMgr.updateParam(live2DModel);
        live2DModel.update();
    }
}
