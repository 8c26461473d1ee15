/*
 * Keeps one shared list of scene names and hands them out in a fixed rotation through the static
 * GetNextScene and Reset. Start copies the Inspector list into static state, so rotation needs
 * that Start to have run. One second later it fires StartEvent, but only when OnStart is set.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace OBRORIO
{
    [AddComponentMenu("OBRORIO/LoadScene/DalsaLia")]
    public class DalsaLia : MonoBehaviour
    {

        public string[] Scenes; //로딩할 씬의 리스트

        private static string[] ScenesList;
        private static int currentIndex;

        public bool OnStart;
        public UnityEvent StartEvent;

        // Use this for initialization
        private void Start()
        {
            ScenesList = Scenes;
            StartCoroutine(OnStar(1F));
        }

        IEnumerator OnStar(float _time)
        {
            yield return new WaitForSeconds(_time);
            if (OnStart)
                StartEvent.Invoke();
        }

        private void Update()
        {

        }

        /// <summary>
        /// Wraps before reading, so three scenes give indexes 0, 1, 2, then 0 again. An empty list
        /// fails on the read.
        /// </summary>
        public static string GetNextScene()
        {
            string sceneName = null;
            if (currentIndex >= ScenesList.Length)
            {
                currentIndex = 0;
            }
            sceneName = ScenesList[currentIndex];
            currentIndex++;
            Debug.Log(currentIndex);
            return sceneName;
        }

        public static void Reset()
        {
            currentIndex = 0;
        }
    }
}
