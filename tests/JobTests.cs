/*
 * Plays the game end to end through the Play base class. Each test gets to the level from the menu
 * or with StartGame, drives input and waiting with Do commands, and checks both the text that
 * "look" returns and components found by name or read from the static Player fields. Waits move
 * game time on, so the checks pin exact positions, counts and timings. Ammo reads "loaded |
 * reserve" throughout, so "30 | 60" is a full AK magazine with 60 rounds in reserve.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test for each job of the game, played from the menu.
public class JobTests : Play
{
    [Fact]
    public void Menu_rains_ammo_and_start_fades_into_the_level()
    {
        // After 33 s the menu has dropped exactly 60 ammo props, all with x between -2 and 2; a
        // second later the count is still 60, so the rain ends there.
        Do("wait 33");
        var props = All("AmmoProp(Clone)");
        Assert.Equal(60, props.Length);
        Assert.All(props, p => Assert.InRange(p.transform.position.x, -2f, 2f));
        Do("wait 1");
        Assert.Equal(60, All("AmmoProp(Clone)").Length);

        // Start is clicked a second time during the fade: 2 s after the first click the screen is
        // fully black while the scene is still Menu, and 0.3 s later FirstScene is loaded.
        Do("click StartButton nextlevel", "wait 1", "click StartButton nextlevel", "wait 1");
        string look = Do("look");
        Assert.Contains("scene Menu", look);
        Assert.Contains("image FadeCanvas/BlackScreen alpha 1.0", look);
        Do("wait 0.3");
        Assert.Contains("scene FirstScene", Do("look"));
        // The level fades back in: 2.2 s after loading, the black screen is gone and the HUD shows
        // the first wave.
        Do("wait 2.2");
        look = Do("look");
        Assert.Contains("text HUD/WaveCounter \"Wave: 1\"", look);
        Assert.DoesNotContain("BlackScreen", look);
    }

    [Fact]
    public void Walk_and_jump()
    {
        StartGame();
        // Holding D for 20 moves the player 2 units right, 0.1 for each, and holding A for 5 below
        // brings it back 0.5 to 1.5; the camera and the "You" label follow, and "(2.00, 2.00)" is
        // the x, y form that Vector3.ToString gives.
        Do("hold D 20");
        Assert.Equal(2f, At("MainCharacter").x, 3);
        Assert.Equal(0f, Find("MainCharacter").transform.eulerAngles.y, 1);
        Assert.Equal(2f, At("Main Camera").x, 3);
        Assert.Contains("text WorldLabels/PlayerLabel \"You\" at (2.00, 2.00)", Do("look"));
        // After the walk the hills sit further right than the trees, and the trees right of 0.
        Assert.True(At("Hills").x > At("Trees").x && At("Trees").x > 0);

        Do("hold A 5");
        Assert.Equal(1.5f, At("MainCharacter").x, 3);
        // Facing left shows as a y rotation of 180, facing right as 0.
        Assert.Equal(180f, Find("MainCharacter").transform.eulerAngles.y, 0);

        var anim = Find("MainCharacter").GetComponent<Animator>();
        // A jump lifts the player above 1.5 with Jump set within 0.3 s; the second W, pressed in
        // the air, must not lift it again, since 0.7 s later it stands on the ground at y = 1 with
        // Jump cleared.
        Do("hold W", "wait 0.3");
        Assert.True(At("MainCharacter").y > 1.5f);
        Assert.True(anim.GetBool("Jump"));
        Do("hold W", "wait 0.7");
        Assert.Equal(1f, At("MainCharacter").y, 3);
        Assert.False(anim.GetBool("Jump"));
    }

    [Fact]
    public void Kick_takes_20_at_most_once_each_half_second()
    {
        StartGame();
        Do("hold A");
        var enemy = Find("Speedster(Clone)");
        // Reassigns enemy on each call so the check follows whichever Speedster(Clone) exists now;
        // in front means x between -1.5 and -0.3, left of the player, who faces left after holding
        // A.
        bool InFront() => (enemy = Find("Speedster(Clone)")) != null && enemy.transform.position.x > -1.5f && enemy.transform.position.x < -0.3f;
        WaitFor(InFront);
        var ai = enemy.GetComponent<AI>();
        Do("hold Mouse0");
        // The first kick takes 100 to 80; kicks held within the next half second do nothing, and
        // after 0.5 s the next one takes it to 60.
        Assert.Equal(80, ai.hp);
        Do("hold Mouse0 5");
        Assert.Equal(80, ai.hp);
        Do("wait 0.5");
        WaitFor(InFront);
        Do("hold Mouse0");
        Assert.Equal(60, ai.hp);
        Do("wait 0.4");
        // The Kick bool is cleared again 0.4 s after the kick.
        Assert.False(Find("MainCharacter").GetComponent<Animator>().GetBool("Kick"));
    }

    [Fact]
    public void Weapons_draw_fire_and_reload()
    {
        StartGame();
        Do("hold 1");
        Assert.True(Find("UZI").GetComponent<SpriteRenderer>().enabled);
        // Key 1 shows the UZI at 50 | 100 and key 2 the AK at 30 | 60; switching hides the other
        // weapon's sprite.
        Assert.Contains("\"50 | 100\"", Do("look"));
        Do("hold 2");
        Assert.False(Find("UZI").GetComponent<SpriteRenderer>().enabled);
        Assert.True(Find("AK").GetComponent<SpriteRenderer>().enabled);
        Assert.Contains("\"30 | 60\"", Do("look"));

        // Firing right gives the bullet a positive x velocity and a tag naming the weapon, and the
        // Fire sprite shows for less than 0.2 s.
        Aim(At("MainCharacter") + new Vector3(5, 0, 0));
        Do("hold Mouse0");
        var shot = Find("BulletAK(Clone)");
        Assert.Equal("AK", shot.tag);
        Assert.True(shot.GetComponent<Rigidbody2D>().velocity.x > 0);
        Assert.Contains("sprite MainCharacter/AK/Fire", Do("look"));
        Do("wait 0.2");
        Assert.DoesNotContain("Fire", Do("look"));
        // Holding fire for 25 more spends only 2 more rounds, 30 to 27 in all, so the AK's rate of
        // fire is limited.
        Do("hold Mouse0 25");
        Assert.Contains("\"27 | 60\"", Do("look"));

        // A reload takes 2 s: at 1.9 s nothing has changed, and at 2.0 s the 3 spent rounds come
        // out of the reserve, 60 to 57.
        Do("hold R", "wait 1.9");
        Assert.Contains("\"27 | 60\"", Do("look"));
        Do("wait 0.1");
        Assert.Contains("\"30 | 57\"", Do("look"));

        // Reloading the RPG on key 3 puts a rocket object under it and shows 1 | 2; firing turns
        // that rocket into a Dynamic body and leaves 0 | 2.
        Do("wait 1.5", "hold 3", "hold R", "wait 2");
        Assert.False(Find("AK").GetComponent<SpriteRenderer>().enabled);
        Assert.NotNull(Find("RPG").transform.Find("RPGRocket 1(Clone)"));
        Assert.Contains("\"1 | 2\"", Do("look"));
        Do("hold Mouse0");
        Assert.Equal(RigidbodyType2D.Dynamic, Find("RPGRocket 1(Clone)").GetComponent<Rigidbody2D>().bodyType);
        Assert.Contains("\"0 | 2\"", Do("look"));

        // Z puts the weapon away: no ammo text and no RPG sprite.
        Do("hold Z");
        Assert.DoesNotContain(" | ", Do("look"));
        Assert.False(Find("RPG").GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void Bullets_hurt_by_weapon_and_the_rocket_explodes()
    {
        StartGame();
        GoThrough(16);
        var goat = Find("GoatBoss").GetComponent<GoatBoss>();
        Aim(At("GoatBoss"));
        Do("hold 1", "hold Mouse0", "wait 0.6");
        // From 1490 the AK hit costs 25, to 1465, and the rocket's blast below costs 200 more, to
        // 1265.
        Assert.Equal(1490, goat.hp);
        Assert.Contains("bar GoatBoss/HPBar/Fill 0.99", Do("look"));
        Do("hold 2", "hold Mouse0", "wait 0.6");
        Assert.Equal(1465, goat.hp);
        // A second reload of the loaded RPG loads no second rocket.
        Do("hold 3", "hold R", "wait 2", "hold R", "wait 2");
        Aim(At("GoatBoss"));
        Do("hold Mouse0");
        WaitFor(() => Find("Explosion(Clone)") != null, 1);
        Assert.Equal(1265, goat.hp);
        var blast = Find("Explosion(Clone)");
        Assert.True(blast.GetComponent<SpriteRenderer>().enabled);
        Assert.True(blast.GetComponent<AudioSource>().isPlaying);
        // After 0.5 s the blast sprite is hidden while its sound is only partly faded; 1.5 s after
        // the blast, the explosion and every rocket object are gone.
        Do("wait 0.5");
        Assert.False(blast.GetComponent<SpriteRenderer>().enabled);
        Assert.InRange(blast.GetComponent<AudioSource>().volume, 0.1f, 0.9f);
        Do("wait 1");
        Assert.Null(Find("Explosion(Clone)"));
        Assert.Empty(All("RPGRocket 1(Clone)"));
    }

    [Fact]
    public void Waves_come_and_the_boss_drops_in_after_the_fourth()
    {
        StartGame();
        // Hax is clicked at the start and again whenever health drops below 1000, since it sets
        // health to 9999; key 1 picks the UZI, whose loaded count the loop reads as Player.ammo[0]
        // to know when to reload.
        Do("click HaxButton Hax", "hold 1");
        var seen = new List<string>();
        var kinds = new List<string>();
        WaitFor(() =>
        {
            // Each pass records the wave text when it changes and each new kind of live enemy,
            // naming an enemy by its parent's name where it has a parent.
            string wave = Find("WaveCounter").GetComponent<Text>().text;
            if (seen.LastOrDefault() != wave) seen.Add(wave);
            var enemies = Engine.Live().Where(o => o.tag == "Enemy" && o.GetComponent<AI>().hp > 0).ToList();
            kinds.AddRange(enemies.Select(e => e.transform.parent == null ? e.name : e.transform.parent.name).Where(n => !kinds.Contains(n)));
            // Shoots only at the enemy nearest x = 0, and only when it is within 30 units; the
            // loop ends once a GoatBoss(Clone) exists.
            var target = enemies.OrderBy(o => Math.Abs(o.transform.position.x)).FirstOrDefault();
            if (target != null && Math.Abs(target.transform.position.x) < 30)
            {
                Aim(target.transform.position);
                Do("hold Mouse0 6");
            }
            if (Player.ammo[0] == 0) Do("hold R", "wait 2");
            if (Player.Health < 1000) Do("click HaxButton Hax");
            return Find("GoatBoss(Clone)") != null;
        }, 300);
        // Exactly four waves show before the boss, in order, and the three kinds of enemy first
        // appear in this order.
        Assert.Equal(new[] { "Wave: 1", "Wave: 2", "Wave: 3", "Wave: 4" }, seen);
        Assert.Equal(new[] { "Desperado(Clone)", "Speedster(Clone)", "UFO(Clone)" }, kinds);
        Assert.Equal(0f, At("GoatBoss(Clone)").x, 1);
        Assert.True(Find("Spawner1").GetComponent<Spawn>().dropspeed < 3);
    }

    [Fact]
    public void Enemies_walk_at_the_player_and_die()
    {
        StartGame();
        // The Speedster covers more than 4 units in 1.5 s walking right, which shows as a y
        // rotation of 180, while the Desperado faces 0.
        var enemy = WaitForObject("Speedster(Clone)");
        Do("wait 0.1");
        float x = enemy.transform.position.x;
        Do("wait 1.5");
        Assert.True(enemy.transform.position.x > x + 4);
        Assert.Equal(180f, enemy.transform.eulerAngles.y, 0);
        Assert.Equal("walk2", enemy.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(0f, Find("Desperado(Clone)").transform.eulerAngles.y, 0);

        WaitFor(() => enemy.transform.position.x > -6);
        var ai = enemy.GetComponent<AI>();
        Do("hold 1");
        Aim(enemy.transform.position);
        Do("hold Mouse0", "wait 0.5");
        // One UZI hit leaves the Speedster's bar at 0.90.
        Assert.Contains("bar Speedster(Clone)/HPBar/Fill 0.90", Do("look"));
        // Once it is dead its collider is off within 0.1 s, the Waves count of alive enemies
        // matches the live AIs with hp above 0, and about 2 s later the object is destroyed; enemy
        // == null relies on a destroyed object comparing equal to null.
        ShootAt(ai);
        Do("wait 0.1");
        Assert.False(enemy.GetComponent<BoxCollider2D>().enabled);
        Do("wait 1");
        var waves = Find("_GM").GetComponent<Waves>();
        Assert.Equal(Engine.Live().Count(o => o.GetComponent<AI>() != null && o.GetComponent<AI>().hp > 0), waves.alive);
        Do("wait 1");
        Assert.True(enemy == null);
    }

    [Fact]
    public void Hazards_hurt_shoot_patrol_and_blink()
    {
        StartGame();
        // The lamp blinks, and the glow is off 0.02 s after each switch, whether on or off.
        var lamp = Find("Lamp").GetComponent<SpriteRenderer>();
        WaitFor(() => !lamp.enabled, 2);
        Do("wait 0.02");
        Assert.False(Find("Glow").GetComponent<SpriteRenderer>().enabled);
        WaitFor(() => lamp.enabled, 1);
        Do("wait 0.02");
        Assert.False(Find("Glow").GetComponent<SpriteRenderer>().enabled);

        // Standing at -7.5 costs 5 once; another second there costs nothing, but stepping away to
        // -6.5 and back costs 5 again, 95 to 90.
        WalkTo(-7.5f);
        Assert.Equal(95, Player.Health);
        Do("wait 1");
        Assert.Equal(95, Player.Health);
        WalkTo(-6.5f);
        WalkTo(-7.5f);
        Assert.Equal(90, Player.Health);

        WalkTo(-12.5f);
        Do("wait 1");
        // Near the turret at -12.5, 4 to 6 of its bullets exist one second later.
        Assert.InRange(All("TurretBullet(Clone)").Length, 4, 6);

        // The first enemy to come hurts once, then not again for 1.5 s.
        float health = Player.Health;
        WaitFor(() => Player.Health < health);
        Assert.Equal(health - 10, Player.Health);
        health = Player.Health;
        // 1.44 s stays short of the 1.5 s pause, so there is no second hit yet; the next comes
        // within 3 s.
        Do("wait 1.44");
        Assert.Equal(health, Player.Health);
        WaitFor(() => Player.Health < health, 3);

        Do("click HaxButton Hax");
        WalkTo(-10);
        Do("wait 2.1");
        Assert.Empty(All("TurretBullet(Clone)"));

        // The Soldier patrols between x = 36 and x = 30, reaching each end within 4, and walks
        // with its Walking bool set.
        var soldier = Find("Soldier");
        WaitFor(() => soldier.transform.position.x == 36, 4);
        WaitFor(() => soldier.transform.position.x == 30, 4);
        WaitFor(() => soldier.transform.position.x == 36, 4);
        Assert.True(soldier.GetComponent<Animator>().GetBool("Walking"));
    }

    [Fact]
    public void Pickups_add_ammo_and_heal()
    {
        StartGame();
        // maxammo is copied first so that the gain can be found: exactly one weapon's reserve
        // rises, by 70, 60 or 3 for index 0, 1 or 2, and the test finds which from the change
        // rather than assuming one.
        float[] before = (float[])Player.maxammo.Clone();
        WalkTo(-3.5f);
        var gained = Player.maxammo.Select((a, i) => a - before[i]).ToArray();
        Assert.Single(gained, g => g != 0);
        int weapon = Array.FindIndex(gained, g => g != 0);
        Assert.Equal(new[] { 70f, 60f, 3f }[weapon], gained[weapon]);
        Do("wait 0.1");
        Assert.Null(Find("AmmoBox"));

        // The hazard at -7.5 takes 5 and the medkit at -10.5 heals back to 100; the ammo box and
        // the medkit are both gone 0.1 s after pickup.
        WalkTo(-7.5f);
        Assert.Equal(95, Player.Health);
        WalkTo(-10.5f);
        Assert.Equal(100, Player.Health);
        Do("wait 0.1");
        Assert.Null(Find("Medkit"));
    }

    [Fact]
    public void Health_shows_on_the_bar_and_death_returns_to_the_menu()
    {
        StartGame();
        WalkTo(-7.5f);
        // The HUD bar shows health as a fraction: 95 gives 0.95.
        Assert.Contains("bar HUD/HPBar/Fill 0.95", Do("look"));
        GoThrough(16);
        // Holding D for 100 after GoThrough(16) ends with health 0, the player's collider off and
        // the death screen's image only partly faded in.
        Do("hold D 100");
        Assert.Equal(0, Player.Health);
        Assert.False(Find("MainCharacter").GetComponent<BoxCollider2D>().enabled);
        // The death screen fades in over about a second.
        Assert.InRange(Find("YouDied").transform.Find("Image").GetComponent<CanvasRenderer>().GetAlpha(), 0.1f, 0.5f);
        // The "you died" text shows 1 s later, and the menu is back 1.6 s after that.
        Do("wait 1");
        Assert.Contains("text YouDied/Text \"you died\"", Do("look"));
        Do("wait 1.6");
        Assert.Contains("scene Menu", Do("look"));
    }

    [Fact]
    public void Inventory_shows_the_items_and_uses_medkits()
    {
        StartGame();
        // The inventory stays hidden until B, and while it is hidden its buttons take no clicks;
        // it starts with 2 medkits, and the HUD shows $100.
        Assert.DoesNotContain("InventoryCanvas", Do("look"));
        Assert.Contains("takes no clicks", Do("click InventoryCanvas UseMed"));
        Do("hold B");
        string look = Do("look");
        Assert.Contains("image InventoryCanvas/Slot1/MedkitIcon", look);
        Assert.Contains("text InventoryCanvas/Slot1/MedkitIcon/Amount \"2\"", look);
        Assert.Contains("text HUD/Money \"$100\"", look);
        Do("hold B");
        Assert.DoesNotContain("InventoryCanvas", Do("look"));

        WalkTo(-7.5f);
        // A medkit used at 95 heals to 100; with one left the Amount text goes, and using the last
        // one removes the icon and leaves items[2] at 0.
        Do("hold B", "click InventoryCanvas UseMed", "wait 0.1");
        Assert.Equal(100, Player.Health);
        look = Do("look");
        Assert.Contains("image InventoryCanvas/Slot1/MedkitIcon", look);
        Assert.DoesNotContain("Amount", look);
        Do("click InventoryCanvas UseMed", "wait 0.1");
        Assert.DoesNotContain("MedkitIcon", Do("look"));
        Assert.Equal(0, Find("InventoryCanvas").GetComponent<Inventory>().items[2]);
    }

    [Fact]
    public void Talking_to_the_merchant_and_the_quest_character()
    {
        StartGame();
        // At x = 5 the prompt shows; 0.04 s after E only "Hell" has been typed, a click shows the
        // whole line, and a click 0.2 s later closes the window.
        WalkTo(5);
        Assert.Contains("\"Press E to talk\"", Do("look"));
        Do("hold E", "wait 0.04");
        Assert.Contains("text DialogWindow/DialogText \"Hell\"", Do("look"));
        Do("hold Mouse0");
        Assert.Contains("\"Hello, stranger.\"", Do("look"));
        Do("wait 0.2", "hold Mouse0");
        Assert.DoesNotContain("DialogWindow", Do("look"));

        // The quest character at 9 talks over several lines and then opens the shop; walking to
        // 12.2 closes it, and talking again gives a new line that E closes.
        WalkTo(9);
        Do("hold E", "wait 0.6", "hold Mouse0", "wait 0.2");
        Assert.Contains("\"It t", Do("look"));
        Do("wait 0.5", "hold Mouse0", "wait 0.6");
        Assert.Contains("\"Buy what you need.\"", Do("look"));
        Do("hold Mouse0");
        string look = Do("look");
        Assert.DoesNotContain("DialogWindow", look);
        Assert.Contains("image Shop/MedkitOffer", look);

        WalkTo(12.2f);
        Assert.DoesNotContain("Shop", Do("look"));
        WalkTo(9);
        Do("hold E", "wait 0.1");
        Assert.Contains("\"A go", Do("look"));
        Do("hold E");
        Assert.DoesNotContain("DialogWindow", Do("look"));
    }

    [Fact]
    public void Shop_sells_what_the_money_covers()
    {
        StartGame();
        OpenShop();
        string look = Do("look");
        // The medkit costs $15 and sits in line with Slot3; Buy 2 raises items[2] from 2 to 3,
        // takes $100 to $85 and plays the shop's sound.
        Assert.Contains("text Shop/MedkitOffer/Cost \"$15\"", look);
        Assert.Equal(At("Slot3").x, At("MedkitOffer").x);
        Do("click Shop Buy 2", "wait 0.1");
        var inventory = Find("InventoryCanvas").GetComponent<Inventory>();
        Assert.Equal(3, inventory.items[2]);
        Assert.Contains("text HUD/Money \"$85\"", Do("look"));
        Assert.True(Find("Shop").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void Doors_lead_into_rooms_and_back()
    {
        StartGame();
        WalkTo(12.5f);
        Assert.Contains("\"Press E to enter\"", Do("look"));
        // Entering plays Fade and moves the player only later: at 0.5 s it is still at 12.5, and
        // at 1.1 s it is in House1 at x = 100 with Fade1 playing; leaving puts it at 13, not back
        // at 12.5.
        Do("hold E", "wait 0.5");
        Assert.Contains("animation HUD/BlackImage Fade", Do("look"));
        Assert.Equal(12.5f, At("MainCharacter").x, 2);
        Do("wait 0.6");
        string look = Do("look");
        Assert.Contains("camera House1", look);
        Assert.Contains("animation HUD/BlackImage Fade1", look);
        Assert.Contains("\"Press E to enter\"", look);
        Assert.Equal(100f, At("MainCharacter").x, 2);
        Do("hold E", "wait 1.1");
        Assert.Contains("camera Main Camera", Do("look"));
        Assert.Equal(13f, At("MainCharacter").x, 2);

        WalkTo(18.5f);
        // The locked door leaves the player at 18.5 until Unlock is clicked; after that, House2
        // puts it at x = 150.
        Assert.Contains("\"Locked\"", Do("look"));
        Do("hold E", "wait 1.1");
        Assert.Equal(18.5f, At("MainCharacter").x, 2);
        Do("click House2Door Unlock", "hold E", "wait 1.1");
        Assert.Contains("camera House2", Do("look"));
        Assert.Equal(150f, At("MainCharacter").x, 2);
    }

    [Fact]
    public void Goat_boss_lobs_grenades_then_charges()
    {
        StartGame();
        Do("click HaxButton Hax");
        GoThrough(16);
        var goat = Find("GoatBoss").GetComponent<GoatBoss>();
        Assert.True(goat.enabled);
        Do("wait 0.2");
        Assert.Equal("walk2", goat.GetComponent<SpriteRenderer>().sprite.name);

        // Standing where grenades land, the player takes a blast 2.5 s after its throw.
        WalkTo(200.5f);
        var thrown = new Dictionary<GameObject, float>();
        // Records the time each grenade is first seen; || true keeps All from stopping at a
        // grenade that is already recorded, so every grenade is visited and the call is always
        // true.
        bool Watch() => All("Grenade(Clone)").All(g => thrown.TryAdd(g, Time.time) || true);
        WaitFor(() => Watch() && thrown.Count > 0, 6);
        Assert.Contains("sprite GoatBoss shoot", Do("look"));
        Assert.True(At("GoatBoss").x < 205);
        float health = Player.Health;
        WaitFor(() => Watch() && Player.Health < health, 10);
        // Each blast takes 50, so the loss is a multiple of 50; the grenade whose explosion shows
        // went off 2.5 s after it was first seen, to one decimal place.
        Assert.Equal(0, (health - Player.Health) % 50);
        var blast = thrown.Keys.Single(g => g != null && g.transform.Find("Explosion").GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(2.5f, Time.time - thrown[blast], 1);

        WalkTo(196);
        // Once shot down to 50, the boss reaches hp 0 within 3 with the player dead too, the boss
        // left of the player and Boom showing.
        ShootGoatDownTo(50);
        WaitFor(() => goat.hp == 0, 3);
        Assert.Equal(0, Player.Health);
        Assert.True(At("GoatBoss").x < At("MainCharacter").x);
        Assert.True(Find("Boom").GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void Hax_fills_health_and_every_reserve()
    {
        StartGame();
        Do("click HaxButton Hax", "hold 2");
        // Hax sets health and every reserve to 9999, so the AK shows 30 | 9999.
        Assert.Equal(9999, Player.Health);
        Assert.All(Player.maxammo, a => Assert.Equal(9999, a));
        Assert.Contains("\"30 | 9999\"", Do("look"));
    }

    [Fact]
    public void Level_changer_fades_then_loads_the_level()
    {
        StartGame();
        var at = Player.transform.position;
        // Nowhere is not a registered scene, so LoadScene only logs it: after the fade the scene
        // is still FirstScene and the player has not moved. Menu then loads between 1.9 and 2.1 s
        // after its click.
        Do("click LevelChanger FadeToLevel Nowhere", "wait 2.5");
        Assert.Contains("scene FirstScene", Do("look"));
        Assert.Equal(at, Player.transform.position);
        Do("click LevelChanger FadeToLevel Menu", "wait 1.9");
        Assert.Contains("scene FirstScene", Do("look"));
        Do("wait 0.2");
        Assert.Contains("scene Menu", Do("look"));
    }
}
