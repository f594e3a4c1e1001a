/*
 * Empty marker attribute for fields; it adds no data or behavior of its own.
 */
using UnityEngine;

public class HideInNormalInspectorAttribute : PropertyAttribute {
}
