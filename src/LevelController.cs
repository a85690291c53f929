/*
 * Sets up the current level from saved player data and switches per-level scenery. Awake loads the
 * player data and passes it to InitLevel, which places the excavator and the drop point and
 * switches on every bridge already earned. Level1 to Level10 are separate public entry points.
 * Each one switches on its own list of scene objects, then sets the ship sway and the skybox. Most
 * levels get the calm sky, and levels 7 and 8 get the storm.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelController : MonoBehaviour
{
    public Transform excavator;
    public Transform dropplaces;

    public LevelPack[] locations;

    public GameObject[] level1;
    public GameObject[] level2;
    public GameObject[] level3;
    public GameObject[] level4;
    public GameObject[] level5;
    public GameObject[] level6;
    public GameObject[] level7;
    public GameObject[] level8;
    public GameObject[] level9;
    public GameObject[] level10;
    public Text mission_goal;
    public int level1_goal;
    public int level2_goal;
    public int level3_goal;
    public int level4_goal;
    public int level5_goal;
    public int level6_goal;
    public int level7_goal;
    public int level8_goal;
    public int level9_goal;
    public int level10_goal;
    public SwayShip swayShip;
    public Material skyCalm, skyStorm;

    /// <summary>
    /// Enables every object in level1, turns off ship sway and uses the calm skybox. The null
    /// checks let the scene leave swayShip or the sky material empty. Levels 2 to 6 repeat this
    /// with their own arrays. An empty array just skips the loop.
    /// </summary>
    public void Level1()
    {
        foreach (var obj in level1)
        {
            obj.SetActive(true);
        }

        if (swayShip != null)
        {
            swayShip.enabled = false;
        }

        if (skyCalm != null)
        {
            RenderSettings.skybox = skyCalm;
        }
    }

    public void Level2()
    {
        foreach (var obj in level2)
        {
            obj.SetActive(true);
        }

        if (swayShip != null)
        {
            swayShip.enabled = false;
        }

        if (skyCalm != null)
        {
            RenderSettings.skybox = skyCalm;
        }
    }

    public void Level3()
    {
        foreach (var obj in level3)
        {
            obj.SetActive(true);
        }

        if (swayShip != null)
        {
            swayShip.enabled = false;
        }

        if (skyCalm != null)
        {
            RenderSettings.skybox = skyCalm;
        }
    }

    public void Level4()
    {
        foreach (var obj in level4)
        {
            obj.SetActive(true);
        }

        if (swayShip != null)
        {
            swayShip.enabled = false;
        }

        if (skyCalm != null)
        {
            RenderSettings.skybox = skyCalm;
        }
    }

    public void Level5()
    {
        foreach (var obj in level5)
        {
            obj.SetActive(true);
        }

        if (swayShip != null)
        {
            swayShip.enabled = false;
        }

        if (skyCalm != null)
        {
            RenderSettings.skybox = skyCalm;
        }
    }

    public void Level6()
    {
        foreach (var obj in level6)
        {
            obj.SetActive(true);
        }

        if (swayShip != null)
        {
            swayShip.enabled = false;
        }

        if (skyCalm != null)
        {
            RenderSettings.skybox = skyCalm;
        }
    }

    /// <summary>
    /// Unlike the calm levels, this turns ship sway on and switches to the storm skybox; Level8
    /// does the same.
    /// </summary>
    public void Level7()
    {
        foreach (var obj in level7)
        {
            obj.SetActive(true);
        }

        if (swayShip != null)
        {
            swayShip.enabled = true;
        }

        if (skyStorm != null)
        {
            RenderSettings.skybox = skyStorm;
        }
    }

    public void Level8()
    {
        foreach (var obj in level8)
        {
            obj.SetActive(true);
        }

        if (swayShip != null)
        {
            swayShip.enabled = true;
        }

        if (skyStorm != null)
        {
            RenderSettings.skybox = skyStorm;
        }
    }

    /// <summary>
    /// Same calm setup as Level1, plus it finds an active Main in the scene and sets its minHookY
    /// to 2. If no Main is found, that step is skipped.
    /// </summary>
    public void Level9()
    {
        foreach (var obj in level9)
        {
            obj.SetActive(true);
        }

        if (swayShip != null)
        {
            swayShip.enabled = false;
        }

        if (skyCalm != null)
        {
            RenderSettings.skybox = skyCalm;
        }

        Main main = UnityEngine.Object.FindObjectOfType<Main>();
        if (main != null)
        {
            main.minHookY = 2f;
        }
    }

    /// <summary>
    /// Same calm setup as Level1, without the minHookY change that Level9 makes.
    /// </summary>
    public void Level10()
    {
        foreach (var obj in level10)
        {
            obj.SetActive(true);
        }

        if (swayShip != null)
        {
            swayShip.enabled = false;
        }

        if (skyCalm != null)
        {
            RenderSettings.skybox = skyCalm;
        }
    }

    /// <summary>
    /// Awake runs before any Start in the scene, so the layout from saved data is already in place
    /// when Start methods run.
    /// </summary>
    void Awake()
    {
        var playerData = MenuManager.LoadPlayerData();
        InitLevel(playerData);
    }


    /// <summary>
    /// Location picks a LevelPack, and LevelsCurrent[Location] picks the level within it. Both
    /// index the LevelPack arrays directly, so saved values out of range throw.
    /// </summary>
    public void InitLevel(PlayerData playerData)
    {
        var currentLevel = playerData.LevelsCurrent[playerData.Location];
        var currentLocation = playerData.Location;

        excavator.position = locations[currentLocation].excavatorPlaces[currentLevel].position;
        excavator.rotation = locations[currentLocation].excavatorPlaces[currentLevel].rotation;

        // Every bridge of every earlier location is switched on, up to that location's
        // LevelsCount. Example: Location 1, LevelsCount[0] = 5 and LevelsCurrent[1] = 2 enable
        // location 0 bridges 0–4 here, then location 1 bridges 0–1 below, and put the drop point
        // on bridge 2.
        for (int i = 0; i < currentLocation; i++)
        {
            for (int j = 0; j < playerData.LevelsCount[i]; j++)
            {
                locations[i].bridges[j].SetActive(true);
            }
        }

        for (int i = 0; i < currentLevel; i++)
        {
            locations[currentLocation].bridges[i].SetActive(true);
        }

        // The drop point takes the pose of the current level's bridge, which stays off, so drops
        // aim at the bridge still to be built.
        dropplaces.position = locations[currentLocation].bridges[currentLevel].transform.position;
        dropplaces.rotation = locations[currentLocation].bridges[currentLevel].transform.rotation;

        GoodsController.Instance.startPosition = locations[currentLocation].startPositions[currentLevel];

        // Only the current level's tutorial object is switched on; the others keep their scene
        // state.
        locations[currentLocation].tutorials[currentLevel].SetActive(true);
    }
}
