// The engine's part: the scenes and prefabs a Unity project would hold, built in code from the real
// scripts with their fields wired as a scene would. Art is a blank placeholder: empty sprites, silent
// clips, and skeletons that only list their animations, lengths and events.
using System.Linq;
using PathologicalGames;
using Spine;
using Spine.Unity;
using Spine.Unity.Modules;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// The name Register gives the Splash builder; every other scene name is a literal in Register.
    /// </summary>
    public const string First = "Splash";
    /// <summary>
    /// Set by the first Register call, so later calls return before MakePrefabs runs again or any
    /// scene is added a second time.
    /// </summary>
    static bool registered;
    /// <summary>
    /// Prefab objects made once by MakePrefabs and then shared: every Enemy prefab and the Gameplay
    /// scene read them, so they stay null until MakePrefabs has run.
    /// </summary>
    static GameObject coin, buffAttack, buffDefense, arrow, bomb, laser, laserCore, effect, skeletonEffect, projectile, hand;
    static GameObject hitArea, fallingHit, bossProjectile;

    /// <summary>The animations each enemy type plays, by typeOfEnemy.</summary>
    static readonly string[][] EnemyClips =
    {
        new[] { "Cr_Walk", "Cr_hit", "CR_nga", "Cr_attack", "Cr_attack_2", "CR_dung len" },
        new[] { "Cr_Walk", "Cr_hit", "CR_nga", "Cr_attack", "Cr_attack_2", "CR_dung len" },
        new[] { "Chay_Walk", "Chay_hit", "Chay_nga", "Chay_attack", "Chay_attack2", "Chay_dung len" },
        new[] { "Chay_Walk", "Chay_hit", "Chay_nga", "Chay_attack", "Chay_attack2", "Chay_dung len" },
        new[] { "Chay_Walk", "Chay_hit", "Chay_nga", "Chay_attack", "Chay_attack2", "Chay_dung len" },
        new[] { "Cr_Walk", "Cr_hit", "Cr_nga", "Cr_attack_1", "Cr_attack_2", "Cr_dung len" },
        new[] { "Cr_Walk", "Cr_hit", "Cr_nga", "Cr_attack_1", "Cr_attack_2", "Cr_dung len" },
        new[] { "Cr_Walk", "Cr_hit", "Cr_nga", "Cr_attack_1", "Cr_attack_2", "Cr_dung len" },
        new[] { "Cr_walk", "CR_hit", "Cr_nga", "Cr_attack_1", "Cr_attack_2", "Cr_dung day" },
        new[] { "Cr_walk", "CR_hit", "Cr_nga", "Cr_attack_1", "Cr_attack_2", "Cr_dung day" },
        new[] { "Cr_walk", "CR_hit", "Cr_nga", "Cr_attack_1", "Cr_attack_2", "Cr_dung day" },
        new[] { "Cr_Walk", "Cr_hit", "CR_nga", "Cr_attack", "Cr_attack2", "CR_dung len" },
        new[] { "Cr_Walk", "Cr_hit", "CR_nga", "Cr_attack", "Cr_attack2", "CR_dung len" },
        new[] { "Cr_Walk", "Cr_hit", "CR_nga", "Cr_attack", "Cr_attack2", "CR_dung len" },
        new[] { "Cr_Walk", "Cr_hit", "CR_nga", "Cr_attack", "Cr_attack2", "CR_dung len" },
        new[] { "Cr_Walk", "Cr_hit", "CR_nga", "Cr_attack", "CR_dung len" },
        new[] { "Cr_Walk", "Cr_hit", "CR_nga", "Cr_attack", "CR_dung len" },
        new[] { "Cr_Walk", "Cr_hit", "CR_nga", "Cr_attack", "CR_dung len" },
        new[] { "Cr_walk", "CR_hit", "Cr_nga", "Cr_attack_3", "Cr_dung day" },
        new[] { "walk", "hit", "down", "attack1", "attack2", "up" },
        new[] { "walk", "hit", "down", "attack1", "attack2", "up" },
        new[] { "walk", "hit", "down", "attack1", "attack2", "up" },
        new[] { "walk", "hit", "down", "attack1", "up" },
        new[] { "walk", "hit", "down", "attack1", "up" },
        new[] { "walk", "hit", "down", "attack1", "up" },
        new[] { "di", "attack", "die" },
        new[] { "run", "attack", "die", "attack2" },
        new[] { "dung im2", "attack", "die", "attack2", "attack3" },
        new[] { "dung im", "attack1", "die", "attack2", "attack3", "ulti", "met", "up" },
        new[] { "run", "attack", "die", "dung im", "attack 2" },
        new[] { "run", "attack 1", "die", "dung im", "attack 2" },
    };

    /// <summary>Registers the scenes and makes the prefabs, once.</summary>
    public static void Register()
    {
        if (registered) return;
        registered = true;
        // MakePrefabs comes first because Enemy and Gameplay read the prefab fields, so those are
        // set before any builder is handed to the engine.
        MakePrefabs();
        Engine.AddScene(First, Splash);
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("SelectMap", SelectMap);
        Engine.AddScene("Loading", Loading);
        Engine.AddScene("Gameplay", Gameplay);
        Engine.AddScene("shop", Shop);
    }

    /// <summary>
    /// Makes a named object under parent, or at the root when parent is null. x and y are local, so
    /// they are offsets from the parent, and z is always 0. With active false the object is built
    /// inactive, and so is everything later put under it.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Builds a touch button from a Collider, a tk2dSprite and a tk2dUIItem that names onClick as
    /// the method to call on target's object. on only enables the Collider, so on false leaves the
    /// button built but with its collider off, while active turns the whole object off. target must
    /// not be null, as its gameObject is read.
    /// </summary>
    static GameObject Button(string name, GameObject parent, Component target, string onClick, bool on = true, bool active = true, float x = 0, float y = 0)
    {
        GameObject go = Obj(name, parent, x, y, active);
        go.AddComponent<Collider>().enabled = on;
        go.AddComponent<tk2dSprite>();
        tk2dUIItem item = go.AddComponent<tk2dUIItem>();
        item.target = target.gameObject;
        item.onClick = onClick;
        return go;
    }

    /// <summary>
    /// A text object holding text, empty by default; active false builds it hidden.
    /// </summary>
    static tk2dTextMesh Text(string name, GameObject parent, string text = "", bool active = true)
    {
        tk2dTextMesh mesh = Obj(name, parent, active: active).AddComponent<tk2dTextMesh>();
        mesh.text = text;
        return mesh;
    }

    /// <summary>
    /// ClipRect is normalized to the sprite, starting at x with width and height 1. x = 0 covers
    /// the whole sprite, and Gameplay passes -1 for the EXP bar, which moves the rect one full
    /// width to the left.
    /// </summary>
    static tk2dClippedSprite Bar(string name, GameObject parent, float x)
    {
        tk2dClippedSprite bar = Obj(name, parent).AddComponent<tk2dClippedSprite>();
        bar.ClipRect = new Rect(x, 0, 1, 1);
        return bar;
    }

    /// <summary>A body standing on the bottom of its box.</summary>
    static void Body(GameObject go, float width, float height, bool kinematic = false)
    {
        go.AddComponent<Rigidbody2D>().isKinematic = kinematic;
        Collider2D box = go.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        // Raising the box by half its height puts its bottom edge at the object's origin. A hero
        // 1.6 high gets offset 0.8, so its box spans 0 to 1.6 above the position the object is
        // placed at.
        box.offset = new Vector2(0, height / 2);
    }

    /// <summary>
    /// starting is the animation name handed to the skeleton, with null meaning none; loop applies
    /// to that starting animation.
    /// </summary>
    static SkeletonAnimation Skeleton(GameObject go, SkeletonData data, string starting = null, bool loop = false)
    {
        SkeletonAnimation skeleton = go.AddComponent<SkeletonAnimation>();
        skeleton.skeletonData = data;
        skeleton.startingAnimation = starting;
        skeleton.loop = loop;
        return skeleton;
    }

    /// <summary>The hero's clips, for every weapon and the clone: each hit of the combo, the skills and the slide.</summary>
    static SkeletonData HeroClips() => new SkeletonData()
        .Add("idle", 1).Add("hit", 0.3f).Add("walk", 0.6f)
        .Add("attack1", 0.4f, (0.15f, "attack"), (0.25f, "chuyen")).Add("attack2", 0.4f, (0.15f, "attack"), (0.25f, "chuyen"))
        .Add("attack3", 0.4f, (0.15f, "attack"), (0.25f, "chuyen")).Add("attack4", 0.4f, (0.15f, "attack"), (0.25f, "chuyen"))
        .Add("attack5", 0.5f, (0.2f, "attack")).Add("skill1", 0.6f, (0.3f, "attack")).Add("skill2", 0.6f, (0.3f, "attack"))
        .Add("die", 1).Add("slide", 0.5f);

    /// <summary>An enemy type's clips with the events its script listens for.</summary>
    static SkeletonData EnemyData(int type)
    {
        var data = new SkeletonData();
        string[] clips = EnemyClips[type];
        for (int i = 0; i < clips.Length; i++)
        {
            string c = clips[i];
            (float, string)[] events = new (float, string)[0];
            // Events come from a chain where the first match wins. In type 27, the clip attack
            // gets attack 1 at 0.2 and attack 2 at 0.5, its other clips beginning with attack get
            // attack 1 at 0.3, and the rest get none. Type 27 never reaches the general rules
            // below.
            if (type == 27) events = c == "attack" ? new[] { (0.2f, "attack 1"), (0.5f, "attack 2") } : c.StartsWith("attack") ? new[] { (0.3f, "attack 1") } : events;
            else if (type == 28 && c == "attack2") events = new[] { (0.2f, "attack"), (0.4f, "attack"), (0.6f, "attack") };
            else if (type == 28 && c == "ulti") events = new[] { (0.3f, "attack"), (0.6f, "down") };
            else if (type == 28 && c == "up") events = new[] { (0f, "up") };
            else if (type < 25 && i == 3 && clips.Length == 6) events = new[] { (0.3f, "attack"), (0.4f, "chuyen") };
            else if (c.Contains("attack") && (type >= 25 || i == 3 || i == 4 && clips.Length == 6)) events = new[] { (0.3f, "attack") };
            // Only the exact names die and met last 1; every other clip, including every name in
            // the non-boss lists, lasts 0.6.
            data.Add(c, c == "die" || c == "met" ? 1 : 0.6f, events);
        }
        return data;
    }

    static void MakePrefabs()
    {
        // Pickup makes a factory for Engine.Prefab. The object gets its tag, a sprite and whatever
        // add puts on it, then a solid 0.3 box from Body and a 0.6 trigger box around it.
        GameObject Pickup(string name, string tag, System.Action<GameObject> add = null) => Engine.Prefab(() =>
        {
            GameObject go = Obj(name);
            go.tag = tag;
            go.AddComponent<tk2dSprite>();
            add?.Invoke(go);
            Body(go, 0.3f, 0.3f);
            Collider2D reach = go.AddComponent<Collider2D>();
            reach.isTrigger = true;
            reach.size = new Vector2(0.6f, 0.6f);
            return go;
        });
        // Only the coin gets a script. The two buffs differ only in name and tag, so the tag is
        // what tells them apart.
        coin = Pickup("Coin", "Coin", go => go.AddComponent<GoldController>());
        buffAttack = Pickup("Attack buff", "Attack");
        buffDefense = Pickup("Defense buff", "Defense");
        // Flying objects have gravityScale 0, so gravity does not pull them down.
        GameObject Flying(string name) => Engine.Prefab(() => { GameObject go = Obj(name); go.AddComponent<Rigidbody2D>().gravityScale = 0; return go; });
        effect = Engine.Prefab(() => Obj("Effect"));
        hitArea = Engine.Prefab(() => Hit(Obj("Hit area"), false));
        // Unlike the flying shots, fallingHit's Rigidbody2D keeps its gravity.
        fallingHit = Engine.Prefab(() => { GameObject go = Obj("Falling hit"); go.AddComponent<Rigidbody2D>(); return Hit(go, false); });
        skeletonEffect = Engine.Prefab(() => { GameObject go = Obj("Skeleton effect"); Skeleton(go, new SkeletonData()); go.AddComponent<Rigidbody2D>().gravityScale = 0; return Hit(go, false); });
        // The hero's shot passes ofEnemy false; bossProjectile, arrow and bomb pass true.
        projectile = Hit(Flying("Projectile"), false);
        bossProjectile = Hit(Flying("Boss projectile"), true);
        arrow = Hit(Flying("Arrow"), true);
        bomb = Engine.Prefab(() => { GameObject go = Obj("Bomb"); Body(go, 0.4f, 0.4f); return Hit(go, true); });
        // Both lasers are built the same way and differ only in name.
        laser = Engine.Prefab(() => Laser("Laser"));
        laserCore = Engine.Prefab(() => Laser("Laser core"));
        hand = Engine.Prefab(() => { GameObject go = Obj("Hand"); go.AddComponent<HandController>(); return go; });

        // Ten hero prefabs go into Resources under Player/0 to Player/9. weapon copies i because a
        // for loop shares one variable across passes, so a factory closing over i and run after
        // the loop would see 10 for every prefab.
        for (int i = 0; i < 10; i++)
        {
            int weapon = i;
            Resources.Add("Player/" + i, Engine.Prefab(() =>
            {
                GameObject go = Obj("Weapon " + weapon);
                Skeleton(go, HeroClips());
                go.AddComponent<SkeletonGhost>();
                // Only weapons 5, 6 and 9 get a Special component. Weapon 5 holds an inactive
                // trail in EffSpecial, while 6 and 9 hold a point at local (0.8, 1) in pointAtk.
                if (weapon == 5)
                {
                    GameObject trail = Obj("Cloud trail", go, active: false);
                    trail.AddComponent<TrailRenderer>();
                    SortLayer(trail, "Effect", 2);
                    go.AddComponent<Special>().EffSpecial = trail;
                }
                else if (weapon == 6 || weapon == 9)
                {
                    go.AddComponent<Special>().pointAtk = Obj("Point", go, 0.8f, 1).transform;
                }
                return go;
            }));
        }
        // There is one prefab per row of EnemyClips, Enemy/0 to Enemy/30. The 31 must match that
        // table's length, since EnemyData indexes it by type, and type is copied for the same
        // reason as weapon above.
        for (int i = 0; i < 31; i++)
        {
            int type = i;
            Resources.Add("Enemy/" + i, Engine.Prefab(() => Enemy(type)));
        }
    }

    /// <summary>A shot's hit (HitController) on a trigger box: the hero's, or an enemy's.</summary>
    static GameObject Hit(GameObject go, bool ofEnemy)
    {
        Collider2D box = go.AddComponent<Collider2D>();
        box.isTrigger = true;
        box.size = new Vector2(0.5f, 0.5f);
        go.AddComponent<HitController>().isEnemy = ofEnemy;
        return go;
    }

    static GameObject Laser(string name)
    {
        GameObject go = Obj(name);
        go.AddComponent<LineRenderer>();
        SortLayer(go, "Effect", 5);
        return go;
    }

    static void SortLayer(GameObject go, string layer, int order)
    {
        SortLayerInGame sort = go.AddComponent<SortLayerInGame>();
        sort._name = layer;
        sort.index = order;
    }

    static GameObject Enemy(int type)
    {
        GameObject go = Obj("Enemy " + type);
        go.layer = LayerMask.NameToLayer("Enemy");
        Skeleton(go, EnemyData(type));
        // Types 25 to 30 are bosses, with a 2 by 3 body and a reach of 2.5 instead of a 1 by 1.6
        // body and 1.2.
        bool boss = type >= 25;
        EnemyController enemy = go.AddComponent<EnemyController>();
        // Boss 28 sinks and rises by its own tween, so only it is kept out of the physics.
        Body(go, boss ? 2 : 1, boss ? 3 : 1.6f, type == 28);
        go.AddComponent<SkeletonRagdoll2D>();
        go.AddComponent<ExplosionRagdoll2D>();
        enemy.typeOfEnemy = type;
        // Types 15 to 17 are tested first and get a reach of 6. So type 16 gives 6, type 26 gives
        // 2.5 and type 3 gives 1.2.
        enemy.distanceAttack = type >= 15 && type <= 17 ? 6 : boss ? 2.5f : 1.2f;
        // Every enemy shares the same three pickups and the same shot prefabs, and the one effect
        // prefab fills four of the effect fields below.
        enemy.Item = new[] { coin, buffAttack, buffDefense };
        enemy.Bow = arrow;
        enemy.Bom = bomb;
        enemy.Laze = laser;
        enemy.childLaze = laserCore;
        enemy.EffHitOfBoss4 = bossProjectile;
        enemy.EffSkillUltoBoss4 = effect;
        enemy.effHitlaze = effect;
        enemy.blood = effect;
        enemy.blood1 = effect;
        // The health bar sits under the enemy, with its clip rect starting at 0.
        enemy.ClipHealthEnemy = Bar("Enemy health", go, 0);
        // Two empty children named attack1 and attack sit at local (0.6, 1.2) and (0.6, 0.8); they
        // have no components, only a name and a place.
        Obj("attack1", go, 0.6f, 1.2f);
        Obj("attack", go, 0.6f, 0.8f);
        return go;
    }

    static void Splash()
    {
        Obj("Splash").AddComponent<SplashLoading>();
        Obj("GameManager").AddComponent<GameManager>();
        GameObject audio = Obj("Audio");
        audio.tag = "Audio";
        // Both AudioSources sit on the Audio object. The first becomes MusicBackground with the
        // clip music, and the second becomes SoundEffect.
        AudioController sound = audio.AddComponent<AudioController>();
        sound.MusicBackground = audio.AddComponent<AudioSource>();
        sound.MusicBackground.clip = new AudioClip("music");
        sound.SoundEffect = audio.AddComponent<AudioSource>();
        // Reflection gives every public AudioClip field of AudioController a silent clip named
        // after the field, so a clip field added there is filled without any change here. The
        // AudioSource fields are filtered out.
        foreach (var clip in typeof(AudioController).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            clip.SetValue(sound, new AudioClip(clip.Name));
        Obj("Inapp").AddComponent<InappController>();
        Obj("Ads").AddComponent<AdsVideoController>();
    }

    static void Menu()
    {
        MenuController menu = Obj("Menu").AddComponent<MenuController>();
        menu.Logo = Obj("Logo", null, 0, 6);
        menu.Cloud = Obj("Cloud", null, -8, 2);
        // The start button is built with its Collider off, and Tap to play hangs under it.
        menu.StartGame = Button("btn-start", null, menu, "OnclickStart", on: false, y: -2);
        menu.TaptoPlay = Obj("Tap to play", menu.StartGame);
        GameObject settings = Button("btn-setting", null, menu, "OnclickSetting", x: 7, y: 4);
        // btnMusic and btnSound are plain objects under the settings button, and each is the
        // parent of its own on and off buttons in sound_music.
        menu.btnMusic = Obj("Music", settings);
        menu.btnSound = Obj("Sound", settings);
        menu.btnRank = Button("btn-rank", settings, menu, "OnclickRank");
        menu.sound_music = new[]
        {
            Button("btn-sound-on", menu.btnSound, menu, "OnclickSoundOn"), Button("btn-sound-off", menu.btnSound, menu, "OnclickSoundOff"),
            Button("btn-music-on", menu.btnMusic, menu, "OnclickMusicOn"), Button("btn-music-off", menu.btnMusic, menu, "OnclickMusicOff"),
        };
        Button("btn-rate", null, menu, "OnclickRate", x: -7, y: -4);
        Button("btn-facebook", null, menu, "OnclickFacebook", x: -5, y: -4);
    }

    static void SelectMap()
    {
        MapController map = Obj("Map").AddComponent<MapController>();
        map.MapEasy = Obj("Easy maps");
        // The hard tab is built inactive, so the easy maps show first.
        map.MapHard = Obj("Hard maps", active: false);
        Button("btn-select-map-1", map.MapEasy, map, "onClickMap").AddComponent<SelectItem>().index = 1;
        Button("btn-select-map-hard-1", map.MapHard, map, "onClickMapHard").AddComponent<SelectItem>().index = 1;
        map.MapLevel = new GameObject[5];
        map.MapLevelHard = new GameObject[5];
        // Map 1 is the only map button built active on either tab. The buttons for maps 2 to 6
        // fill slots 0 to 4 of MapLevel and MapLevelHard, inactive, with SelectItem index i + 2,
        // so MapLevel[0] is map 2.
        for (int i = 0; i < 5; i++)
        {
            map.MapLevel[i] = Button("btn-select-map-" + (i + 2), map.MapEasy, map, "onClickMap", active: false);
            map.MapLevel[i].AddComponent<SelectItem>().index = i + 2;
            map.MapLevelHard[i] = Button("btn-select-map-hard-" + (i + 2), map.MapHard, map, "onClickMapHard", active: false);
            map.MapLevelHard[i].AddComponent<SelectItem>().index = i + 2;
        }
        map.EndlessTong = Button("btn-endless", null, map, "onClickInGame", active: false);
        // Index 61 matches the last stage button made in Window, which is placed with map 6.
        map.EndlessTong.AddComponent<SelectItem>().index = 61;
        map.Endless = Obj("Endless wheel", map.EndlessTong);
        map.texhMeshTotalCoin = Text("coins", null);
        map.texhMeshHealth = Text("potions", null);
        map.texhMeshHealthMax = Text("big potions", null);
        map.switchMap = Button("btn-switch-map", null, map, "OnclickSwitchMap", active: false);
        map.Hardtext = Text("to hard", map.switchMap, "Hard").gameObject;
        map.Easytext = Text("to easy", map.switchMap, "Easy").gameObject;
        Button("btn-go-shop", null, map, "onClickShop");
        Button("btn-return-menu", null, map, "onClickMenu");
        map.HandTutorial = hand;
        map.WindowsStage = Window<WindowsStage>(map);
        map.WindowsStageHard = Window<WindowStageHard>(map);
    }

    /// <summary>A stage window: 61 stage buttons, 10 a map and the endless stage with map 6, and the gift panel.</summary>
    static GameObject Window<T>(MapController map) where T : MonoBehaviour, new()
    {
        GameObject go = Obj(typeof(T).Name, active: false);
        dynamic window = go.AddComponent<T>();
        GameObject table = Obj("Stage table", go);
        window.table_stage = table;
        window.tab_center = Obj("Tab", table);
        window.tab_center.AddComponent<tk2dSprite>().scale = new Vector3(0.1f, 1, 1);
        window.GiftCode = Button("Gift", table, (Component)window, "OnclickGiftCode");
        Button("btn-back", table, (Component)window, "onClickReturn");
        var stages = new GameObject[6];
        for (int m = 0; m < 6; m++) stages[m] = Obj("Stages of map " + (m + 1), table, active: false);
        GameObject[] locks = new GameObject[61], colors = new GameObject[61], marks = new GameObject[61];
        for (int i = 0; i < 61; i++)
        {
            // Ten stages go to each map: i / 10 picks the map, capped at 5, so the 61st button (i
            // = 60) joins stages[5] with stages 51 to 60. Each button starts with its Collider off
            // and has a Lock child and an inactive Current child, stored at the same index in
            // colors and marks.
            locks[i] = Button("btn-stage-" + (i + 1), stages[System.Math.Min(i / 10, 5)], map, "onClickInGame", on: false);
            locks[i].AddComponent<SelectItem>().index = i + 1;
            colors[i] = Obj("Lock", locks[i]);
            marks[i] = Obj("Current", locks[i], active: false);
        }
        window.stage = stages;
        window.LockStage = locks;
        window.ColorStage = colors;
        window.EffselectMap = marks;
        GameObject gift = Obj("Gift panel", go, active: false);
        GiftController giftController = gift.AddComponent<GiftController>();
        // There are five bonus objects, all hidden. Index 0 is the coin gift and holds the coin
        // text, and 1 to 4 are item gifts.
        giftController.bonus = Enumerable.Range(0, 5).Select(i => Obj(i == 0 ? "Coins gift" : "Item gift " + i, gift, active: false)).ToArray();
        giftController.texhMeshcoin = Text("gift coins", giftController.bonus[0]);
        Button("btn-watch-video", gift, (Component)window, "OnclickWatchVideo");
        Button("btn-no-thanks", gift, (Component)window, "OnclickNothank");
        window.systemGift = gift;
        return go;
    }

    static void Shop()
    {
        ShopController shop = Obj("Shop").AddComponent<ShopController>();
        string[] products = { "7000", "40000", "90000", "200000", "450000", "fairy" };
        // The SelectItem index is the position in products, 0 to 5, and the buttons sit at x = -5
        // + 2i, so at -5, -3, -1, 1, 3 and 5.
        for (int i = 0; i < products.Length; i++)
            Button("btn-buy-" + products[i], null, shop, "onClickBuy", x: -5 + 2 * i).AddComponent<SelectItem>().index = i;
        Button("btn-restore", null, shop, "onClickRestore", y: -3);
        Button("btn-back", null, shop, "onClickBack", x: -7, y: 4);
        shop.texhMeshTotalCoin = Text("coins", null);
    }

    static void Loading()
    {
        Obj("Loading").AddComponent<LoadingController>();
        GameObject stick = Obj("Stick");
        // The stick starts on animation2 (1.5 long) and does not loop it; animation (1 long) is
        // the other clip.
        Skeleton(stick, new SkeletonData().Add("animation2", 1.5f).Add("animation", 1), "animation2");
        stick.AddComponent<StickLoadingController>();
    }

    static void Gameplay()
    {
        GamePlayController play = Obj("GamePlay").AddComponent<GamePlayController>();
        // The ground is a 40 by 1 box with no offset. Centered on (7, -2.8), it spans x -13 to 27
        // and its top is at -2.3, the height where the hero and clone are placed, so with Body's
        // raised box they start standing on it.
        GameObject ground = Obj("Ground", null, 7, -2.8f);
        ground.tag = "Platform";
        ground.AddComponent<Collider2D>().size = new Vector2(40, 1);
        // Two walls tagged TheEnd stand at x -7.5 and 21, both inside the ground's span.
        foreach (float x in new[] { -7.5f, 21 })
        {
            GameObject wall = Obj("Wall", null, x, 0);
            wall.tag = "TheEnd";
            wall.AddComponent<Collider2D>().size = new Vector2(1, 10);
        }
        // The coin counter carries only a tag and a position.
        Obj("Coin counter", null, 8, 5).tag = "TotalGold";

        GameObject hero = Obj("Player", null, 0, -2.3f);
        hero.tag = "Player";
        PlayerController player = hero.AddComponent<PlayerController>();
        Body(hero, 0.8f, 1.6f);
        player.target = play;
        player.EffStart = Obj("Start effect", hero);
        player.EffStart.AddComponent<ParticleRenderer>();
        SortLayer(player.EffStart, "Effect", 1);

        GameObject hud = Obj("Controls");
        // The move buttons send no onClick. Pressing one calls Playergoleft or Playergoright
        // through onPress, and releasing either calls PlayerIdle.
        GameObject left = Button("Left", hud, player, null, x: -7, y: -4), right = Button("Right", hud, player, null, x: -5, y: -4);
        left.GetComponent<tk2dUIItem>().onPress = "Playergoleft";
        right.GetComponent<tk2dUIItem>().onPress = "Playergoright";
        left.GetComponent<tk2dUIItem>().onRelease = right.GetComponent<tk2dUIItem>().onRelease = "PlayerIdle";
        GameObject attack = Button("Attack", hud, player, "OnclickAttack", x: 7, y: -4);
        player.Boxskill1 = Button("Skill1", hud, player, "OnclickSkill1", x: 5, y: -4);
        player.Boxskill2 = Button("Skill2", hud, player, "OnclickSkill2", x: 3, y: -4);
        player.BoxSlide = Button("Slide", hud, player, "OnclickSlide", x: 7, y: -2);
        player.BoxHealth = Button("Potion", hud, player, "OnclickHelpHealth", x: -7, y: 3);
        player.BoxBigHealth = Button("Big potion", hud, player, "OnclickHelpHealth1", x: -5, y: 3);
        // One hidden countdown text goes under each of Skill1, Skill2 and Slide, in that order.
        player.texhMeshNumberCountdown = new[] { player.Boxskill1, player.Boxskill2, player.BoxSlide }
            .Select(b => Text("countdown", b, active: false)).ToArray();
        player.bloodPlayer = Bar("Health", hud, 0);

        // hands[i] hangs 1 above handAt[i]. Hands 0 and 1, under Left and Right, get HandMoveTut
        // with a target 1 to that side. Hands 2 to 5, under Attack, Skill1, Skill2 and Slide, get
        // HandController type 1. The player and GamePlayController share this one array.
        GameObject[] hands = new GameObject[6];
        GameObject[] handAt = { left, right, attack, player.Boxskill1, player.Boxskill2, player.BoxSlide };
        for (int i = 0; i < 6; i++)
        {
            hands[i] = Obj("Hand " + i, handAt[i], 0, 1, active: false);
            if (i < 2)
            {
                HandMoveTut move = hands[i].AddComponent<HandMoveTut>();
                move.isRight = i == 1;
                move.posMove = Obj("Hand target", hands[i], i == 1 ? 1 : -1).transform;
            }
            else hands[i].AddComponent<HandController>().type = 1;
        }
        player.HandTutorial = hands;

        // Many effect fields share a few prefabs: effect, hitArea, fallingHit, projectile and
        // skeletonEffect.
        player.EffOfBuffHealth = player.EffOfLevelUp = effect;
        player.Effskill2Cloud = hitArea;
        player.Effskill2Katana = fallingHit;
        player.tangAttack = player.tangDefense = effect;
        player.Effskill1Cloud = player.Bullet1Cross = player.Bullet2Cross = player.Effskill22Cross = projectile;
        player.Effskill1Cross = player.Effskill2Cross = player.Effskill2Claw = projectile;
        player.Effskill2Pike = player.Effatk5Zed = player.Effskill1Zed = skeletonEffect;
        player.bieutuongAttack = Obj("Attack up", hud, active: false);
        player.bieutuongThu = Obj("Defense up", hud, active: false);

        // Tinker starts hidden at (-1.5, -1), loops fly, and gets the hero object as its Player.
        GameObject tinker = Obj("Tinker", null, -1.5f, -1, active: false);
        Skeleton(tinker, new SkeletonData().Add("fly", 1), "fly", true);
        tinker.AddComponent<TinkerController>().Player = hero;
        player.Tinker = tinker;

        // The clone is placed where the hero starts, hidden, with the hero's clips and its attack
        // point at the same offset (0.8, 1) as weapons 6 and 9.
        GameObject clone = Obj("Clone", null, 0, -2.3f, active: false);
        Skeleton(clone, HeroClips());
        PlayerZedController zed = clone.AddComponent<PlayerZedController>();
        zed.isright = true;
        zed.Effatk5Zed = zed.Effskill1Zed = skeletonEffect;
        zed.AttackZed = Obj("Point", clone, 0.8f, 1).transform;
        player.PlayerPhanThan = clone;

        // SpawnPool and SpawnEnemy share the Spawner object, and the EXP bar is built under the
        // HUD with its clip rect at -1.
        GameObject spawner = Obj("Spawner");
        spawner.AddComponent<SpawnPool>();
        SpawnEnemy spawn = spawner.AddComponent<SpawnEnemy>();
        spawn.ExpOfPlayer = Bar("EXP", hud, -1);
        spawn._GamePlay = play;
        spawn.Player = player;

        play.spawnEnemy = spawn;
        play.HandTutorial = hands;
        // The win and lose panels are made the same way with different titles, and both are run by
        // SystemLose.
        play.PanelWin = Results("Win");
        play.PanelLose = Results("Lose");
    }

    static GameObject Results(string title)
    {
        GameObject panel = Obj(title + " panel", active: false);
        SystemLose results = panel.AddComponent<SystemLose>();
        Text("title", panel, title);
        results.texhMeshCoin = Text("coins", panel);
        results.textMeshKill = Text("kills", panel);
        Button("btn-map", panel, results, "OnclickMap");
        Button("btn-replay", panel, results, "OnclickReplay");
        return panel;
    }
}
