// Stand-in for the iTween tweening library: a tween applies its end value at once, then sends oncomplete by name to its target.
using System.Collections;
using UnityEngine;

public class iTween
{
    public enum EaseType
    {
        easeInQuad
    }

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
        target.transform.position = (Vector3)args["position"];
        Complete(target, args);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        target.transform.localScale = (Vector3)args["scale"];
        Complete(target, args);
    }

    /// <summary>
    /// "oncompletetarget" defaults to the tweened object; "oncompleteparams" is passed when given.
    /// </summary>
    private static void Complete(GameObject target, Hashtable args)
    {
        string method = args["oncomplete"] as string;
        if (method == null)
        {
            return;
        }
        GameObject completeTarget = args["oncompletetarget"] as GameObject;
        if (completeTarget == null)
        {
            completeTarget = target;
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
