// Small working replacement for the iTween animation library (not its code): MoveTo and RotateTo
// move an object linearly over time, whatever the ease type, and send oncomplete to it at the end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// The live tweens; one that is no longer listed stops.
    /// </summary>
    public static List<iTween> tweens = new List<iTween>();

    private bool rotate;
    private Hashtable args;
    private float delay;
    private float duration;
    private float elapsed;
    private bool running;
    private Vector3 from;
    private Vector3 to;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void Init(GameObject target)
    {
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, false, args);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, true, args);
    }

    public static void Stop()
    {
        foreach (iTween tween in tweens.ToList())
        {
            tween.End();
        }
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in tweens.Where(t => t && t.gameObject == target).ToList())
        {
            tween.End();
        }
    }

    private static void Launch(GameObject target, bool rotate, Hashtable args)
    {
        tweens.RemoveAll(t => !t);
        foreach (iTween old in tweens.Where(t => t.gameObject == target && t.rotate == rotate).ToList())
        {
            old.End();
        }
        iTween tween = target.AddComponent<iTween>();
        tween.rotate = rotate;
        tween.args = args;
        tween.delay = Number(args, "delay", 0f);
        tween.duration = Number(args, "time", 1f);
        tweens.Add(tween);
    }

    private static float Number(Hashtable args, string key, float otherwise)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key], System.Globalization.CultureInfo.InvariantCulture) : otherwise;
    }

    private void End()
    {
        tweens.Remove(this);
        Destroy(this);
    }

    private void Begin()
    {
        running = true;
        if (rotate)
        {
            from = new Vector3(0f, 0f, transform.rotation.z);
            to = new Vector3(0f, 0f, Number(args, "z", from.z));
            return;
        }
        from = transform.position;
        to = args.ContainsKey("position") ? (Vector3)args["position"] : from;
        to = new Vector3(Number(args, "x", to.x), Number(args, "y", to.y), Number(args, "z", to.z));
    }

    private void Place(Vector3 value)
    {
        if (rotate)
        {
            // Writes z straight into the quaternion's z component and leaves w at zero, whereas
            // iTween treats z as an Euler angle in degrees. Begin reads rotation.z back the same
            // way.
            transform.rotation = new Quaternion { z = value.z };
        }
        else
        {
            transform.position = value;
        }
    }

    void Update()
    {
        if (!tweens.Contains(this))
        {
            Destroy(this);
            return;
        }
        if (!running)
        {
            delay -= Time.deltaTime;
            if (delay > 0f)
            {
                return;
            }
            Begin();
        }
        elapsed += Time.deltaTime;
        float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
        Place(Vector3.Lerp(from, to, t));
        if (t < 1f)
        {
            return;
        }
        if ((args["looptype"] as string ?? string.Empty).Equals("pingPong", StringComparison.OrdinalIgnoreCase))
        {
            (from, to) = (to, from);
            elapsed = 0f;
            return;
        }
        End();
        if (args["oncomplete"] is string method)
        {
            // The message always goes to the tweened object, while iTween sends it to
            // oncompletetarget when one is given.
            gameObject.SendMessage(method, null, SendMessageOptions.DontRequireReceiver);
        }
    }
}
