/*
 * Concrete subclass of SceneSwitch that adds no members of its own.
 */
using Baidu.VR;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneSwitch_ : SceneSwitch {}
