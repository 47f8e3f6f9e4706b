// Builds the game's two scenes, "Menu" and "FirstScene", in C# with the scripts of src/, in place of
// the Unity scene files: objects named, tagged and wired the way the scripts look them up. Sprites
// and fonts are blank placeholders, texts short placeholders.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// One font object serves every label, the inventory and the shop.
    /// </summary>
    static readonly Font font = new Font { name = "font" };

    public static void Register()
    {
        // Each scene name maps to the method that builds that scene's objects.
        SceneManager.scenes["Menu"] = Menu;
        SceneManager.scenes["FirstScene"] = FirstScene;
    }

    static void Menu()
    {
        // The MainCamera tag is the one Camera.main looks for.
        Obj("Main Camera", 0, 0.8f, tag: "MainCamera").AddComponent<Camera>();
        Floor(0, 40);
        // The prop is built in full, with a body and a 0.5 by 0.3 box. Engine.Prefab then takes it
        // out of the scene, so it appears only as the copies Dropper makes from it.
        var prop = Show(Obj("AmmoProp"));
        Body(prop);
        Box(prop, 0.5f, 0.3f);
        Obj("Dropper", 0, 6).AddComponent<MainMenuDropper>().ammo = Engine.Prefab(prop);

        // StartButton is an image with a "Label" text child, and it takes clicks through the
        // GraphicRaycaster MakeCanvas gave MenuCanvas.
        var menu = MakeCanvas("MenuCanvas", true);
        Label("Title", "Shooter", menu);
        var start = Picture("StartButton", menu).gameObject;
        Label("Label", "Start", start);
        // Alpha0 turns this canvas on and keeps it across the load.
        var black = Picture("BlackScreen", MakeCanvas("FadeCanvas", false));
        black.color = Color.black;
        black.gameObject.AddComponent<Alpha0>().blackscreen = black;
        // The same black image is Alpha0's blackscreen and, as its object, StartLevel's.
        start.AddComponent<StartLevel>().blackscreen = black.gameObject;
    }

    static void FirstScene()
    {
        // Every child of "Cameras" has a Camera; a room camera is named after its house.
        var cameras = Obj("Cameras");
        // Cam tags all four cameras MainCamera. Only the first follows the player. Each room
        // camera stands near its room's x, for example House1's at 103 beside its room at 100.
        Cam("Main Camera", 0, cameras).AddComponent<CameraFollor>();
        Cam("House1", 103, cameras);
        Cam("SexDungeon", 201, cameras);
        Cam("House2", 153, cameras);
        // This floor runs from x -100 to 300, under the street, the spawners, the rooms and the
        // boss at 208.
        Floor(100, 400);
        var hills = Show(Obj("Hills", 0, 3));
        var trees = Show(Obj("Trees", 0, 2));
        // Obj sets z to 0, so the positions are set again with depth: hills at z 2, trees at 1.
        hills.transform.position = new Vector3(0, 3, 2);
        trees.transform.position = new Vector3(0, 2, 1);
        // Parallaxing gets the hills first, then the trees.
        Obj("Parallax").AddComponent<Parallaxing>().backgrounds = new[] { hills.transform, trees.transform };

        // The screen: HUD, dialog window, shop, inventory and the death screen.
        var hud = MakeCanvas("HUD", true);
        // The HP fill image sits under an "HPBar" object; ShowHP is given the player further down,
        // once it exists.
        var hpFill = Picture("Fill", Obj("HPBar", parent: hud)).gameObject.AddComponent<ShowHP>();
        var ammoText = Label("AmmoText", "", hud);
        // The ammo counter's script is the class named Update; its player and text are set further
        // down.
        var hudAmmo = ammoText.gameObject.AddComponent<Update>();
        var money = Label("Money", "", hud).gameObject.AddComponent<ShowMoney>();
        var waveText = Label("WaveCounter", "", hud);
        // Interact, DoorText and Locked start with their text disabled.
        var interact = Label("Interact", "Press E to talk", hud, false);
        var doorText = Label("DoorText", "Press E to enter", hud, false);
        Label("Locked", "Locked", hud, false);
        Picture("HaxButton", hud).gameObject.AddComponent<Haxor>();
        var fade = Picture("BlackImage", hud);
        // BlackImage is black with alpha 0, so it shows nothing at the start; its Animator is the
        // fade every door is given.
        fade.color = new Color(0, 0, 0, 0);
        var doorFade = fade.gameObject.AddComponent<Animator>();
        var changer = Obj("LevelChanger", parent: hud);
        var fadeOut = changer.AddComponent<Animator>();
        // The FadeOut animation of the LevelChanger's Animator gets an OnFadeComplete event.
        fadeOut.AddEvent("FadeOut", "OnFadeComplete", 1);
        changer.AddComponent<LevelChanger>().animator = fadeOut;

        var died = MakeCanvas("YouDied", true);
        // YouDied is built shown: a black image under the "you died" text.
        Picture("Image", died).color = Color.black;
        Label("Text", "you died", died);

        var dialog = MakeCanvas("DialogWindow", false);
        var dialogText = Label("DialogText", "", dialog);
        // The dialog window starts hidden, with an empty text and a hidden character image.
        var face = Picture("CharacterImage", dialog, false);

        // Items by index, in the inventory and in the shop; index 2 holds the medkits.
        string[] goods = { "Ammo", "Armor", "Medkit", "Snack", "Map" };
        var inv = MakeCanvas("InventoryCanvas", false);
        // Five slots stand at x 2, 4, 6, 8 and 10 from the canvas; the shop gets the same row.
        for (int i = 1; i <= goods.Length; i++) Picture("Slot" + i, inv, true, i * 2, 0);
        var stock = Obj("Items", parent: inv);
        var inventory = inv.AddComponent<Inventory>();
        // The counts start at two medkits and nothing else. The hidden icons follow goods in
        // order, so images[2] is MedkitIcon.
        inventory.items = new[] { 0, 0, 2, 0, 0 };
        inventory.images = goods.Select(g => Picture(g + "Icon", stock, false)).ToArray();
        inventory.font = font;
        // The inventory starts with 100 money; ShowMoney is given the inventory object.
        inventory.money = 100;
        // HideOnDemand is handed the inventory's own Canvas.
        inv.AddComponent<HideOnDemand>().inv = inv.GetComponent<Canvas>();
        money.inventory = inv;

        var shop = MakeCanvas("Shop", false);
        shop.AddComponent<AudioSource>();
        for (int i = 1; i <= goods.Length; i++) Picture("Slot" + i, shop, true, i * 2, 0);
        var offers = shop.AddComponent<MerchantScript>();
        offers.items = goods.Select(g => Picture(g + "Offer", shop)).ToArray();
        // Offers and prices pair by index: Ammo 5, Armor 20, Medkit 15, Snack 2, Map 7.
        offers.prices = new[] { 5f, 20f, 15f, 2f, 7f };
        offers.inventory = inv;
        offers.font = font;

        // The player.
        var bullet = Shot("Bullet", 0.2f);
        var bulletAK = Shot("BulletAK", 0.3f);
        var rocket = Shot("RPGRocket 1", 0.5f);
        // The player stands at (0, 1), so its 1 by 2 box reaches down to the floor's top at y 0.
        var plr = Show(Obj("MainCharacter", 0, 1, tag: "Player"));
        // The Kick animation has a KickOff event at 0.3.
        plr.AddComponent<Animator>().AddEvent("Kick", "KickOff", 0.3f);
        Body(plr);
        Box(plr, 1, 2);
        plr.AddComponent<AudioSource>();
        foreach (var weapon in new[] { "UZI", "AK", "RPG" })
        {
            // Each weapon is a hidden sprite with two children: a Barrel holding a sound source
            // and a hidden Fire sprite, both placed forward of the player.
            var gun = Show(Obj(weapon, 0.4f, 1.1f, plr), false);
            Obj("Barrel", 0.9f, 1.1f, gun).AddComponent<AudioSource>();
            Show(Obj("Fire", 1.1f, 1.1f, gun), false);
        }
        // KickTrigger's 0.6 by 1 trigger stands 0.8 to the right of the player's centre.
        var kick = Obj("KickTrigger", 0.8f, 1, plr);
        Box(kick, 0.6f, 1, true);
        kick.AddComponent<Kicktrigger>();
        var player = plr.AddComponent<PlayerScript>();
        // ammo and maxammo have three entries each, as many as the weapons.
        player.ammo = new[] { 50f, 30f, 0f };
        player.maxammo = new[] { 100f, 60f, 3f };
        player.youdied = died.GetComponent<Canvas>();
        player.dialogopen = dialog.GetComponent<Canvas>();
        player.Shop = shop.GetComponent<Canvas>();
        player.inventory = inv.GetComponent<Canvas>();
        player.bullet = bullet;
        player.bulletAK = bulletAK;
        player.bulletRPG = rocket;
        hpFill.player = plr;
        hudAmmo.go = plr;
        hudAmmo.txt = ammoText;
        // The label "You" sits in its own shown canvas and carries TextFollowPlr.
        Label("PlayerLabel", "You", MakeCanvas("WorldLabels", true)).gameObject.AddComponent<TextFollowPlr>();

        // The merchant and the quest character share the dialog window and the shop.
        GameObject Trader(string name, float x, params string[] lines)
        {
            // The character is a sprite at (x, 1) with a "Trigger" child, whose 3 by 2 trigger box
            // carries the Merchant script. Both characters get the same window, texts, shop and
            // inventory, and each gets its own list of lines.
            var who = Show(Obj(name, x, 1));
            var trigger = Obj("Trigger", x, 1, who);
            Box(trigger, 3, 2, true);
            var talk = trigger.AddComponent<Merchant>();
            talk.text = dialogText;
            talk.interact = interact;
            talk.dialogwindow = dialog.GetComponent<Canvas>();
            talk.shop = shop.GetComponent<Canvas>();
            talk.characterimg = face;
            talk.inventory = inv.GetComponent<Canvas>();
            talk.messages = new List<string>(lines);
            return who;
        }
        // The merchant's object is passed on to both goats.
        var merchant = Trader("MerchantCharacter", 6, "Hello, stranger.", "You killed the goat!", "1: shop, 2: leave.");
        Trader("QuestCharacter", 10, "A goat lives below.", "It throws grenades.", "Buy what you need.");

        // Doors: each house's door leads to the exit door of its room and back.
        OpenDoor Door(GameObject house, string name, float x, bool outward)
        {
            // A door is a sprite with a 0.8 by 2 trigger. All doors share the fade Animator, the
            // "Press E to enter" text and the Cameras object.
            var go = Show(Obj(name, x, 1, house));
            Box(go, 0.8f, 2, true);
            var door = go.AddComponent<OpenDoor>();
            door.anim = doorFade;
            door.text = doorText;
            door.totheoutside = outward;
            door.cameras = cameras;
            return door;
        }
        void House(string name, float x, float room, bool locked)
        {
            // The house stands at x with its entry door, and the room stands at room with its exit
            // door. Each door's Door is the other, so House1's entry at 13 leads to 100 and its
            // exit back to 13. Only the entry door is locked, and only House2's.
            var entry = Door(Obj(name, x, 1), name + "Door", x, false);
            var exit = Door(Obj(name + "Room", room, 1), name + "Exit", room, true);
            entry.Door = exit.gameObject;
            exit.Door = entry.gameObject;
            entry.locked = locked;
        }
        House("House1", 13, 100, false);
        House("SexDungeon", 16, 195, false);
        House("House2", 19, 150, true);

        // The boss, its grenades, and what enemies leave behind.
        var explosion = Show(Obj("Explosion"));
        explosion.AddComponent<AudioSource>();
        Engine.Prefab(explosion);
        // The grenade template has a body with a 0.3 box and a child named "GameObject", whose 3
        // by 3 trigger and GrenadeTrigger make the blast. It also has a hidden Explosion sprite.
        var grenade = Show(Obj("Grenade"));
        Body(grenade);
        Box(grenade, 0.3f, 0.3f);
        var blast = Obj("GameObject", parent: grenade);
        Box(blast, 3, 3, true);
        blast.AddComponent<GrenadeTrigger>();
        blast.AddComponent<AudioSource>();
        Show(Obj("Explosion", parent: grenade), false);
        Engine.Prefab(grenade);
        // One boss stands in the scene at 208 with its bar, but its GoatBoss is disabled. The boss
        // Waves gets is a separate template at 0 without a bar.
        Goat(208, merchant, inv, grenade, explosion, true).GetComponent<GoatBoss>().enabled = false;

        GameObject AmmoBox(float x)
        {
            var box = Show(Obj("AmmoBox", x, 0.2f));
            Body(box);
            Box(box, 0.6f, 0.4f);
            box.AddComponent<PickUp>();
            return box;
        }
        GameObject Medkit(float x)
        {
            var kit = Show(Obj("Medkit", x, 0.2f));
            Body(kit);
            Box(kit, 0.6f, 0.4f);
            kit.AddComponent<PickupMEDS>().reward = 20;
            return kit;
        }
        // The boxes made at 0 become the templates enemies drop; those at -4 and -11 stay in the
        // scene.
        var ammoDrop = Engine.Prefab(AmmoBox(0));
        var medDrop = Engine.Prefab(Medkit(0));
        AmmoBox(-4);
        Medkit(-11);

        // Waves: the spawners release the enemies, the boss drops in after the fourth.
        var gm = Obj("_GM", tag: "GM");
        // _GM is handed to every spawner. Waves gets four wave slots, all 0, the wave text, a
        // dropper at (0, 8) and the boss template.
        var waves = gm.AddComponent<Waves>();
        waves.waves = new float[4];
        waves.wavecounter = waveText;
        waves.bossdropper = Obj("BossDropper", 0, 8);
        waves.goatboss = Engine.Prefab(Goat(0, merchant, inv, grenade, explosion, false));
        gm.AddComponent<Dialog>();
        void Spawner(string name, float x, float y, GameObject enemy)
        {
            // Each spawner gets its enemy template and the _GM object.
            var spawn = Obj(name, x, y).AddComponent<Spawn>();
            spawn.enemy = enemy;
            spawn.gm = gm;
        }
        // Speedster has 100 hp and speed 3 from x -40, Desperado 150 hp and speed 2 from 40, and
        // UFO 50 hp and speed 0 from (-30, 4).
        Spawner("Spawner1", -40, 1, Enemy("Speedster", 100, 3, explosion, ammoDrop, medDrop));
        Spawner("Spawner2", 40, 1, Enemy("Desperado", 150, 2, explosion, ammoDrop, medDrop));
        Spawner("Spawner3", -30, 4, Enemy("UFO", 50, 0, explosion, ammoDrop, medDrop));

        // Hazards and the things that only move.
        var turret = Show(Obj("Turret", -16, 3));
        // The turret's "Range" child has an 8 by 6 trigger below it and a Shoot script with its
        // own bullet template.
        var range = Obj("Range", -16, 2, turret);
        Box(range, 8, 6, true);
        range.AddComponent<Shoot>().bullet = Shot("TurretBullet", 0.2f);
        var laser = Show(Obj("Laser", -8, 1));
        Box(laser, 0.3f, 2, true);
        laser.AddComponent<LaserHit>();
        var soldier = Show(Obj("Soldier", 32, 1));
        soldier.AddComponent<Animator>();
        Body(soldier, RigidbodyType2D.Kinematic);
        // The soldier's body is kinematic; its script gets waypoints at x 30 and 36, speed 2, and
        // start set true.
        var patrol = soldier.AddComponent<MilitaryAIScript>();
        patrol.target = new[] { Obj("Waypoint1", 30, 1).transform, Obj("Waypoint2", 36, 1).transform };
        patrol.speed = 2;
        patrol.start = true;
        var lamp = Show(Obj("Lamp", 3, 4));
        lamp.AddComponent<Flickering>();
        // The Glow sprite under the lamp carries Hide.
        Show(Obj("Glow", 3, 3.5f, lamp)).AddComponent<Hide>();
    }

    static GameObject Goat(float x, GameObject merchant, GameObject inv, GameObject grenade, GameObject explosion, bool bar)
    {
        // Every part is placed in world coordinates from x, so a goat at 208 has its head at
        // 209.2.
        var goat = Show(Obj("GoatBoss", x, 1.5f));
        Body(goat);
        Box(goat, 2, 3);
        goat.AddComponent<AudioSource>();
        // Targ stands 3.05 units behind the centre.
        Obj("Targ", x - 3.05f, 1.5f, goat);
        // Front parts stand on the right until Start turns the boss round.
        Obj("GrenadeSpawn", x + 1, 2.5f, goat);
        Show(Obj("Overlay", x, 1.5f, goat), false);
        var boom = Show(Obj("Boom", x + 1, 1.5f, goat), false);
        var head = Obj("Head", x + 1.2f, 1.5f, goat);
        Box(head, 0.6f, 1.5f, true);
        head.AddComponent<Headbutt>();
        // The Hitbox is as large as the body box, and its CatchBulletGoat is given the explosion
        // template.
        var hit = Obj("Hitbox", x, 1.5f, goat);
        Box(hit, 2, 3, true);
        hit.AddComponent<CatchBulletGoat>().exp = explosion;
        var boss = goat.AddComponent<GoatBoss>();
        boss.hp = 1500;
        // Walking uses two sprites; the jump runs crouch and then the same InAir sprite the boss
        // uses in the air.
        boss.anim = new[] { Art("walk1"), Art("walk2") };
        boss.InAir = Art("inair");
        boss.jump = new[] { Art("crouch"), boss.InAir };
        boss.shoot = Art("shoot");
        boss.stand = Art("stand");
        boss.explosion = boom;
        boss.merchant = merchant;
        boss.inv = inv;
        boss.grenade = grenade;
        // The bar's canvas stands at y 3.5, above the goat's centre at 1.5, as the goat's child.
        if (bar) Picture("Fill", MakeCanvas("HPBar", true, goat, x, 3.5f)).gameObject.AddComponent<ShowEnemyHP>();
        return goat;
    }

    static GameObject Enemy(string name, float hp, float speed, GameObject explosion, GameObject ammo, GameObject med)
    {
        // A UFO's script sits on a child named "UFO" and moves its parent.
        var root = Obj(name);
        // Only the name "UFO" picks the UFO build.
        bool ufo = name == "UFO";
        var body = ufo ? Obj("UFO", parent: root) : root;
        Show(body);
        body.tag = "Enemy";
        // A UFO's body cannot move vertically; the others are free.
        Body(body).constraints = ufo ? RigidbodyConstraints2D.FreezePositionY : RigidbodyConstraints2D.None;
        // A UFO is 1 high and the others 2; the hitbox and hurt box use the same height.
        float height = ufo ? 1 : 2;
        Box(body, 1, height);
        var ai = body.AddComponent<AI>();
        ai.desp = body.transform;
        ai.s1 = Art("walk1");
        ai.s2 = Art("walk2");
        ai.turn = 1;
        // desp is the body itself, and hp and maxhp start equal.
        ai.hp = ai.maxhp = hp;
        ai.speed = speed;
        ai.ammoitem = ammo;
        ai.meditem = med;
        var hit = Obj("Hitbox", parent: body);
        Box(hit, 1, height, true);
        hit.AddComponent<CatchBullet>().exp = explosion;
        // Walkers get a Hurt trigger 1.2 wide, wider than the body, dealing 10; a UFO gets none.
        if (!ufo)
        {
            var hurt = Obj("Hurt", parent: body);
            Box(hurt, 1.2f, height, true);
            hurt.AddComponent<Dmg>().dmg = 10;
        }
        // The bar canvas stands at (0, height), over the body at the origin, as its child.
        Picture("Fill", MakeCanvas("HPBar", true, body, 0, height)).gameObject.AddComponent<ShowEnemyHP>();
        // The whole enemy, root and children, becomes a template for its spawner.
        return Engine.Prefab(root);
    }

    static Sprite Art(string name) => new Sprite { name = name };

    // An object at (x, y) in the world, under a parent or not.
    static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged")
    {
        // The tag is "Untagged" unless one is given.
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent?.transform);
        // The position is set after parenting and is the world position, so children are given
        // world coordinates too.
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Show(GameObject go, bool shown = true)
    {
        var sprite = go.AddComponent<SpriteRenderer>();
        // The sprite is a blank one named after the object, shown unless told otherwise.
        sprite.sprite = Art(go.name);
        sprite.enabled = shown;
        return go;
    }

    static Rigidbody2D Body(GameObject go, RigidbodyType2D type = RigidbodyType2D.Dynamic)
    {
        var body = go.AddComponent<Rigidbody2D>();
        // A dynamic body falls and is pushed; a kinematic one moves only when scripts move it.
        body.bodyType = type;
        return body;
    }

    static void Box(GameObject go, float width, float height, bool trigger = false)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        // A trigger box reports overlaps without blocking.
        box.isTrigger = trigger;
    }

    /// <summary>
    /// A floor is 1 unit thick and centred at -0.5, so its top is at y 0.
    /// </summary>
    static void Floor(float x, float width) => Box(Obj("Floor", x, -0.5f), width, 1);

    static GameObject Cam(string name, float x, GameObject parent)
    {
        var go = Obj(name, parent: parent, tag: "MainCamera");
        // Obj left the camera at z 0; it is moved back to -10 at height 0.8.
        go.transform.position = new Vector3(x, 0.8f, -10);
        go.AddComponent<Camera>();
        return go;
    }

    // A bullet: flies straight by its velocity, a trigger for what it hits.
    static GameObject Shot(string name, float length)
    {
        var shot = Show(Obj(name));
        Body(shot, RigidbodyType2D.Kinematic);
        Box(shot, length, 0.2f, true);
        return Engine.Prefab(shot);
    }

    static GameObject MakeCanvas(string name, bool shown, GameObject parent = null, float x = 0, float y = 0)
    {
        var go = Obj(name, x, y, parent);
        // Every canvas gets a GraphicRaycaster, which Program's Click checks before a click goes
        // through; shown only sets whether the Canvas is enabled.
        go.AddComponent<Canvas>().enabled = shown;
        go.AddComponent<GraphicRaycaster>();
        return go;
    }

    // Texts and images stand at their parent, or that far from it.
    static Text Label(string name, string words, GameObject parent, bool shown = true)
    {
        // A label has no offset and sits at its parent's position.
        var text = Picture<Text>(name, parent, 0, 0);
        text.text = words;
        text.font = font;
        text.enabled = shown;
        return text;
    }

    static Image Picture(string name, GameObject parent, bool shown = true, float x = 0, float y = 0)
    {
        var image = Picture<Image>(name, parent, x, y);
        image.enabled = shown;
        return image;
    }

    static T Picture<T>(string name, GameObject parent, float x, float y) where T : Graphic, new()
    {
        Vector3 at = parent.transform.position;
        // The offset is taken from the parent's world position, so Slot3 stands 6 to the right of
        // its canvas.
        return Obj(name, at.x + x, at.y + y, parent).AddComponent<T>();
    }
}
