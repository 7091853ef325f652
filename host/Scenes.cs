// The host's scenes, built in code as the Unity editor would have laid them out, with the host's
// inspector values; the Spine clips below are the host's skeleton data.
using System;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Each builder lays out one scene. Its place in the list is its build index: Menu is 0, Game is 1
/// and JoystickExample is 2.
/// </summary>
public static class Scenes
{
    /// <summary>The game scene, under the name that MenuControll and SpecialButton load.</summary>
    public const string Game = "【Elden Ark】Demo Scenes1";

    public static void Register()
    {
        // Host.Start calls this on every start, so the list is cleared to avoid duplicate entries.
        SceneManager.scenes.Clear();
        SceneManager.scenes.Add(("Menu", Menu));
        SceneManager.scenes.Add((Game, GameScene));
        SceneManager.scenes.Add(("JoystickExample", JoystickExample));
    }

    static void Menu()
    {
        // Every scene needs its own PointerInput, because pointer and click events from the host
        // are delivered only by its Update.
        Obj("EventSystem").AddComponent<PointerInput>();
        Obj("GameData").AddComponent<GameData>();
        GameObject sound = Obj("Menu_SoundManager");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<Menu_SoundManager>();
        GameObject canvas = Obj("Canvas", ui: true);
        MenuControll menu = Obj("MenuControll").AddComponent<MenuControll>();
        menu.MainMenu = Obj("MainMenu", canvas, ui: true);
        menu.SelectMenu = Obj("SelectMenu", canvas, ui: true);
        Button("GoToSelectMenu", menu.MainMenu, menu.GoToSelectMenu, 0, 1);
        Button("QuitGame", menu.MainMenu, menu.QuitGame, 0, -1);
        Button("ChoicAmiya", menu.SelectMenu, menu.ChoicAmiya, -2, 0);
        Button("ChoicSkadi", menu.SelectMenu, menu.ChoicSkadi, 2, 0);
        Button("GoToMainMenu", menu.SelectMenu, menu.GoToMainMenu, 0, -2);
        Obj("SpecialButton").AddComponent<SpecialButton>();
    }

