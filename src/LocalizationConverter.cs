/*
 * Converts each .resx file in Resources/Localization/LanguageData into a key,value CSV one folder
 * up, in the line format LanguageManager reads. It runs once from Start, and a file such as
 * Language.de.resx becomes Localization/de.csv.
 */
using System.IO;
using System.Text;
using System.Xml.Linq;
using UnityEngine;

public class LocalizationConverter : MonoBehaviour
{
    private void Start()
    {
        var locOrg = Application.dataPath + "/Resources/Localization/LanguageData";
        var locDest = Application.dataPath + "/Resources/Localization";
        foreach (var file in Directory.GetFiles(locOrg))
        {
            var destFileName = Path.GetFileNameWithoutExtension(file);
             var originalExtension = Path.GetExtension(file);
            if (originalExtension != ".resx")
                continue;

            var destDir = Path.GetDirectoryName(file);
            destFileName = destFileName.Replace("Language.", string.Empty);
            // Removing "LanguageData" strips the subfolder, but this Replace affects every
            // occurrence in the path.
            destDir = destDir.Replace("LanguageData", string.Empty);
            destDir = Path.Combine(destDir, destFileName + ".csv");
            Convert(file, destDir);
        }
    }

    private void Convert(string srcPath, string dest)
    {
        var result = new StringBuilder();
        var root = XElement.Load(srcPath);
        foreach (var item in root.Elements("data"))
        {
            var name = item.Attribute("name").Value;
            // Values are written unquoted. Commas inside a value survive because LanguageManager
            // splits only at the first comma. Each value element gets its own line, so a second
            // value would be written without a key.
            result.Append(name + ",");

            foreach (var val in item.Elements("value"))
            {
                var lineValue = val.Value;
                if (lineValue.Contains("\n"))
                {
                    // LanguageManager turns this backslash-n pair back into a newline at load
                    // time.
                    lineValue = lineValue.Replace("\n", "\\n");
                }
                result.AppendLine(lineValue);
            }
        }
        Debug.Log(dest);
        File.WriteAllText(dest, result.ToString());
    }

    private void Update()
    {
    }
}
