using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

//Engine and game state are static
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test at the menu as the program does, with a fixed random seed and standard error
/// (sounds, logs, gizmos) captured; tests drive the game with the program's commands.
/// </summary>
public abstract class GameTest
{
    //Fields
    protected readonly StringWriter errors = new StringWriter();

    //Methods
    protected GameTest()
    {
        Console.SetError(errors);
        UnityEngine.Random.InitState(1);
        Engine.quit = false;
        Scenes.Register();
        Engine.Load(0);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Command(command);
        }
    }

    protected static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    protected static GameObject Prefab(string name)
    {
        VeggieSpawnerController spawner = Find("Spawner").GetComponent<VeggieSpawnerController>();
        return spawner.typesOfVeggies.Append(spawner.mole).First(p => p.name == name);
    }

    //A copy of a prefab of the game scene, as the spawner makes them
    protected static GameObject Spawn(string prefab, Vector3 position)
    {
        return UnityEngine.Object.Instantiate(Prefab(prefab), position, Quaternion.identity);
    }
}
