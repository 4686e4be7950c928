/*
 * Defines a Unity version provider; the implementation here always reports version 0.
 */
using UnityEngine;
using System;


public interface uScriptIUnityVersion
{
	float Version{get;}
}

public class uScriptUnityVersion : uScriptIUnityVersion
{
	public float Version
	{
		get
		{
			return 0f;
		}
	}
}
