/*
 * Empty MonoBehaviour with no fields or methods; it adds no behaviour.
 */
using UnityEngine;
using DALMEVIA.Files;
using DALMEVIA.UI;

public class UISpriteInit : MonoBehaviour
{

}
