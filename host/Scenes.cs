// The scenes of the build, as their scene files would hold them: objects, the scripts on them (named, as a
// scene file names them) and the serialized fields that the scripts read. A script that the build lacks is
// reported missing and skipped, as the engine does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Scenes
{
    public static void Register()
    {
        // The player is the Android one that the game is built as.
        Application.platform = RuntimePlatform.Android;
        SceneManager.RegisterScene("FrontendMenu", FrontendMenu);
        SceneManager.RegisterScene("Download", Download);
        SceneManager.RegisterScene("AvatarScene", AvatarScene);
        SceneManager.RegisterScene("TownScene", TownScene);
        // The prefabs on the way into the town, without art: the scripts and parts that the code reaches.
        Prefab("Prefabs/Widgets/InputBlockScreen", p => Set(p, "WidgetPosition", new Dictionary<string, object> { { "anchor", WidgetAnchor.Center } }), "WidgetPosition", "WidgetBase");
        Prefab("UI Loading", null, "SceneChange");
        foreach (var animSet in new[] { "human", "human_emotion", "human_select" })
            Prefab("AnimSet_" + animSet, null, "Animation");
        Prefab("Profile Camera", p => Node(p, "Character", "EquipParts"), "Camera");
        // The skeleton: the bones that become the character's sockets (head, body, hands).
        Prefab("Bone_human", p =>
        {
            foreach (var bone in new[] { "Bip001 Spine1", "Bip001 Spine1/Bip001 Head", "Bip001 Spine1/Bip001 L Hand", "Bip001 Spine1/Bip001 R Hand" })
                Node(p, "Bip001/" + bone);
        });
        foreach (var train in new[] { "Train_MyTown", "Train_OtherTown" })
            Prefab(train, p =>
            {
                var animation = Node(p, "Model", "Animation").GetComponent<Animation>();
                foreach (var clip in new[] { "arrive", "idle", "start" })
                    animation.AddClip(new AnimationClip { name = clip, length = 1f }, clip);
                Set(p, "Train", new Dictionary<string, object> { { "socketObject", Node(p, "Socket") }, { "smokeEmitter", Node(p, "Smoke", "ParticleEmitter").GetComponent("ParticleEmitter") } });
            }, "Train");
    }

    // A prefab that Resources or a bundle hands out by its path or name: an object below an inactive root that
    // outlives the scenes, so the prefab itself does not run and its copies do.
    static void Prefab(string path, Action<GameObject> build, params string[] scripts)
    {
        Resources.Provide(path, () =>
        {
            if (prefabRoot == null)
            {
                prefabRoot = new GameObject("Prefabs (assets)");
                prefabRoot.SetActive(false);
                UnityEngine.Object.DontDestroyOnLoad(prefabRoot);
            }
            var prefab = Node(prefabRoot, path.Substring(path.LastIndexOf('/') + 1), scripts);
            if (build != null)
                build(prefab);
            return prefab;
        });
    }

    static GameObject prefabRoot;

    static void FrontendMenu()
    {
        // The main object (the managers, the back key) is kept across scene loads (TraitDontDestroy) and made once: the
        // title loaded again (a login after a logout) finds it.
        var gameMain = UnityEngine.Object.FindObjectOfType<GameMain>()?.gameObject ?? Root("GameMain", "GameMain", "TBackNavigation", "TraitDontDestroy");
        var tools = Root("InGameTools", "InGameTools");
        var toolsScript = tools.GetComponent("InGameTools");
        if (toolsScript != null)
            foreach (var field in toolsScript.GetType().GetFields())
                if (typeof(Component).IsAssignableFrom(field.FieldType))
                    field.SetValue(toolsScript, Node(tools, field.Name, field.FieldType.Name).GetComponent(field.FieldType));
        Node(tools, "ads", "FyberAdapter");
        Node(tools, "FunplusAdapter", "FunplusAdapter");
        Node(tools, "Igaworks", "Igaworks");

        var main = Root("FrontendSceneMain", "FrontendSceneMain");
        var ui = Hud(main);
        var progress = Node(ui, "ProgressView");
        Node(progress, "Progress", "UIProgressBar");
        Node(progress, "Progress/Label", "UILabel");
        Node(progress, "Progress/StartUp", "UILabel");
        var testerCode = Node(ui, "InputTesterCode");
        Node(testerCode, "Input", "UIInput", "TButtonEnabler");
        Set(main, "FrontendSceneMain", new Dictionary<string, object>
        {
            { "background", Node(ui, "Background", "UITexture") },
            { "title", Node(ui, "GameTitle", "UITexture") },
            { "progressView", progress.transform },
            { "version", Node(ui, "Version", "UILabel").transform },
            { "inputID", Node(ui, "InputID").transform },
            { "inputTesterCode", testerCode.transform },
            { "inputUrl", Node(ui, "InputUrl").transform },
        });
        Activate(gameMain, tools, ui, main);
    }

    static void Download()
    {
        var main = Root("DownloadSceneMain", "DownloadSceneMain");
        var ui = Hud(main);
        var screen = Node(main, "DownloadScreen", "DownloadScreen", "DownloadScreenplay");
        // What the screen finds while the bundles download: the progress, the background, two figures with their
        // dialog bubbles and effects (named by FigureFXs + 1).
        Node(screen, "Anchor/Progress", "UIProgressBar");
        Node(screen, "Anchor/Progress/Offset/Current", "UILabel");
        Node(screen, "Anchor/Progress/Offset/Total", "UILabel");
        // The background draws with its own material (the shader the screen's fade sets "_Distance" of).
        Node(screen, "Background/BG", "UITexture").GetComponent<UITexture>().material = new Material((Shader)null);
        Node(screen, "Background/FenceHeight");
        Node(screen, "Bottom");
        foreach (var figure in new[] { "FigureL/Base", "FigureR/Base" })
        {
            foreach (var part in new[] { "Pose", "Face", "Mouth" })
                Node(screen, figure + "/" + part);
            Node(screen, figure + "/Dialog", "UIWidget");
            Node(screen, figure + "/Dialog/Message", "UILabel", "TypewriterEffect");
            foreach (var fx in new[] { "1", "2", "3" })
            {
                Node(screen, figure + "/FX/" + fx + "/Sprite", "UIWidget");
                Node(screen, figure + "/FX/" + fx + "/Dir");
            }
        }
        Set(main, "DownloadSceneMain", new Dictionary<string, object> { { "downloadScreen", screen.GetComponent("DownloadScreen") } });
        Activate(ui, main);
    }

    static void AvatarScene()
    {
        var camera = MainCamera();
        var light = Root("Directional Light", "Light", "EnvironmentController");
        var player = Root("Player", "PlayerCharacter");
        player.tag = "Player";
        var maker = Root("AvatarMaker", "AvatarMaker");
        var prefabs = Root("Prefabs");
        var itemSlot = Node(prefabs, "ItemSlot");
        Node(itemSlot, "Icon", "UITexture");
        Node(itemSlot, "BG", "UIEventTrigger");
        Node(itemSlot, "Selected");
        var colorSlot = Node(prefabs, "ColorSlot", "UISprite", "UIEventTrigger");
        Node(colorSlot, "Selected");
        var table = Node(maker, "Table", "UITable");
        for (int tab = 0; tab < 3; tab++)
        {
            Node(table, tab + "/Frame/Top");
            Node(table, tab + "/Frame/Bottom");
            Node(table, tab + "/View/Item/Panel", "UIScrollView");
            Node(table, tab + "/View/Item/Panel/Grids", "UIGrid");
            if (tab < 2)
            {
                Node(table, tab + "/View/Color/Panel", "UIScrollView");
                Node(table, tab + "/View/Color/Panel/Grids", "UIGrid");
            }
        }
        var genders = Node(maker, "Gender");
        foreach (var path in new[] { "Male/Checked", "Male/Off", "Female/Checked", "Female/Off" })
            Node(genders, path);
        // The buttons: each gender, the random outfit, and OK, which waits (its spinner in its label's place) while the
        // registration goes out, handed itself as its click's parameter.
        var ok = Node(maker, "OK", "TButtonEnabler", "UIButton", "TWaitSprite");
        Set(ok, "TWaitSprite", new Dictionary<string, object> { { "waitSprite", Node(ok, "Wait") }, { "label", Node(ok, "Label", "UILabel") } });
        Node(ok, "Wait").SetActive(false);
        Click(Node(genders, "Male", "UIButton"), maker, "AvatarMaker", "OnClickMale");
        Click(Node(genders, "Female", "UIButton"), maker, "AvatarMaker", "OnClickFemale");
        Click(Node(maker, "Random", "UIButton"), maker, "AvatarMaker", "OnRandom");
        Click(ok, maker, "AvatarMaker", "OnClickGameStart").parameters[0].obj = ok;
        Set(maker, "AvatarMaker", new Dictionary<string, object>
        {
            { "itemSlotPrefab", itemSlot },
            { "colorSlotPrefab", colorSlot },
            { "genderButtons", genders.transform },
            { "btnOKEnabler", ok.GetComponent("TButtonEnabler") },
            { "table", table.GetComponent("UITable") },
            { "randomPS", Node(maker, "RandomFX", "ParticleSystem").GetComponent("ParticleSystem") },
        });
        var main = Root("AvatarSceneMain", "AvatarSceneMain");
        Set(main, "AvatarSceneMain", new Dictionary<string, object>
        {
            { "makeoverHandler", maker.GetComponent("AvatarMaker") },
            { "camera", camera.GetComponent<Camera>() },
            { "light", light.GetComponent<Light>() },
        });
        Activate(camera, light, player, Hud(main), maker, main);
    }

    static void TownScene()
    {
        var camera = MainCamera();
        // The town camera: its player camera states, and the overlay camera that placing turns on.
        Node(camera, "", "PlayerCamera");
        Node(camera, "Overlay Camera", "Camera").SetActive(false);
        var light = Root("Directional Light", "Light", "EnvironmentController");
        var world = Root("World");
        var main = Root("TownSceneMain", "TownSceneMain");
        var fields = new Dictionary<string, object> { { "camera", camera.GetComponent<Camera>() }, { "light", light.GetComponent<Light>() }, { "world", world } };
        foreach (var group in new[] { "ground", "groundDeco", "fieldSlot", "fxGroup", "buildingGroup", "outdoorPropGroup", "indoorPropGroup", "interiorGroup", "characterGroup", "animalGroup", "fishGroup", "wildGroup" })
            fields[group] = Node(world, char.ToUpper(group[0]) + group.Substring(1));
        TownGround(world);
        // The field slots of the town's two sites (the FieldSlot table's Site rows), each named after its site.
        foreach (var site in new[] { (101, 50, 45), (102, 56, 45) })
        {
            var slot = Node((GameObject)fields["fieldSlot"], "Site/" + (site.Item1 - 100), "FieldSlot").GetComponent<FieldSlot>();
            slot.slotIndex = site.Item1;
            slot.dimension = new Vector2(4, 4);
            slot.transform.position = MathFunctions.GetWorldPhysicPosByGridPos(true, new GridPos(site.Item2, site.Item3), 0f);
        }
        // The field slots of the beach below the sea, where shellfish lie (the FieldSlot table's WildShellfish rows).
        foreach (var beach in new[] { (201, 10, 86), (202, 14, 86) })
        {
            var slot = Node((GameObject)fields["fieldSlot"], "Shellfish/" + (beach.Item1 - 200), "FieldSlot").GetComponent<FieldSlot>();
            slot.slotIndex = beach.Item1;
            slot.dimension = new Vector2(1, 1);
            slot.transform.position = MathFunctions.GetWorldPhysicPosByGridPos(true, new GridPos(beach.Item2, beach.Item3), 0f);
        }
        // The player's character, found by its tag as the managers start; the town login maps it to the avatar.
        var player = Node((GameObject)fields["characterGroup"], "Player", "PlayerCharacter", "Pathfinding.Seeker");
        player.tag = "Player";
        Set(main, "TownSceneMain", fields);
        // The quality controller with a preset of every quality level (default options, but the characters' shadow, that
        // opening a door takes for granted: CharacterShadow.ReleaseFromSpine).
        var quality = Root("QualityController", "QualityController");
        var presets = new List<QualitySetting>();
        foreach (QualityLevel level in Enum.GetValues(typeof(QualityLevel)))
            presets.Add(new QualitySetting { qualityLevel = level, enableCharacterShadow = true });
        Set(quality, "QualityController", new Dictionary<string, object> { { "presets", presets } });
        // The scene's main wakes before the world: its Awake sets the scene type that the ground's objects read as they
        // wake (the road shop stays enabled only in a town scene).
        Activate(camera, light, quality, Hud(main), main, world);
    }

    // The town's ground and its decoration with their scripts, and what they reach on loading the grids: the
    // bridges (none), the train station's crossing, the decoration's parts.
    static void TownGround(GameObject world)
    {
        var ground = Node(world, "Ground", "Ground");
        // The ground's surface (y = 0) over the map's 200 x 200 cells, on the layer that placing casts its rays at.
        var surface = Node(ground, "Surface", "BoxCollider");
        surface.layer = LayerMask.NameToLayer("Ground");
        Vector3 low = MathFunctions.GetWorldPhysicPosByGridPos(true, new GridPos(-100, -100), 0f), high = MathFunctions.GetWorldPhysicPosByGridPos(true, new GridPos(100, 100), 0f);
        surface.transform.position = new Vector3((low.x + high.x) / 2, -0.5f, (low.z + high.z) / 2);
        surface.GetComponent<BoxCollider>().size = new Vector3(Mathf.Abs(high.x - low.x), 1f, Mathf.Abs(high.z - low.z));
        var station = Node(ground, "TrainStation", "TrainStation");
        Set(station, "TrainStation", new Dictionary<string, object>
        {
            { "railroadGrids", Node(station, "RailroadGrids", "PropGrids", "TraitPropFixture").GetComponent("PropGrids") },
            { "leftAreaGrids", Node(station, "LeftAreaGrids", "PropGrids", "TraitPropFixture").GetComponent("PropGrids") },
            { "crossBar1", Node(station, "CrossBar1").transform },
            { "crossBar2", Node(station, "CrossBar2").transform },
        });
        // The pond (where pond fishing starts), the fish guide book and the road shop, on the ground of Map13.
        var pond = Node(ground, "Pond", "TraitTouchable", "Pond");
        pond.transform.position = new Vector3(16.5f, 0f, -39.5f);
        Set(pond, "Pond", new Dictionary<string, object> { { "pondFishSpawnPoint", Node(pond, "FishSpawnPoint").transform } });
        // Its water (the map's pond cells, x 12..21, y -44..-35, south of the spot by the pond that the contest's start walks
        // to, logic (17, -32) within 1.5), that a tap hits and the walk to it comes close to.
        var pondWater = Node(pond, "TouchCollider", "BoxCollider");
        pondWater.layer = LayerMask.NameToLayer("Water");
        Vector3 pondLow = MathFunctions.GetWorldPhysicPosByGridPos(true, new GridPos(12, -44), 0f), pondHigh = MathFunctions.GetWorldPhysicPosByGridPos(true, new GridPos(22, -34), 0f);
        pondWater.transform.position = new Vector3((pondLow.x + pondHigh.x) / 2, -0.5f, (pondLow.z + pondHigh.z) / 2);
        pondWater.GetComponent<BoxCollider>().size = new Vector3(Mathf.Abs(pondHigh.x - pondLow.x), 1f, Mathf.Abs(pondHigh.z - pondLow.z));
        // Over the water, what a tap on the pond hits (on the touchable layer; the water's own is a fishing spot's).
        var pondTap = Node(pond, "TapCollider", "BoxCollider");
        pondTap.layer = LayerMask.NameToLayer("Touchable");
        pondTap.transform.position = pondWater.transform.position + new Vector3(0f, 0.6f, 0f);
        pondTap.GetComponent<BoxCollider>().size = new Vector3(Mathf.Abs(pondHigh.x - pondLow.x), 0.2f, Mathf.Abs(pondHigh.z - pondLow.z));
        // Around the water, its shore (four cells wide, holding that spot), where a player in the pond's contest is told the
        // pond is ready.
        var pondShore = Node(pond, "Shore", "BoxCollider", "PondCharacterEnter");
        pondShore.GetComponent<BoxCollider>().isTrigger = true;
        pondShore.transform.position = pondWater.transform.position + new Vector3(0f, 1f, 0f);
        pondShore.GetComponent<BoxCollider>().size = pondWater.GetComponent<BoxCollider>().size + new Vector3(8f, 1f, 8f);
        // The sea's water (the map's sea cells, y 90..99), a hair above the ground under it, that a tap on the sea hits.
        var sea = Node(ground, "Sea", "BoxCollider");
        sea.layer = LayerMask.NameToLayer("Water");
        Vector3 seaLow = MathFunctions.GetWorldPhysicPosByGridPos(true, new GridPos(-100, 90), 0f), seaHigh = MathFunctions.GetWorldPhysicPosByGridPos(true, new GridPos(100, 100), 0f);
        sea.transform.position = new Vector3((seaLow.x + seaHigh.x) / 2, -0.49f, (seaLow.z + seaHigh.z) / 2);
        sea.GetComponent<BoxCollider>().size = new Vector3(Mathf.Abs(seaHigh.x - seaLow.x), 1f, Mathf.Abs(seaHigh.z - seaLow.z));
        var guidebook = Node(ground, "FishGuidebook", "TraitTouchable", "CueBirdNest", "FishGuidebook", "Identity");
        guidebook.transform.position = new Vector3(-18f, 0f, 18f);
        guidebook.GetComponent<Identity>().instanceID = new InstanceID { idType = IdentifierType.FishGuidebook };
        Node(guidebook, "NestSocket");
        TapCollider(guidebook, new Vector3(2f, 2f, 2f));
        var roadShop = Node(ground, "RoadShop", "TraitTouchable", "CueBirdNest", "RoadShop");
        roadShop.transform.position = new Vector3(6f, 0f, -6f);
        Node(roadShop, "NestSocket");
        TapCollider(roadShop, new Vector3(3f, 3f, 3f));
        Set(roadShop, "RoadShop", new Dictionary<string, object> { { "curtain", Node(roadShop, "Curtain").transform } });
        // The water's path along the sea at the top of the map, that a fish of the sea swims along.
        var waterPath = Node(ground, "WaterPath", "BezierSplineComponent");
        Vector3 west = MathFunctions.GetWorldPhysicPosByGridPos(true, new GridPos(-100, 95), 0f), east = MathFunctions.GetWorldPhysicPosByGridPos(true, new GridPos(100, 95), 0f);
        Set(waterPath, "BezierSplineComponent", new Dictionary<string, object> { { "points", new[] { west, Vector3.Lerp(west, east, 1 / 3f), Vector3.Lerp(west, east, 2 / 3f), east } } });
        // The wild fish's paths: the sea's is the water's; the river's runs over the river's water (the map's river cells,
        // x 12..21, y -44..-35), west to east. The ground's offset places them.
        var riverPath = Node(ground, "RiverPath", "BezierSplineComponent");
        Vector3 riverWest = MathFunctions.GetWorldPhysicPosByGridPos(true, new GridPos(12, -40), 0f), riverEast = MathFunctions.GetWorldPhysicPosByGridPos(true, new GridPos(21, -40), 0f);
        Set(riverPath, "BezierSplineComponent", new Dictionary<string, object> { { "points", new[] { riverWest, Vector3.Lerp(riverWest, riverEast, 1 / 3f), Vector3.Lerp(riverWest, riverEast, 2 / 3f), riverEast } } });
        Node(ground, "offset");
        // The gacha machine (its identity's type set in the scene: no script of its own sets it), the roulette, the bingo
        // board and the town's name sign, each with a collider that a tap hits.
        var gacha = Node(ground, "Gacha", "TraitTouchable", "Identity");
        gacha.transform.position = new Vector3(16f, 0f, -6f);
        gacha.GetComponent<Identity>().instanceID = new InstanceID { idType = IdentifierType.Gacha };
        TapCollider(gacha, new Vector3(2f, 3f, 2f));
        // (The roulette south-west of the start, off the tests' walks.)
        var roulette = Node(ground, "Roulette", "TraitTouchable", "Identity");
        roulette.transform.position = new Vector3(-14f, 0f, -10f);
        roulette.GetComponent<Identity>().instanceID = new InstanceID { idType = IdentifierType.Roulette };
        TapCollider(roulette, new Vector3(2f, 3f, 2f));
        var bingo = BingoBoard(ground);
        var sign = Node(ground, "TownNameSign", "TraitTouchable", "Identity", "TownNameSign");
        sign.transform.position = new Vector3(-6f, 0f, -6f);
        Node(sign, "TownName", "TextMesh");
        TapCollider(sign, new Vector3(3f, 2f, 0.5f));
        Set(ground, "Ground", new Dictionary<string, object>
        {
            { "waterPath", waterPath.GetComponent("BezierSplineComponent") },
            { "riverPath", new[] { riverPath.GetComponent<BezierSplineComponent>() } },
            { "seaPath", new[] { waterPath.GetComponent<BezierSplineComponent>() } },
            { "orderBoard", OrderBoard(Node(world, "GroundDeco", "GroundDeco")) },
            { "hotAirBalloon", Node(world, "GroundDeco/OrderBoard/BalloonDRT/Balloon").GetComponent("HotAirBalloon") },
            { "bingoBoard", bingo },
            { "gacha", gacha.GetComponent<Identity>() },
            { "pond", pond.GetComponent("Pond") },
            { "fishguideBook", guidebook.GetComponent("FishGuidebook") },
            { "roadShop", roadShop.GetComponent("RoadShop") },
            { "bridgesBroken", new List<GameObject>() },
            { "bridgesUnbroken", new List<GameObject>() },
            { "trainStation", station.GetComponent("TrainStation") },
            { "trainSocket", Node(ground, "TrainSocket").transform },
            { "trainPlatformSocket", Node(ground, "TrainPlatformSocket").transform },
            { "dock", Dock(ground) },
            { "deliveryPot", DeliveryPot(ground) },
        });
        var deco = Node(world, "GroundDeco", "GroundDeco");
        var decoFields = new Dictionary<string, object>();
        foreach (var part in new[] { "uptownClouds", "uptownTrees", "leftTownClouds", "pondBalloons" })
            decoFields[part] = Node(deco, char.ToUpper(part[0]) + part.Substring(1));
        // The post box, whose tap opens the advert paper of the road shops.
        decoFields["postBox"] = Node(deco, "PostBox", "TraitTouchable", "PostBox");
        ((GameObject)decoFields["postBox"]).transform.position = new Vector3(10f, 0f, -6f);
        TapCollider((GameObject)decoFields["postBox"], new Vector3(1f, 2f, 1f));
        decoFields["talkTree"] = Node(deco, "TalkTree", "TraitTouchable", "CueBirdNest", "Talktree");
        // The talk tree, whose tap opens its menu (achievements, collections, talk), with a collider that a tap hits.
        ((GameObject)decoFields["talkTree"]).transform.position = new Vector3(-6f, 0f, 6f);
        TapCollider((GameObject)decoFields["talkTree"], new Vector3(3f, 4f, 3f));
        // Where the bird of a bird-nest cue lands.
        Node((GameObject)decoFields["talkTree"], "NestSocket");
        // The tree's model, that plays as the bird of a waiting reward (an achievement's, a quest's) comes and goes.
        Node((GameObject)decoFields["talkTree"], "DRT/SKEL", "Animation");
        Set(deco, "GroundDeco", decoFields);
        // The ground and the decoration come up with the world of the town's map (GameManager.RebuildWorldScene).
        ground.SetActive(false);
        deco.SetActive(false);
    }

    // The ground's order board: a paper of each slot, enough or not, its curtain and its delivery balloon. It stands
    // with the decoration, which comes up with the world of the town's map, once the player's avatar is known.
    static Component OrderBoard(GameObject deco)
    {
        var board = Node(deco, "OrderBoard", "TraitTimeTrigger", "TraitTouchable", "TraitCoroutineQ", "CueBirdNest", "Identity", "OrderBoard");
        board.transform.position = new Vector3(12f, 0f, 6f);
        Node(board, "NestSocket");
        var papers = Node(board, "Papers", "MeshCombiner");
        var fields = new Dictionary<string, object>
        {
            { "notEnoughSlots", Enumerable.Range(1, 9).Select(i => Node(papers, "NotEnough" + i).transform).ToList() },
            { "enoughSlots", Enumerable.Range(1, 9).Select(i => Node(papers, "Enough" + i).transform).ToList() },
            { "slotPaperCombiner", papers.GetComponent("MeshCombiner") },
            { "curtain", Node(board, "Curtain").transform },
            { "balloonDRT", Node(board, "BalloonDRT").transform },
            { "balloon", Node(board, "BalloonDRT/Balloon", "Animation").GetComponent("Animation") },
            { "balloonBox", Node(board, "BalloonDRT/Balloon/Box").transform },
            { "balloonCoin", Node(board, "BalloonDRT/Balloon/Coin").transform },
        };
        Set(board, "OrderBoard", fields);
        TapCollider(board, new Vector3(4f, 3f, 1f));
        // The hot-air balloon that brings a delivered order's reward, floating over the board: a tap on it collects the
        // reward as the board's does.
        board.transform.Find("BalloonDRT").localPosition = new Vector3(0f, 3.5f, 0f);
        var balloon = Node(board, "BalloonDRT/Balloon", "TraitTouchable", "Identity", "HotAirBalloon");
        TapCollider(balloon, new Vector3(2f, 3f, 2f));
        return board.GetComponent("OrderBoard");
    }

    // The ground's bingo board: a paper of each of its nine boxes, opened or not, and its curtain below the bingo's level.
    static Component BingoBoard(GameObject ground)
    {
        var board = Node(ground, "BingoBoard", "TraitTimeTrigger", "TraitTouchable", "CueBirdNest", "Identity", "BingoBoard");
        board.transform.position = new Vector3(18f, 0f, 6f);
        Node(board, "NestSocket");
        var papers = Node(board, "Papers", "MeshCombiner");
        Set(board, "BingoBoard", new Dictionary<string, object>
        {
            { "notEnoughSlots", Enumerable.Range(1, 9).Select(i => Node(papers, "NotEnough" + i).transform).ToList() },
            { "enoughSlots", Enumerable.Range(1, 9).Select(i => Node(papers, "Enough" + i).transform).ToList() },
            { "slotPaperCombiner", papers.GetComponent("MeshCombiner") },
            { "curtain", Node(board, "Curtain").transform },
        });
        TapCollider(board, new Vector3(3f, 3f, 1f));
        return board.GetComponent("BingoBoard");
    }

    // A town object's collider that a tap's ray hits (on the touchable layer), standing on the ground around the object.
    static void TapCollider(GameObject target, Vector3 size)
    {
        var collider = Node(target, "TapCollider", "BoxCollider");
        collider.layer = LayerMask.NameToLayer("Touchable");
        collider.transform.localPosition = new Vector3(0f, size.y / 2, 0f);
        collider.GetComponent<BoxCollider>().size = size;
    }

    // The ground's dock, broken or rebuilt as the town's dock slot building is.
    static GameObject Dock(GameObject ground)
    {
        var dock = Node(ground, "Dock", "Dock");
        Set(dock, "Dock", new Dictionary<string, object> { { "broken", Node(dock, "Broken").transform }, { "unbroken", Node(dock, "Unbroken").transform } });
        return dock;
    }

    // The ground's delivery pot of the boat orders, broken below the boats' permit level: whole, a paper and a dragon a
    // boat of the Boat table (its ID - 1), the dragon's model with its clips' effects and the points where the lemur
    // that rides it takes off and lands.
    static Component DeliveryPot(GameObject ground)
    {
        var pot = Node(ground, "DeliveryPot", "TraitTouchable", "Identity", "DeliveryPot");
        pot.transform.position = new Vector3(-30f, 0f, 36f);
        TapCollider(pot, new Vector3(4f, 3f, 4f));
        var unbroken = Node(pot, "Unbroken", "DeliveryPotUnbroken");
        var papers = new List<Transform>();
        var dragons = new List<Transform>();
        foreach (var n in new[] { 1, 2 })
        {
            papers.Add(Node(unbroken, "Paper" + n, "Animation").transform);
            var dragon = Node(unbroken, "Dragon" + n, "DeliveryDragon");
            var model = Node(dragon, "DeliveryEle_DragonA01", "Animation", "TraitDeliveryDragon");
            Set(model, "TraitDeliveryDragon", new Dictionary<string, object>
            {
                { "fxIdle", Node(model, "FX_Idle").transform }, { "fxStart", Node(model, "FX_Start").transform }, { "fxEnd", Node(model, "FX_End").transform },
            });
            Node(model, "DeliveryEle_DragonA01_start_Point");
            Node(model, "DeliveryEle_DragonA01_end_Point");
            dragons.Add(dragon.transform);
        }
        Set(unbroken, "DeliveryPotUnbroken", new Dictionary<string, object> { { "papers", papers }, { "dragons", dragons } });
        Set(pot, "DeliveryPot", new Dictionary<string, object> { { "broken", Node(pot, "Broken").transform }, { "unbroken", unbroken.transform } });
        return pot.GetComponent("DeliveryPot");
    }

    // The main camera with its controller, which holds a preset of every camera state (default options).
    static GameObject MainCamera()
    {
        var camera = Root("Main Camera", "Camera", "CameraController");
        camera.tag = "MainCamera";
        var controller = camera.GetComponent("CameraController");
        var settingType = Type.GetType("CameraSetting, Game");
        if (controller == null || settingType == null)
            return camera;
        var presets = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(settingType));
        Func<string, object> setting = state =>
        {
            var preset = Activator.CreateInstance(settingType);
            settingType.GetField("state").SetValue(preset, state);
            foreach (var option in settingType.GetFields())
                if (option.FieldType.Name.StartsWith("CameraOption"))
                    option.SetValue(preset, Activator.CreateInstance(option.FieldType));
            return preset;
        };
        foreach (var state in Enum.GetNames(Type.GetType("E_CAMERA_STATE, Game")))
            presets.Add(setting(state));
        // The camera stands back from and above what it looks at and follows it at once (the presets leave these as they
        // are): with none, it sits on its look-at point and never counts as idle (CameraController.UpdateCamera).
        var current = setting("None");
        foreach (var range in new[] { "distanceRange", "heightRange" })
        {
            var option = settingType.GetField(range).GetValue(current);
            option.GetType().GetField("min").SetValue(option, 10f);
            option.GetType().GetField("max").SetValue(option, 10f);
        }
        var speed = settingType.GetField("speed").GetValue(current);
        speed.GetType().GetField("value").SetValue(speed, 100f);
        // Its lens: the field of view is the zoom rate times the least, up to the most (CameraController.CalcZoomRate);
        // the rate starts at the player's own (1.5), which a preset that leaves it free goes back to, outdoors and in.
        var fov = settingType.GetField("fovRange").GetValue(current);
        fov.GetType().GetField("min").SetValue(fov, 30f);
        fov.GetType().GetField("max").SetValue(fov, 60f);
        var zoom = settingType.GetField("zoomRate").GetValue(current);
        zoom.GetType().GetField("value").SetValue(zoom, 1.5f);
        // The focus on a target (an NPC the player walks to) frames it from above and behind, moving there at a speed:
        // the camera then comes to rest, which the walk waits for (UIStateFocusTargetAndMoveTo.cs:70).
        // A preset's option is turned on with its value (a single one) or its range.
        void Enable(object preset, string option, float min, float max)
        {
            var value = settingType.GetField(option).GetValue(preset);
            value.GetType().GetField("enable").SetValue(value, true);
            if (value.GetType().GetField("value") != null)
                value.GetType().GetField("value").SetValue(value, min);
            else
            {
                value.GetType().GetField("min").SetValue(value, min);
                value.GetType().GetField("max").SetValue(value, max);
            }
        }
        var focus = presets.Cast<object>().First(p => (string)settingType.GetField("state").GetValue(p) == "TargetFocus");
        foreach (var (option, min, max) in new[] { ("fovRange", 30f, 60f), ("distanceRange", 10f, 20f), ("heightRange", 8f, 16f), ("speed", 10f, 0f), ("zoomRate", 1f, 0f) })
            Enable(focus, option, min, max);
        // The player camera sets these by where the player is (PlayerCamera.Update): outdoors the view it starts with (on
        // arriving, once the train's close view is over, at the town's middle), then the player (Outdoor, which each other
        // state outdoors goes back to, coming out of a building too); indoors it frames the player at once, in the room.
        foreach (var state in new[] { "OutdoorInit", "Outdoor", "IndoorInit", "Indoor" })
        {
            var preset = presets.Cast<object>().First(p => (string)settingType.GetField("state").GetValue(p) == state);
            foreach (var (option, min, max) in new[] { ("fovRange", 30f, 60f), ("distanceRange", 10f, 10f), ("heightRange", 10f, 10f), ("speed", 100f, 0f) })
                Enable(preset, option, min, max);
            settingType.GetField("lookAtPlayer").SetValue(preset, state != "OutdoorInit");
            settingType.GetField("flush").SetValue(preset, state != "Outdoor");
            if (state == "OutdoorInit")
            {
                var middle = settingType.GetField("lookAtPos").GetValue(preset);
                middle.GetType().GetField("enable").SetValue(middle, true);
            }
        }
        Set(camera, "CameraController", new Dictionary<string, object>
        {
            { "playerCameraEnabled", true },
            { "targetCamera", camera.GetComponent<Camera>() },
            { "cameraTransform", camera.transform },
            { "audioListenerTransform", Node(camera, "Audio Listener").transform }, // it follows the look-at point, the camera stays back
            { "presets", presets },
            { "currentSetting", current },
            { "currentOutdoorZoomRate", 1.5f },
            { "currentIndoorZoomRate", 1.5f },
        });
        return camera;
    }

    // The HUD of a scene: its main object tagged "SceneMain" with a HUDSetup, the UI root (a camera, the panels
    // and their anchors) and the overlay root's prefab.
    static GameObject Hud(GameObject sceneMain)
    {
        sceneMain.tag = "SceneMain";
        var ui = UiRoot(Root("UI Root"));
        ui.tag = "UIRoot";
        Node(ui, "DragDropRoot", "UIDragDropRoot"); // where a dragged item goes (a child of the UI root, at its middle)
        // The overlay root is made once from this prefab and reused in every later scene (WidgetManager.Start): its copy
        // is kept across scene loads (RunnerRoot).
        var overlay = UiRoot(Node(Root("Prefabs"), "UI Root (Overlay)", "RunnerRoot"));
        overlay.layer = LayerMask.NameToLayer("GUIOverlay");
        Node(sceneMain, "", "HUDSetup");
        Set(sceneMain, "HUDSetup", new Dictionary<string, object> { { "uiRoot", ui }, { "uiRootOverlay", overlay } });
        return ui;
    }

    static GameObject UiRoot(GameObject root)
    {
        Node(root, "", "UIRoot");
        var camera = Node(root, "Camera", "Camera", "UICamera").GetComponent<Camera>();
        // Orthographic over the virtual screen: a unit of the UI root is a unit of the UI's layout.
        camera.orthographic = true;
        camera.orthographicSize = root.GetComponent<UIRoot>().activeHeight / 2f;
        foreach (var panel in new[] { "Forefront", "Front", "Back", "Surface" })
        {
            Node(root, "Panel (" + panel + ")", "UIPanel");
            foreach (var anchor in new[] { "TopLeft", "Top", "TopRight", "Left", "Center", "Right", "BottomLeft", "Bottom", "BottomRight" })
                Node(root, "Panel (" + panel + ")/Anchor (" + anchor + ")");
        }
        return root;
    }

    // An inactive root object: its scripts awake when the scene is activated, after every field is set.
    static GameObject Root(string name, params string[] scripts)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return Node(go, "", scripts);
    }

    static void Activate(params GameObject[] roots)
    {
        foreach (var root in roots)
            root.SetActive(true);
    }

    // The object at a path below parent (made as needed), with the named scripts added.
    static GameObject Node(GameObject parent, string path, params string[] scripts)
    {
        var go = parent;
        foreach (var name in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
        {
            var child = go.transform.Find(name);
            if (child == null)
            {
                child = new GameObject(name).transform;
                child.SetParent(go.transform, false);
            }
            go = child.gameObject;
        }
        foreach (var script in scripts)
        {
            var type = Type.GetType(script + ", Game") ?? Type.GetType("UnityEngine." + script + ", UnityEngine");
            if (type == null)
                Debug.LogWarning("The referenced script (" + script + ") on " + go.name + " is missing!");
            else if (go.GetComponent(type) == null)
                go.AddComponent(type);
        }
        return go;
    }

    // A button's onClick, as a scene file holds it: the method of a script on another object.
    static EventDelegate Click(GameObject button, GameObject target, string script, string method)
    {
        var click = new EventDelegate((MonoBehaviour)target.GetComponent(script), method);
        EventDelegate.Set(button.GetComponent<UIButton>().onClick, click);
        return click;
    }

    static void Set(GameObject go, string script, Dictionary<string, object> fields)
    {
        var component = go.GetComponent(script);
        if (component == null)
            return;
        foreach (var field in fields)
            component.GetType().GetField(field.Key).SetValue(component, field.Value);
    }
}
