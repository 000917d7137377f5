/*
 * Checks goalkeeper behaviour by playing a match in time steps and asserting on parents, positions
 * and flags afterwards. Holding the ball is read as the ball's transform being parented to the
 * keeper, and a kick is read as the parent becoming null plus the velocity's sign along y.
 * LooseBall and KeeperHandedToTheHuman put the game into a known state before each check, and many
 * results depend on the exact Wait lengths.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GoalkeeperTests : GameTest
{
    /// <summary>
    /// Read again on every use, so each test gets the manager of the match it has just started.
    /// </summary>
    static OnePlayerManager Manager { get { return Camera.main.GetComponent<OnePlayerManager>(); } }

    /// <summary>Play is on and the ball is loose at that spot, rolling at that speed.</summary>
    static GameObject LooseBall(Vector2 at, Vector2 velocity)
    {
        Manager.gameStart = true;
        GameObject ball = Find("Ball");
        // Detaching the ball from its carrier comes first, so the position set next is its world
        // position and no holder drags it away.
        ball.transform.parent = null;
        ball.transform.position = at;
        // The ball gets a fresh body with zero gravity scale, so it rolls only at the velocity
        // given on the flat pitch.
        Rigidbody2D body = ball.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        body.velocity = velocity;
        return ball;
    }

    /// <summary>A loose ball to the right of team 1's keeper, nearest to him, hands him to the human.</summary>
    static Transform KeeperHandedToTheHuman()
    {
        StartMatch();
        Transform keeper = Find("BrazilGoalkeeper(Clone)").transform;
        // Zeroing timer makes the hand-off to the nearest player due at once. The ball sits 3
        // units to the right of the keeper's line at y -15.6, so the keeper is the nearest man.
        LooseBall(new Vector2(3f, -15.6f), Vector2.zero).GetComponent<Ball>().timer = 0;
        Wait(0.1f);
        Assert.True(keeper.GetComponent<Goalkeeper>().enabled);
        return keeper;
    }

    [Fact]
    public void TeamTwosKeeperCatchesAShotHoldsItAndKicksItDownTheField()
    {
        StartMatch();
        Transform keeper = Find("EnglandGoalkeeper(Clone)").transform;
        // The ball starts under the computer keeper and rolls toward his end at 8 units per
        // second. He must hold it at 0.5 s and still at 3.3 s, and have kicked it by 4.0 s.
        GameObject ball = LooseBall(new Vector2(keeper.position.x, 14f), new Vector2(0, 8));
        Wait(0.5f);
        Assert.Equal(keeper, ball.transform.parent);
        Wait(2.8f);
        Assert.Equal(keeper, ball.transform.parent);
        Wait(0.7f);
        Assert.Null(ball.transform.parent);
        Assert.True(ball.GetComponent<Rigidbody2D>().velocity.y < -3, "kicked toward the other goal");
    }

    [Theory]
    [InlineData("Team1", 17.6f, "EnglandGoalkeeper(Clone)")]
    [InlineData("Team2", -17.6f, "BrazilGoalkeeper(Clone)")]
    public void AGoalKickGoesToTheKeeperWhoKicksItOutAndPlayGoesOn(string lastTouch, float endLine, string keeper)
    {
        StartMatch();
        // The side that last touched the ball is set by its tag. A ball Team1 puts past y 17.6 is
        // a goal kick for England's keeper, and one Team2 puts past -17.6 is a goal kick for
        // Brazil's keeper.
        GameObject ball = LooseBall(new Vector2(6f, endLine), Vector2.zero);
        ball.tag = lastTouch;
        Wait(0.5f);
        Assert.Equal("GOAL KICK", Find("GOutText").GetComponent<Text>().text);
        Assert.True(Manager.outBall);
        Assert.Equal(Find(keeper).transform, ball.transform.parent);
        Wait(6f);
        Assert.False(Manager.outBall);
        // Six seconds later the kick has carried the ball within 12 units of the halfway line, and
        // the clock is off its start value, so play has gone on.
        Assert.InRange(ball.transform.position.y, -12f, 12f); // out of the area
        Assert.NotEqual("30 : 0", Find("Timer").GetComponent<Text>().text);
    }

    [Theory]
    [InlineData(true, false, false)]
    [InlineData(false, true, false)]
    [InlineData(false, false, true)]
    public void TeamOnesKeeperIsHandedToTheHumanOnlyWhenNeitherCatchingNorDiving(bool catching, bool diving, bool handedOver)
    {
        StartMatch();
        GameObject keeper = Find("BrazilGoalkeeper(Clone)");
        GoalkeeperAI ai = keeper.GetComponent<GoalkeeperAI>();
        ai.catchBall = catching;
        ai.longCatch = diving;
        LooseBall(new Vector2(keeper.transform.position.x, -15.6f), Vector2.zero).GetComponent<Ball>().timer = 0;
        Wait(0.1f);
        Assert.Equal(handedOver, keeper.GetComponent<Goalkeeper>().enabled);
        Assert.Equal(!handedOver, ai.enabled);
    }

    [Fact]
    public void TheHumanSidesKeeperNearestTheBallMovesInItsAreaCatchesAndKicksWithB()
    {
        StartMatch();
        Transform keeper = Find("BrazilGoalkeeper(Clone)").transform;
        GameObject ball = LooseBall(new Vector2(keeper.position.x, -15.6f), Vector2.zero);
        ball.GetComponent<Ball>().timer = 0; // the next hand-off to the nearest player is due
        Wait(0.1f);
        Assert.True(keeper.GetComponent<Goalkeeper>().enabled);

        Stick(0, 1);
        Wait(1.6f);
        Assert.Equal(keeper, ball.transform.parent);
        Stick(1, 1);
        // Holding up-right for 2.2 s would carry the keeper beyond his area, so the ranges of plus
        // or minus 0.1 prove he stops at its corner still holding the ball.
        Wait(2.2f);
        Assert.InRange(keeper.position.x, 3.7f, 3.9f); // the edge of its area, x 3.79
        Assert.InRange(keeper.position.y, -15.5f, -15.3f); // and its top, y -15.4
        Assert.Equal(keeper, ball.transform.parent);

        Click("BButton");
        Wait(0.2f);
        Assert.Null(ball.transform.parent);
        Assert.True(ball.GetComponent<Rigidbody2D>().velocity.y > 3, "kicked up the field");
    }

    [Fact]
    public void TheHumanSidesKeeperRunsStraightLeftAndHaltsWhenTimeIsUp()
    {
        Transform keeper = KeeperHandedToTheHuman();
        float x = keeper.position.x;
        Stick(-1, 0);
        Wait(0.5f);
        // Half a second of running left should cover 0.8 to 1.1 units, which is a speed of about
        // 1.6 to 2.2 units per second.
        Assert.InRange(keeper.position.x, x - 1.1f, x - 0.8f);

        // With 5 s left, one clock step ends the half within 0.7 s. After that the keeper's x must
        // not change to three decimals, even if the stick is still held left.
        ClockAt(0, 5);
        Wait(0.7f);
        Assert.True(Manager.timeUp);
        x = keeper.position.x;
        Wait(0.5f);
        Assert.Equal(x, keeper.position.x, 3);
    }

    [Fact]
    public void TheHumanSidesKeeperDivingUpRightFacesThatWay()
    {
        Transform keeper = KeeperHandedToTheHuman();
        Stick(1, 0); // turns him right
        Wait(0.2f);
        Stick(0, 0);
        Wait(0.04f);
        // A second ball is placed 0.7 units right and 0.7 units up from the keeper, close enough
        // to set off his dive. The check is that longCatch is set and his up vector's y is 1.
        LooseBall((Vector2)keeper.position + new Vector2(0.7f, 0.7f), Vector2.zero);
        Wait(0.04f);
        Assert.True(keeper.GetComponent<Goalkeeper>().longCatch);
        Assert.Equal(1f, keeper.up.y, 3);
    }
}
