/*
 * A MonoBehaviour that, on Start, subscribes to Unity's log stream, builds a timestamped file name
 * and creates an output directory. From then on, it appends the message and stack trace of each
 * Error or Exception log to a static list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class OutLog : MonoBehaviour
{
	private string outpath;

	private string fileName;

	private byte[] imgData;

	private static List<string> mLines = new List<string>();

	private static List<string> mWriteTxt = new List<string>();

	private void Start()
	{
		Application.logMessageReceived += HandleLog;
		this.fileName = DateTime.Now.ToString("yyyyMMddHHmmss") + "_outLog.txt";
		this.outpath = "/mnt/sdcard/SailerMoon";
		if (!Directory.Exists(this.outpath))
		{
			Directory.CreateDirectory(this.outpath);
		}
	}

	private void HandleLog(string logString, string stackTrace, LogType type)
	{
		if (type == LogType.Error || type == LogType.Exception)
		{
			OutLog.mWriteTxt.Add(logString);
			OutLog.mWriteTxt.Add(stackTrace);
		}
	}

	private IEnumerator GetImage()
	{
		// Reads a JPEG from the Android package assets through a jar:file URL and keeps its bytes
		// in imgData once loading completes.
		string imgPath = "jar:file://" + Application.dataPath + "!/assets/";
		WWW smallWWW = new WWW(imgPath + "msdk_unity_demo_unity_logo.jpg");
		yield return smallWWW;
		if (smallWWW.isDone)
		{
			this.imgData = smallWWW.bytes;
		}
		yield break;
	}
}
