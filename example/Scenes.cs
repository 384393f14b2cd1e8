/*
 * Builds each scene in code when the engine calls Build with its name after clearing the previous
 * scene. Helpers at the bottom make named GameObjects, add components and fill the scripts' public
 * fields. Race is the largest case: it builds the camera, the UI, a hidden result screen, prefabs,
 * the game manager, both artists, map props and hazards, then links objects that point at each
 * other. Prefabs are built as ordinary objects and then taken out of the scene with Engine.Prefab,
 * so only their copies appear. A name with no case builds nothing but the printed header.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// Unity's part: builds each scene's objects with the components and values the scene files would hold.
// Art and sounds are blank placeholders that have only a name.
public static class Scenes
{
    public static void Build(string scene)
    {
        Console.WriteLine($"== scene {scene} ==");
        switch (scene)
        {
            case "Intro":
                Text("Title", "Painter Flamingo", 960, 700);
                // Fields set right after AddComponent are in place before the script's Start,
                // which the engine sends only in a later frame.
                SceneChange change = Make("Intro", 0, 0).AddComponent<SceneChange>();
                change.delay = 3;
                change.nextScene = "Menu";
                break;
            case "Menu":
                Menu();
                break;
            case "TutorialClassic":
            case "TutorialDrawing":
                // Substring(8) drops the "Tutorial" prefix, so TutorialDrawing gives "drawing",
                // which picks the help text and sprite names such as tutorial-drawing-1.
                string mode = scene.Substring(8).ToLower();
                Text("Help", mode == "classic" ? "Pick up your painting, bank it at the safehouse, cross the finish line" : "Pick up your painting, draw it on paper, drive on and cross the finish line", 960, 300);
                ImageAnimation animation = Picture("Tutorial", $"tutorial-{mode}-1", 960, 600, 1).gameObject.AddComponent<ImageAnimation>();
                animation.animationFrames = new[] { Art($"tutorial-{mode}-1"), Art($"tutorial-{mode}-2"), Art($"tutorial-{mode}-3") };
                Make("Tutorial", 0, 0).AddComponent<TutorialHandler>().levelName = "Race";
                break;
            case "Race":
                Race();
                break;
        }
    }

    static void Menu()
    {
        Text("Title", "Painter Flamingo", 960, 900);
        Text("Classic", "Classic", 960, 600);
        Text("Drawing", "Drawing", 960, 500);
        Text("Quit", "Quit", 960, 400);
        // The host finds the menu and music scripts by the names Menu and Music, so renaming
        // either breaks the click and volume commands.
        Make("Menu", 0, 0).AddComponent<MainMenu>();
        GameObject music = Make("Music", 0, 0);
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicPlayer>().musicArr = new[] { new AudioClip("menu-theme-1", 3), new AudioClip("menu-theme-2", 2), new AudioClip("menu-theme-3", 2) };
    }

    static void Race()
    {
        GameObject view = Make("Main Camera", 0, 0);
        view.tag = "MainCamera";
        view.transform.localPosition = new Vector3(0, 0, -10);
        view.AddComponent<Camera>().orthographicSize = 10;
        // Disabled, so the engine sends it neither Start nor any update until something enables
        // it.
        view.AddComponent<CameraPolish>().enabled = false;
        view.AddComponent<CameraFollow>();
        StartCamera startCamera = view.AddComponent<StartCamera>();
        startCamera.goalSize = 8;
        startCamera.goalPosition = new Vector3(0, 1, -10);

        SafeImageUIManager safeImages = Make("Safe Images", 0, 0).AddComponent<SafeImageUIManager>();
        // Three hidden icons per player, mirrored from the screen edges at y 1000: player 1's at x
        // 80, 200 and 320, player 2's at 1840, 1720 and 1600.
        safeImages.player1Images = Enumerable.Range(0, 3).Select(i => Picture($"Player1Safe{i}", "safe-painting", 80 + i * 120, 1000, 0)).ToArray();
        safeImages.player2Images = Enumerable.Range(0, 3).Select(i => Picture($"Player2Safe{i}", "safe-painting", 1840 - i * 120, 1000, 0)).ToArray();

        PaintingsManager paintings = Make("Paintings", 0, 0).AddComponent<PaintingsManager>();
        string[] questions = { "A flamingo on one leg", "The house you grew up in", "Your favourite fruit", "A cat in a hat", "The sea at night", "A bicycle" };
        // Question i is paired with sprite painting-(i+1), so "A cat in a hat" gets painting-4.
        paintings.paintings = questions.Select((q, i) => new Painting { question = q, sprite = Art($"painting-{i + 1}") }).ToArray();
        paintings.firstPlayerImage = Picture("Player1Painting", "painting", 480, 540, 1).gameObject;
        paintings.secondPlayerImage = Picture("Player2Painting", "painting", 1440, 540, 1).gameObject;
        paintings.firstPlayerImage.SetActive(false);
        paintings.secondPlayerImage.SetActive(false);
        paintings.hintText = Text("Hint", "Draw this painting on paper, then drive on", 960, 120).gameObject;
        // Alpha 0 keeps the hint out of the printed view until its colour is raised.
        paintings.hintText.GetComponent<TMP_Text>().color = new Color(1, 1, 1, 0);

        GameObject countdown = Text("Countdown", "", 960, 540).gameObject;
        countdown.AddComponent<CountdownController>();
        GameObject winner = Text("Winner", "Winner!", 960, 800).gameObject;
        // Zero scale keeps the winner text out of the printed view until it is scaled up.
        winner.transform.localScale = Vector3.zero;
        GameObject result = Make("Result", 960, 540);
        // Inactive, so it and every child made under it stay out of the scene until Result is
        // activated.
        result.SetActive(false);
        Text("Back", "Press Space for the menu", 0, -450, result.transform);
        for (int p = 1; p <= 2; p++)
        {
            Text($"Player{p}Finish", $"Player {p} wins!", 0, 400, result.transform).gameObject.SetActive(false);
            for (int i = 0; i < 3; i++)
            {
                // Positions are local to Result. Player 1's question texts sit at x -400 with
                // images at -200, player 2's at 400 and 600, and rows i = 0, 1, 2 at y 200, 0 and
                // -200.
                Text($"Player{p}Question{i}", "", p * 800 - 1200, 200 - i * 200, result.transform).gameObject.SetActive(false);
                Picture($"Player{p}Question{i}Image", "", p * 800 - 1000, 200 - i * 200, 1, result.transform).gameObject.SetActive(false);
            }
        }

        GameObject paintingFirst = Prop("PaintingFirst", "painting-first", 0, 0, 1.5f, true);
        GameObject paintingSecond = Prop("PaintingSecond", "painting-second", 0, 0, 1.5f, true);
        GameObject carried = Make("CarriedArt", 0, 0);
        Draw(carried, "carried-painting", 0.5f);
        carried.AddComponent<ImageRemover>();
        // Called only after each prefab tree is complete, since Prefab removes from the scene just
        // the objects already in the tree.
        Engine.Prefab(paintingFirst);
        Engine.Prefab(paintingSecond);
        Engine.Prefab(carried);

        GameObject manager = Make("GameManager", 0, 0);
        manager.AddComponent<AudioSource>();
        GameManager game = manager.AddComponent<GameManager>();
        game.paintingPrefabFirst = paintingFirst;
        game.paintingPrefabSecond = paintingSecond;
        game.countdownTextMesh = countdown;
        game.winnerTextmesh = winner;
        game.result = result;
        game.imageManager = safeImages;
        game.winSound = new AudioClip("win", 2);
        game.countdownSound = new AudioClip("countdown", 5);

        // An empty suffix gives player 1 the axes Horizontal and Vertical; player 2 reads
        // Horizontal2 and Vertical2, the names the host's axis command sets.
        BounceEnemies first = Artist("Artist1", -1.2f, "", "PickupFirst", Player.First, carried);
        BounceEnemies second = Artist("Artist2", 1.2f, "2", "PickupSecond", Player.Second, carried);
        // Both artists must exist before each can be told about the other.
        first.otherPlayer = second;
        second.otherPlayer = first;

        // Three markers at x -0.25, 0 and 0.25 and y 5. They have no sprite, so they are left out
        // of the printed view.
        for (int i = 0; i < 3; i++) Make($"PaintingSpot{i + 1}", i * 0.25f - 0.25f, 5).tag = "PaintingSpot";
        Prop("FinishLine", "finish-line", 0, -7, 1.5f, true).tag = "FinishLine";
        GameObject safehouse = Prop("Safehouse", "safehouse", 0, -4, 1.5f, true);
        safehouse.tag = "Safehouse";
        safehouse.AddComponent<Animator>();
        safehouse.AddComponent<Auction>();

        GameObject patrolHazard = Prop("PatrolHazard", "guard", -6, 0, 0.7f, true);
        patrolHazard.tag = "Hazard";
        Patrol patrol = patrolHazard.AddComponent<Patrol>();
        patrol.speed = 2;
        patrol.startWaitTime = 1;
        // PatrolEnd is a bare marker; Patrol is given only its transform, five units above the
        // guard's start.
        patrol.to = Make("PatrolEnd", -6, 5).transform;
        patrol.bounceVector = new Vector2(1, 0);
        patrol.anim = patrolHazard.AddComponent<Animator>();
        GameObject timedHazard = Prop("TimedHazard", "laser", 6.2f, 0, 0.7f, true);
        timedHazard.tag = "Hazard";
        Timed timed = timedHazard.AddComponent<Timed>();
        timed.changeTime = 3;
        timed.anim = timedHazard.AddComponent<Animator>();
        timed.bounceVector = new Vector2(-1, 0);
        // The circle collider that Prop added.
        timed.collider2D = timedHazard.GetComponent<Collider2D>();

        GameObject bridge = Make("Bridge", 5, 4);
        bridge.AddComponent<MostController>();
        Prop("BridgeUpper", "bridge-upper", 0, 0, 1.2f, true, bridge.transform).tag = "Horni";
        Prop("BridgeLower", "bridge-lower", 0, -1.5f, 1.2f, true, bridge.transform).tag = "Dolni";
        // The bridge root has no collider, so this adds a handler to the two parts, each at a
        // local offset under the bridge at (5, 4).
        bridge.GetComponentsInChildren<Collider2D>().ToList().ForEach(part => part.gameObject.AddComponent<MostTriggerHandler>());

        ModeratorManager moderators = Make("Moderators", 960, 540).AddComponent<ModeratorManager>();
        GameObject head = Picture("ModeratorHead", "moderator", 0, 0, 1).gameObject;
        Text("Quote", "", 0, -80, head.transform);
        // The head and its Quote child are built first and then taken out of the scene together;
        // Prefab hands back the same root.
        moderators.moderatorPrefab = Engine.Prefab(head);
        moderators.quotes = new[] { "Nice brushwork!", "Is that a flamingo?", "Faster, faster!", "Art takes time." };
        moderators.minX = -800;
        moderators.maxX = 800;
        moderators.minY = -400;
        moderators.maxY = 400;
        moderators.minSpawn = 4;
        moderators.maxSpawn = 8;
    }

    static BounceEnemies Artist(string name, float x, string axes, string pickupTag, Player player, GameObject carried)
    {
        GameObject artist = Prop(name, name.ToLower(), x, 0, 0.5f, false);
        artist.tag = "Player";
        // A sorting layer other than Default makes the printed view show the artists' layer.
        artist.GetComponent<SpriteRenderer>().sortingLayerName = "Players";
        artist.AddComponent<Rigidbody2D>().drag = 1;
        artist.AddComponent<AudioSource>();
        ArtistController controller = artist.AddComponent<ArtistController>();
        controller.horizontalAxis = "Horizontal" + axes;
        controller.verticalAxis = "Vertical" + axes;
        controller.pickupTag = pickupTag;
        controller.playerNumber = player;
        controller.acceleration = 5;
        controller.steering = 3;
        controller.paintingStoredSound = new AudioClip("painting-stored", 1);
        controller.paintingPaintedSound = new AudioClip("painting-painted", 1);
        controller.paintingDroppedSound = new AudioClip("painting-dropped", 1);
        BounceEnemies bounce = artist.AddComponent<BounceEnemies>();
        bounce.bounceSound = new AudioClip("bounce", 0.5f);
        // Art sits 0.2 above the artist's centre and holds the carried-painting prefab that both
        // artists share.
        Make("Art", 0, 0.2f, artist.transform).AddComponent<ArtContainer>().imagePrefab = carried;
        return bounce;
    }

    static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        // The parent is set before the position, so x and y are local to it; with no parent they
        // are world or screen coordinates.
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    /// <summary>
    /// A blank sprite that carries only its name, which is what the printed view reports.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    static SpriteRenderer Draw(GameObject go, string sprite, float size)
    {
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = Art(sprite);
        // A square of side size, centred where the object stands when this runs; Prop passes twice
        // the radius, so radius 1.5 gives 3.
        renderer.bounds = new Bounds(go.transform.position, new Vector3(size, size));
        return renderer;
    }

    // A world object with a sprite and a circle collider.
    static GameObject Prop(string name, string sprite, float x, float y, float radius, bool trigger, Transform parent = null)
    {
        GameObject go = Make(name, x, y, parent);
        Draw(go, sprite, radius * 2);
        Collider2D collider = go.AddComponent<Collider2D>();
        collider.radius = radius;
        // Every prop is built as a trigger except the artists, which get solid colliders.
        collider.isTrigger = trigger;
        return go;
    }

    // UI objects stand at screen positions in pixels.
    static TextMeshProUGUI Text(string name, string text, float x, float y, Transform parent = null)
    {
        TextMeshProUGUI label = Make(name, x, y, parent).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    static Image Picture(string name, string sprite, float x, float y, float alpha, Transform parent = null)
    {
        Image image = Make(name, x, y, parent).AddComponent<Image>();
        image.sprite = Art(sprite);
        // White tint, so alpha alone decides whether the picture shows; 0 hides it from the
        // printed view.
        image.color = new Color(1, 1, 1, alpha);
        return image;
    }
}