    static void GameScene()
    {
        Obj("EventSystem").AddComponent<PointerInput>();
        // The two effects become prefabs and are passed on: the recovery effect to both heroes and
        // the blue blood to the egg. Each one's timeToDestory differs: 1 s and 0.5 s.
        GameObject recovery = Engine.Prefab(Obj("RecoveryEffect"));
        recovery.AddComponent<BlueBloodEffect>().timeToDestory = 1;
        GameObject blueBlood = Engine.Prefab(Obj("BlueBlood"));
        blueBlood.AddComponent<BlueBloodEffect>().timeToDestory = 0.5f;

        GameObject canvas = Obj("Canvas", ui: true);
        canvas.AddComponent<ObjectOnClick>();
        Image flash = Obj("Flash", canvas, ui: true).AddComponent<Image>();
        // The flash starts fully transparent (alpha 0). ScreenFlash then uses it with a
        // half-transparent red for 0.1 s.
        flash.color = new Color(1, 1, 1, 0);
        GameObject youDie = Obj("YouDie", canvas, ui: true);
        youDie.AddComponent<Text>().text = "YOU DIE";
        FixedJoystick joystick = Joystick<FixedJoystick>("FixedJoystick", canvas, -6, -3);

        GameObject player = Obj("Player");
        PlayerInformation information = player.AddComponent<PlayerInformation>();
        information.MedicineNumber_Player = 3;
        information.MedicineRecovery_Player = 30;
        player.AddComponent<YouDead>().YouDie = youDie;
        ScreenFlash screenFlash = player.AddComponent<ScreenFlash>();
        screenFlash.img = flash;
        screenFlash.time = 0.1f;
        screenFlash.flashColor = new Color(1, 0, 0, 0.5f);

        // The event times fall inside their clips. Light A fires at 0.15 s and Light B at 0.35 s
        // of the 0.6 s attack, and the heavy attack fires at 0.45 s of 0.9 s.
        information.Amiya = Hero<Amiya_Controller>("Amiya", 100, recovery, joystick,
            Clip("attack", 0.6f, ("Attack_Light_A", 0.15f), ("Attack_Light_B", 0.35f)), Clip("attack_heavy", 0.9f, ("Attack_Heavy", 0.45f)));
        // Each hitbox's type and name match its hero's attack events. Damage is 10 for each light
        // hit and 30 for the heavy one.
        Hitbox<AmiyaAttack_Light_A>(information.Amiya, "AmiyaAttack_Light_A", 10);
        Hitbox<AmiyaAttack_Light_B>(information.Amiya, "AmiyaAttack_Light_B", 10);
        Hitbox<AmiyaAttack_Heavy>(information.Amiya, "AmiyaAttack_Heavy", 30);
        information.Skadi = Hero<Skadi_Controller>("Skadi", 120, recovery, joystick,
            Clip("attack", 0.6f, ("Attack_A", 0.3f)), Clip("attack_heavy", 0.9f, ("Attack_B", 0.45f)));
        Hitbox<SkadiAttack>(information.Skadi, "SkadiAttack", 15);
        Hitbox<SkadiAttack_Heavy>(information.Skadi, "SkadiAttack_Heavy", 30);

        // The prefab root only holds the egg and its three marker points. Its patrol corners are
        // set at local x -4 and 4, relative to that root rather than to the world.
        GameObject eggPrefab = Obj("Enemy_Egg");
        GameObject egg = Obj("Egg", eggPrefab);
        egg.tag = "Enemy";
        // In the layer table, "Enemy" resolves to layer 9.
        egg.layer = LayerMask.NameToLayer("Enemy");
        egg.AddComponent<BoxCollider2D>();
        EnemyEgg enemy = egg.AddComponent<EnemyEgg>();
        enemy.skeletonAnimation = egg.AddComponent<SkeletonAnimation>();
        enemy.idle = Clip("idle", 1);
        enemy.move = Clip("move", 0.8f);
        enemy.die = Clip("die", 0.8f);
        enemy.health = 30;
        enemy.damage = 20;
        enemy.BlueBlood = blueBlood;
        enemy.speed = 2;
        enemy.starWaitTime = 1.5f;
        enemy.HitTime = 0.5f;
        enemy.movePso = Obj("MovePos", eggPrefab).transform;
        enemy.leftDownPos = Obj("LeftDown", eggPrefab, -4).transform;
        enemy.rightUpPos = Obj("RightUp", eggPrefab, 4).transform;
        enemy.Idle_color = Color.white;
        enemy.Red_color = new Color(1, 0, 0);
        enemy.FlashTime = 0.2f;
        enemy.RefreshTime = 1;
        enemy.timeToDestory = 1;
        egg.AddComponent<EmemyHealth>().character = "Egg";
        // The prefab is made only after all its children and components are in place, and before
        // the two copies are placed at x = 8 and x = -8.
        Engine.Prefab(eggPrefab);
        Object.Instantiate(eggPrefab, new Vector3(8, 0, 0), Quaternion.identity);
        Object.Instantiate(eggPrefab, new Vector3(-8, 0, 0), Quaternion.identity);

        EnemyCreate creator = Obj("EnemyCreate").AddComponent<EnemyCreate>();
        creator.Enemy_Egg = eggPrefab;
        creator.CreateEggTime = 2;
        creator.CreateEggTime_Add = 3;
        creator.ThePos = Obj("ThePos", creator.gameObject).transform;
        // The walls are 1 wide and centred at ±12.5, so their inner faces lie at x = ±12. Each is
        // 20 tall.
        foreach (float x in new[] { -12.5f, 12.5f })
        {
            GameObject wall = Obj("Wall", null, x);
            wall.tag = "Wall";
            wall.AddComponent<BoxCollider2D>().size = new Vector2(1, 20);
            wall.AddComponent<WallFresh>();
        }

        GameObject camera = Obj("Main Camera");
        camera.AddComponent<Camera>();
        CameraFollow follow = camera.AddComponent<CameraFollow>();
        follow.Amiya_target = information.Amiya.transform;
        follow.Skadi_target = information.Skadi.transform;
        follow.smoothing = 0.1f;
        // The camera is limited to x between -6 and 6 and y between -2 and 2.
        follow.minPosition = new Vector2(-6, -2);
        follow.maxPosition = new Vector2(6, 2);
        GameObject shake = Obj("CameraShake");
        shake.tag = "CameraShake";
        shake.AddComponent<CameraShake>().camAnim = shake.AddComponent<Animator>();
        GameObject sound = Obj("SoundManager");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundManager>();
        Obj("GameController").AddComponent<GameController>();

        GameObject bloodLine = Obj("BloodLine", canvas, -6, 4, true);
        bloodLine.AddComponent<Image>();
        bloodLine.AddComponent<BloodLine>().healthText = Obj("HealthText", bloodLine, ui: true).AddComponent<Text>();
        GameObject kills = Obj("KillEnemyNumber", canvas, 6, 4, true);
        kills.AddComponent<Text>();
        kills.AddComponent<KillEnemyNumber>();
        GameObject potions = Obj("MedicineNumber", canvas, 6, 3, true);
        potions.AddComponent<Text>();
        potions.AddComponent<MedicineNumber>();
        ButtonControll buttons = Obj("ButtonControll", canvas, ui: true).AddComponent<ButtonControll>();
        buttons.Amiya = information.Amiya;
        buttons.Skadi = information.Skadi;
        buttons.CreatePos = Obj("CreatePos", buttons.gameObject, 6).transform;
        // Each button is named after its method, so "click Attack_Button" presses it. They are
        // laid out in a row at y = -4, from x = -4 for the first to x = 5 for the tenth.
        Action[] clicks = { buttons.Drink_Button, buttons.Attack_Button, buttons.Attacking_Heavy_Button, buttons.Jump_Button, buttons.Sit_Button,
            buttons.Roll_Button, buttons.Posture_Button, buttons.CreateEmemyEgg_Button, buttons.ResetGame, buttons.SendMessager };
        for (int i = 0; i < clicks.Length; i++) Button(clicks[i].Method.Name, buttons.gameObject, clicks[i], i - 4, -4);
    }

