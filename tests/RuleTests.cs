/*
 * Checks rules that cut across the controllers: Skadi's state locks, drinking with no potions
 * left, counting a dead egg once, and the joystick threshold.
 */
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The rules that the jobs rest on, beyond each job's own path.</summary>
public class RuleTests
{
    [Fact]
    public void SkadisLocks_RollFacingLeftHurtAndDeath()
    {
        Hero("ChoicSkadi");
        Skadi_Controller skadi = Get<Skadi_Controller>("Skadi");
        // The roll starts after the axis returns to 0, so the -8 velocity shows that Skadi keeps
        // facing left. The attack pressed during the roll is expected to change nothing.
        Do("axis Horizontal -1", "axis Horizontal 0", "press Roll", "press Attack", "wait 0.1");
        Assert.Equal("roll", skadi.currentState);
        Assert.Equal(-8, skadi.GetComponent<Rigidbody2D>().velocity.x);
        Do("wait 0.5");
        Assert.Equal("idle", skadi.currentState);
        Assert.False(skadi.AnimationPlaying);

        // The still egg sits 0.8 to Skadi's right so that it hurts her. The jump and roll pressed
        // while she is hurt should not change her state.
        Egg(skadi.transform.position.x + 0.8f);
        Do("wait 0.04", "press Jump", "click Roll_Button");
        Assert.Equal("hurt", skadi.currentState);
        Do("wait 0.4");
        Assert.Equal("idle", skadi.currentState);

        // The 500 damage kills her, and the drink and move that follow must leave her in "die"
        // with no sideways speed.
        Get<PlayerHealth>("Skadi").PlayerDamage(500);
        Do("wait 0.04", "press Drink", "axis Horizontal 1", "wait 0.1");
        Assert.Equal("die", skadi.currentState);
        Assert.Equal(0, skadi.GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void NoPotionsLeft_DrinkDoesNothing()
    {
        Hero("ChoicAmiya");
        // Three drinks, by key and by button, with 1.1 seconds after each for the drink to finish,
        // bring the counter to 0.
        Do("press Drink", "wait 1.1", "click Drink_Button", "wait 1.1", "press Drink", "wait 1.1");
        Assert.Equal("0", Text("MedicineNumber"));
        string said = Do("press Drink", "wait 0.1");
        Assert.Equal("idle", Anim("Amiya"));
        Assert.DoesNotContain("Medicine_Voice", said);
    }

    [Fact]
    public void DeadEgg_CountedAndRespawnedOnceHoweverOftenHit()
    {
        Hero("ChoicAmiya");
        Egg(2);
        // Both attacks hit the same egg, but the kill counter must read 1.
        Do("press Attack_Heavy", "wait 0.6", "press Attack", "wait 0.6");
        Assert.Equal("敌人击杀数：1", Text("KillEnemyNumber"));
        Do("wait 7");
        // Three eggs after seven seconds shows that the egg respawned once, not once per hit.
        Assert.Equal(3, Object.FindObjectsOfType<EnemyEgg>().Length);
    }

    [Fact]
    public void DynamicJoystick_MoveThresholdKeptPositive()
    {
        Start("JoystickExample");
        DynamicJoystick dynamic = Get<DynamicJoystick>("DynamicJoystick");
        dynamic.MoveThreshold = -1;
        Assert.Equal(1, dynamic.MoveThreshold);
        // The 0.5 drag stays within the threshold of 1, so the background must stay where the
        // touch placed it.
        Do("touch DynamicJoystick 6 -3", "drag DynamicJoystick 6.5 -3");
        Assert.Equal(new Vector3(6, -3, 0), dynamic.background.position);
    }
}
