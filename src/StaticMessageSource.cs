/*
 * Stores message templates by locale and code, and formats them with String.Format on lookup. A
 * missing locale or code logs a warning and returns the code itself in place of a message.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class StaticMessageSource  
{
    private IDictionary<string, IDictionary<string, string>> allMessage = new Dictionary<string, IDictionary<string, string>>();


    public void AddMessage(string key, string locale, string value)
    {
        if (!allMessage.ContainsKey(locale))
        {
            IDictionary<string, string> mds = new SortedDictionary<string, string>();
            allMessage[locale] =mds;
        }
            
        // Adding a code already present for that locale throws.
        allMessage[locale].Add(key, value);
    }


    public string GetMessage(string code, object[] args, string locale)
    {
        var messageMap=allMessage.ContainsKey(locale) ? allMessage[locale] : null;
        if (messageMap != null&& messageMap.ContainsKey(code))
        {
            // Args fill the numbered placeholders, so "Hello {0}" with "world" gives "Hello
            // world".
            return String.Format(messageMap[code], args);
        }
        else
        {
            Debug.LogWarning(string.Format("[i18n] Not found message for locale:{0}, code:{1}", locale, code));
            return code;
        }
    }
}
