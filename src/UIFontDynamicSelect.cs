/*
 * An empty component that runs in edit mode and has no fields or methods.
 */
using UnityEngine;


[ExecuteInEditMode]
public class UIFontDynamicSelect : MonoBehaviour
{
}
