/*
 * Checks the level obstacles inside a round of level 1, which the constructor starts after the
 * base class's fresh start. Each test spawns an obstacle by name, optionally at x y and with
 * key=value settings, then lets game time pass and delivers contacts: hit for a collision and
 * trigger for a trigger. KillBall ends the round through a BadEdge. Movement is read from
 * positions, and StepOf gives the x, y move over one 0.0167 s wait, about one frame at 60 per
 * second, so speeds and bounces can be compared step by step.
 */
using UnityEngine;
using Xunit;

public class ObstacleTests : GameTest
{
    public ObstacleTests() => PlayLevel(1);

    static Vector3 StepOf(string name)
    {
        var before = PositionOf(name);
        Do("wait 0.0167");
        var after = PositionOf(name);
        // z is set to 0 so the step compares by x and y only; a move from (0, 0) to (0.02, -0.01)
        // gives (0.02, -0.01, 0).
        return new Vector3(after.x - before.x, after.y - before.y, 0f);
    }

    /// <summary>
    /// Each row pairs an obstacle with how it touches (hit or trigger) and with the ball it kills,
    /// Ball or Ball2; BadEdge kills by either. The counter under the key deths must read 1 after
    /// one contact.
    /// </summary>
    [Theory]
    [InlineData("Reflect_Easy", "hit", "Ball")]
    [InlineData("Reflect_Medium", "hit", "Ball")]
    [InlineData("Reflect_Hard", "hit", "Ball2")]
    [InlineData("RandomBall_OldVersion", "hit", "Ball2")]
    [InlineData("BadBallChase_Easy", "hit", "Ball")]
    [InlineData("BadBallChase_Hard", "hit", "Ball2")]
    [InlineData("LeftRight_lvl19", "hit", "Ball")]
    [InlineData("SawBall", "hit", "Ball2")]
    [InlineData("BadEdge", "hit", "Ball2")]
    [InlineData("BadEdge", "trigger", "Ball")]
    [InlineData("BadBorder_top_lvl3", "trigger", "Ball")]
    [InlineData("BadBorder_bottom_lvl3", "trigger", "Ball")]
    [InlineData("SawBorderMovement_lvl17", "trigger", "Ball")]
    public void Obstacles_KillTheBallTheyTouch(string obstacle, string contact, string ball)
    {
        // The obstacle runs for a second at (5, 5) before the contact is delivered.
        Do($"spawn {obstacle} 5 5", "wait 1");

        Do($"{contact} {obstacle} {ball}");

        Assert.True(Shown("DeathLayer"));
        Assert.True(Game.gameIsOver);
        Assert.Equal(1, PlayerPrefs.GetInt("deths"));
    }

    [Theory]
    [InlineData("Reflect_Easy")]
    [InlineData("Reflect_Medium")]
    [InlineData("Reflect_Hard")]
    [InlineData("RandomBall_OldVersion")]
    [InlineData("BadBallChase_Easy")]
    [InlineData("BadBallChase_Hard")]
    [InlineData("BadBorder_top_lvl3")]
    [InlineData("BadBorder_bottom_lvl3")]
    [InlineData("LeftRight_lvl19")]
    [InlineData("SawBall")]
    [InlineData("SawBossBall")]
    [InlineData("SawBorderMovement_lvl17")]
    public void Obstacles_MoveWhileTheRoundRuns_AndStopWhenItEnds(string obstacle)
    {
        // After 2 s the obstacle must have left (5, 5); after the ball dies, its position must
        // hold for another second.
        Do($"spawn {obstacle} 5 5", "wait 2");
        Assert.NotEqual(new Vector3(5f, 5f, 0f), PositionOf(obstacle));

        KillBall();
        var stopped = PositionOf(obstacle);
        Do("wait 1");

        Assert.Equal(stopped, PositionOf(obstacle));
    }

    [Theory]
    [InlineData("Reflect_Easy", "Border 0 1", 1f, -1f)]
    [InlineData("RandomBall_OldVersion", "Border_left", -1f, 1f)]
    public void Bouncers_TurnBackFromABorder(string obstacle, string border, float xTurn, float yTurn)
    {
        // The 0.1 s wait lets the obstacle get moving before its step is taken.
        Do($"spawn {obstacle} 0 0", "wait 0.1");
        var step = StepOf(obstacle);

        // With Border 0 1 the y part of the step must flip and x must stay, so (0.02, 0.03)
        // becomes (0.02, -0.03); Border_left flips x instead. Either bounce must play the hit
        // sound.
        Do($"hit {obstacle} {border}");

        var bounced = StepOf(obstacle);
        Assert.Equal(xTurn * step.x, bounced.x, 3);
        Assert.Equal(yTurn * step.y, bounced.y, 3);
        Assert.Contains("hit", Sounds);
    }

