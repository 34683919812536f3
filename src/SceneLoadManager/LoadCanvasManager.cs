/*
 * Loads a scene in the background behind a progress slider: LoadSceneEvent starts the LoadScene
 * coroutine, which copies the load progress into Slider every frame and deactivates this object
 * once loading is done.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
namespace SceneLoadManager
{
    public class LoadCanvasManager : MonoBehaviour
    {
        /// <summary>
        /// Static, so it is shared by every instance; only the first one to run Awake is marked to
        /// survive scene loads.
        /// </summary>
        static bool created = false;
        AsyncOperation async;
        public Slider Slider;

        private void Awake()
        {
            if (!created)
            {
                //　シーン切替で破棄しない
                DontDestroyOnLoad(this.gameObject);
                created = true;
            }
        }
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        //async isdone 読み込みを行う
        public void LoadSceneEvent(SceneName name)
        {
            StartCoroutine(LoadScene((name)));
        }
        IEnumerator LoadScene(SceneName loadName)
        {
            async = SceneManager.LoadSceneAsync(loadName.ToString());

            while (!async.isDone)
            {

                Slider.value = async.progress;
                yield return null;
            }

            this.gameObject.SetActive(false);
        }
    }
}
