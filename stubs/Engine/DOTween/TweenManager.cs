// Stand-in for DOTween's update loop (DG.Tweening): live tweens step once per engine frame on EngineHost.Ticked.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal static class TweenManager
    {
        private static readonly List<Tween> Live = new List<Tween>();

        static TweenManager()
        {
            EngineHost.Ticked += Update;
        }

        internal static void Add(Tween t)
        {
            Live.Add(t);
        }

        internal static void Remove(Tween t)
        {
            Live.Remove(t);
        }

        internal static List<Tween> TweensOf(object target)
        {
            return Live.FindAll(t => ReferenceEquals(t.target, target));
        }

        // Tweens made during this step start moving on the next frame.
        private static void Update()
        {
            foreach (Tween t in Live.ToArray())
            {
                if (!t.active) continue;
                try
                {
                    t.Step(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (System.Exception e)
                {
                    // As DOTween's safe mode: the failing tween dies, the others go on.
                    Debug.LogError("DOTween: a tween or its callback failed and was killed: " + e);
                    t.Kill(false);
                }
            }
        }
    }
}
