/*
 * Plays the game one scenario per test: Open or Round from Scene builds a fresh scene from cleared
 * settings with random seed 1, and Engine clicks, frames, waits, presses and keys drive it. Checks
 * read the GameManager, UI and BallPool singletons, saved PlayerPrefs, and console lines caught by
 * Output, such as the [sound] and [vibrate] tags. Every test calls Open, directly or through
 * Round, before anything else.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

/// <summary>One test a job of ../shared/jobs.md, each through the scene that MainScene builds.</summary>
public class JobTests
{
    [Fact]
    public void StartScreenReadsTheSettingsAndStartsTheMusic()
    {
        UI ui = null;
        // Output catches what the scene prints while it is built; a [sound] line naming
        // GameManager stands for the music starting.
        string shown = Output(() => ui = Open());
        Assert.Contains("[sound] GameManager", shown);
        // No keys were saved, so both buttons must show their open sprites.
        Assert.Same(Resources.Load("Shape/AudioOpen"), ui.SoundBtn.GetComponent<Image>().sprite);
        Assert.Same(Resources.Load("Shape/SharkOpen"), ui.ShakeBtn.GetComponent<Image>().sprite);
        Assert.Same(ui.FirstView.Find("Start").gameObject, ui.StartBtn);
    }

    [Fact]
    public void TutorialShowsEachStepOnAFirstRunAndTheFifthClickStartsTheRound()
    {
        // Without Teach saved, Start walks the tutorial: click one shows LearnText, two l2, three
        // swaps l2 for l3, four l4 and saves Teach; only the fifth starts the round.
        UI ui = Open();
        Engine.Click("Start");
        Assert.True(ui.LearnText.gameObject.activeSelf);
        Engine.Click("Start");
        Assert.True(ui.l2.activeSelf);
        Assert.Equal("点 击 任 意 继 续", ui.StartBtn.GetComponent<Text>().text);
        Engine.Click("Start");
        Assert.True(ui.l3.activeSelf && !ui.l2.activeSelf);
        Engine.Click("Start");
        Assert.True(ui.l4.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Teach"));
        Assert.False(Game.GameState);
        Engine.Click("Start");
        Assert.True(Game.GameState);
        Assert.False(ui.FirstView.gameObject.activeSelf);
    }

    [Fact]
    public void RoundSpawnsFromThePoolPullsTheBallDrawsTheLineAndTurnsTheCenter()
    {
        Round();
        Assert.True(Outward() < 0);
        Transform first = GameObject.Find("FirstBall").transform;
        // Turn measures FirstBall's angle about the world origin over one frame; holding the press
        // lowers it by 0.6 degrees.
        float turn = Turn(first, Engine.Frame);
        Engine.Press(true);
        Assert.Equal(turn - 0.6f, Turn(first, Engine.Frame), 3);
        Engine.Press(false);
        // After 5.5 seconds 20 to 28 white balls, a black ball and a power-up are active, yet the
        // white pool still holds exactly 100.
        Engine.Wait(5.5f);
        Assert.True(Game.GameState);
        BallPool pool = BallPool._instance;
        Assert.InRange(pool.WPool.FindAll(ball => ball.activeSelf).Count, 20, 28);
        Assert.Contains(pool.BPool, ball => ball.activeSelf);
        Assert.Contains(pool.PropPool, prop => prop.activeSelf);
        Assert.Equal(100, pool.WPool.Count);
        Vector3[] line = Game.GetComponent<LineRenderer>().positions;
        Assert.Equal(Game.Center.position, line[1]);
        Assert.Equal((Game.BallPlayer.position - Game.Center.position).magnitude, (line[0] - line[1]).magnitude, 3);
    }

    [Fact]
    public void WhiteBallPushesTheBallOutAndAddsItsNumber()
    {
        UI ui = Round();
        GameObject white = WhiteBall(true);
        int number = Number(white);
        string shown = Output(() => Touch(white));
        Assert.False(white.activeSelf);
        Assert.True(Outward() > 5);
        Assert.Contains("[vibrate] vibrate", shown);
        Assert.Contains("[sound] BallPlayer", shown);
        // Scores start at zero, so both equal the ball's number, which the popup shows with a
        // plus.
        Assert.Equal(number, ui.GameScore);
        Assert.Equal(number, ui.NowScore);
        Assert.Equal(number.ToString(), ui.GameScoreText.text);
        Assert.Equal("+" + number, Popup());
        Assert.NotNull(GameObject.Find("WhiteBoom"));
    }

    [Fact]
    public void BlackBallTakesItsNumberOffNowScore()
    {
        UI ui = Round();
        // At 100, taking off a black ball's number stays above zero, where the round would end.
        ui.NowScore = 100;
        GameObject black = Take(BallPool._instance.GetBlackBall);
        int cost = Number(black);
        Touch(black);
        Assert.False(black.activeSelf);
        Assert.Equal(100 - cost, ui.NowScore);
        Assert.Equal("-" + cost, Popup());
        Assert.NotNull(GameObject.Find("BlackBoom"));
    }

    [Fact]
    public void TouchingTheCenterEndsTheRoundAndShowsTheScores()
    {
        UI ui = Round();
        // No BestScore was saved, so 12 becomes the best shown and saved.
        ui.GameScore = 12;
        string shown = Output(() =>
        {
            Game.BallPlayer.position = Game.Center.position;
            Engine.Frame();
        });
        Assert.False(Game.GameState);
        Assert.False(Game.BallPlayer.gameObject.activeSelf);
        Assert.NotNull(GameObject.Find("PlayBoom"));
        Assert.Contains("[vibrate] success", shown);
        Assert.Contains("[sound] OverAS", shown);
        Assert.Equal("12", ui.OverScoreText.text);
        Assert.Equal("12", ui.BestScoreText.text);
        Assert.Equal(12, PlayerPrefs.GetInt("BestScore"));
        // The over view appears between 1.9 and 2.1 seconds after the round ends.
        Engine.Wait(1.9f);
        Assert.False(ui.OverView.gameObject.activeSelf);
        Engine.Wait(0.2f);
        Assert.True(ui.OverView.gameObject.activeSelf);
    }

    [Fact]
    public void RestartLoadsTheSceneAgainAndKeepsTheSavedSettings()
    {
        UI ui = Open("Teach");
        Engine.Click("ScourseBtn");
        Engine.Click("Start");
        // Below zero the round ends; after 2.1 seconds the over view and its restart button are
        // up.
        ui.NowScore = -1;
        Engine.Wait(2.1f);
        Assert.True(Engine.Click("RestartBtn"));
        Engine.Wait(2 * Engine.Step);
        UI again = UI._instance;
        Assert.NotSame(ui, again);
        Assert.True(again.FirstView.gameObject.activeSelf);
        // The reload keeps the saved sound-off sprite, and the saved Teach makes one Start click
        // enough.
        Assert.Same(Resources.Load("Shape/Audio_no"), again.SoundBtn.GetComponent<Image>().sprite);
        Engine.Click("Start");
        Assert.True(Game.GameState);
    }

    [Fact]
    public void SpinPowerUpGrowsTheBallAndDropsThePullForThreeSeconds()
    {
        Round();
        GameObject prop = Prop(1);
        Assert.Equal("skill1", prop.tag);
        Touch(prop);
        Assert.False(prop.activeSelf);
        Assert.Equal("Player1", Game.BallPlayer.tag);
        Assert.Equal(0, Game.BackSpeed);
        Assert.True(Game.RushEffect.activeSelf);
        // By 1.1 seconds the ball has grown to scale 1; at 3.1 the tag, BackSpeed 6 and the 0.15
        // trail are back, and by 4.1 the scale is 0.3 again.
        Engine.Wait(1.1f);
        Assert.Equal(1, Game.BallPlayer.localScale.x, 3);
        Engine.Wait(2f);
        Assert.Equal("Player", Game.BallPlayer.tag);
        Assert.Equal(6, Game.BackSpeed);
        Assert.Equal(0.15f, Game.BallPlayer.GetComponent<TrailRenderer>().time);
        Engine.Wait(1f);
        Assert.Equal(0.3f, Game.BallPlayer.localScale.x, 3);
    }

    [Fact]
    public void SoundButtonTurnsSoundOffAndOnAndSavesIt()
    {
        UI ui = Open();
        // Sources is 1 while sound is off and 0 while on; turning it on again prints the
        // GameManager sound line.
        Engine.Click("ScourseBtn");
        Assert.Equal(1, PlayerPrefs.GetInt("Sources"));
        Assert.Same(Resources.Load("Shape/Audio_no"), ui.SoundBtn.GetComponent<Image>().sprite);
        Assert.False(Game.BGAS.enabled || Game.BallAs.enabled || Game.BoomAS.enabled);
        string shown = Output(() => Engine.Click("ScourseBtn"));
        Assert.Equal(0, PlayerPrefs.GetInt("Sources"));
        Assert.Same(Resources.Load("Shape/AudioOpen"), ui.SoundBtn.GetComponent<Image>().sprite);
        Assert.True(Game.BGAS.enabled && Game.BallAs.enabled && Game.BoomAS.enabled);
        Assert.Contains("[sound] GameManager", shown);
    }

    [Fact]
    public void VibrationButtonTurnsVibrationOffAndOnAndSavesIt()
    {
        UI ui = Open("Teach");
        Engine.Click("ShakeBtn");
        Assert.Equal(1, PlayerPrefs.GetInt("Shake"));
        Assert.Same(Resources.Load("Shape/Shark_no"), ui.ShakeBtn.GetComponent<Image>().sprite);
        // Shake works the same way; switching vibration on prints a warning, and switched off it
        // keeps a scoring hit silent.
        Assert.Contains("[vibrate] warning", Output(() => Engine.Click("ShakeBtn")));
        Assert.Equal(0, PlayerPrefs.GetInt("Shake"));
        Engine.Click("ShakeBtn");
        Engine.Click("Start");
        Engine.Frame();
        Assert.DoesNotContain("[vibrate]", Output(() => Touch(WhiteBall(true))));
    }

    [Fact]
    public void PauseStopsTimeAndTheRoundAndPlayResumesThem()
    {
        UI ui = Round();
        // Pausing sets the time scale to 0 and stops the round, so a second's wait leaves the ball
        // still; Play puts back scale 1, the round and BackSpeed 6.
        Engine.Click("PauseBtm");
        Assert.Equal(0, Time.timeScale);
        Assert.False(Game.GameState);
        Assert.True(ui.RPlayBtn.activeSelf);
        Vector3 at = Game.BallPlayer.localPosition;
        Engine.Wait(1);
        Assert.Equal(at, Game.BallPlayer.localPosition);
        Assert.DoesNotContain(BallPool._instance.WPool, ball => ball.activeSelf);
        Engine.Click("PlayBtn");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Game.GameState);
        Assert.Equal(6, Game.BackSpeed);
        Assert.False(ui.RPlayBtn.activeSelf);
    }

    [Fact]
    public void StakesRiseEveryTwentySecondsAfterTheFirstThirty()
    {
        UI ui = Open();
        Engine.Wait(29.9f);
        // The stake runs without a round: 5 until 30 seconds, then 2 more every 20, so 7 just
        // after 30 and 9 at 50.
        Assert.Equal(5, ui.addscore);
        Engine.Wait(0.2f);
        Assert.Equal(7, ui.addscore);
        int cost = Number(Take(BallPool._instance.GetBlackBall));
        // A black ball taken at stake 7 carries a multiple of 7 from 14 to 63.
        Assert.Equal(0, cost % 7);
        Assert.InRange(cost, 2 * 7, 9 * 7);
        Engine.Wait(20);
        Assert.Equal(9, ui.addscore);
    }

    [Fact]
    public void CenterTurnsEveryFrameAndFasterWhileAIsHeld()
    {
        Open();
        Transform first = GameObject.Find("FirstBall").transform;
        // FirstBall turns 2 degrees a frame, 5 while A is held; a frame runs after each key change
        // before measuring.
        Assert.Equal(2, Turn(first, Engine.Frame), 3);
        Engine.Key(KeyCode.A, true);
        Engine.Frame();
        Assert.Equal(5, Turn(first, Engine.Frame), 3);
        Engine.Key(KeyCode.A, false);
        Engine.Frame();
        Assert.Equal(2, Turn(first, Engine.Frame), 3);
    }

    [Fact]
    public void FirstBallBurstsWithNoScoreAndPushesTheBallOut()
    {
        UI ui = Round();
        GameObject first = GameObject.Find("FirstBall");
        // FirstBall bursts on its own within 120 frames, adding no score but still bursting white
        // and pushing the ball out.
        for (int frame = 0; frame < 120 && first.activeSelf; frame++)
        {
            Engine.Frame();
        }
        Assert.False(first.activeSelf);
        Assert.Equal(0, ui.GameScore);
        Assert.NotNull(GameObject.Find("WhiteBoom"));
        Assert.True(Outward() > 5);
    }
}
