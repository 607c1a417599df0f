// Stand-in for the Unity player's scene files: each scene is built in code, as its scene file would be.
using System;
using System.Collections.Generic;
using UnityEngine;

internal static class Scenes
{
    internal static readonly Dictionary<string, Action> Table = new Dictionary<string, Action>();
}
