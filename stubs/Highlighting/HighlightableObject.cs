// Stands in for the Highlighting System's HighlightableObject (visual only: it keeps the state
// the calls set, nothing is rendered).
using UnityEngine;

public class HighlightableObject : MonoBehaviour
{
    /// <summary>
    /// True while the constant highlight is on.
    /// </summary>
    public bool constantly;
    public Color constantColor = Color.yellow;

    public void ConstantOn(Color color)
    {
        constantColor = color;
        constantly = true;
    }

    public void ConstantOff()
    {
        constantly = false;
    }
}
