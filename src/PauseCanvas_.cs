/*
 * Concrete subclass of PauseCanvas that adds no members of its own.
 */
using Baidu.VR;
using UnityEngine;
using UnityEngine.UI;

public class PauseCanvas_ : PauseCanvas {}
