using System;
using UnityEngine;

/// <summary>
/// One port location: per level, the excavator place, the bridge, the goods' start position and the
/// tutorial.
/// </summary>
[Serializable]
public class LevelPack
{
    public Transform[] excavatorPlaces;
    public GameObject[] bridges;
    public Transform[] startPositions;
    public GameObject[] tutorials;
}
