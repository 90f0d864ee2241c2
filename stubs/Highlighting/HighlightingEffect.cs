// Stands in for the Highlighting System's HighlightingEffect, the camera component that draws the
// highlights (visual only: nothing is drawn).
using UnityEngine;

public class HighlightingEffect : MonoBehaviour
{
}
