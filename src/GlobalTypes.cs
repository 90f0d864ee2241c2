/*
 * Shared enums and a delegate for boolean mesh operations, discarding, highlighting events and
 * polygon classes.
 */
using System;

[Serializable]
public enum BooleanType
{
    Union = 0,
    Intersection = 1,
    Subtract = 2,
}

public enum DiscardType
{
    None = 0,
    Front = 1,
    Back = 2,
    All = 3,
}

public delegate void HighlightingEventHandler(bool state, bool zWrite);

[Serializable]
[Flags]
public enum PolygonType
{
    Coplanar = 0,
    Front = 1,
    Back = 2,
    /// <summary>
    /// Spanning equals Front | Back.
    /// </summary>
    Spanning = 3,
}
