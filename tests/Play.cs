using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game as a person does: the example's scenes and commands, from the menu on. A test
// fails when any script threw during it.
public abstract class Play : IDisposable
{
    static Play() => Console.SetError(TextWriter.Null);

    protected Play() => Game.Start();

    public void Dispose() => Assert.Empty(Engine.errors);

    protected static string Do(params string[] commands) => string.Concat(commands.Select(Game.Run));

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static GameObject[] All(string name) => Engine.Live().Where(o => o.name == name).ToArray();

    protected static PlayerScript Player => Find("MainCharacter").GetComponent<PlayerScript>();

    protected static Vector3 At(string name) => Find(name).transform.position;

    // Clicks Start and waits until the level is loaded.
    protected static void StartGame() => Do("click StartButton nextlevel", "wait 2.3");

    protected static void WalkTo(float x)
    {
        float dx = x - At("MainCharacter").x;
        Do($"hold {(dx > 0 ? "D" : "A")} {Math.Round(Math.Abs(dx) / 0.1)}");
    }

    // Points the mouse at a place in the world, as seen through the current camera.
    protected static void Aim(Vector3 world)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(world);
        Do(string.Format(CultureInfo.InvariantCulture, "mouse {0} {1}", p.x, p.y));
    }

    // Lets time pass until the condition holds, at most that many seconds.
    protected static void WaitFor(Func<bool> condition, float seconds = 30)
    {
        for (float t = 0; !condition(); t += 0.02f)
        {
            Assert.True(t < seconds, "waited too long");
            Do("wait 0.02");
        }
    }

    // The first object of that name to come, waited for.
    protected static GameObject WaitForObject(string name)
    {
        WaitFor(() => Find(name) != null);
        return Find(name);
    }

    // Walks through the door, that stands at x, and waits for the fade.
    protected static void GoThrough(float x)
    {
        WalkTo(x - 0.5f);
        Do("hold E", "wait 1.1");
    }

    // Goes through the quest character's three messages, whose last click opens the shop.
    protected static void OpenShop()
    {
        WalkTo(9);
        Do("hold E", "wait 0.6", "hold Mouse0", "wait 0.6", "hold Mouse0", "wait 0.6", "hold Mouse0");
    }

    // Fires the weapon held at the enemy, aiming anew, until it is dead.
    protected static void ShootAt(AI enemy) => WaitFor(() =>
    {
        Aim(enemy.transform.position);
        Do("hold Mouse0 3");
        return enemy.hp <= 0;
    }, 10);

    // Fires the UZI at the boss until its hp is under the mark: in bursts, then shot by shot.
    protected static void ShootGoatDownTo(float hp)
    {
        var goat = Find("GoatBoss").GetComponent<GoatBoss>();
        Do("hold 1");
        WaitFor(() =>
        {
            Aim(At("GoatBoss"));
            if (Player.ammo[0] == 0) Do("hold R", "wait 2");
            Do(goat.hp > hp + 120 ? "hold Mouse0 30" : "hold Mouse0", "wait 0.5");
            return goat.hp < hp;
        }, 60);
    }
}
