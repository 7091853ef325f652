/*
 * Plays the game scene through the static Play helpers, one behaviour per test. Every test first
 * calls Hero with a hero choice, and many place eggs with Egg. Each test then sends Do command
 * strings such as axis, press, touch, release, click and wait (in seconds). It asserts on
 * positions, velocities, animation names from Anim, health, UI text from Text, and the log lines
 * that Do returns. Hero("X") leaves both Amiya and Skadi in play, since the tests that use it read
 * from both.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class GameSceneTests
{
    /// <summary>
    /// Fetched through Get each time it is read, so it follows whatever object named Amiya is
    /// current.
    /// </summary>
    static Amiya_Controller Amiya => Get<Amiya_Controller>("Amiya");

    [Fact]
    public void G1_RunTurnsAndStops()
    {
        Hero("ChoicAmiya");
        Egg(-10);
        string said = Do("axis Horizontal 1", "wait 0.5");
        Assert.InRange(Amiya.transform.position.x, 2.4f, 2.7f);
        Assert.Equal("run", Anim("Amiya"));
        Assert.Contains("sound Amiya_FootStep_Voice", said);
        // Keeping the TrackEntry and comparing it after another second shows that holding the axis
        // does not restart the run clip every frame.
        Spine.TrackEntry running = Amiya.skeletonAnimation.state.GetCurrent(0);
        Do("wait 1");
        Assert.Same(running, Amiya.skeletonAnimation.state.GetCurrent(0));
        Do("axis Horizontal -1", "wait 0.1");
        Assert.True(Amiya.transform.right.x < 0);
        // Two waits of 0.02 after letting go, the horizontal velocity is already exactly 0 and the
        // animation is back to idle.
        Do("axis Horizontal 0", "wait 0.04");
        Assert.Equal(0, Amiya.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal("idle", Anim("Amiya"));
    }

    [Fact]
    public void G2_JoystickRunsKeyboardOverridesAndCancelsSit()
    {
        Hero("ChoicSkadi");
        Egg(-10);
        // A touch at x -5.5 gives +5 and a later one at -7 gives -5, so the joystick's centre lies
        // between them.
        Do("touch FixedJoystick -5.5 -3", "wait 0.2");
        Assert.Equal(5, Get<Rigidbody2D>("Skadi").velocity.x);
        Spine.TrackEntry running = Get<Spine.Unity.SkeletonAnimation>("Skadi").state.GetCurrent(0);
        Do("wait 1");
        Assert.Same(running, Get<Spine.Unity.SkeletonAnimation>("Skadi").state.GetCurrent(0));
        // The keyboard axis wins over the still-held joystick: velocity flips to -5 while the
        // touch at -5.5 stays down until the release below.
        Do("axis Horizontal -1");
        Assert.Equal(-5, Get<Rigidbody2D>("Skadi").velocity.x);
        Do("axis Horizontal 0", "release FixedJoystick -5.5 -3", "press Sit", "wait 0.1");
        Assert.Equal("sit", Anim("Skadi"));
        // Touching the joystick while sitting cancels the sit into a run.
        Do("touch FixedJoystick -7 -3", "wait 0.1");
        Assert.Equal("run", Anim("Skadi"));
        Assert.Equal(-5, Get<Rigidbody2D>("Skadi").velocity.x);
    }

    [Fact]
    public void G3_RollPassesThroughAnEggWithInputLocked()
    {
        Hero("ChoicAmiya");
        Egg(1.5f);
        // Roll sets velocity 8 and locks input. The Attack pressed 0.1 s in leaves the roll
        // animation playing at 0.3 s, and by 0.5 s the hero is idle and stopped, so the roll ends
        // between those times.
        string said = Do("press Roll", "wait 0.1");
        Assert.Equal(8, Amiya.GetComponent<Rigidbody2D>().velocity.x);
        Do("press Attack", "wait 0.2");
        Assert.Equal("roll", Anim("Amiya"));
        Do("wait 0.2");
        Assert.Equal("idle", Anim("Amiya"));
        Assert.False(Amiya.AnimationPlaying);
        Assert.Equal(0, Amiya.GetComponent<Rigidbody2D>().velocity.x);
        // Health stays 100 although the egg at 1.5 lies in the roll's path.
        Assert.Equal(100, Get<PlayerHealth>("Amiya").health);
        Assert.Contains("sound Roll_Voice", said);
    }

    [Fact]
    public void G4_LightAttackHitsAnEggInReach()
    {
        Hero("ChoicAmiya");
        EnemyEgg egg = Egg(2);
        // Health reads 20 after the first hit and 10 after the second, so each light hit takes 10.
        // The tint is red during the hit and white again afterwards.
        string said = Do("press Attack", "wait 0.2");
        Assert.Equal("attack", Anim("Amiya"));
        Assert.Equal(20, egg.health);
        Assert.Equal(new Color(1, 0, 0), egg.skeletonAnimation.skeleton.color);
        Assert.True(egg.IsHit);
        Assert.True(GameObject.Find("BlueBlood(Clone)") != null);
        said += Do("wait 0.4");
        Assert.Equal(10, egg.health);
        Assert.Equal(Color.white, egg.skeletonAnimation.skeleton.color);
        Assert.False(Get<PolygonCollider2D>("AmiyaAttack_Light_B").enabled);
        foreach (string line in new[] { "sound Amiya_AttackLight1_Voice", "sound Amiya_AttackLight2_Voice", "sound Hit_Voice", "trigger shake" })
            Assert.Contains(line, said);
    }

    [Fact]
    public void G5_HeavyAttackDealsItsDamage()
    {
        Hero("ChoicSkadi");
        EnemyEgg egg = Egg(2);
        // Health is raised to 100 so the heavy attack's damage shows as a plain difference: 100 -
        // 70 = 30.
        egg.health = 100;
        string said = Do("click Attacking_Heavy_Button", "wait 1");
        Assert.Equal(70, egg.health);
        Assert.Contains("sound Skadi_Attack_Voice", said);
    }

    [Fact]
    public void G6_KilledEggIsCountedRemovedAndRespawnedTwice()
    {
        Hero("ChoicAmiya");
        Egg(2);
        string said = Do("press Attack_Heavy", "wait 0.6");
        Assert.Equal("die", Anim("Egg"));
        Assert.Equal("敌人击杀数：1", Text("KillEnemyNumber"));
        Assert.Contains("sound Hit_Die_Voice", said);
        Do("wait 1");
        // One second after the kill the dead egg is gone and a single EnemyEgg remains. Then a new
        // egg appears after 2 s and another after 3 s more, the first with its parent at x 2, the
        // value given to Egg.
        Assert.Single(Object.FindObjectsOfType<EnemyEgg>());
        Do("wait 2");
        Assert.Equal(2, Object.FindObjectsOfType<EnemyEgg>().Length);
        Assert.Equal(2, Object.FindObjectsOfType<EnemyEgg>()[1].transform.parent.position.x);
        Do("wait 3");
        Assert.Equal(3, Object.FindObjectsOfType<EnemyEgg>().Length);
    }

    [Fact]
    public void G7_DrinkHealsUpToTheMaximum()
    {
        Hero("ChoicAmiya");
        Egg(0.8f);
        Do("wait 0.1");
        Egg(6);
        Do("wait 0.5");
        // After the egg at 0.8 takes the hero to 80, one drink reaches exactly 100, not beyond,
        // and leaves MedicineNumber at 2.
        Assert.Equal(80, Get<PlayerHealth>("Amiya").health);
        string said = Do("press Drink", "wait 0.7");
        Assert.Equal("drink", Anim("Amiya"));
        Assert.True(GameObject.Find("RecoveryEffect(Clone)") != null);
        Assert.Equal(100, Get<PlayerHealth>("Amiya").health);
        Assert.Equal("100/100", Text("HealthText"));
        Assert.Equal("2", Text("MedicineNumber"));
        Assert.Contains("sound Medicine_Voice", said);
    }

    [Fact]
    public void G8_JumpSitPostureLockUntilTheClipEndsOrAMove()
    {
        Hero("ChoicAmiya");
        // Two Sit presses before the frame runs play Sit_Voice once, which Count checks.
        string said = Do("press Sit", "press Sit", "wait 0.1");
        Assert.Equal("sit", Anim("Amiya"));
        Assert.Equal(1, Count(said, "sound Sit_Voice"));
        // A move breaks the sit at once.
        Do("axis Horizontal 1", "wait 0.1");
        Assert.Equal("run", Anim("Amiya"));
        // Jump plays Roll_Voice, and the hero is idle again by 0.8 s.
        said = Do("axis Horizontal 0", "press Jump", "wait 0.1");
        Assert.Equal("jump", Anim("Amiya"));
        Assert.Contains("sound Roll_Voice", said);
        Do("wait 0.7");
        Assert.Equal("idle", Anim("Amiya"));
        // With no move, posture is still playing after 1.5 s, so only the clip's end releases it.
        Do("press Posture", "wait 1.5");
        Assert.Equal("posture", Anim("Amiya"));
        Assert.True(Amiya.AnimationPlaying);
    }

    [Fact]
    public void G9_EggTouchHurtsOnceWithAllItsEffects()
    {
        Hero("ChoicAmiya");
        EnemyEgg egg = Egg(0.8f);
        // Two frames after an egg at 0.8 reaches the hero: 20 damage, bar fill 0.8 matching
        // 80/100, a half-transparent red flash, the hero's renderer hidden and the egg's
        // BoxCollider2D off. Health still at 80 after 0.8 s more shows the touch hurts once.
        string said = Do("wait 0.04");
        Assert.Equal(80, Get<PlayerHealth>("Amiya").health);
        Assert.Equal(0.8f, Get<Image>("BloodLine").fillAmount);
        Assert.Equal("80/100", Text("HealthText"));
        Assert.Equal(new Color(1, 0, 0, 0.5f), Get<Image>("Flash").color);
        Assert.False(Get<Renderer>("Amiya").enabled);
        Assert.False(egg.GetComponent<BoxCollider2D>().enabled);
        // Attack pressed during the hurt clip is ignored: the animation stays hurt.
        Do("press Attack", "wait 0.2");
        Assert.Equal("hurt", Anim("Amiya"));
        said += Do("wait 0.6");
        Assert.Equal("idle", Anim("Amiya"));
        Assert.Equal(80, Get<PlayerHealth>("Amiya").health);
        Assert.True(Get<Renderer>("Amiya").enabled);
        Assert.Equal(0, Get<Image>("Flash").color.a);
        Assert.Contains("trigger shake", said);
        Assert.Contains("sound Amiya_Touch_Voice", said);
    }

    [Fact]
    public void G10_DeathShowsThePanelOnceAndRemovesTheHero()
    {
        Hero("ChoicAmiya");
        // Damage 150 against 100 health leaves health at 0, not below, as HealthText 0/100 also
        // shows.
        Egg(0.8f).damage = 150;
        string said = Do("wait 0.1", "press Attack", "wait 0.1");
        Assert.Equal(0, Get<PlayerHealth>("Amiya").health);
        Assert.Equal("0/100", Text("HealthText"));
        Assert.Equal("die", Anim("Amiya"));
        Assert.True(GameObject.Find("YouDie") != null);
        // Amiya still exists 1.6 s later and is gone 0.3 s after that. YouDie_Voice plays once
        // over the whole run.
        said += Do("wait 1.6");
        Assert.True(GameObject.Find("Amiya") != null);
        Do("wait 0.3");
        Assert.True(GameObject.Find("Amiya") == null);
        Assert.Equal(1, Count(said, "sound YouDie_Voice"));
    }

    [Fact]
    public void G11_EggWandersInsideItsBoxAndTurnsAtAWall()
    {
        Hero("ChoicAmiya");
        EnemyEgg egg = Get<EnemyEgg>("Egg");
        // Setting movePso to the egg's own position makes it idle. Afterwards it picks a new
        // movePso that stays within x 4 to 12.
        Vector3 reached = egg.movePso.position = egg.transform.position = new Vector3(8, 0, 0);
        Do("wait 0.04");
        Assert.Equal("idle", Anim("Egg"));
        Do("wait 1.5");
        Assert.NotEqual(reached, egg.movePso.position);
        Assert.InRange(egg.movePso.position.x, 4, 12);
        // Placed near the wall at x 12 with movePso beyond it, the egg turns back: movePso ends up
        // left of it and it faces left.
        egg.transform.position = new Vector3(11.4f, 0, 0);
        egg.movePso.position = new Vector3(12, 0, 0);
        Do("wait 0.2");
        Assert.True(egg.movePso.position.x < egg.transform.position.x);
        Assert.True(egg.transform.right.x < 0);
        // WallFresh resets the wall's collider, so an egg still against it turns again.
        egg.speed = 0;
        egg.transform.position = new Vector3(11.8f, 0, 0);
        Do("wait 0.02");
        egg.movePso.position = new Vector3(12, 0, 0);
        Do("wait 0.02");
        Assert.NotEqual(12, egg.movePso.position.x);
    }

    [Fact]
    public void G12_ButtonCreatesAnEggAtCreatePos()
    {
        Hero("ChoicAmiya");
        // The third EnemyEgg found is the new one, with its parent at x 6.
        string said = Do("click CreateEmemyEgg_Button");
        Assert.Equal(3, Object.FindObjectsOfType<EnemyEgg>().Length);
        Assert.Equal(6, Object.FindObjectsOfType<EnemyEgg>()[2].transform.parent.position.x);
        Assert.Contains("sound Button_Voice", said);
    }

    [Fact]
    public void G13_ResetButtonAndKeyGoBackToTheMenu()
    {
        Hero("ChoicAmiya");
        Assert.Contains("loaded scene Menu", Do("click ResetGame"));
        // The choice made after GoToSelectMenu survives the Reset key's scene load in
        // GameData.Instance.
        Assert.Contains("loaded scene Menu", Do("click GoToSelectMenu", "click ChoicSkadi", "press Reset"));
        Assert.Equal("Skadi", GameData.Instance.MenuChoiceCharacter);
    }

    [Fact]
    public void G14_CameraFollowsAmiyaElseSkadiAndStays()
    {
        Hero("X");
        Transform camera = GameObject.Find("Main Camera").transform;
        Get<Transform>("Skadi").position = new Vector3(-4, 0, 0);
        Do("wait 1");
        // Precision 1 compares after rounding to one decimal place. With both heroes present, the
        // camera stays at x 0 even though Skadi stands at -4.
        Assert.Equal(0, camera.position.x, 1);
        Object.Destroy(GameObject.Find("Amiya"));
        Do("wait 2");
        Assert.Equal(-4, camera.position.x, 1);
        Do("axis Horizontal -1", "wait 2");
        Assert.Equal(-6, camera.position.x, 1);
        // Once both heroes are gone, the camera holds its last x exactly.
        Object.Destroy(GameObject.Find("Skadi"));
        Do("wait 0.1");
        float x = camera.position.x;
        Do("wait 1");
        Assert.Equal(x, camera.position.x);
    }

    [Fact]
    public void G15_ButtonsReachEveryHero()
    {
        Hero("X");
        // One UI button press starts the attack on both heroes.
        Do("click Attack_Button", "wait 0.1");
        Assert.Equal("attack", Anim("Amiya"));
        Assert.Equal("attack", Anim("Skadi"));
    }

    [Fact]
    public void G16_HealthBarShowsAmiyaWhileSheIsActive()
    {
        Hero("X");
        Get<Transform>("Skadi").position = new Vector3(-4, 0, 0);
        // An egg near Skadi leaves her health and the bar at 100. Hurting Amiya then moves the bar
        // to 80/100, so the bar follows Amiya.
        Egg(-3.2f);
        Do("wait 0.1");
        Assert.Equal(100, Get<PlayerHealth>("Skadi").health);
        Assert.Equal("100/100", Text("HealthText"));
        Egg(0.8f);
        Do("wait 1");
        Assert.Equal("80/100", Text("HealthText"));
    }

    [Fact]
    public void G17_DebugClicksLog()
    {
        Hero("ChoicAmiya");
        // Only the logged text is checked here.
        Assert.Contains("BBB", Do("touch Canvas 0 0"));
        Assert.Contains("点击信息", Do("click SendMessager"));
    }
}
