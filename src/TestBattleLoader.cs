/*
 * On Start, loads the profile through the TKProfileService singleton. When the load resolves, it
 * opens the NewBattle-BattlePriest scene if the service has a Player, and otherwise logs an error.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Renromex.LiNK;
using Renromex.Framework.Utils;


public class TestBattleLoader : MonoBehaviour {

    // Use this for initialization
    void Start () 
    {
        NKDontDestroySingleton<TKProfileService>.getSingleton().Load().Then(delegate(TKProfile profile)
        {
            // Checks the service's Player property, not the profile passed to this callback.
            if (NKDontDestroySingleton<TKProfileService>.getSingleton().Player == null)
            {
                Debug.LogError("Player not found");
                return;
            }
            else
            {
                SceneManager.LoadScene("NewBattle-BattlePriest");
            }

        }, delegate(System.Exception reason)
        {
            // A load failure is logged and no scene loads.
            Debug.LogError(reason.Message);
        });	
    }
}
