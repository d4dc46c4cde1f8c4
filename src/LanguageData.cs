/*
 * Loads a string table for one language from an XML document and serves lookups by name.
 * setLanguage replaces the table, reading either a file under the application data folder or the
 * bundled asset. LoadString reads whichever table was loaded last.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public static class LanguageData
{
  static Dictionary<string, string> stringTable;

  public enum Language
  {
    Korea,
    Japan,
    English,
  };

  public static void setLanguage(Language language, bool local = false)
  {
    XmlDocument xmlDoc = new XmlDocument();
    // A null XmlResolver keeps Load from fetching external entities or DTDs.
    xmlDoc.XmlResolver = null;

    if (local == true)
    {
      xmlDoc.Load(Application.dataPath + "/ResourcesBundle/Data/LanguageData.xml");
    }
    else
    {
      TextAsset text = AssetManager.Load<TextAsset>("Data/LanguageData");
      MemoryStream fileStream = new MemoryStream(text.bytes);
      xmlDoc.Load(fileStream);
      fileStream.Close();
    }

    stringTable = new Dictionary<string, string>();

    // Each element named after the enum value, such as "English", is scanned for "string"
    // children. A name of "0" or an empty name is skipped, and a repeated name makes
    // Dictionary.Add throw.
    foreach (XmlElement table in xmlDoc.GetElementsByTagName(language.ToString()))
    {
      foreach (XmlElement element in table.GetElementsByTagName("string"))
      {
        string name = element.Attributes["name"].Value;
        if (name != "0" && string.IsNullOrEmpty(name) == false)
          stringTable.Add(element.Attributes["name"].Value, element.InnerText);
      }
    }

  }

  /// <summary>
  /// Returns an empty string for unknown names. stringTable stays null until setLanguage has run
  /// once.
  /// </summary>
  public static string LoadString(string name)
  {
    string text;
    if (stringTable.TryGetValue(name, out text))
    {
      return text;
    }

    return string.Empty;
  }

  /// <summary>
  /// Reloads the Korean table from the local file on every call and replaces whatever language was
  /// active.
  /// </summary>
  public static Dictionary<string, string> GetTable()
  {
    setLanguage(Language.Korea, true);
    return stringTable;
  }

}
