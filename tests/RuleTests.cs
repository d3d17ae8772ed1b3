/*
 * Checks the rules under the game's scenarios: scoring, ending, power-up timers and pool reuse.
 * Tests often set tags, BackSpeed or NowScore directly to reach a state without playing to it.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Scene;

/// <summary>The rules the jobs rest on, related cases grouped.</summary>
public class RuleTests
{
    [Fact]
    public void SmallWhiteBallAddsNothingAndPowerUpStatesAddTheNumberToo()
    {
        UI ui = Round();
        // A white ball no wider than 0.5 scores nothing and shows no popup; a big one scores in
        // the Player1 state too.
        Touch(WhiteBall(false));
        Assert.Equal(0, ui.GameScore);
        Assert.Null(Popup());
        Game.BallPlayer.tag = "Player1";
        GameObject white = WhiteBall(true);
        int number = Number(white);
        Touch(white);
        Assert.Equal(number, ui.GameScore);
        Assert.Equal(number, ui.NowScore);
    }

    [Fact]
    public void ShieldBreaksBlackBallsForFree()
    {
        UI ui = Round();
        Touch(Prop(3));
        Assert.Equal("Player3", Game.BallPlayer.tag);
        GameObject black = Take(BallPool._instance.GetBlackBall);
        // In the Player3 shield a black ball breaks while NowScore stays 0 and the round goes on.
        Touch(black);
        Assert.False(black.activeSelf);
        Assert.Equal(0, ui.NowScore);
        Assert.True(Game.GameState);
    }

    [Fact]
    public void NowScoreZeroIsAliveAndBelowZeroEndsTheRoundWithItsEffectsOnce()
    {
        UI ui = Round();
        Engine.Wait(0.1f);
        Assert.True(Game.GameState);
        ui.NowScore = -1;
        // At -1 the round ends within half a second and each end effect prints exactly once.
        string shown = Output(() => Engine.Wait(0.5f));
        Assert.False(Game.GameState);
        Assert.Single(Regex.Matches(shown, @"\[vibrate\] success"));
        Assert.Single(Regex.Matches(shown, @"\[sound\] OverAS"));
        Assert.Single(Regex.Matches(shown, "VM"));
    }

    [Fact]
    public void BestScoreIsReplacedOnlyByAHigherOne()
    {
        UI ui = Round();
        // The saved 20 beats 12, so both show but the save keeps 20.
        PlayerPrefs.SetInt("BestScore", 20);
        ui.GameScore = 12;
        ui.NowScore = -1;
        Engine.Frame();
        Assert.Equal("12", ui.OverScoreText.text);
        Assert.Equal("20", ui.BestScoreText.text);
        Assert.Equal(20, PlayerPrefs.GetInt("BestScore"));
    }

    [Fact]
    public void EachPowerUpTimerPutsThePlainStateBack()
    {
        UI ui = Round();
        // Keeps the ball out of the center and the score above zero while the timers run.
        Game.BackSpeed = 0;
        ui.NowScore = 1000;
        Touch(Prop(2));
        Assert.Equal("Player2", Game.BallPlayer.tag);
        // With BackSpeed 0, Player2 sends the ball outward at 14 to 15 with no trail until the
        // two-second timer ends.
        Assert.InRange(Outward(), 14, 15);
        Assert.Equal(0, Game.BallPlayer.GetComponent<TrailRenderer>().time);
        Engine.Wait(2);
        Assert.Equal("Player", Game.BallPlayer.tag);
        Assert.Equal(0.15f, Game.BallPlayer.GetComponent<TrailRenderer>().time);
        Assert.False(Game.RushEffect.activeSelf);

        Touch(Prop(3));
        // Player3 shows the keep sprite for ten seconds, then 1 again.
        Assert.Same(Resources.Load("Shape/keep"), Game.BallPlayer.GetComponent<SpriteRenderer>().sprite);
        Engine.Wait(10);
        Assert.Equal("Player", Game.BallPlayer.tag);
        Assert.Same(Resources.Load("Shape/1"), Game.BallPlayer.GetComponent<SpriteRenderer>().sprite);

        // The 101st black ball is one the pool grew.
        for (int i = 0; i < 100; i++)
        {
            BallPool._instance.GetBlackBall();
        }
        GameObject black = Take(BallPool._instance.GetBlackBall);
        Touch(Prop(4));
        Assert.Equal("Player4", Game.BallPlayer.tag);
        Assert.True(Game.CameraMain2.activeSelf && !Game.CameraMain.activeSelf && Game.RunEffect.activeSelf);
        // In Player4 the ball sits near y = -3 and the black ball survives the first second but is
        // gone by 2.1, when cameras, effects and BackSpeed 6 return.
        Engine.Wait(1);
        Assert.InRange(Game.BallPlayer.localPosition.y, -3.2f, -2.8f);
        Assert.True(black.activeSelf);
        Engine.Wait(1.1f);
        Assert.False(black.activeSelf);
        Assert.Equal("Player", Game.BallPlayer.tag);
        Assert.Equal(6, Game.BackSpeed);
        Assert.True(Game.CameraMain.activeSelf && !Game.CameraMain2.activeSelf && !Game.RunEffect.activeSelf);
    }

    [Fact]
    public void PoolHandsOutAHiddenBallBeforeMakingANewOne()
    {
        Open();
        BallPool pool = BallPool._instance;
        // For each pool, the 101st call grows the list to 101 with the new object last; a hidden
        // object, even the grown one, is handed out again before any new one is made.
        foreach ((Func<GameObject> get, List<GameObject> list) in new (Func<GameObject>, List<GameObject>)[] { (pool.GetWhiteBall, pool.WPool), (pool.GetBlackBall, pool.BPool), (pool.GetProp, pool.PropPool) })
        {
            for (int i = 0; i < 100; i++)
            {
                get();
            }
            GameObject grown = get();
            Assert.Equal(101, list.Count);
            Assert.Same(grown, list[100]);
            list[5].SetActive(false);
            Assert.Same(list[5], get());
            grown.SetActive(false);
            Assert.Same(grown, get());
            Assert.Equal(101, list.Count);
        }
    }

    [Fact]
    public void CenterEndsTheRoundInTheShieldStateButNotInTheSpinState()
    {
        Round();
        Game.BallPlayer.tag = "Player1";
        // Player1 survives the center; the ball leaves by 3 units for a frame, then in Player3 the
        // center ends the round.
        Game.BallPlayer.position = Game.Center.position;
        Engine.Frame();
        Assert.True(Game.GameState);
        Game.BallPlayer.position = Game.Center.position + new Vector3(3, 0);
        Engine.Frame();
        Game.BallPlayer.tag = "Player3";
        Game.BallPlayer.position = Game.Center.position;
        Engine.Frame();
        Assert.False(Game.GameState);
    }
}
