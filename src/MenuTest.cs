/*
 * Declares an empty MonoBehaviour component with no fields or methods.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MenuTest : MonoBehaviour
{
}
