// Stand-in for the Live2D Cubism 2 Unity SDK (namespace live2d): a renderer, so draw() paints nothing; a model keeps
// its textures, matrix and parameter values; a motion is read from its .mtn text ($fps and one comma list of frame
// values per parameter), lasts frames*1000/fps ms and "plays" on the engine's unscaled clock
// (Time.realtimeSinceStartup), applying its values to the model in updateParam.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace live2d
{
    public static class Live2D
    {
        internal static bool initialized;

        public static void init()
        {
            initialized = true;
        }
    }

    public class Live2DModelUnity
    {
        /// <summary>Canvas width in model units; the moc binary is not decoded here, so every model has this one.</summary>
        const float CanvasWidth = 1024f;

        readonly byte[] moc;
        readonly Dictionary<int, Texture2D> textures = new Dictionary<int, Texture2D>();
        internal readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        Matrix4x4 matrix;

        Live2DModelUnity(byte[] moc)
        {
            this.moc = moc;
        }

        public static Live2DModelUnity loadModel(byte[] buf)
        {
            if (!Live2D.initialized) throw new InvalidOperationException("Live2D.init() has not been called");
            if (buf == null) throw new ArgumentNullException("buf");
            return new Live2DModelUnity(buf);
        }

        public void setTexture(int no, Texture2D texture)
        {
            textures[no] = texture;
        }

        public float getCanvasWidth()
        {
            return CanvasWidth;
        }

        public void setMatrix(Matrix4x4 m)
        {
            matrix = m;
        }

        /// <summary>Commits the parameter values set this frame; they are already stored.</summary>
        public void update() { }

        /// <summary>Drawing is the renderer's part: nothing to paint here.</summary>
        public void draw() { }
    }

    public class Live2DMotion
    {
        readonly float fps = 30f;
        readonly Dictionary<string, float[]> curves = new Dictionary<string, float[]>();
        readonly int frames;
        bool loop;

        Live2DMotion(byte[] buf)
        {
            string text = Encoding.UTF8.GetString(buf);
            foreach (string raw in text.Split('\n'))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line[0] == '#') continue;
                int eq = line.IndexOf('=');
                if (eq <= 0) continue;
                string key = line.Substring(0, eq).Trim();
                string val = line.Substring(eq + 1).Trim();
                if (key[0] == '$')
                {
                    float f;
                    if (key == "$fps" && float.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out f) && f > 0f)
                        fps = f;
                    continue;
                }
                var values = new List<float>();
                foreach (string part in val.Split(','))
                {
                    float f;
                    if (float.TryParse(part.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out f)) values.Add(f);
                }
                if (values.Count == 0) continue;
                curves[key] = values.ToArray();
                frames = Math.Max(frames, values.Count);
            }
        }

        public static Live2DMotion loadMotion(byte[] buf)
        {
            if (buf == null) throw new ArgumentNullException("buf");
            return new Live2DMotion(buf);
        }

        public void setLoop(bool loop)
        {
            this.loop = loop;
        }

        internal bool Loop
        {
            get { return loop; }
        }

        public int getDurationMSec()
        {
            return (int)(frames * 1000f / fps);
        }

        /// <summary>Sets each parameter to its value at elapsedMs into the motion.</summary>
        internal void Apply(Live2DModelUnity model, float elapsedMs)
        {
            if (frames == 0) return;
            int frame = (int)(elapsedMs * fps / 1000f);
            if (loop) frame %= frames;
            foreach (var curve in curves)
            {
                float[] v = curve.Value;
                model.parameters[curve.Key] = v[Math.Min(Math.Max(frame, 0), v.Length - 1)];
            }
        }
    }

    public class MotionQueueManager
    {
        class Entry
        {
            public Live2DMotion motion;
            public float startTime;
        }

        readonly List<Entry> entries = new List<Entry>();

        static float Now
        {
            get { return Time.realtimeSinceStartup; }
        }

        /// <summary>The new motion replaces the ones playing; returns its entry number.</summary>
        public int startMotion(Live2DMotion motion, bool isDelete)
        {
            entries.Clear();
            if (motion == null) return -1;
            entries.Add(new Entry { motion = motion, startTime = Now });
            return 0;
        }

        public bool isFinished()
        {
            foreach (Entry e in entries)
                if (!Done(e)) return false;
            return true;
        }

        /// <summary>Applies the motions that still play to the model; false when none does.</summary>
        public bool updateParam(Live2DModelUnity model)
        {
            bool any = false;
            foreach (Entry e in entries)
            {
                if (Done(e)) continue;
                e.motion.Apply(model, (Now - e.startTime) * 1000f);
                any = true;
            }
            return any;
        }

        static bool Done(Entry e)
        {
            return !e.motion.Loop && (Now - e.startTime) * 1000f >= e.motion.getDurationMSec();
        }
    }
}

// TimeShopManager.cs imports this namespace; nothing is used from it.
namespace Live2D
{
}
