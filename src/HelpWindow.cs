/*
 * Serializable pairing of a help screen name with the elements it shows.
 */
using System;

[System.Serializable]
public class HelpWindow
{
    public string name;
    public HelpElement[] elements;
}
