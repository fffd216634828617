// Stand-in for UnityEngine (the engine host): WWW for local files (file:// or a path); other URLs, and
// "jar:file://" paths inside an Android package, give an error. Completes at once.
using System;
using System.IO;

namespace UnityEngine
{
    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        public WWW(string url)
        {
            this.url = url;
            string path = url.StartsWith("file://", StringComparison.Ordinal) ? url.Substring("file://".Length) : url;
            try
            {
                if (url.Contains("://") && !url.StartsWith("file://", StringComparison.Ordinal)) error = "unsupported URL: " + url;
                else if (!File.Exists(path)) error = "file not found: " + path;
                else bytes = File.ReadAllBytes(path);
            }
            catch (Exception e) { error = e.Message; }
            if (bytes == null) bytes = new byte[0];
        }

        public string url { get; }
        public bool isDone => true;
        public string error { get; }
        public byte[] bytes { get; }
        public string text => System.Text.Encoding.UTF8.GetString(bytes);
        public override bool keepWaiting => false;
        public void Dispose() { }
    }

    // A yield instruction that waits while keepWaiting is true (the coroutine runner steps it as a nested routine).
    public abstract class CustomYieldInstruction : System.Collections.IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
}
