/*
 * Serialized language record holding its names, fallback language name, default flag and
 * token-to-text dictionary.
 */
using System.Collections.Generic;

public class Language
{
    public string name;
    public string shortName;
    public string reservLanguage;
    public bool defaultLan = false;

    public Dictionary<string, string> dictionary = new Dictionary<string, string>();
};
