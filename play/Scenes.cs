/*
 * Builds each loadable scene from GameObjects and the game's own components, assigning their
 * fields directly. Register maps build indices 0, 1 and 2 to Menu, Run and Barrels, and PlayerLoop
 * runs the matching builder after clearing the old scene's objects. Box makes a tagged object with
 * a BoxCollider, and Prefab turns one into a template kept out of the live objects. Label adds a
 * Text under the given name, and Button adds a Text with a clickable Button.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// What the game's scenes hold, in their plainest form, built from the real scripts and registered by build index.
public static class Scenes
{
    public static void Register()
    {
        // Assigning by key lets every Load call Register again without a duplicate-key error;
        // loading an index with no builder throws KeyNotFoundException at the scene swap.
        SceneManager.builders[0] = Menu;
        SceneManager.builders[1] = Run;
        SceneManager.builders[2] = Barrels;
    }

    static void Menu()
    {
        var highscore = new GameObject("highscore");
        var menu = highscore.AddComponent<startgameclass>();
        // The Text shares the object named highscore, which Screen prints as highscore: followed
        // by its text, the line the menu tests look for.
        menu.highscore = highscore.AddComponent<Text>();
        Button("start", "Start", menu.startGame);
        new GameObject("exit").AddComponent<ExitGame>();
    }

    static void Run()
    {
        Box("ground", "ground", new Vector3(0, 0, 0), new Vector3(20, 0.2f, 400));
        // Resting on the ground: the ground's top is at y 0.1 (0 plus half of 0.2) and the
        // player's half height is 0.5, so y 0.6, the position the tests expect.
        var player = Box("player", "Untagged", new Vector3(0, 0.6f, -42), new Vector3(0.5f, 1, 0.5f));
        var game = player.AddComponent<NewBehaviourScript>();
        game.rb = player.AddComponent<Rigidbody>();
        player.AddComponent<Animator>();
        game.p = player.AddComponent<ParticleSystem>();
        game.mainmusic = player.AddComponent<AudioSource>();
        game.jump = player.AddComponent<AudioSource>();
        game.teliport = player.AddComponent<AudioSource>();
        game.crash = player.AddComponent<AudioSource>();
        game.pointCollectionSound = player.AddComponent<AudioSource>();
        game.ScoreText = Label("ScoreText", "");
        game.startTimer = Label("startTimer", "");
        game.sec = Label("sec", "0");
        var level = new GameObject("level").AddComponent<restrtLev>();
        game.btn = Button("retry", "Retry", level.re);
        game.retry = game.btn.GetComponent<Text>();
        game.btn2 = Button("menu", "Menu", level.goback);
        game.menu = game.btn2.GetComponent<Text>();
        game.btn3 = Button("respawn", "Respawn", game.respawnBtnClicked);
        game.respawn = game.btn3.GetComponent<Text>();
        game.pauseBtn = Button("pause", "PausE", game.continuePlay);
        game.pause = game.pauseText = game.pauseBtn.GetComponent<Text>();
        new GameObject("EventSystem").AddComponent<EventSystem>();
        new GameObject("camera").AddComponent<cammove>().rb = game.rb;

        Quaternion turned = Quaternion.Euler(0, 180, 0), sideways = Quaternion.Euler(0, -90, 0);
        var obstacle = new Vector3(0.8f, 0.8f, 0.8f);
        var spawner = new GameObject("spawner").AddComponent<randoemgenobs>();
        spawner.go = new[]
        {
            Prefab<movedown>("box", turned, obstacle), Prefab<duckmove>("duck1", sideways, obstacle),
            Prefab<duckmove>("duck2", sideways, obstacle), Prefab<movedown>("jumper", turned, obstacle),
        };
        spawner.pillers = Prefab<movedown>("pillars", turned, new Vector3(1, 30, 1));
        spawner.collector = Prefab<movedown>("collector", turned, new Vector3(0.5f, 0.5f, 0.5f));

        var catcher = Box("catcher", "Untagged", new Vector3(0, 1, -50), new Vector3(10, 1, 1));
        catcher.AddComponent<oncollidetoDelete>();
        // The Rigidbody is what lets it collide: StepPhysics only tests pairs with a body in them,
        // and the obstacle copies have none. Gravity off keeps it at z -50, behind the player.
        catcher.AddComponent<Rigidbody>().useGravity = false;
    }

    static void Barrels()
    {
        Box("ground", "ground", new Vector3(0, 0, 0), new Vector3(60, 0.2f, 10));
        var player = Box("player", "Player", new Vector3(0, 0.6f, 0), new Vector3(0.5f, 1, 0.5f));
        player.AddComponent<JumpPlayer>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<Animator>();
        new GameObject("spawner").AddComponent<SpawnBarrels>().obs = new[] { 1.5f, 1.6f, 1.7f }
            .Select(size => Prefab<Bmove>("obs", Quaternion.identity, new Vector3(size, size, size))).ToArray();

        var level = new GameObject("level").AddComponent<restrtLev>();
        level.btnsound = level.gameObject.AddComponent<AudioSource>();
        level.btnsound.Play();
        Button("retry", "Retry", level.re);
        Button("menu", "Menu", level.goback);
        level.pause = Button("pause", "PausE", level.continuePlay).GetComponent<Text>();
    }

    static GameObject Box(string name, string tag, Vector3 position, Vector3 scale)
    {
        var box = new GameObject(name) { tag = tag };
        box.transform.position = position;
        box.transform.localScale = scale;
        box.AddComponent<BoxCollider>();
        return box;
    }

    static GameObject Prefab<T>(string tag, Quaternion rotation, Vector3 scale) where T : MonoBehaviour, new()
    {
        // The tag doubles as the name; the origin position is replaced by whatever position
        // Instantiate is given.
        var prefab = Box(tag, tag, default, scale);
        prefab.transform.rotation = rotation;
        prefab.AddComponent<T>();
        // Out of PlayerLoop.objects the template's scripts never run, it takes no part in physics
        // and Find can't see it; Instantiate's copies join the list through the GameObject
        // constructor.
        PlayerLoop.objects.Remove(prefab);
        return prefab;
    }

    static Text Label(string name, string text)
    {
        var label = new GameObject(name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Button(string name, string text, Action onClick)
    {
        var button = Label(name, text).gameObject.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }
}
