// The host's part: Unity's scene files are not written; the boot scene and GameScene are built here in code.
// The serialized numbers are the scene's data, chosen for a fair run (see the README).
using System.Reflection;
using GiantRun;
using UnityEngine;

/// <summary>
/// Builds the two scenes in code: it creates game objects, adds components and fills their
/// serialized fields through Set, which writes a field by name with reflection. BuildBootScene
/// makes the single manager object, and its kSceneManager is handed the kAdvManager beside it.
/// BuildGameScene makes the camera, the collider boxes, the path, the player and the giant. It then
/// makes the GameController and wires it to those three and to two prefabs. Solid, Prefab and Model
/// are the shared builders it uses.
/// </summary>
public static class Scenes
{
    // One object: kSceneManager.DefaultScene destroys every object whose name differs from its own.
    public static void BuildBootScene()
    {
        GameObject manager = new GameObject("kSceneManager");
        kAdvManager advManager = manager.AddComponent<kAdvManager>();
        Set(advManager, "_kTrackingID", "UA-00000000-1");
        // The leading and trailing spaces in these strings belong to the data and must stay.
        Set(advManager, "_kGameTitle", "Giant Run ");
        Set(advManager, "_kHashTag", "GiantRun");
        Set(advManager, "_twitter1", "I ran ");
        Set(advManager, "_pointUnit", "m");
        Set(advManager, "_twitter2", " away from the giant! ");
        Set(manager.AddComponent<kSceneManager>(), "_advManager", advManager);
    }

    // Path, player and giant come before the GameController, so that their Start runs first.
    public static void BuildGameScene()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0.6f, 1.4f, -1.2f);

        // With the collider's center left at zero, this box spans y 0.56 ± 0.05, so its top is at
        // 0.61, the height at which the stick man and giant models are placed.
        GameObject planePath = Solid("PlanePath", new Vector3(0, 0.56f, 10), new Vector3(4, 0.1f, 40));
        Solid("PlaneMax", new Vector3(0, -1, 10), new Vector3(40, 0.1f, 60));

        GameObject diamond = Solid("Diamond", new Vector3(0, 0.75f, 0), new Vector3(0.2f, 0.2f, 0.2f));
        // Solid's BoxCollider is what collider returns; as a trigger, the diamond reports overlaps
        // rather than blocking.
        diamond.collider.isTrigger = true;

        PathController path = new GameObject("Path").AddComponent<PathController>();
        Set(path, "_prefabBridge", Prefab("Bridge", -90));
        Set(path, "_prefabBridgeBroken", Prefab("BridgeBroken", -90));
        Set(path, "_prefabGrass", Prefab("Grass", 0));
        Set(path, "_prefabTree1", Prefab("Tree1", 0));
        Set(path, "_prefabTree2", Prefab("Tree2", 0));
        Set(path, "_prefabTree3", Prefab("Tree3", 0));
        Set(path, "_prefabObs1", Prefab("Slide", 0));
        // The clip is added before the prefab is stored, so any copy made from it carries an
        // Animation with that clip.
        GameObject rolling = Prefab("Rolling", 0);
        rolling.AddComponent<Animation>().AddClip("Obs_Rolling");
        Set(path, "_prefabObs2", rolling);
        GameObject box = Prefab("Box", -90);
        MeshFilter boxMesh = box.AddComponent<MeshFilter>();
        boxMesh.center = new Vector3(0, 0, 0.025f);
        boxMesh.size = new Vector3(0.08f, 0.08f, 0.05f);
        Set(path, "_prefabObs3", box);
        Set(path, "_prefabRock1", Prefab("Rock", 0));
        Set(path, "_diamond", diamond);
        Set(path, "_dObstacle", 4f);

        PlayerController player = new GameObject("Player").AddComponent<PlayerController>();
        // These clip names must match what the controllers play, since Animation.Play logs an
        // error and returns false for a name it does not hold.
        GameObject stickMan = Model("StickMan", player.transform, new Vector3(0, 0.61f, 1.5f), "StickMan_Run", "StickMan_Jump", "StickMan_Beatup");
        stickMan.AddComponent<Rigidbody>();
        BoxCollider body = stickMan.AddComponent<BoxCollider>();
        body.center = new Vector3(0, 0.1f, 0);
        body.size = new Vector3(0.1f, 0.2f, 0.2f);
        PlayerCollider playerCollider = stickMan.AddComponent<PlayerCollider>();
        Set(player, "_playerModel", stickMan);
        Set(player, "_minVelocity", 0f);
        Set(player, "_maxVelocity", 1.5f);
        Set(player, "_PlanePath", planePath);
        Set(player, "_dVelocity", 1f);

        EnemyController enemy = new GameObject("Giant").AddComponent<EnemyController>();
        // The giant's model sits 2 units behind the stick man in z (−0.5 against 1.5), at the same
        // height.
        Set(enemy, "_enemyModel", Model("GiantModel", enemy.transform, new Vector3(0, 0.61f, -0.5f), "Giant_IDE", "Giant_Run", "Giant_Beat"));

        GameController gameController = new GameObject("GameController").AddComponent<GameController>();
        Set(player, "_gameCTRL", gameController);
        Set(playerCollider, "_gameCTRL", gameController);
        Set(gameController, "_player", player);
        Set(gameController, "_enemy", enemy);
        Set(gameController, "_paths", path);
        Set(gameController, "_startVelocity", 1f);
        // GameObject.Prefab is used directly here, so unlike the path prefabs these two get no
        // rotation.
        GameObject gameOver = GameObject.Prefab("GameOver");
        kRotationAnimationTexture sign = gameOver.AddComponent<kRotationAnimationTexture>();
        Set(sign, "_filename", "Games/Images/GameOver");
        Set(sign, "_duration", 1f);
        Set(sign, "_maxAngle", 20f);
        Set(gameController, "_prefabGameOver", gameOver);
        GameObject countdown = GameObject.Prefab("CountDown");
        countdown.AddComponent<kCountDownAnimation>();
        Set(gameController, "_prefabCountdown", countdown);
    }

    // A solid box whose top or bottom the scene places; no model.
    private static GameObject Solid(string name, Vector3 position, Vector3 size)
    {
        GameObject obj = new GameObject(name);
        obj.transform.position = position;
        obj.AddComponent<BoxCollider>().size = size;
        return obj;
    }

    // A placeholder model, turned about X as its imported model is.
    private static GameObject Prefab(string name, float turnX)
    {
        // Only X is set, so this is a plain turn of turnX degrees about X; a turnX of 0 gives the
        // identity.
        GameObject prefab = GameObject.Prefab(name);
        prefab.transform.rotation = Quaternion.Euler(new Vector3(turnX, 0, 0));
        return prefab;
    }

    private static GameObject Model(string name, Transform parent, Vector3 position, params string[] states)
    {
        GameObject model = new GameObject(name);
        model.transform.parent = parent;
        model.transform.position = position;
        Animation animation = model.AddComponent<Animation>();
        foreach (string state in states) { animation.AddClip(state); }
        return model;
    }

    /// <summary>
    /// Finds the field on the target's runtime type, public or not, but not a private field
    /// declared on a base class. A wrong name makes GetField return null, so SetValue throws, and a
    /// value of the wrong type also throws.
    /// </summary>
    private static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }
}
