// Stand-in for the iTween tweening plugin: MoveTo and ScaleTo (object and vector, or a Hash with
// position, scale, time, delay, looptype pingPong, easetype and oncomplete), run on game time as a
// component on the moved object. Every ease runs linear here.
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum LoopType { none, pingPong }
    public enum EaseType { linear }

    private bool scale, running;
    private Vector3 from, to;
    private float time = 1, delay, elapsed;
    private LoopType loop;
    private string oncomplete;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, false, args); }

    public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, true, Hash("scale", scale, "time", time)); }

    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, true, args); }

    private static void Launch(GameObject target, bool scale, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.scale = scale;
        tween.to = (Vector3)args[scale ? "scale" : "position"];
        if (args.ContainsKey("time")) tween.time = System.Convert.ToSingle(args["time"]);
        if (args.ContainsKey("delay")) tween.delay = System.Convert.ToSingle(args["delay"]);
        if (args.ContainsKey("looptype")) tween.loop = (LoopType)args["looptype"];
        tween.oncomplete = args["oncomplete"] as string;
    }

    private Vector3 Value
    {
        get { return scale ? transform.localScale : transform.position; }
        set { if (scale) transform.localScale = value; else transform.position = value; }
    }

    /// <summary>A tween that starts stops the running one of its kind on the same object.</summary>
    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (!running)
        {
            running = true;
            from = Value;
            foreach (var other in gameObject.components.OfType<iTween>().Where(t => t != this && t.running && t.scale == scale).ToList())
            {
                Destroy(other);
                other.running = false;
            }
        }
        float t = time > 0 ? (elapsed - delay) / time : 1;
        Value = Vector3.Lerp(from, to, t);
        if (t < 1) return;
        if (loop == LoopType.pingPong)
        {
            var swap = from; from = to; to = swap;
            elapsed = delay;
            return;
        }
        Destroy(this);
        running = false;
        if (oncomplete != null) Host.SendToObject(gameObject, oncomplete);
    }
}
