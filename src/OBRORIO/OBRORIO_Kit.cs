using System;
using System.Collections;
using OBRORIO.Effect;
using OBRORIO.NetWork;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace OBRORIO
{
    /// <summary>
    /// 工具: hierarchy lookups, scene checks, delayed calls and resource loads shared by the
    /// classroom scripts. FindChild is also an extension of GameObject.
    /// </summary>
    public static class OBRORIO_Kit
    {
        #region 查找

        /// <summary>
        /// Finds a child by relative path first (Transform.Find); otherwise searches every
        /// descendant, inactive ones included, for the name after the last '/'. Many callers pass
        /// a full prefab path (OBRORIO_Path.UI_*) whose last part is the object's name.
        /// Returns null when nothing matches.
        /// </summary>
        public static GameObject FindChild(this GameObject _go, string _name)
        {
            if (_go == null || string.IsNullOrEmpty(_name))
            {
                return null;
            }
            Transform direct = _go.transform.Find(_name);
            if (direct != null)
            {
                return direct.gameObject;
            }
            Transform found = FindInChildren(_go.transform, LastName(_name), -1);
            return found != null ? found.gameObject : null;
        }

        /// <summary>
        /// FindChild, then the component T on the object found; null when either is missing.
        /// </summary>
        public static T FindChild<T>(this GameObject _go, string _name) where T : Component
        {
            GameObject child = FindChild(_go, _name);
            if (child == null)
            {
                return null;
            }
            return child.GetComponent<T>();
        }

        /// <summary>
        /// Searches the descendants for the name, at most _depth levels down (-1: no limit).
        /// </summary>
        public static GameObject FindTargetChild(GameObject _go, string _name, int _depth)
        {
            if (_go == null || string.IsNullOrEmpty(_name))
            {
                return null;
            }
            Transform found = FindInChildren(_go.transform, LastName(_name), _depth);
            return found != null ? found.gameObject : null;
        }

        /// <summary>
        /// The nearest T on the object itself or one of its parents, active or not.
        /// </summary>
        public static T FindParent<T>(GameObject _go) where T : Component
        {
            for (Transform t = _go != null ? _go.transform : null; t != null; t = t.parent)
            {
                T item = t.GetComponent<T>();
                if (item != null)
                {
                    return item;
                }
            }
            return null;
        }

        private static string LastName(string _name)
        {
            int index = _name.LastIndexOf('/');
            return index < 0 ? _name : _name.Substring(index + 1);
        }

        private static Transform FindInChildren(Transform _root, string _name, int _depth)
        {
            if (_depth == 0)
            {
                return null;
            }
            // Breadth first, so the shallowest match wins.
            for (int i = 0; i < _root.childCount; i++)
            {
                Transform child = _root.GetChild(i);
                if (child.name == _name)
                {
                    return child;
                }
            }
            for (int i = 0; i < _root.childCount; i++)
            {
                Transform found = FindInChildren(_root.GetChild(i), _name, _depth < 0 ? -1 : _depth - 1);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// True when the object is on the named layer.
        /// </summary>
        public static bool CheckObjLayer(GameObject _go, string _layerName)
        {
            if (_go == null)
            {
                return false;
            }
            return _go.layer == LayerMask.NameToLayer(_layerName);
        }

        #endregion

        #region 场景

        /// <summary>
        /// True in a lesson scene: not the loading scene, not the demo end scene and not the
        /// role's start scene (the scene the classroom started in).
        /// </summary>
        public static bool CheckScene()
        {
            string scene = SceneManager.GetActiveScene().name;
            if (scene == OBRORIO_ID._Loading || scene == OBRORIO_ID._TobeContinue)
            {
                return false;
            }
            switch (OBRORIO_Utility.L_UseType)
            {
                case OBRORIO_Utility.UserType.Server:
                    return scene != OBRORIO_Server.ServerInfo.StartScene;
                case OBRORIO_Utility.UserType.Client:
                    return scene != OBRORIO_Client.ClientInfo.StartScene;
                default:
                    return true;
            }
        }

        /// <summary>
        /// True while a scene change requested through OBRORIO_SceneManager has not finished, or
        /// while the loading scene is shown.
        /// </summary>
        public static bool CheckIsLoading()
        {
            if (!string.IsNullOrEmpty(OBRORIO_SceneManager.CurScene))
            {
                return true;
            }
            return SceneManager.GetActiveScene().name == OBRORIO_ID._Loading;
        }

        /// <summary>
        /// True when the named scene is another scene than the one shown and no load is under
        /// way. The loading scene itself is left to CheckIsLoadLoading.
        /// </summary>
        public static bool CheckCanLoadScene(string _sceneName)
        {
            if (string.IsNullOrEmpty(_sceneName) || _sceneName == OBRORIO_ID._Loading)
            {
                return false;
            }
            if (CheckIsLoading())
            {
                return false;
            }
            return _sceneName != SceneManager.GetActiveScene().name;
        }

        /// <summary>
        /// True when the named scene is the one shown and no load is under way.
        /// </summary>
        public static bool CheckSameScene(string _sceneName)
        {
            if (string.IsNullOrEmpty(_sceneName) || CheckIsLoading())
            {
                return false;
            }
            return _sceneName == SceneManager.GetActiveScene().name;
        }

        /// <summary>
        /// True when the named scene is the loading scene and it is not already shown.
        /// </summary>
        public static bool CheckIsLoadLoading(string _sceneName)
        {
            return _sceneName == OBRORIO_ID._Loading && SceneManager.GetActiveScene().name != OBRORIO_ID._Loading;
        }

        /// <summary>
        /// Input is held back on a student whose screen the teacher has blanked.
        /// </summary>
        public static bool CheckBecauseOBRORIOIsDisable()
        {
            return OBRORIO_Utility.L_UseType == OBRORIO_Utility.UserType.Client && OBRORIO_Client.ClientInfo.IsBlankScreen;
        }

        #endregion

        #region 时间

        public static float DeltaTime(OBRORIO_Typewriter.TimeModeType _type)
        {
            return _type == OBRORIO_Typewriter.TimeModeType.Unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
        }

        /// <summary>
        /// Calls _action on _mono's object once _condition is true, checked once per frame.
        /// </summary>
        public static Coroutine DelayedInvoke(MonoBehaviour _mono, Func<bool> _condition, Action _action, OBRORIO_Typewriter.TimeModeType _type)
        {
            return _mono.StartCoroutine(WaitCondition(_condition, _action));
        }

        /// <summary>
        /// Calls _action on _mono's object after _time seconds, counted in scaled or unscaled time.
        /// </summary>
        public static Coroutine DelayedInvoke(MonoBehaviour _mono, float _time, Action _action, OBRORIO_Typewriter.TimeModeType _type)
        {
            return _mono.StartCoroutine(WaitTime(_time, _action, _type));
        }

        private static IEnumerator WaitCondition(Func<bool> _condition, Action _action)
        {
            while (!_condition())
            {
                yield return null;
            }
            if (_action != null)
            {
                _action();
            }
        }

        private static IEnumerator WaitTime(float _time, Action _action, OBRORIO_Typewriter.TimeModeType _type)
        {
            float timer = 0f;
            while (timer < _time)
            {
                yield return null;
                timer += DeltaTime(_type);
            }
            if (_action != null)
            {
                _action();
            }
        }

        #endregion

        #region 资源

        /// <summary>
        /// Instantiates the prefab at a Resources path; null when there is none.
        /// </summary>
        public static GameObject Load_Gameobject(string _path)
        {
            GameObject prefab = Resources.Load<GameObject>(ResourcesPath(_path));
            if (prefab == null)
            {
                return null;
            }
            return UnityEngine.Object.Instantiate(prefab);
        }

        public static Material Load_Material(string _path)
        {
            return Resources.Load<Material>(ResourcesPath(_path));
        }

        /// <summary>
        /// OBRORIO_Path keeps asset paths ("Assets/OBRORIO_Resources/..."); Resources.Load takes
        /// the part after the Resources folder.
        /// </summary>
        private static string ResourcesPath(string _path)
        {
            const string root = "Assets/";
            return _path.StartsWith(root) ? _path.Substring(root.Length) : _path;
        }

        #endregion
    }
}
