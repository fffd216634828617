/*
 * Chooses background music by scene name when the scene starts: "0", "1" and "Mission" each get
 * their own track, and any other scene leaves the music unchanged.
 */
using UnityEngine;
using System.Collections.Generic;
using Vec2 = UnityEngine.Vector2;


public class SoundManager : MonoBehaviour
{
	static Dictionary<string,int> us;
	/**
	 * 播放背景音乐
	 * 
	 * */
	void Start () {
        switch (Application.loadedLevelName)
        { 
            case "0":
                SoundControl.Instance.PlayMusic(SoundInfo.startMenu);
                break;
            case "1":
                SoundControl.Instance.PlayMusic(SoundInfo.map);
                break;
            case "Mission":
                SoundControl.Instance.PlayMusic(SoundInfo.MissionBGM);
                break;
        }
	}
}
