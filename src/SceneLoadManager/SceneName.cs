/*
 * Names the loadable scenes; a value's ToString() is used as the scene name, so each spelling must
 * match its scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace SceneLoadManager
{
    // シーン登録用のEnum
    public enum SceneName
    {
        Splash,
        TitleScene,
        Route,
        GamePlay,
        GameCenter,
        TestAdfuri,
        Battle
    }
}
