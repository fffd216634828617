/*
 * Plays sound effects and background music through a lazily created singleton. Each AudioSource
 * property builds its own GameObject, kept across scene loads, on first use, after making sure an
 * AudioListener exists, and it reapplies the saved volume on every access. Volumes load once from
 * PlayerPrefs, with -1 meaning not yet read, and the setters save them back. Clips come from the
 * asset bundle in soundASB when it is set, otherwise from Resources with a cache keyed by name.
 * Combo and block-break effects use separate sources, so a new clip stops only the previous one of
 * its kind.
 */
using UnityEngine;
using System.Collections.Generic;

// 音效管理
//  Sound 音效 ，
// SoundBG 背景音乐

public class SoundControl {
	static SoundControl instance;

	// 界面音效的默认音量与音效名
	public static float BaseSoundVolumeNum = 0.7f;
	public static string SM01_014_SE = "SM01_014_SE";
	public static string SM01_015_SE = "SM01_015_SE";
	public static string SM01_023_SE = "SM01_023_SE";
	public static string SM01_040_SE = "SM01_040_SE";
	public static string SM01_044_SE = "SM01_044_SE";
	public static string SM01_052_SE = "SM01_052_SE";
	
	AudioListener alr;
	
	// 音效音量，背景音乐
	static float _volumeSoundBG = -1;
	public float _volumeSound = -1;
	
	// 音效
	AudioSource audioS;
	// 背景音乐
	AudioSource audioSBG;
	

	
	public AssetBundle soundASB;
	
	Dictionary<string, AudioClip> aClicpDic = new Dictionary<string, AudioClip> ();

	public SoundControl ()
	{
		

	}
	
	// 单例
	public static SoundControl Instance {
		get {
			if (instance == null) {
				instance = new SoundControl ();
			}
			return instance;
		}
	}
	
	// 音效音量
	public float VolumeSound {
		get {
			// -1 marks the value as not yet loaded; a missing key defaults to full volume 1.
			if (_volumeSound == -1) {
				_volumeSound = PlayerPrefs.GetFloat ("VolumeSound", 1);
			}
			return _volumeSound;
		}
		set {
			_volumeSound = value;
			PlayerPrefs.SetFloat ("VolumeSound", _volumeSound);
			
			AudioS.volume = _volumeSound;
		}
	}
	
	// 音效
	public AudioSource AudioS {
		get {
			if (audioS == null) {
				CreateAlr ();
				GameObject s = new GameObject ("sound");
				GameObject.DontDestroyOnLoad (s);
				audioS = s.AddComponent<AudioSource> ();
			}
			audioS.volume = VolumeSound;

			return audioS;
		}
	}
	

	

	// 背景音乐
	public float VolumeSoundBG {
		get {
			if (_volumeSoundBG == -1) {
				_volumeSoundBG = PlayerPrefs.GetFloat ("VolumeSoundBG", 1);
			}
			return _volumeSoundBG;
		}
		set {
			_volumeSoundBG = value;
			PlayerPrefs.SetFloat ("VolumeSoundBG", _volumeSoundBG);
			
			AudioSBG.volume = _volumeSoundBG;
		}
	}
	public AudioSource AudioSBG {
		get {
			if (audioSBG == null) {
				CreateAlr ();
				GameObject s = new GameObject ("soundBG");
				GameObject.DontDestroyOnLoad (s);
				audioSBG = s.AddComponent<AudioSource> ();

			}
			audioSBG.volume = VolumeSoundBG;
			return audioSBG;
		}
	}
	
	// 创建监听器
	void CreateAlr ()
	{
		if (alr == null) {
			// Any listener already in the scene counts, so no new one is added and alr stays null.
			if (Object.FindObjectOfType<AudioListener> () != null) {
				return;
			}
			GameObject agObj = new GameObject ("AudioListener");
			GameObject.DontDestroyOnLoad (agObj);
			alr = agObj.gameObject.AddComponent<AudioListener> ();
		}
		
	}
	
