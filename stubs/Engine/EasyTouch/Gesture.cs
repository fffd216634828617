// Stand-in for EasyTouch's Gesture (Hedgehog Team EasyTouch): what a gesture event tells its handlers.
using UnityEngine;

public class Gesture
{
    /// <summary>The object under the finger where the touch began (EngineHost.Pick through Camera.main), or null.</summary>
    public GameObject pickObject;

    /// <summary>Screen position of the finger now.</summary>
    public Vector2 position;

    /// <summary>Screen position where the touch began.</summary>
    public Vector2 startPosition;

    /// <summary>Movement since the previous frame, in screen pixels.</summary>
    public Vector2 deltaPosition;

    /// <summary>Seconds since the touch began.</summary>
    public float actionTime;
}
