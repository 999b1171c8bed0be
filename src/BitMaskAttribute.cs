/*
 * Unity property attribute that stores a type, given once through its constructor.
 */
using System;
using UnityEngine;

public class BitMaskAttribute: PropertyAttribute
{
	public System.Type propType;
	public BitMaskAttribute(System.Type aType)
	{
		propType = aType;
	}
}