    static void JoystickExample()
    {
        Obj("EventSystem").AddComponent<PointerInput>();
        GameObject canvas = Obj("Canvas", ui: true);
        GameObject ball = Obj("Ball");
        JoystickPlayerExample example = ball.AddComponent<JoystickPlayerExample>();
        example.speed = 10;
        example.rb = ball.AddComponent<Rigidbody>();
        example.variableJoystick = Joystick<VariableJoystick>("VariableJoystick", canvas, -6, -3);
        Joystick<FloatingJoystick>("FloatingJoystick", canvas, 0, -3);
        Joystick<DynamicJoystick>("DynamicJoystick", canvas, 6, -3);
    }

    /// <summary>
    /// The RectTransform must be added before the parent and position are set. It replaces the
    /// Transform, so anything set earlier would stay on the old one.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool ui = false)
    {
        GameObject go = new GameObject(name);
        if (ui) go.AddComponent<RectTransform>();
        // The parent is set before localPosition, so x and y are read relative to the parent.
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static void Button(string name, GameObject parent, Action onClick, float x, float y)
    {
        Obj(name, parent, x, y, true).AddComponent<Button>().onClick = onClick;
    }

    static T Joystick<T>(string name, GameObject canvas, float x, float y) where T : Joystick, new()
    {
        T joystick = Obj(name, canvas, x, y, true).AddComponent<T>();
        // The cast holds only because ui: true gave the child a RectTransform.
        joystick.background = (RectTransform)Obj("Background", joystick.gameObject, ui: true).transform;
        joystick.background.sizeDelta = new Vector2(2, 2);
        joystick.handle = (RectTransform)Obj("Handle", joystick.background.gameObject, ui: true).transform;
        joystick.handle.sizeDelta = new Vector2(1, 1);
        return joystick;
    }

    /// <summary>
    /// Each event is a name with its time in the clip, and every call here keeps that time within
    /// the duration.
    /// </summary>
    static AnimationReferenceAsset Clip(string name, float duration, params (string, float)[] events) =>
        new AnimationReferenceAsset { name = name, Animation = new Spine.Animation(name, duration, events) };

    /// <summary>A hero: both controllers take the same inspector fields.</summary>
    static GameObject Hero<T>(string name, int health, GameObject recovery, FixedJoystick joystick,
        AnimationReferenceAsset attack, AnimationReferenceAsset attackHeavy) where T : MonoBehaviour, new()
    {
        GameObject hero = Obj(name);
        hero.tag = "Player";
        hero.layer = LayerMask.NameToLayer("Player");
        hero.AddComponent<Rigidbody2D>();
        hero.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        hero.AddComponent<Renderer>();
        SkeletonAnimation skeleton = hero.AddComponent<SkeletonAnimation>();
        // The two controller types share field names but no declared type, so the fields are set
        // through dynamic. A misspelt or missing field fails only at run time.
        dynamic controller = hero.AddComponent<T>();
        controller.skeletonAnimation = skeleton;
        controller.idle = Clip("idle", 1);
        controller.run = Clip("run", 0.8f, ("Step", 0.2f), ("Step", 0.6f));
        controller.attack = attack;
        controller.attack_heavy = attackHeavy;
        controller.roll = Clip("roll", 0.6f, ("Roll_Start", 0.05f), ("Roll_End", 0.5f));
        controller.sit = Clip("sit", 0.8f);
        controller.jump = Clip("jump", 0.7f);
        controller.drink = Clip("drink", 1, ("Drinking", 0.6f));
        controller.posture = Clip("posture", 1.2f);
        controller.hurt = Clip("hurt", 0.4f);
        controller.die = Clip("die", 1, ("YouDead", 0.9f));
        controller.runSpeed = 5f;
        controller.rollLength = 8f;
        controller.timeToDestory = 1f;
        controller.fixedJoystick = joystick;
        controller.RecoveryEffect = recovery;
        PlayerHealth playerHealth = hero.AddComponent<PlayerHealth>();
        playerHealth.character = name;
        playerHealth.health = health;
        return hero;
    }

    /// <summary>A hitbox child in front of the hero: off until its attack event.</summary>
    static void Hitbox<T>(GameObject hero, string name, int damage) where T : MonoBehaviour, new()
    {
        // The hitbox sits 1.2 in front of the hero. Its collider starts disabled and is turned on
        // only by its attack event.
        GameObject box = Obj(name, hero, 1.2f);
        PolygonCollider2D collider = box.AddComponent<PolygonCollider2D>();
        collider.size = new Vector2(1.6f, 2);
        collider.enabled = false;
        dynamic hitbox = box.AddComponent<T>();
        hitbox.damage = damage;
        hitbox.EndTime = 0.1f;
    }
}