    [Fact]
    public void Chasers_StepTowardsTheBall_TheHardOneSpeedsUp()
    {
        // The easy chaser starts at x 1 and after one frame is at 0.98, a step of 0.02 that equals
        // its speed. After 5 s its speed is still 0.02, while the hard one's has risen to 0.0205.
        Do("spawn BadBallChase_Easy 1 0", "spawn BadBallChase_Hard 0 1", "wait 0.0167");

        Assert.Equal(0.98f, PositionOf("BadBallChase_Easy").x, 4);
        Do("wait 5");
        Assert.Equal(0.02f, GameObject.Find("BadBallChase_Easy").GetComponent<BadBallChase_Easy>().speed);
        Assert.Equal(0.0205f, GameObject.Find("BadBallChase_Hard").GetComponent<BadBallChase_Hard>().speed, 4);
    }

    [Fact]
    public void RisingObstacle_RisesOnlyFrom35Seconds()
    {
        // At y -800 the obstacle stays put for the first second, then moves up within 0.1 s once
        // the survival time reads 35.
        Do("spawn RisingObstacle 0 -800", "wait 1");
        Assert.Equal(-800f, PositionOf("RisingObstacle").y);

        Game.timeOfSurvival = 35f;
        Do("wait 0.1");

        Assert.True(PositionOf("RisingObstacle").y > -800f);
    }

    [Fact]
    public void Rotators_TurnEachFrameWhileTheRoundRuns()
    {
        // RotatingBorder_lvl2 turns 3 degrees a frame and Rotation turns by the speed=2 it was
        // given; after the ball dies, the border's angle stays at 3.
        Do("spawn RotatingBorder_lvl2", "spawn Rotation speed=2", "wait 0.0167");

        Assert.Equal(3f, GameObject.Find("RotatingBorder_lvl2").transform.eulerAngles.z);
        Assert.Equal(2f, GameObject.Find("Rotation").transform.eulerAngles.z);
        KillBall();
        Do("wait 1");
        Assert.Equal(3f, GameObject.Find("RotatingBorder_lvl2").transform.eulerAngles.z);
    }

    [Fact]
    public void Portals_SendTheBallToTheOtherSide()
    {
        // Each portal mirrors one coordinate and pulls it 6 units back in, keeping the other: y
        // 400 becomes -394, then x -100 becomes 94.
        GameObject.Find("Ball").transform.position = new Vector3(-100f, 400f, 0f);
        Do("spawn Portal_Horizontal", "trigger Portal_Horizontal Ball");
        Assert.Equal(new Vector3(-100f, -394f, 0f), PositionOf("Ball"));
        Assert.Contains("teleport", Sounds);

        Do("spawn Portal_Vertical", "trigger Portal_Vertical Ball");
        Assert.Equal(new Vector3(94f, -394f, 0f), PositionOf("Ball"));
    }

    [Fact]
    public void Switcher_RestartsItsSwitchEveryFourSeconds_HidesItWhenTheRoundEnds()
    {
        // By 4.1 s the Switch_Off animation has played its default clip once, and 0.1 s after the
        // round ends the switch is hidden.
        Do("spawn Switcher", "wait 4.1");
        var animation = GameObject.Find("Switch_Off").GetComponent<Animation>();
        Assert.Equal(new[] { "default" }, animation.played);

        KillBall();
        Do("wait 0.1");

        Assert.False(Shown("Switch_Off"));
    }

    [Fact]
    public void IgnoreCollision_TheWallLetsItsBallThrough()
    {
        // The pair can be checked in either order, since GetIgnoreCollision looks both ways.
        Do("spawn IgnoreCollision", "wait 0.1");

        Assert.True(Physics2D.GetIgnoreCollision(GameObject.Find("IgnoreCollision").GetComponent<Collider2D>(),
            GameObject.Find("Wall").GetComponent<Collider2D>()));
    }

    /// <summary>
    /// A Pike contact plays one animation on the boss when the survival time is 57, and none at 56.
    /// </summary>
    [Theory]
    [InlineData(56f, false)]
    [InlineData(57f, true)]
    public void SawBoss_DiesOnThePikeFrom57Seconds(float seconds, bool dies)
    {
        Do("spawn SawBossBall", "wait 0.1");
        Game.timeOfSurvival = seconds;

        Do("trigger SawBossBall Pike");

        Assert.Equal(dies, GameObject.Find("SawBossBall").GetComponent<Animation>().played.Count == 1);
    }

    [Fact]
    public void MenuDecoration_BadBallDriftsAndBounces_RotationTurnsAboutItsAxis()
    {
        // The round is ended first, because these menu decorations must keep moving without a
        // running round.
        KillBall();
        Do("spawn Animation_BadBall 0 0 speed=0.01", "spawn Animation_Rotation axis=x speed=2", "wait 0.1");
        var step = StepOf("Animation_BadBall");
        // speed=0.01 gives a step of length 0.01 per frame.
        Assert.Equal(0.01f, ((Vector2)step).magnitude, 3);

        // A hit with BadBall and 1 0 must flip the x part of the step.
        Do("hit Animation_BadBall BadBall 1 0");

        var bounced = StepOf("Animation_BadBall");
        Assert.Equal(-step.x, bounced.x, 3);
        // 16 degrees about x is 8 frames at speed 2: the 0.1 s wait plus the two one-frame waits
        // in StepOf.
        Assert.Equal(new Vector3(16f, 0f, 0f), GameObject.Find("Animation_Rotation").transform.eulerAngles);
    }
}
