using UnityEngine;

public class MenuManager : MonoBehaviour
{
    /// <summary>
    /// Reads Location, then LevelsCurrent and LevelsCount for every location up to it. A missing key
    /// reads 0.
    /// </summary>
    public static PlayerData LoadPlayerData()
    {
        PlayerData data = new PlayerData();
        data.Location = PlayerPrefs.GetInt("Location");
        data.LevelsCurrent = new int[data.Location + 1];
        data.LevelsCount = new int[data.Location + 1];
        for (int i = 0; i <= data.Location; i++)
        {
            data.LevelsCurrent[i] = PlayerPrefs.GetInt("LevelsCurrent" + i);
            data.LevelsCount[i] = PlayerPrefs.GetInt("LevelsCount" + i);
        }
        return data;
    }
}
