// The host's scene builders: Unity's part of loading scenes 0 (menu), 1 (game) and 2 (port), made in
// code instead of scene files. Like Unity's scene loader, Fill gives each still-unset public
// reference field of a script a blank object named after the field; what the code relies on is
// wired by hand.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Build(int scene)
    {
        if (scene == 0) Menu();
        else if (scene == 1) Game();
        else Port();
    }

    static void Menu()
    {
        ShopController shop = Obj("ShopController").AddComponent<ShopController>();
        shop.cars = Objs("car", 3);
        shop.cranes = Objs("crane", 3);
        shop.betons = Objs("betonModel", 3);
        shop.tractors = Objs("tractor", 3);
        foreach (GameObject[] models in new[] { shop.cars, shop.cranes, shop.betons, shop.tractors }) models[0].SetActive(true);
        shop.container = Objs("container", 4);
        shop.carsWindows = Objs("window", 4);
        shop.upPanelButtons = new Button[4];
        for (int i = 0; i < 4; i++) shop.upPanelButtons[i] = Obj("tab" + i).AddComponent<Button>();
        shop.boughtCars = new bool[3];
        shop.boughtCranes = new bool[3];
        shop.boughtBetons = new bool[3];
        shop.boughtTractors = new bool[3];
        shop.priceCarText = PriceLabel("priceCarText");
        shop.priceCraneText = PriceLabel("priceCraneText");
        shop.priceBetonText = PriceLabel("priceBetonText");
        shop.priceTractorText = PriceLabel("priceTractorText");
        Fill(shop);
        shop.levelMenu.SetActive(false);
    }

    static void Game()
    {
        // Created first, so that GameManager's Awake runs before every other script's.
        GameObject manager = Obj("GameManager");
        GameManager gm = manager.AddComponent<GameManager>();
        LevelGenerator lg = manager.AddComponent<LevelGenerator>();
        gm.isTimer = true;
        gm.TimeMission = 420;

        // The tower crane: the tower runs on rails, the platform turns on top of it, the trolley
        // runs along the jib, the rope hangs down from the trolley and the hook at the rope's end.
        GameObject tower = Obj("towerCrane");
        TowerCraneControl crane = tower.AddComponent<TowerCraneControl>();
        GameObject platform = Obj("platformCrane", new Vector3(0, 30, 0), tower.transform);
        GameObject trolley = Obj("hookBase", new Vector3(0, 30, 15), platform.transform);
        GameObject rope = Obj("hookRope", new Vector3(0, 30, 15), trolley.transform);
        GameObject mast = Obj("mast", new Vector3(0, 15, 0), tower.transform);
        mast.tag = "Wall";
        mast.AddComponent<BoxCollider>();
        rope.transform.localEulerAngles = new Vector3(90, 0, 0);
        rope.transform.localScale = new Vector3(1, 1, 10);
        rope.AddComponent<RopeConstruct>();
        GameObject hook = Obj("craneHook", default, rope.transform);
        hook.transform.localPosition = Vector3.forward;
        hook.transform.localRotation = Quaternion.identity;
        crane.baseCrane = tower;
        crane.platformCrane = platform;
        crane.hookBase = trolley;
        crane.hookRope = rope;
        crane.hook = hook;
        crane.hookMoves = new[] { Obj("jibNear", new Vector3(0, 30, 5), platform.transform), Obj("jibFar", new Vector3(0, 30, 25), platform.transform) };
        crane.baseMoves = new[] { Obj("railLeft", new Vector3(-5, 0, 0)), Obj("railRight", new Vector3(5, 0, 0)) };
        crane.speedRotBase = 45;
        crane.SpeedRotHook = 30;
        crane.speedMoveBase = 5;
        crane.speedMoveHook = 5;
        crane.minRopeScale = 2;
        crane.maxRopeScale = 28;
        gm.Crane = Objs("Crane", 3, platform.transform);
        lg.towerCrane = tower;

        // The two blocks the hook carries, each held to the hook as the rope's joint would.
        lg.TopHookPos = Obj("TopHookPos");
        lg.transportsObj = new[] { Transport("transportWall", hook), Transport("transportCell", hook) };
        lg.transportObj = lg.transportsObj[0].GetComponent<TransportObj>();
        lg.hook = Obj("freeHook", default, null, false);
        lg.hook.AddComponent<Rigidbody>();

        // Each construction level's template: a row of walls and a row of cells, south of the crane.
        Mesh wallA = new Mesh { name = "wallA" }, wallB = new Mesh { name = "wallB" }, cellMesh = new Mesh { name = "cell" };
        Material concrete = new Material { name = "concrete" };
        lg.MissionObjWall = new Transform[10];
        lg.MissionObjCell = new Transform[10];
        lg.StartPos = new Transform[10];
        lg.CameraPos = new GameObject[10];
        for (int k = 0; k < 10; k++)
        {
            lg.MissionObjWall[k] = Obj("walls" + k).transform;
            lg.MissionObjCell[k] = Obj("cells" + k).transform;
            for (int j = 0; j < 4; j++) Block("wall" + k + "_" + j, new Vector3(6 * j - 9, 2 + 2 * k, -15), lg.MissionObjWall[k], j % 2 == 0 ? wallA : wallB, concrete);
            for (int j = 0; j < 3; j++) Block("cell" + k + "_" + j, new Vector3(6 * j - 6, 2 + 2 * k, -21), lg.MissionObjCell[k], cellMesh, concrete);
            lg.StartPos[k] = Obj("startPos" + k, new Vector3(0, 28, 10)).transform;
            lg.CameraPos[k] = Obj("cameraPos" + k, new Vector3(30, 30 + 2 * k, -30));
        }
        lg.lvlObject = Objs("lvlObject", 20);
        lg.Ceilings = Objs("ceiling", 10);
        lg.Glass = Objs("glass", 10);
        lg.GR = Obj("grabTheRope").AddComponent<GrabTheRope>();
        lg.GR.cilindre = Objs("cilindre", 2);

        GameObject truck = Obj("Trucks", new Vector3(-20, 0, 20));
        truck.tag = "Truck";
        truck.AddComponent<MeshRenderer>();
        truck.AddComponent<BoxCollider>();
        gm.Trucks = truck;
        gm.trucsMaterials = new[] { new Material { name = "truckPaint0" }, new Material { name = "truckPaint1" }, new Material { name = "truckPaint2" } };
        gm.Traktor = Objs("Traktor", 3);
        gm.beton = Objs("beton", 3);
        foreach (GameObject mixer in gm.beton)
        {
            mixer.tag = "Mixer";
            mixer.AddComponent<BoxCollider>();
        }
        gm.cargo = Objs("cargo", 4);
        gm.cube = Obj("cube", new Vector3(10, 0, 20));
        gm.cube.AddComponent<BoxCollider>();
        gm.cube.AddComponent<TruckCollider>();
        gm.scladPoint = Obj("scladPoint", new Vector3(-20, 0, 30));
        gm.buildPosition = Obj("buildPosition", new Vector3(20, 0, -30));
        gm.truckStartPosition = Obj("truckStartPosition", new Vector3(-20, 0, 20));
        gm.mainCamera = Obj("MainCamera", new Vector3(0, 40, 40));
        gm.mainCamera.tag = "MainCamera";
        gm.mainCamera.AddComponent<Camera>();
        gm.startPositionCamera = Obj("startPositionCamera", new Vector3(0, 40, 40));
        gm.endPositionCamera = Obj("endPositionCamera", new Vector3(40, 60, -40));
        Fill(gm);
        Fill(lg);
        foreach (GameObject hidden in new[] { gm.screenPause, gm.screenWin, gm.screenLose, gm.screenAds, gm.Tutor1, gm.Tutor2,
            gm.fullBridge, gm.Rocs, gm.Richag, gm.stonePadlock, gm.parking, gm.parkingLot, gm.firstPol, gm.finishPol,
            gm.nextStageWindow, gm.fullBuilding1, gm.fullBuilding2, gm.heliStation })
            hidden.SetActive(false);
        Fill(Obj("ScoreText").AddComponent<ScoreText>());

        Obj("bridgeDeck", new Vector3(0, 0, 40)).AddComponent<SetPos>();
        Obj("hookMarker", new Vector3(0, 0, 15)).AddComponent<TrackPos>().pos = hook;
        GameObject slider = Obj("tractorSlider", default, gm.traktorCanvas.transform);
        slider.AddComponent<Slider>();
        slider.AddComponent<TractorSlider>();
        Obj("worldLabel", new Vector3(10, 5, 20)).AddComponent<WorldGUI>();
    }

    static void Port()
    {
        LevelController level = Obj("LevelController").AddComponent<LevelController>();
        level.locations = new LevelPack[2];
        for (int i = 0; i < 2; i++)
        {
            LevelPack pack = level.locations[i] = new LevelPack { excavatorPlaces = new Transform[4], bridges = new GameObject[4], startPositions = new Transform[4] };
            for (int j = 0; j < 4; j++)
            {
                pack.excavatorPlaces[j] = Obj("excavatorPlace" + i + "_" + j, new Vector3(50 * i + 10 * j, 0, -5)).transform;
                pack.bridges[j] = Obj("bridge" + i + "_" + j, new Vector3(50 * i + 10 * j, 0, 0), null, false);
                pack.startPositions[j] = Obj("goodsStart" + i + "_" + j, new Vector3(50 * i + 10 * j, 5, 10)).transform;
            }
            pack.tutorials = Objs("tutorial" + i + "_", 4);
        }
        for (int n = 1; n <= 10; n++) typeof(LevelController).GetField("level" + n).SetValue(level, Objs("level" + n + "Object", 2));
        GameObject ship = Obj("ship", new Vector3(0, 0, 30));
        ship.AddComponent<Rigidbody>();
        level.swayShip = ship.AddComponent<SwayShip>();
        level.swayShip.eulerBase = new Vector3(4, 0, 2);
        Fill(level);
        Obj("GoodsController").AddComponent<GoodsController>();
        Obj("Main").AddComponent<Main>().minHookY = 1;

        SetScaleRope rope = Obj("excavatorRope", new Vector3(0, 10, 0)).AddComponent<SetScaleRope>();
        rope.center = Obj("ropeCenter", new Vector3(0, 10, 0)).transform;
        rope.Target = Obj("bucket", new Vector3(0, 10, 10));
        rope.Target.AddComponent<BoxCollider>();
        rope.Rope = Obj("ropeBlock", new Vector3(10, 10, 0));
        rope.Rope.AddComponent<BoxCollider>();
        rope.speedScale = 1;
    }

    static GameObject Obj(string name, Vector3 position = default, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = position;
        go.SetActive(active);
        return go;
    }

    /// <summary>count inactive objects, named name0, name1 and so on.</summary>
    static GameObject[] Objs(string name, int count, Transform parent = null)
    {
        GameObject[] all = new GameObject[count];
        for (int i = 0; i < count; i++) all[i] = Obj(name + i, default, parent, false);
        return all;
    }

    static Text PriceLabel(string name)
    {
        return Obj(name, default, Obj(name + "Panel").transform).AddComponent<Text>();
    }

    static void Block(string name, Vector3 position, Transform parent, Mesh mesh, Material material)
    {
        GameObject block = Obj(name, position, parent);
        block.AddComponent<MeshFilter>().mesh = mesh;
        block.AddComponent<MeshRenderer>().material = material;
        block.AddComponent<BoxCollider>();
    }

    static GameObject Transport(string name, GameObject hook)
    {
        GameObject block = Obj(name);
        TransportObj transport = block.AddComponent<TransportObj>();
        transport.mesh = block.AddComponent<MeshFilter>();
        transport.meshrend = block.AddComponent<MeshRenderer>();
        transport.rigid = block.AddComponent<Rigidbody>();
        SmoothOnlyFollow follow = block.AddComponent<SmoothOnlyFollow>();
        follow.target = hook.transform;
        follow.mult = 5;
        return block;
    }

    static T Fill<T>(T script) where T : Component
    {
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            if (f.GetValue(script) != null) continue;
            Type t = f.FieldType;
            object value = null;
            if (t == typeof(GameObject)) value = Obj(f.Name);
            else if (t == typeof(Transform)) value = Obj(f.Name).transform;
            else if (typeof(Component).IsAssignableFrom(t)) value = Fill(Obj(f.Name).AddComponent(t));
            else if (typeof(UnityEngine.Object).IsAssignableFrom(t))
            {
                UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(t);
                asset.name = f.Name;
                value = asset;
            }
            else if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(t);
            if (value != null) f.SetValue(script, value);
        }
        return script;
    }
}
