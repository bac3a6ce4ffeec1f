/*
 * Pairs an opcode string with its payload. The payload is either a typed message object or raw
 * JsonData.
 */
using UnityEngine;using System.Collections;
public class MessageObj
{
	public string type {
		get;
		set;
	}

	public object data {
		get;
		set;
	}

}
