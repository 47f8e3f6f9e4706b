/*
 * Runs the game's rules as whole-game scenarios. Each test gets a freshly started game from its
 * base class, clicks Start, then drives play with text commands. It checks the results through the
 * look output, component fields and object positions. Every test also ends by asserting that no
 * script threw, so a test can fail on a script error even when all its own asserts pass.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on, where they branch or refuse.
public class RuleTests : Play
{
    [Fact]
    public void Reload_takes_a_full_magazine_or_all_of_a_short_reserve()
    {
        StartGame();
        Do("hold 1");
        Aim(At("MainCharacter") + new Vector3(5, 0, 0));
        Do("hold Mouse0 160", "hold R");
        Do("hold 2");
        // After the switch, lastwpn names the weapon just left, not the one now held.
        Assert.Equal("UZI", Player.lastwpn);
        Do("wait 2");
        Assert.Contains("\"50 | 60\"", Do("look"));
        Do("hold Mouse0 160", "hold R", "wait 2");
        Assert.Contains("\"50 | 20\"", Do("look"));
        Do("hold Mouse0 160", "hold R", "wait 2");
        Assert.Contains("\"30 | 0\"", Do("look"));
        // With the reserve at 0, a further reload changes nothing.
        Do("wait 1.5", "hold R", "wait 2");
        Assert.Contains("\"30 | 0\"", Do("look"));
    }

    [Fact]
    public void Shop_fills_free_slots_and_refuses_what_the_money_does_not_cover()
    {
        StartGame();
        OpenShop();
        var inventory = Find("InventoryCanvas").GetComponent<Inventory>();
        Do("click Shop Buy 0", "wait 0.1");
        Assert.Equal("Slot2", Find("AmmoIcon").transform.parent.name);
        // Five clicks on item 1 yield only four, so items counts what was actually bought, not
        // what was clicked.
        for (int i = 0; i < 5; i++) Do("click Shop Buy 1");
        Assert.Equal(4, inventory.items[1]);
        // One purchase of item 2 adds three at once, and the $0 checked below leaves item 3
        // unbought at 0.
        Do("click Shop Buy 2", "click Shop Buy 3", "wait 0.1");
        Assert.Equal(3, inventory.items[2]);
        Assert.Equal(0, inventory.items[3]);
        Assert.Contains("text HUD/Money \"$0\"", Do("look"));
    }

    [Fact]
    public void Closing_the_dialog_while_it_types_starts_it_over_and_keeps_the_inventory_shut()
    {
        StartGame();
        Do("hold B");
        WalkTo(5);
        // B pressed while the dialog is up must not bring up the inventory.
        Do("hold E", "wait 0.1", "hold B");
        string look = Do("look");
        Assert.DoesNotContain("InventoryCanvas", look);
        Assert.Contains("text DialogWindow/DialogText \"Hello,", look);
        Do("hold E");
        Assert.DoesNotContain("DialogWindow", Do("look"));
        // After 0.04 s only four letters show, so the reopened dialog types from the start of its
        // text again rather than resuming.
        Do("hold E", "wait 0.04");
        Assert.Contains("text DialogWindow/DialogText \"Hell\"", Do("look"));
    }

    [Fact]
    public void A_locked_door_stays_shut()
    {
        StartGame();
        Do("click House1Door Lock");
        GoThrough(13);
        // The locked door leaves the player where GoThrough stopped, half a unit before the door
        // at 13, and the camera unchanged.
        Assert.Equal(12.5f, At("MainCharacter").x, 2);
        Assert.Contains("camera Main Camera", Do("look"));
        Do("click House1Door Unlock", "hold E", "wait 1.1");
        Assert.Contains("camera House1", Do("look"));
    }

    [Fact]
    public void Healing_adds_its_amount_below_the_maximum()
    {
        StartGame();
        for (int i = 0; i < 11; i++)
        {
            WalkTo(-7.5f);
            WalkTo(-6.5f);
        }
        Assert.Equal(45, Player.Health);
        Do("hold B", "click InventoryCanvas UseMed", "hold B");
        // One medkit raises 45 to 95, adding 50.
        Assert.Equal(95, Player.Health);
        for (int i = 0; i < 4; i++)
        {
            WalkTo(-7.5f);
            WalkTo(-6.5f);
        }
        WalkTo(-10.5f);
        Assert.Equal(90, Player.Health);
    }

    [Fact]
    public void A_ufo_moves_its_parent_and_falls_when_dead_and_a_rocket_explodes_on_an_enemy()
    {
        StartGame();
        Do("click HaxButton Hax", "hold 1");
        var ufo = WaitForObject("UFO(Clone)");
        Do("wait 1.6");
        float x = ufo.transform.position.x;
        Do("wait 0.5");
        // UFO(Clone) is the moving parent and must travel right by more than half a unit in half a
        // second.
        Assert.True(ufo.transform.position.x > x + 0.5f);
        var ai = ufo.transform.Find("UFO").GetComponent<AI>();
        ShootAt(ai);
        float y = ai.transform.position.y;
        Do("wait 0.5");
        Assert.True(ai.transform.position.y < y - 0.5f);
        Do("wait 1.6");
        // Unity's equality treats a destroyed object as null, so this checks that the dead UFO was
        // removed.
        Assert.True(ai == null);

        Do("hold 3", "hold R", "wait 2");
        // The rocket is aimed at the live enemy nearest x = 0.
        Aim(Engine.Live().Where(o => o.tag == "Enemy").OrderBy(o => Math.Abs(o.transform.position.x)).First().transform.position);
        Do("hold Mouse0");
        WaitFor(() => Find("Explosion(Clone)") != null, 1);
        // Some enemy must have lost at least 200 hp to the blast.
        Assert.Contains(Engine.Live(), o => o.GetComponent<AI>() is AI enemy && enemy.hp <= enemy.maxhp - 200);
        var blast = Find("Explosion(Clone)");
        Assert.True(blast.GetComponent<AudioSource>().isPlaying);
        Do("wait 0.5");
        // Half a second in, the sprite is hidden while the sound keeps fading, with its volume
        // between the bounds.
        Assert.False(blast.GetComponent<SpriteRenderer>().enabled);
        Assert.InRange(blast.GetComponent<AudioSource>().volume, 0.1f, 0.9f);
        Do("wait 1");
        Assert.True(blast == null);
    }

    [Fact]
    public void Goat_killed_in_its_charge_pays_and_exalts_the_merchant()
    {
        StartGame();
        Do("click HaxButton Hax");
        GoThrough(16);
        ShootGoatDownTo(50);
        var goat = Find("GoatBoss").GetComponent<GoatBoss>();
        // Four UZI shots take its last 40 to exactly 0.
        Assert.Equal(40, goat.hp);
        for (int i = 0; i < 4; i++)
        {
            Aim(At("GoatBoss"));
            Do("hold Mouse0", "wait 0.04");
        }
        // The wait lets the kill pay out before hp, health and money are read.
        Do("wait 1.5");
        Assert.Equal(0, goat.hp);
        Assert.True(Player.Health > 0);
        Assert.Contains("text HUD/Money \"$700\"", Do("look"));

        Do("hold Z");
        GoThrough(195);
        WalkTo(5.5f);
        Do("hold E", "wait 0.5");
        Assert.Contains("\"You killed the goat!\"", Do("look"));
        Do("hold Mouse0", "wait 0.5");
        Assert.Contains("\"1: shop, 2: leave.\"", Do("look"));
        // Choosing 1 in the merchant's dialog opens the shop, which now offers the medkit.
        Do("hold 1");
        Assert.Contains("image Shop/MedkitOffer", Do("look"));
    }
}
