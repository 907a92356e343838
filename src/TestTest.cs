/*
 * Asks the SceneLoadHelper singleton to load MenusScene.
 */
using UnityEngine;
using Renromex.Framework.Utils;

public class TestTest : MonoBehaviour
{
    public void LoadMenus()
    {
        NKDontDestroySingleton<SceneLoadHelper>.getSingleton().LoadLevel("MenusScene", true, false);
    }
}
