/*
 * Loads the player profile when the scene starts and switches to sceneName only if the profile
 * service then holds a Player. A load error or a missing Player is only logged, and nothing else
 * happens.
 */
using System;
using Renromex.Framework.Utils;
using Renromex.LiNK.Profiles.Base;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LiNKSceneLoader : MonoBehaviour
{
    public string sceneName;

    private void Start()
    {
        NKDontDestroySingleton<TKProfileService>.getSingleton().Load()
            .Then(delegate(TKProfile profile)
                {
                    if (NKDontDestroySingleton<TKProfileService>.getSingleton().Player == null)
                    {
                        Debug.LogError("Player not found");
                        return;
                    }

                    SceneManager.LoadScene(sceneName);
                },
                delegate(Exception reason) { Debug.LogError(reason.Message); });
    }
}
