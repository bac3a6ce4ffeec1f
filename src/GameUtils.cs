/*
 * Static helpers for Unix-epoch millisecond time, UTC day checks, countdown formatting, MD5 hex
 * digests, timing an action, comparing dotted versions, finding a Type by name, a device id
 * persisted in PlayerPrefs, building a flat JSON object and capitalizing a string. The time
 * helpers share UTC_REF, and their millisecond values are measured from it.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
public class GameUtils
{
    public static string CommonUtils_UDID = "__CommonUtils_UDID___";

    /// <summary>
    /// The first factors multiply as int to 3,600,000 before the L suffix widens the result, giving
    /// 86,400,000 ms per day, 3,600,000 per hour and 60,000 per minute.
    /// </summary>
    public static long DAY_IN_MILLIS = 1000 * 60 * 60 * 24L;
    public static long HOUR_IN_MILLIS = 1000 * 60 * 60L;
    public static long MINUTE_IN_MILLIS = 1000 * 60L;
    private static readonly DateTime UTC_REF =
      new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// 获取玩家id
    /// </summary>
    /// <returns></returns>
    public static string GetUserLabel()
    {
        return PlayerPrefs.GetString("userLabel");
    }

    public static long CurrentTimeMillis()
    {
        // The cast truncates fractional milliseconds.
        return (long)(System.DateTime.UtcNow - UTC_REF).TotalMilliseconds;
    }

    public static System.DateTime ConvertTimeMillis(long timeMillis)
    {
        // This epoch has an unspecified Kind, but callers treat the result as UTC by comparing it
        // with UtcNow dates.
        DateTime dt1970 = new DateTime(1970, 1, 1, 0, 0, 0);
        return dt1970.AddMilliseconds(timeMillis);
    }

    public static bool isSameDay(long timeMillis)
    {
        // Zero is treated as no recorded time, so it never counts as today.
        if (timeMillis == 0)
        {
            return false;
        }
        DateTime lastTime = ConvertTimeMillis(timeMillis);
        DateTime lastDay = lastTime.Date;
        return lastDay.Equals(System.DateTime.UtcNow.Date);
    }

    public static long getTodayZeroTime(long timeMillis = 0)
    {
		var target = System.DateTime.UtcNow;
		// With no argument or 0, today's UTC midnight is used. For example, 90,000,000 (one day
		// plus one hour) maps to 86,400,000.
		if (timeMillis != 0) {
			target = ConvertTimeMillis (timeMillis);
		}
		return (long)(target.Date - UTC_REF).TotalMilliseconds;
    }

    /// <summary>
    /// 把剩余时间装换成00:00:00
    /// </summary>
    /// <param name="leftTimeMillis"></param>
    /// <returns></returns>
    public static string formatLeftTime(long leftTimeMillis)
    {
        // Hours are not capped at 24. For example, 3,725,000 ms gives 1 h, 2 min and 5 s,
        // formatted as "01:02:05"; any leftover milliseconds are dropped.
        long hours = leftTimeMillis / HOUR_IN_MILLIS;
        leftTimeMillis -= HOUR_IN_MILLIS * hours;

        long minutes = leftTimeMillis / MINUTE_IN_MILLIS;
        leftTimeMillis -= MINUTE_IN_MILLIS * minutes;

        long seconds = leftTimeMillis / (1000);

        string hour = "";
        string minute = "";
        string second = "";

        if (hours == 0)
        {
            hour = "00";
        }
        else
        {
            hour = hours < 10 ? ("0" + hours) : (hours + "");
        }

        if (minutes == 0)
        {
            minute = "00";
        }
        else
        {
            minute = minutes < 10 ? ("0" + (minutes)) : (minutes + "");
        }

        if (seconds == 0)
        {
            second = "00";
        }
        else
        {
            second = seconds < 10 ? ("0" + (seconds)) : (seconds + "");
        }

        return string.Format("{0}:{1}:{2}", hour, minute, second);
    }



    /// <summary>
    ///
    /// MD5 加密字符串
    /// </summary>
    /// <param name="rawPass"></param>
    /// <returns></returns>
    public static string MD5Encrypt(string rawPass)
    {
        // The digest is taken over the UTF-8 bytes.
        return MD5Encrypt(rawPass, new UTF8Encoding());
    }

    /// <summary>
    /// A length of 16 keeps the middle 16 hex characters, 8 through 23; any other length returns
    /// all 32. A null or empty rawPass gives null.
    /// </summary>
    public static string MD5Encrypt(string rawPass, int length)
    {
        var enryString = MD5Encrypt(rawPass, new UTF8Encoding());
        if (length == 16 && enryString != null)
        {
            enryString = enryString.Substring(8, 16);
        }

        return enryString;
    }

    /// <summary>
    /// MD5 加密字符串
    /// </summary>
    /// <param name="rawPass">源字符串</param>
    /// <param name="encoding">字符编码</param>
    /// <returns>加密后字符串</returns>
    public static string MD5Encrypt(string rawPass, Encoding encoding)
    {
        // A null or empty input returns null rather than the digest of empty input.
        if (string.IsNullOrEmpty(rawPass))
            return null;

        byte[] hash = new MD5CryptoServiceProvider().ComputeHash(encoding.GetBytes(rawPass));
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
            // The "x2" format writes each of the 16 hash bytes as two lowercase hex digits, giving
            // 32 characters.
            builder.Append(hash[i].ToString("x2"));
        }
        return builder.ToString();
    }

    /// <summary>
    /// 记录某个方法的执行时间
    /// </summary>
    public static void RecordTime(Action action, string actionDesc = "")
    {

        // Timing uses wall-clock milliseconds. If the action throws, the exception propagates and
        // nothing is logged.
        long start = GameUtils.CurrentTimeMillis();
        action();
        long end = GameUtils.CurrentTimeMillis();

        Debug.Log("Execute " + actionDesc + ": " + (end - start) + "ms");
    }

    /// <summary>
    /// a>b 返回1  a<b 返回-1  a==b 返回 0
    /// </summary>
    public static int compareVersion(string a, string b)
    {
        // A missing part counts as 0, so "1.2" equals "1.2.0". Parts compare numerically, so
        // "1.10" is greater than "1.9". A part that is not an integer makes int.Parse throw.
        string[] aa = a.Split('.');
        string[] bb = b.Split('.');

        int i = 0;
        while (true)
        {
            int aval = 0;
            int bval = 0;

            if (i <= aa.Length - 1)
            {
                aval = int.Parse(aa[i]);
            }
            if (i <= bb.Length - 1)
            {
                bval = int.Parse(bb[i]);
            }

            // The loop stops only after both arrays run out; before that it returns at the first
            // differing part.
            if (i >= aa.Length && i >= bb.Length)
            {
                break;
            }

            if (aval > bval)
            {
                return 1;
            }
            else if (bval > aval)
            {
                return -1;
            }

            i++;
        }

        return 0;
    }

    /// <summary>
    /// 根据类名获取类
    /// </summary>
    /// <param name="name">Class name.</param>
    public static Type GetClassByName(String name)
    {
        // The first pass needs a namespace-qualified full name. The second pass matches the simple
        // Name and returns the first hit in assembly order. If neither pass finds a match, the
        // method returns null.
        Type t = null;
        var assemblies = AppDomain.CurrentDomain.GetAssemblies();
        var count = assemblies.Length;

        for (var i = 0; i < count; ++i)
        {
            t = assemblies[i].GetType(name);
            if (t != null)
                return t;
        }

        for (var i = 0; i < count; ++i)
        {
            // GetTypes throws when some types in an assembly fail to load: that assembly is skipped.
            Type[] types;
            try
            {
                types = assemblies[i].GetTypes();
            }
            catch (ReflectionTypeLoadException)
            {
                continue;
            }
            var typeCount = types.Length;

            for (var j = 0; j < typeCount; ++j)
            {
                if (types[j].Name.Equals(name))
                    return types[j];
            }
        }

        return t;
    }

    public static string GetUDID()
    {
        // The id is generated once and stored, so later calls return the stored value. It is a new
        // GUID, a hyphen and the current milliseconds.
        if (PlayerPrefs.HasKey(CommonUtils_UDID))
        {
            return PlayerPrefs.GetString(CommonUtils_UDID);
        }

        var udid = System.Guid.NewGuid() + "-" + GameUtils.CurrentTimeMillis();
        PlayerPrefs.SetString(CommonUtils_UDID, udid);
        return udid;
    }

    //转换为json字符串
    public static string DictionaryToJson(Dictionary<string, string> dict)
    {
        // Keys and values are escaped and always written as JSON strings. An empty dictionary
        // gives "{}", and {a: b} gives {"a": "b"}.
        var entries = dict.Select(d =>
            string.Format("\"{0}\": \"{1}\"", System.Web.HttpUtility.JavaScriptStringEncode(d.Key), System.Web.HttpUtility.JavaScriptStringEncode(d.Value)));
        return "{" + string.Join(",", entries) + "}";
    }

    /// <summary>
    /// 第一个字母大写
    /// </summary>
    /// <returns>The capitialize.</returns>
    /// <param name="inputString">Input string.</param>
    public static string Capitialize(string inputString)
    {
        // A null input returns an empty string, not null. For example, "ball" becomes "Ball".
        if (string.IsNullOrEmpty(inputString))
            return string.Empty;
        return char.ToUpper(inputString[0]) + inputString.Substring(1);
    }
}
