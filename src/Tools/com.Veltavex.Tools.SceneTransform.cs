/*
 * Static entry points that change scenes behind a full-screen panel fade, all working through the
 * singleton instance's UIPanel. LoadScene shows the panel and fades it in. Its completion callback
 * then loads the named scene and starts a second fade back out on the same panel.
 * RestartCurrentScene does the same with the active scene's name, or reloads at once when
 * animation is turned off.
 */
using System;
using UnityEngine;
using com.Veltavex.Animations;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace com.Veltavex.Tools
{
    public class SceneTransform : Singleton<SceneTransform>
    {
        public Image UIPanel;

        static Action ax;

        void Start()
        {
        }

        /// <summary>
        /// 载入場景
        /// </summary>
        public static void LoadScene(string SceneName)
        {
            instance.UIPanel.gameObject.SetActive(true);
            instance.UIPanel.gameObject.AddComponent<Play_Alpha>().Play(instance.UIPanel, 0, 1, 0.5f, 0, () =>
            {
                SceneManager.LoadScene(SceneName);
                instance.UIPanel.gameObject.AddComponent<Play_Alpha>().Play(instance.UIPanel, 1, 0f, 0.5f, 2, true);
            });
        }

        /// <summary>
        /// 重新開始關卡
        /// </summary>
        public static void RestartCurrentScene(bool isAni = true)
        {
            if (isAni)
            {
                instance.UIPanel.gameObject.SetActive(true);
                instance.UIPanel.gameObject.AddComponent<Play_Alpha>().Play(instance.UIPanel, 0, 1, 0.5f, 0, () =>
                {
                    SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                    instance.UIPanel.gameObject.AddComponent<Play_Alpha>().Play(instance.UIPanel, 1, 0f, 0.5f, 2, true);
                });
                return;
            }
            // Without animation the scene reloads immediately and the panel is neither shown nor
            // faded.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
