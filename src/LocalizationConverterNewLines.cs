/*
 * On Start, rewrites every file in StreamingAssets/Localization with all carriage returns removed,
 * leaving line-feed endings only.
 */
using System.IO;
using UnityEngine;

public class LocalizationConverterNewLines : MonoBehaviour
{
    private void Start()
    {
        var locOrg = Application.streamingAssetsPath + "/Localization";
        foreach (var file in Directory.GetFiles(locOrg))
        {
            Debug.Log(file);
            var contents = System.IO.File.ReadAllText(file);
            contents = contents.Replace("\r", string.Empty);
            System.IO.File.WriteAllText(file, contents);
        }
    }

    private void Update()
    {
    }
}
