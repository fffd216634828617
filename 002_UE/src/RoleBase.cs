/*
 * Drives one Live2D character on a Unity object: Awake loads the model, its textures and a default
 * motion from assigned assets, Update feeds the motion queue into the model each frame, and
 * OnRenderObject draws it. Playback looks a motion up in allMotions by index, name or asset and
 * starts it on the shared queue, and most Play methods just pass an index field. When the queue
 * finishes in play mode, the default motion restarts and OnCompleteMotionEvent fires with
 * roleName.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class RoleBase : MonoBehaviour {
	
	live2d.Live2DModelUnity live2DModel = null;
	/// <summary>
	/// Loaded once in Awake from whatever motionFile holds then; PlayAnimtion never replaces it, so
	/// OnCompleteMotion always restarts this one.
	/// </summary>
	live2d.Live2DMotion motion;
	live2d.MotionQueueManager motionMgr;
	Matrix4x4 live2DCanvasPos;
	
	//外层可指定的属性
	public string roleName = RoleNames.r_1;

	public TextAsset mocFile;
	public Texture2D[] textureFiles;

	public TextAsset motionFile;
	public List<TextAsset> allMotions;

    /// <summary>
    /// These fields are positions in allMotions, not names; an index outside the list makes the
    /// List indexer throw when the matching Play method runs.
    /// </summary>
    protected int Crisis;
    public int LoseIndex;
    public int WinIndex;
    protected int Died;
    public int Hit0;
    public int Hit1;
    public int Hit2;
    public int JumpDown;
    public int JumpUp;
    public int Pose00a;
    public int Pose00b;
    public int Pose01b;
    public int Pose10b;
    public int Pose10a;
    public int Pose21a;
    public int Pose21b;
    public int Skill0;
    public int Skill1;
    public int Talk0;
    public int Talk1;
    public int Wait0;
    public int Wait1;
    public int Wait10;
	public int Show01;
	
	public UE.UnityEvent<string> OnCompleteMotionEvent = new UE.UnityEvent<string>();
	
	
	/// <summary>
	/// Read from the global GameManager role info on every access, not stored on this component.
	/// </summary>
	public int HeroLevel
	{
		get{
			return GameManager.Instance.roleInfo.lvl;
		}
	}
	
	
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	public virtual void Awake () {
			// Live2D is initialised before loadModel, and textures bind by array order, so
			// textureFiles[i] fills texture slot i.
			live2d.Live2D.init();
		    live2DModel = live2d.Live2DModelUnity.loadModel(mocFile.bytes);
		
			for(int i = 0, len = textureFiles.Length; i < len; i++){
				live2DModel.setTexture(i, textureFiles[i]);
			}
			
			float canvasW = live2DModel.getCanvasWidth();
			// Ortho takes left, right, bottom, top, so bottom = canvasW and top = 0 flip Y, and
			// the width is used for both axes: a 1000-wide canvas maps to a 1000 by 1000 box.
			live2DCanvasPos = Matrix4x4.Ortho(0, canvasW, canvasW, 0, -50.0f, 50.0f);
			motionMgr = new live2d.MotionQueueManager();
			
			motion = live2d.Live2DMotion.loadMotion(motionFile.bytes);
	}
	
	void Update(){
		if(live2DModel == null) return;
		
		live2DModel.setMatrix(transform.localToWorldMatrix * live2DCanvasPos);
		// Outside play mode the model is only updated, so it shows in the editor without running
		// motions or firing the event.
		if (!Application.isPlaying)
		{
			live2DModel.update();
			return;
		}
		// Checked before updateParam, so the restarted motion is applied in the same frame the
		// previous one finished.
		if (motionMgr.isFinished()) {
			OnCompleteMotion();
		}
		
		motionMgr.updateParam(live2DModel);
		live2DModel.update();
	}
	/// <summary>
	/// 获取动作播放时间
	/// </summary>
	/// <returns>The animtion length.</returns>
	/// <param name="index">Index.</param>
	public float GetAnimtionLength(int index)
	{
		return GetAnimtionLength(allMotions[index]);
	}
	public  float GetAnimtionLength(string animName)
	{
		// The first asset with a matching name wins; an unknown name returns 0 instead of
		// throwing.
		var ta = allMotions.FirstOrDefault((item)=>item.name == animName);
		if (ta == null) return 0f;
		return GetAnimtionLength(ta);
	}
	public float GetAnimtionLength(TextAsset ta)
	{
		// Loads a fresh motion only to read its length, turning milliseconds into seconds: 2500 ms
		// gives 2.5.
		var motion = live2d.Live2DMotion.loadMotion(ta.bytes);
		return motion.getDurationMSec() * 0.001f;
	}
	
	public virtual void PlayAnimation(string animName,bool isLoop=false)
	{
		// An unmatched name does nothing, leaving the current motion running.
		var ta = allMotions.FirstOrDefault((item)=>item.name==animName);
		if(ta !=null)
		{
			PlayAnimtion(ta,isLoop);
		}
	}
	/// <summary>
	/// 播放指定动画
	/// </summary>
	/// <param name="ta">Ta.</param>
	/// <param name="isLoop">If set to <c>true</c> is loop.</param>
	public virtual void PlayAnimtion(TextAsset ta,bool isLoop = false)
	{
		// The chosen asset is recorded in motionFile, but the cached motion field used on
		// completion stays unchanged.
		motionFile = ta;
		var motion = live2d.Live2DMotion.loadMotion(motionFile.bytes);
		motionMgr.startMotion(motion, false);
		motion.setLoop(isLoop);
	}
	public virtual void PlayAnimtion(int index,bool isLoop = false)
	{
		PlayAnimtion(allMotions[index],isLoop);
	}
	
	
	public virtual void PlayCrisis()
	{
		// Uses the literal index 0, not the Crisis field, and always loops.
		PlayAnimtion(0,true);
	}
	/// <summary>
	/// 播放角色死亡
	/// </summary>
	public virtual void PlayDeath(){
		// Died is protected and not assigned in this class, so with its default 0 this plays
		// allMotions[0].
		PlayAnimtion(Died,false);
	}
	/// <summary>
	/// 播放角色默认攻击动作0
	/// </summary>
	public virtual void Playhit0(bool isLoop = false){
		PlayAnimtion(Hit0,isLoop);
	}
	/// <summary>
	/// 播放角色默认攻击动作1
	/// </summary>
	public virtual void Playhit1(){
		PlayAnimtion(Hit1,false);
	}
	/// <summary>
	/// 播放角色默认攻击动作2
	/// </summary>
	public virtual void Playhit2(bool isLoop = false){
		PlayAnimtion(Hit2,isLoop);
	}
	/// <summary>
	/// 播放角色跳跃落地动作
	/// </summary>
	public virtual void PlayJumpDown(bool isLoop = false){
		PlayAnimtion(JumpDown,isLoop);
	}
	/// <summary>
	/// 播放角色起跳动作
	/// </summary>
	/// <param name="isLoop">If set to <c>true</c> is loop.</param>
	public virtual void PlayJumpUp(bool isLoop = false){
		PlayAnimtion(JumpUp,isLoop);
	}
	/// <summary>
	/// 播放角色胜利动作
	/// </summary>
	/// <param name="isLoop">If set to <c>true</c> is loop.</param>
	public virtual void PlayWin(bool isLoop = false){
		PlayAnimtion(WinIndex,isLoop);
	}
	/// <summary>
	/// 播放角色失败动作
	/// </summary>
	/// <param name="isLoop">If set to <c>true</c> is loop.</param>
	public virtual void PlayLose(bool isLoop = false){
		PlayAnimtion(LoseIndex,isLoop);
	}
	/// <summary>
	/// 播放角色pose00a
	/// </summary>
	public virtual void PlayPose00a(){
		PlayAnimtion(Pose00a,false);
	}
	/// <summary>
	/// 播放角色pose00B
	/// </summary>
	public virtual void PlayPose00B(){
		PlayAnimtion(Pose00b,false);
	}
	/// <summary>
	/// 播放角色pose01B
	/// </summary>
	public virtual void PlayPose01B(){
		PlayAnimtion(Pose01b,false);
	}
	/// <summary>
	/// 播放角色pose10A
	/// </summary>
	public virtual void PlayPose10A(){
		PlayAnimtion(Pose10a,false);
	}
	/// <summary>
	/// 播放角色pose10B
	/// </summary>
	public virtual void PlayPose10B(){
		PlayAnimtion(Pose10b,false);
	}
	/// <summary>
	/// 播放角色pose21A
	/// </summary>
	public virtual void PlayPose21A(){
		PlayAnimtion(Pose21a,false);
	}
	/// <summary>
	/// 播放角色pose21B
	/// </summary>
	public virtual void PlayPose21B(){
		PlayAnimtion(Pose21b,false);
	}
	/// <summary>
	/// 播放角色必杀技能0
	/// </summary>
	public virtual void PlaySkill0(){
		PlayAnimtion(Skill0,false);
	}
	/// <summary>
	/// 播放角色必杀技能1
	/// </summary>
	public virtual void PlaySkill1(){
	
		PlayAnimtion(Skill1,false);
	}
	/// <summary>
	/// 播放角色说话动作0
	/// </summary>
	public virtual void PlayTalk0(){
		// Talk0, Talk1, Wait0, Wait10 and Show01 always loop; Wait1 loops unless false is passed.
		PlayAnimtion(Talk0,true);
	}
	/// <summary>
	/// 播放角色说话动作1
	/// </summary>
	public virtual void PlayTalk1(){
		PlayAnimtion(Talk1,true);
	}
	/// <summary>
	/// 播放角色等待动作0
	/// </summary>
	public virtual void PlayWait0(){
		PlayAnimtion(Wait0,true);
	}
	/// <summary>
	/// 播放角色等待动作	
	/// </summary>
	public virtual void PlayWait1(bool isLoop = true){
		PlayAnimtion(Wait1,isLoop);
	}
	/// <summary>
	/// 播放角色等待动作10
	/// </summary>
	public virtual void PlayWait10(){
		PlayAnimtion(Wait10,true);
	}
	/// <summary>
	/// 播放角色登场动作
	/// </summary>
	public virtual void PlayShow01(){
		PlayAnimtion(Show01,true);
	}
	
	
	protected virtual  void OnCompleteMotion() {
		// The default motion restarts before the event fires, so the queue is busy again when
		// listeners run.
		motionMgr.startMotion(motion, false);
		OnCompleteMotionEvent.Invoke(roleName);
	}

	void OnRenderObject()
	{
		if(live2DModel == null) return;
		live2DModel.draw();
	}
}
