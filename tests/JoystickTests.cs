/*
 * Loads the JoystickExample scene through Start and drives its joysticks with touch, drag and
 * release commands. It checks the ball's velocity and position and each joystick's input, handle
 * and background.
 */
using UnityEngine;
using Xunit;
using static Play;

public class JoystickTests
{
    [Fact]
    public void J1_VariableJoystickPushesTheBallOnTheGround()
    {
        Start("JoystickExample", "touch VariableJoystick -5 -3", "wait 0.2");
        Rigidbody ball = Get<Rigidbody>("Ball");
        // A push along screen x moves the ball along +x with no z. Dragging upwards later gives
        // +z, so screen y maps to world z.
        Assert.True(ball.velocity.x > 0);
        Assert.Equal(0, ball.velocity.z);
        Assert.True(ball.transform.position.x > 0);
        Do("drag VariableJoystick -6 -2", "wait 0.2");
        Assert.True(ball.velocity.z > 0);
    }

    [Fact]
    public void J2_FloatingDynamicAndVariableModesAndAxisOptions()
    {
        Start("JoystickExample", "wait 0.02");
        FloatingJoystick floating = Get<FloatingJoystick>("FloatingJoystick");
        Assert.False(floating.background.gameObject.activeSelf);
        // Touch at x 1, drag to 3: input is the full (1, 0), while the handle stops at x 2, one
        // unit from the touch.
        Do("touch FloatingJoystick 1 -2", "drag FloatingJoystick 3 -2");
        Assert.True(floating.background.gameObject.activeSelf);
        Assert.Equal(new Vector2(1, 0), floating.input);
        Assert.Equal(new Vector3(2, -2, 0), floating.handle.position);
        Do("release FloatingJoystick 3 -2");
        Assert.False(floating.background.gameObject.activeSelf);
        Assert.Equal(0, floating.Horizontal);

        DynamicJoystick dynamic = Get<DynamicJoystick>("DynamicJoystick");
        Do("touch DynamicJoystick 6 -3", "drag DynamicJoystick 10 -3");
        // Dragging to x 10 from a touch at 6 pulls the dynamic background along to 9, one unit
        // behind the pointer.
        Assert.Equal(new Vector3(9, -3, 0), dynamic.background.position);

        VariableJoystick variable = Get<VariableJoystick>("VariableJoystick");
        variable.joystickType = JoystickType.Floating;
        Do("touch VariableJoystick -3 0");
        Assert.Equal(new Vector3(-3, 0, 0), variable.background.position);
        variable.joystickType = JoystickType.Dynamic;
        variable.axisOptions = AxisOptions.Horizontal;
        // With horizontal-only axes, the vertical part of the drag is dropped from input.
        Do("drag VariableJoystick 1 3");
        Assert.Equal(new Vector2(1, 0), variable.input);
        Assert.Equal(new Vector3(0, 0, 0), variable.background.position);
    }
}
