using UnityEngine;

public class HUDFPS : MonoBehaviour  
{
	private float accum = 0f; // FPS accumulated over the interval
	private int frames  = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval

	public FPS fpsEvent;
	private string fpsName;
	private Color fpsColor;


	// Use this for initialization
	void Start() 
	{
		timeleft = updateInterval;  
	}

	// Update is called once per frame
	void Update() 
	{
		// Skipping paused frames keeps zero readings out of the average.
		if(Time.timeScale == 0)
			return;

		timeleft -= Time.deltaTime;
		// Adds this frame's rate, scaled by timeScale; deltaTime 0.02 at timeScale 1 adds 50.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		// Interval ended - report the reading and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			float fps = accum/frames;
			fpsName = System.String.Format ("{0:F2} FPS",fps);


			// Below 10 is red, 10 to under 30 yellow, 30 and up green.
			if (fps < 10)
				fpsColor = Color.red;
			else 
			{
				if(fps < 30)
					fpsColor = Color.yellow;
				else 
					fpsColor = Color.green;
			}
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;


			if (fpsEvent != null)
				fpsEvent (fpsName, fpsColor);
		}
	}

	/// <summary>
	/// Seconds per reading; each new interval reads the current value.
	/// </summary>
	public float updateInterval = 0.4f;
}
