/*
 * Keeps a one-to-one link between opcode strings and message types in two dictionaries that
 * AddMapping fills together. A pair is rejected with a warning if either side is already mapped,
 * so the first registration wins. A null on either side is ignored with no warning. Both lookups
 * return null when nothing is mapped.
 */
using UnityEngine;using System.Collections;using System.Collections.Generic;using System;using System.Globalization;
public class MessageMapping
{

	public void AddMapping(string opCode, Type messageClass)
	{
		if (opCode == null || messageClass == null) {
			return;
		}

		if (opClassMap.ContainsKey (opCode)) {
			Debug.LogWarningFormat ("[MessageMapping] AddMapping opCode exists: {0}", opCode);
			return;
		}

		if (classOpMap.ContainsKey (messageClass)) {
			Debug.LogWarningFormat ("[MessageMapping] AddMapping messageType exists: {0}", messageClass);
			return;
		}

		this.opClassMap.Add (opCode, messageClass);
		this.classOpMap.Add (messageClass, opCode);
	}

	public string GetMessageOpCode(Type messageClass)
	{
		if (classOpMap.ContainsKey (messageClass)) {
			return classOpMap[messageClass];
		}
		return null;
	}

	public Type GetMessageClass(string opCode)
	{
		if (opClassMap.ContainsKey (opCode)) {
			return opClassMap [opCode];
		}
		return null;
	}

	public void dump()
	{
		
	}

	// class <=> EventType
	private IDictionary<string, Type> opClassMap = new Dictionary<string, Type> ();
	private IDictionary<Type, string> classOpMap = new Dictionary<Type, string> ();
	

}
