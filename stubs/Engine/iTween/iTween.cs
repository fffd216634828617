// Stand-in for iTween (Bob Berkebile's tween library): ScaleTo as a component on the target that scales it over the frames.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Scales target to args["scale"] (a Vector3, or a Transform whose localScale is taken) or to the "x"/"y"/"z" given,
    /// over args["time"] seconds (default 1) after args["delay"], on unscaled time when args["ignoretimescale"] is true.
    /// At the end args["oncomplete"] (a method name) is sent to args["oncompletetarget"] (default: the target) with
    /// args["oncompleteparams"]. The curve is linear.
    /// </summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        if (target == null || args == null) return;
        iTween tween = target.AddComponent<iTween>();
        tween._args = args;
        tween._time = Float(args, "time", 1f);
        tween._delay = Float(args, "delay", 0f);
        tween._unscaled = args["ignoretimescale"] is bool b && b;
    }

    private Hashtable _args;
    private float _time;
    private float _delay;
    private bool _unscaled;
    private bool _started;
    private float _elapsed;
    private Vector3 _from;
    private Vector3 _to;

    private static float Float(Hashtable args, string key, float def)
    {
        object v = args[key];
        if (v == null) return def;
        return System.Convert.ToSingle(v, System.Globalization.CultureInfo.InvariantCulture);
    }

    private void Update()
    {
        if (_args == null) return;
        float dt = _unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
        if (_delay > 0f)
        {
            _delay -= dt;
            if (_delay > 0f) return;
            dt = -_delay;
        }
        if (!_started)
        {
            _started = true;
            _from = transform.localScale;
            _to = Target(_from);
        }
        _elapsed += dt;
        float t = _time <= 0f ? 1f : System.Math.Min(1f, _elapsed / _time);
        transform.localScale = new Vector3(_from.x + (_to.x - _from.x) * t, _from.y + (_to.y - _from.y) * t,
            _from.z + (_to.z - _from.z) * t);
        if (t < 1f) return;

        Hashtable args = _args;
        _args = null;
        Destroy(this);
        string method = args["oncomplete"] as string;
        if (!string.IsNullOrEmpty(method))
        {
            GameObject to = args["oncompletetarget"] as GameObject ?? gameObject;
            object param = args["oncompleteparams"];
            if (param != null) to.SendMessage(method, param);
            else to.SendMessage(method);
        }
    }

    private Vector3 Target(Vector3 from)
    {
        object scale = _args["scale"];
        if (scale is Vector3 v) return v;
        if (scale is Transform tr) return tr.localScale;
        return new Vector3(
            _args.ContainsKey("x") ? Float(_args, "x", from.x) : from.x,
            _args.ContainsKey("y") ? Float(_args, "y", from.y) : from.y,
            _args.ContainsKey("z") ? Float(_args, "z", from.z) : from.z);
    }
}
