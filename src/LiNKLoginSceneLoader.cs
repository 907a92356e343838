/*
 * On Start, loads the profile through the TKProfileService singleton. Once that succeeds with a
 * Player set on the service, it loads the scene named sceneName. A missing Player or a failed load
 * only logs an error and leaves the current scene active.
 */
using System;
using Renromex.Framework.Utils;
using Renromex.LiNK.Profiles.Base;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LiNKLoginSceneLoader : MonoBehaviour
{
    public string sceneName = string.Empty;

    private void Start()
    {
        NKDontDestroySingleton<TKProfileService>.getSingleton().Load()
            .Then(
                delegate (TKProfile profile)
                {
                    // The profile passed in is not used; the check reads the service's Player
                    // instead.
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
