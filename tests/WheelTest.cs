/*
 * Loads the Wheel scene and holds UpArrow, then DownArrow. It expects the wheel's angular velocity
 * about x to turn negative, then positive, and the material's _MotionAmount to follow, capped at
 * 0.25 either way.
 */
using UnityEngine;
using Xunit;

public class WheelTest : SceneTest
{
    [Fact]
    public void ArrowsSpinTheWheelAndTheMotionAmountStaysWithinAQuarter()
    {
        Engine.Load("Wheel");
        var wheel = Find<Rigidbody>("Wheel");
        var motion = wheel.GetComponent<Renderer>().material;
        Run("wait 0.5 UpArrow");
        Assert.True(wheel.angularVelocity.x < 0);
        Assert.InRange(motion.GetFloat("_MotionAmount"), 0.1f, 0.2f);
        Run("wait 3 UpArrow");
        Assert.Equal(0.25f, motion.GetFloat("_MotionAmount"));
        Run("wait 8 DownArrow");
        Assert.True(wheel.angularVelocity.x > 0);
        Assert.Equal(-0.25f, motion.GetFloat("_MotionAmount"));
    }
}
