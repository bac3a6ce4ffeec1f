/*
 * Holds two MessageMapping tables under one set of opcodes: Cs for messages the client sends and
 * Sc for those it receives. AddMapping writes the opcode to both tables. Each side checks and
 * rejects on its own, so a clash or a null class can leave an opcode mapped on only one side.
 */
using UnityEngine;using System.Collections;using System;using System.Collections.Generic;using UnityEngine.Networking;using System.Threading;using LitJson;using Uzi.Unitoys.Networking;
public class TwoWayMessageMapping
{
	public void AddMapping(string messageType, Type messageClassCs, Type messageClassSc)
	{
		this.csMessageMapping.AddMapping (messageType, messageClassCs);
		this.scMessageMapping.AddMapping (messageType, messageClassSc);
	}

	public MessageMapping CsMapping
	{
		get { 
			return this.csMessageMapping;
		}
	}

	public MessageMapping ScMapping 
	{
		get { 
			return this.scMessageMapping;
		}
	}

	// class <=> EventType
	private MessageMapping csMessageMapping = new MessageMapping();

	private MessageMapping scMessageMapping = new MessageMapping();
	

}
