using System;

/// <summary>
/// Saved progress of the port levels: the current location and, per location, the current level
/// and the number of levels.
/// </summary>
[Serializable]
public class PlayerData
{
    public int Location;
    public int[] LevelsCurrent;
    public int[] LevelsCount;
}
