/*
 * Builds each scene's objects in code, wiring the components and inspector fields that the game
 * scripts read. Register puts the four builders into the engine's scene table, and Engine.Load
 * runs one of them after clearing the previous scene. The game scene keeps its trap, mole and
 * vegetable prefabs under an inactive root and hands them to the spawner. Its player, camera and
 * canvas are tied together through shared transforms, animators and UI objects. Every object goes
 * through Make, which places a child at its parent's position.
 */
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The host's part of the scenes: builds the objects that the scripts expect, with their inspector
/// fields filled in. Scene 0 is the menu, 1 the game, 2 game over, 3 the trail test.
/// </summary>
public static class Scenes
{
    //Methods

    public static void Register()
    {
        // The keys are the scene indexes used by the first command-line argument and by
        // SceneManager.LoadScene.
        Engine.scenes[0] = Menu;
        Engine.scenes[1] = Game;
        Engine.scenes[2] = GameOver;
        Engine.scenes[3] = Trail;
    }

    public static void Menu()
    {
        GameObject canvas = Make("Canvas");
        GameObject tutorial = Make("Tutorial", canvas);
        tutorial.SetActive(false);
        // The tutorial starts hidden, and the ButtonController holds a reference to it.
        canvas.AddComponent<ButtonController>().tutorial = tutorial;
    }

    public static void GameOver()
    {
        // The game-over canvas carries only a ButtonController, with no fields set.
        Make("Canvas").AddComponent<ButtonController>();
    }

    public static void Trail()
    {
        // The trail test contains only this object, one unit above the origin.
        Make("Trail", new Vector3(0, 1, 0)).AddComponent<TestTrailMovement>();
    }

    public static void Game()
    {
        //Prefabs lie under an inactive root, so they never run; their copies do
        GameObject prefabs = Make("Prefabs");
        prefabs.SetActive(false);
        GameObject trap = Make("Trap", prefabs);
        trap.tag = "Trap";
        trap.AddComponent<Collider>().isTrigger = true;
        trap.AddComponent<Animator>();
        trap.AddComponent<TrapController>();
        GameObject mole = Make("Mole", prefabs);
        mole.tag = "Mole";
        mole.AddComponent<NavMeshAgent>();
        mole.AddComponent<Collider>();
        MoleController hunter = mole.AddComponent<MoleController>();
        hunter.animator = mole.AddComponent<Animator>();
        hunter.popSound = Sound(mole, "pop");
        hunter.deathSound = Sound(mole, "death");
        // Bit masks for layer 6 (value 64), where the grounds are put below, and layer 3 (value
        // 8), the player's layer. They must stay in step with those layer assignments.
        hunter.whatIsGround = 1 << 6;
        hunter.whatIsPlayer = 1 << 3;
        hunter.walkPointRange = 10;
        hunter.timeBetweenAttacks = 2;
        hunter.sightRange = 10;
        hunter.attackRange = 2;

        //Four quadrants with their tops at y = 0, three spawn points each
        GameObject[] grounds = new GameObject[4];
        for (int i = 0; i < grounds.Length; i++)
        {
            // Quadrant signs: i = 0 gives (-1, -1), 1 gives (1, -1), 2 gives (-1, 1) and 3 gives
            // (1, 1).
            int x = i % 2 == 0 ? -1 : 1, z = i < 2 ? -1 : 1;
            // Centres lie 15 out on each axis and the boxes are 30 wide, so the four boxes tile x
            // and z from -30 to 30, meeting at zero without gap or overlap.
            grounds[i] = Make("Ground", new Vector3(15 * x, -0.5f, 15 * z));
            grounds[i].layer = 6;
            grounds[i].AddComponent<Collider>().size = new Vector3(30, 1, 30);
            GameObject points = Make("SpawnPoints", grounds[i]);
            // The same three offsets are mirrored into each quadrant, so (12, 0.5, 20) becomes
            // (-12, 0.5, -20) for i = 0. Every point lies inside its own quadrant's box.
            Make("SpawnPoint", points).transform.position = new Vector3(6 * x, 0.5f, 6 * z);
            Make("SpawnPoint", points).transform.position = new Vector3(12 * x, 0.5f, 20 * z);
            Make("SpawnPoint", points).transform.position = new Vector3(22 * x, 0.5f, 9 * z);
        }

        // Standing at y = 1 with a box height of 2 puts the player's bottom on the ground tops at
        // y = 0.
        GameObject player = Make("Player", new Vector3(0, 1, 0));
        player.layer = 3;
        Rigidbody rb = player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>().size = new Vector3(1, 2, 1);
        PlayerController controller = player.AddComponent<PlayerController>();
        controller.popSound = Sound(player, "pop");
        controller.animator = player.AddComponent<Animator>();
        // This is the Animator of the trap prefab under the inactive root, not the Animator of any
        // spawned trap.
        controller.animatorTrap = trap.GetComponent<Animator>();
        PlayerMovementController movement = player.AddComponent<PlayerMovementController>();
        movement.moveSpeed = 7;
        // One Orientation transform is shared with the camera below, and movement uses the same
        // Animator as the controller.
        movement.orientation = Make("Orientation", player).transform;
        movement.animator = controller.animator;
        movement.movementSound = Sound(player, "steps");
        GameObject model = Make("PlayerObj", player);
        Make("Crown", player).SetActive(false);

        // The camera starts 5 up and 10 behind the player's start. It is given the player's
        // transform, model, orientation and rigidbody.
        ThirdPersonCameraController view = Make("Camera", new Vector3(0, 5, -10)).AddComponent<ThirdPersonCameraController>();
        view.orientation = movement.orientation;
        view.player = player.transform;
        view.playerObj = model.transform;
        view.rb = rb;
        view.rotationSpeed = 7;

        GameObject canvas = Make("Canvas");
        TextMeshProUGUI highscore = Make("Highscore", canvas).AddComponent<TextMeshProUGUI>();
        highscore.text = "Highscore: 0";
        canvas.AddComponent<UIController>().highscore = highscore;
        // TutorialUI, HungerBar and Loading are plain children of the canvas, so Status lists them
        // among the visible UI while they stay active.
        canvas.AddComponent<ButtonController>().tutorialUI = Make("TutorialUI", canvas);
        controller.hungerUI = Make("HungerBar", canvas);
        controller.UILoading = Make("Loading", canvas);
        controller.UILoading.AddComponent<Slider>();
        // The controller gets the whole canvas object, not its UIController component.
        controller.UIController = canvas;

        VeggieSpawnerController spawner = Make("Spawner").AddComponent<VeggieSpawnerController>();
        // Five vegetables followed by the trap prefab, so the trap is the last entry, at index 5.
        spawner.typesOfVeggies = new[]
        {
            Veggie(prefabs, "Carrot", 1, 20, 10),
            Veggie(prefabs, "Chilli", 1.5f, 15, 15),
            Veggie(prefabs, "Tomato", 1, 20, 8),
            Veggie(prefabs, "DeadTomato", 0.5f, 10, 2),
            Veggie(prefabs, "GoldenCarrot", 2, 10, 5),
            trap
        };
        spawner.grounds = grounds;
        // The spawner receives the mole prefab and the four grounds, each with its SpawnPoints
        // child.
        spawner.mole = mole;
    }