	// 播放音效
	public void PlaySound (string aClipName, float v = 0.7f)
	{
		// AudioS has just reset the volume to the saved setting, so a saved 0 mutes effects;
		// otherwise the clip plays at v, not at the saved setting, e.g. a saved 0.3 still plays at
		// 0.7.
		if (AudioS.volume == 0) {
			return;
		}
		
		audioS.volume = v;
		audioS.PlayOneShot (GetAudioClip (aClipName));
		
		
	}
	
	// 播放关卡背景音乐
	public void PlayLvlMusic (string aClipName = "SM01_000_BGM")
	{
		AudioSBG.clip = GetAudioClip (aClipName);
		AudioSBG.loop = true;
		AudioSBG.Play ();
		
	}
	
	float v_p = 1f;

	// 关卡背景
	public void SetLVLMusicState (bool isPause)
	{
		if (isPause) {
			AudioSBG.Pause ();
		} else {
			AudioSBG.Play ();
		}
	}
	
	public void SetMusicV (float v)
	{
		if (audioSBG.volume == 0) {
			return;
		}
		AudioSBG.volume = v;
		// The volume change is temporary: after 1.5 seconds the music volume is set to v_p, which
		// is 1, not to the saved setting.
		Timer.createTimer ("stateClear").startTiming (1.5f, delegate() {
			AudioSBG.volume = v_p;
		});
	}
	
	// 播放背景音乐
	public void PlayMusic (string aClipName)
	{
		AudioSBG.clip = GetAudioClip (aClipName);
		AudioSBG.loop = true;
		AudioSBG.Play ();
		
	}
	
	// 获取声音信号
	public AudioClip GetAudioClip (string aClipName)
	{
		if (soundASB != null) {
			return soundASB.LoadAsset<AudioClip> (aClipName);
		} else {
			// Names are cached even when all three folders miss, so a null clip is stored and
			// never searched for again; the bundle path skips this cache.
			if (!aClicpDic.ContainsKey (aClipName)) {
				AudioClip clip = Resources.Load<AudioClip> ("Sound/SE/" + aClipName);
				if (clip == null) {
					clip = Resources.Load<AudioClip> ("Sound/BGM/" + aClipName);
				}
				if (clip == null) {
					clip = Resources.Load<AudioClip> ("Sound/Other/" + aClipName);
				}
				
				aClicpDic.Add (aClipName, clip);
			}
			return aClicpDic [aClipName];
		}
		
	}
	// 播放星级音效
	public void PlayStarSound (int index)
	{
		switch (index) {
		case 0:
			PlaySound (SoundInfo.star1);
			break;
		case 1:
			PlaySound (SoundInfo.star2);
			break;
		case 2:
			PlaySound (SoundInfo.star3);
			break;
		// Indices outside 0 to 2 play nothing.
		default:
			break;
		}
	}
	
	AudioSource aseCombe;
	// 播放连击音效
	public void PlayCombeSound (string alicpName)
	{
		if (AudioS.volume == 0) {
			return;
		}
		
		if (aseCombe == null) {
			GameObject aCObj = new GameObject ("aseCombe");
			aseCombe = aCObj.AddComponent<AudioSource> ();
			GameObject.DontDestroyOnLoad (aCObj);
		}
		aseCombe.volume = AudioS.volume;
		// Stopping first makes a new combo clip cut off the one still playing on this source.
		aseCombe.Stop ();
		aseCombe.clip = GetAudioClip (alicpName);
		aseCombe.Play ();
	}
	
	
	AudioSource aseSpec;
	// 播放 特效 音效，主要用于 销毁方块 的时候 方块 会有不同的声音
	public void PlaySpecSound (string alicpName, float v = 0.7f)
	{
		
		if (AudioS.volume == 0) {
			return;
		}
		
		if (aseSpec == null) {
			GameObject aSpObj = new GameObject ("aseSpec");
			aseSpec = aSpObj.AddComponent<AudioSource> ();
			GameObject.DontDestroyOnLoad (aSpObj);
		}
		// Uses v directly, so the saved volume matters only when it is 0.
		aseSpec.volume = v;
		
		aseSpec.Stop ();
		aseSpec.clip = GetAudioClip (alicpName);
		aseSpec.Play ();
	}
}
