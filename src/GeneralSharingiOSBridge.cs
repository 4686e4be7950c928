/*
 * Declares an empty class with no members or behavior.
 */
using UnityEngine;

#pragma warning disable 649

public class GeneralSharingiOSBridge
{
}