    //A vegetable with children 0 Model and 1 Label, whose third child is the inactive type label
    private static GameObject Veggie(GameObject prefabs, string name, float timeForPull, float timeForDestroy, int gainedScore)
    {
        GameObject veggie = Make(name, prefabs);
        veggie.tag = "Veggie";
        veggie.AddComponent<Collider>().isTrigger = true;
        VeggieController controller = veggie.AddComponent<VeggieController>();
        // type copies the object name. For example, the Chilli gets type "Chilli", timeForPull
        // 1.5, timeForDestroy 15 and gainedScore 15.
        controller.type = name;
        controller.timeForPull = timeForPull;
        controller.timeForDestroy = timeForDestroy;
        controller.gainedScore = gainedScore;
        // Model must be made before Label, and Type after Background and Name, because child
        // indexes follow creation order.
        Make("Model", veggie);
        GameObject label = Make("Label", veggie);
        Make("Background", label);
        Make("Name", label);
        Make("Type", label).SetActive(false);
        return veggie;
    }

    private static AudioSource Sound(GameObject owner, string clip)
    {
        AudioSource source = owner.AddComponent<AudioSource>();
        // The clip carries only a name, which the engine prints when the sound plays.
        source.clip = new AudioClip { name = clip };
        return source;
    }

    private static GameObject Make(string name, Vector3 position)
    {
        // The constructor adds the object to the engine's object list, which the next Load clears.
        GameObject made = new GameObject(name);
        made.transform.position = position;
        return made;
    }

    //A child at its parent's position
    private static GameObject Make(string name, GameObject parent = null)
    {
        GameObject made = Make(name, parent == null ? new Vector3() : parent.transform.position);
        // Setting parent leaves positions alone, which is why the position is copied from the
        // parent first. A null parent leaves the object at the root.
        made.transform.parent = parent?.transform;
        return made;
    }
}
