// Stand-in for the iTween tweening library: a tween is a component on its object that, once its "time" has passed, applies its end value and sends oncomplete by name to its target.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad
    }

    private Hashtable args;
    private float endTime;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hashTable = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hashTable[args[i]] = args[i + 1];
        }
        return hashTable;
    }

    /// <summary>
    /// "position" is a world position, as in iTween when "islocal" is not set.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args);
    }

    // iTween's default time is 1 s.
    private static void Launch(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.endTime = Time.time + (args.ContainsKey("time") ? (float)args["time"] : 1f);
    }

    private void Update()
    {
        if (Time.time < endTime)
        {
            return;
        }
        if (args.ContainsKey("position"))
        {
            transform.position = (Vector3)args["position"];
        }
        if (args.ContainsKey("scale"))
        {
            transform.localScale = (Vector3)args["scale"];
        }
        Destroy(this);
        Complete();
    }

    /// <summary>
    /// "oncompletetarget" defaults to the tweened object; "oncompleteparams" is passed when given.
    /// </summary>
    private void Complete()
    {
        string method = args["oncomplete"] as string;
        if (method == null)
        {
            return;
        }
        GameObject completeTarget = args["oncompletetarget"] as GameObject;
        if (completeTarget == null)
        {
            completeTarget = gameObject;
        }
        if (args.ContainsKey("oncompleteparams"))
        {
            completeTarget.SendMessage(method, args["oncompleteparams"]);
        }
        else
        {
            completeTarget.SendMessage(method);
        }
    }
}
