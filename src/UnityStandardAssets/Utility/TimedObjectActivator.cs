using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Runs each listed entry once, when this component wakes; every entry waits out its own delay
    /// independently of the others.
    /// </summary>
    public class TimedObjectActivator : MonoBehaviour
    {
        public Entries entries = new Entries(); // Holds all the objects and their associated activity

        // Use this for initialization
        private void Awake()
        {
            // Activate the listed objects:
            foreach (var entry in entries.entries)
            {
                switch (entry.action)
                {
                    case Action.Activate:
                        StartCoroutine(Activate(entry));
                        break;
                    case Action.Deactivate:
                        StartCoroutine(Deactivate(entry));
                        break;
                    case Action.Destroy:
                        // Destroy takes the delay itself, so this case needs no coroutine.
                        Destroy(entry.target, entry.delay);
                        break;
                    case Action.ReloadLevel:
                        StartCoroutine(ReloadLevel(entry));
                        break;
                }
            }
        }

        private IEnumerator Activate(Entry entry)
        {
            // WaitForSeconds counts scaled time, so these delays do not advance while timeScale is
            // zero.
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(true);
        }

        private IEnumerator Deactivate(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(false);
        }

        private IEnumerator ReloadLevel(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            // Reloads whichever scene is first among the loaded scenes, which need not be the
            // scene holding this component.
            SceneManager.LoadScene(SceneManager.GetSceneAt(0).name);
        }

        [System.Serializable]
        public class Entry
        {
            public GameObject target; // the game object to target
            public Action action; // the action to perform on the game object
            public float delay; // the delay after which to perform the action
        }

        // Serializable class used so that it displays nicely in the inspector.
        [System.Serializable]
        public class Entries
        {
            public Entry[] entries;
        }

        public enum Action
        {
            Activate,
            Deactivate,
            Destroy,
            ReloadLevel,
            Call
        }
    }
}
