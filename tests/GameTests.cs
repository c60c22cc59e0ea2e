/*
 * Plays the whole game through Session text commands such as click, mouse, down, up, wait, tip and
 * key, and checks both the printed HUD lines and object state. Each test builds a fresh Session
 * after the console is redirected, and Dispose restores the console. The helpers build on each
 * other: Run feeds lines and returns only their output, and StartGame gets past the intro. Throw
 * makes a flick strong enough to launch the ball, and Turn adds tipped pins and the wait for the
 * turn to end.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game, played through the example's scenes and commands, reading what it prints.
/// </summary>
public class GameTests : IDisposable
{
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter screen = new StringWriter();
    private readonly Session session;

    public GameTests()
    {
        Console.SetOut(screen);
        session = new Session();
    }

    public void Dispose() => Console.SetOut(console);

    private string Run(params string[] lines)
    {
        // The buffer is cleared first so the returned text holds only what these lines printed.
        // Every call also fails on any engine error.
        screen.GetStringBuilder().Clear();
        foreach (var line in lines) session.Run(line);
        Assert.Empty(Engine.Errors);
        return screen.ToString();
    }

    /// <summary>
    /// The 2.6 s wait gets past the intro, whose info widget and BallController appear between 2.4
    /// and 2.6 s.
    /// </summary>
    private string StartGame() => Run("click StartButton", "click GameButton", "wait 2.6");

    /// <summary>
    /// Presses at screen point 480, 270 and releases 30 pixels lower. This quick drag is what gives
    /// the ball its forward speed of 60.
    /// </summary>
    private string Throw() => Run("mouse 480 270", "down", "mouse 480 300", "up");

    /// <summary>A strong throw, pins tipped, and the wait until the turn ends.</summary>
    private string Turn(int pins)
    {
        Throw();
        // Five seconds covers the wait that the pins test measures, about four seconds after the
        // last pin change, before a turn ends.
        return Run("tip " + pins, "wait 5");
    }

    private static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    [Fact]
    public void Screens_LoadInTurn_AndTheBootObjectsSurvive()
    {
        Assert.NotNull(GameObject.Find("StartButton"));
        Run("click StartButton");
        Assert.NotNull(GameObject.Find("GameButton"));
        Run("click RuleButton");
        Assert.NotNull(GameObject.Find("StartButton"));
        Run("click StartButton", "click GameButton");
        Assert.NotNull(GameObject.Find("pinSpawner"));
        // GameSettings is gone once the game scene loads, while SkillDatabase and ImmortalObject
        // outlive the scene changes.
        Assert.Null(GameObject.Find("GameSettings"));
        Assert.NotNull(GameObject.Find("SkillDatabase"));
        Assert.NotNull(GameObject.Find("ImmortalObject"));
    }

    [Fact]
    public void Intro_MovesTheCamera_ThenShowsTheInfoWidgetForThreeSeconds()
    {
        var output = Run("click StartButton", "click GameButton", "wait 2.4");
        Assert.DoesNotContain("Stage", output);
        Assert.Null(GameObject.Find("BallController"));

        output = Run("wait 0.2");
        Assert.Contains("InfoColumn: Stage 1", output);
        Assert.Contains("InfoArticle: 10ピン", output);
        // By 2.6 s the camera has ended its move at (0, 3, -16) and the ball controller exists.
        Assert.Equal("(0.00, 3.00, -16.00)", Camera.main.transform.position.ToString());
        Assert.NotNull(GameObject.Find("BallController"));

        // The widget shown near 2.5 s is still up 2.9 s later and gone 0.2 s after that, so it
        // stays about three seconds.
        Assert.DoesNotContain("[InfoWidget] gone", Run("wait 2.9"));
        Assert.Contains("[InfoWidget] gone", Run("wait 0.2"));
    }

    [Fact]
    public void Throw_PlacesAndDragsTheBall_ThrowsOnAFastFlick_ThenLocksInput()
    {
        StartGame();
        var ball = GameObject.Find("MainBall");
        var body = ball.GetComponent<Rigidbody>();

        // Pressed off the centre, the ball follows the drag from where it began.
        Run("mouse 580 270");
        // The first press also hides the info widget, and the ball is set at (0, 0.7, -9) even
        // though the pointer is 100 pixels right of centre.
        Assert.Contains("[InfoWidget] gone", Run("down"));
        Assert.Equal("(0.00, 0.70, -9.00)", ball.transform.position.ToString());
        Run("mouse 585 275", "mouse 590 280");
        // Ten pixels of drag to the right move the ball 0.1 on x, which is 0.01 per pixel.
        Assert.Equal(0.1f, ball.transform.position.x, 4);
        Assert.True(ball.transform.position.y > 0.7f);
        Run("up");
        // This slow drag is released without speed, so the ball gains no forward velocity.
        Assert.Equal(0f, body.velocity.z);

        Throw();
        Assert.Equal(60f, body.velocity.z, 3);
        // After a throw, input is locked: a new press and drag change neither the speed nor the
        // ball's x.
        Run("down", "mouse 300 300");
        Assert.Equal(60f, body.velocity.z, 3);
        Assert.Equal(0f, ball.transform.position.x);
    }

    [Fact]
    public void Pins_CountTippedAndOutOfBoxPins_EndTurnsAfterTheirWaits_AndGrowTheRack()
    {
        StartGame();
        var pins = GameObject.Find("pinSpawner").GetComponentsInChildren<pinScript>();
        Assert.Equal(10, pins.Length);
        // The ten pins stand on four distinct z rows, and the Left and Right objects sit
        // symmetrically at ±2.1975 on x.
        Assert.Equal(4, pins.Select(p => p.transform.position.z).Distinct().Count());
        Assert.Equal(-2.1975f, GameObject.Find("Left").transform.position.x, 3);
        Assert.Equal(2.1975f, GameObject.Find("Right").transform.position.x, 3);

        Throw();
        Assert.Contains("Combo: 3 Combo", Run("tip 3"));
        // Moving a still-standing pin 20 along z counts it as out of the box, which raises the
        // combo from 3 to 4.
        pins.First(p => p.GetStandFlag()).transform.position += new Vector3(0, 0, 20);
        Assert.Contains("Combo: 4 Combo", Run("wait 0.1"));
        var parameter = Find<GameParameter>("GameParameter");
        Run("wait 3.85");
        Assert.Equal(0, parameter.throwCount);
        // The turn ends between 3.95 and 4.05 s after that last pin change. throwCount then rises
        // to 1 and six pins remain.
        Run("wait 0.1");
        Assert.Equal(1, parameter.throwCount);
        Assert.Equal(6, GameObject.Find("pinSpawner").GetComponentsInChildren<pinScript>().Length);

        // Dragged off the lane, the ball is in the gutter: the turn ends after 2 s.
        Run("down", "mouse 100 300", "up", "wait 1.9");
        Assert.Equal(1, parameter.throwCount);
        // The next rack grows to 15 pins, and the info widget announces the new count.
        Assert.Contains("InfoArticle: 15ピン", Run("wait 0.2"));
        Assert.Equal(15, GameObject.Find("pinSpawner").GetComponentsInChildren<pinScript>().Length);
    }

    [Fact]
    public void Scoring_StrikesSparesAndBonuses_OverTenRounds_EndWithTheResult()
    {
        StartGame();
        Throw();
        Run("click Slot1");
        // Slot1 is bought between the throw and the tip, and tipping all ten pins shows the
        // strike.
        var output = Run("tip 10");
        Assert.Contains("[Strike] shown", output);
        Assert.Contains("MP: MP:95", Run("wait 5"));
        Assert.Contains("UserScore : 40", Turn(15));
        Assert.Contains("UserScore : 49", Turn(3));
        output = Turn(18);
        Assert.Contains("[Spare] shown", output);
        Assert.Contains("UserScore : 85", output);
        Assert.Contains("UserScore : 89", Turn(2));
        Turn(0);
        // Rounds 5 to 10 each take two empty turns. Only the last turn's output is kept, and it
        // carries the result.
        for (int round = 5; round <= 10; ++round)
        {
            Turn(0);
            output = Turn(0);
        }
        // The result lists each round's own points, while AllScore repeats the running total of 89
        // reached after the Turn(2) above.
        Assert.Contains("Result: Round1  : 10\nRound2  : 15\nRound3  : 18\nRound4  : 0\nRound5  : 0", output);
        Assert.Contains("AllScore: AllScore : 89", output);
        Assert.Contains("[ResultView] shown", output);
    }

    [Fact]
    public void Hud_FollowsRoundComboScoreAndMp()
    {
        var output = StartGame();
        Assert.Contains("Round: Round1", output);
        Assert.Contains("Score: UserScore : 0", output);
        Assert.Contains("MP: MP:100", output);
        Throw();
        Assert.Contains("Combo: 10 Combo", Run("tip 10"));
        output = Run("wait 5");
        Assert.Contains("Round: Round2", output);
        Assert.Contains("Score: UserScore : 10", output);
        // Once the round advances, the combo line is printed empty.
        Assert.Contains("Combo: \n", output);
    }

    [Fact]
    public void Skills_AreBoughtWithMp_FireOnAStrongThrow_AndEndWithTheRound()
    {
        var output = StartGame();
        Assert.Contains("Cost1: 15\nCost2: 20\nCost3: 30", output);
        Assert.Contains("[Slot3] shown", output);
        output = Run("click Slot3");
        // The costs are 15, 20 and 30, so Slot3 takes MP from 100 to 70, and Slot1 plus Slot2 then
        // take it to 35.
        Assert.Contains("MP: MP:70", output);
        Assert.Contains("[CutInRapid] shown", output);
        Assert.Contains("[CutInRapid] gone", Run("wait 2.1"));
        Assert.Contains("MP: MP:35", Run("click Slot1", "click Slot2"));

        var ball = GameObject.Find("MainBall");
        var controller = Find<BallController>("BallController");
        Throw();
        Assert.Equal(20f, ball.GetComponent<Rigidbody>().mass);
        Assert.NotNull(GameObject.Find("bachibachi"));
        var balls = controller.GetBallList();
        Assert.Equal(4, balls.Count);
        // The two extra balls sit 1.5 to either side of the main ball on x and share one forward
        // velocity. The fourth ball, at (0, 5, -9), becomes the selected one.
        Assert.Equal(new[] { 1.5f, -1.5f }, balls.Skip(1).Take(2).Select(b => b.transform.position.x - ball.transform.position.x));
        Assert.Equal(balls[1].GetComponent<Rigidbody>().velocity, balls[2].GetComponent<Rigidbody>().velocity);
        Assert.True(balls[1].GetComponent<Rigidbody>().velocity.z > 0);
        Assert.Same(balls[3], controller.selectedBallObj);
        Assert.Equal("(0.00, 5.00, -9.00)", balls[3].transform.position.ToString());

        Run("wait 5");
        Turn(0);
        // Once the round ends, the mass is back to 10 and the clones and effect are removed.
        Assert.Equal(10f, ball.GetComponent<Rigidbody>().mass);
        Assert.Null(GameObject.Find("Ball(Clone)"));
        Assert.Null(GameObject.Find("bachibachi"));

        output = Run("click Slot3");
        Assert.Contains("MP: MP:5", output);
        Assert.Contains("[CutInRapid] shown", output);
        Run("click Slot2");
        // With 5 MP left, Slot2 (cost 20) is refused: MP stays at 5 and skill flag 1 stays off.
        Assert.Equal(5f, Find<HealthController>("MPBar").GetHPValue());
        Assert.False(Find<SkillManager>("SkillManager").GetSkillFrag(1));
    }

    [Fact]
    public void SpecialShot_PlaysOnceAndPaysItsMp()
    {
        StartGame();
        var output = Run("click DeathBlowButton");
        Assert.Contains("必殺技発動", output);
        Assert.Contains("MP: MP:80", output);
        // A second click in the same turn prints nothing at all.
        Assert.Equal("", Run("click DeathBlowButton"));

        // After a turn the ball is bound again, its effect hidden.
        Find<GameParameter>("GameParameter").DeathBlowCredit = 1;
        Turn(3);
        Assert.Contains("必殺技発動", Run("click DeathBlowButton"));
    }

    [Fact]
    public void GutterButton_TurnsTheGuardLaneOffAndOn()
    {
        StartGame();
        var lane = GameObject.Find("GatterLane");
        Run("click GatterButton");
        Assert.False(lane.activeSelf);
        Run("click GatterButton");
        Assert.True(lane.activeSelf);
    }

    [Fact]
    public void MenuScoreBoardAndHelperButtons_OpenTheOptionWidget()
    {
        StartGame();
        foreach (var button in new[] { "MenuButton", "ScoreBoardButton", "HelperButton" })
        {
            // Engine.Objects is searched because the widget is inactive between checks. Resetting
            // it on each pass makes every button prove on its own that it opens the widget.
            var widget = Engine.Objects.First(o => o.name == "OptionWidget");
            widget.SetActive(false);
            Run("click " + button);
            Assert.True(widget.activeSelf, button);
        }
    }

    [Fact]
    public void TuningKeys_ChangeDragHeightWithinZeroToOne_AndThrowPower()
    {
        StartGame();
        var parameter = Find<GameParameter>("GameParameter");
        Run("key UpArrow 70");
        Assert.Equal(1f, parameter.HeightScrollPercentage);
        // Each DownArrow frame lowers the percentage by 0.01, so 1 − 3 × 0.01 = 0.97. The 70
        // UpArrow and 120 DownArrow frames both stop at the ends of the range.
        Run("key DownArrow 3");
        Assert.Equal(0.97f, parameter.HeightScrollPercentage, 4);
        Run("key DownArrow 120");
        Assert.Equal(0f, parameter.HeightScrollPercentage);
        Run("key RightArrow 5", "key LeftArrow 2");
        Assert.Equal(153f, parameter.PlayerPower);
    }

    [Fact]
    public void Title_ShowsTouchEffectsAtThePointer_AndTurnsTheModel()
    {
        Run("click StartButton", "mouse 580 370", "down", "wait 0.1", "up", "wait 0.1");
        var effects = Engine.Objects.Where(o => o.name == "Sparkle(Clone)").ToList();
        Assert.Equal(7, effects.Count);
        Assert.Equal("(1.00, 2.00, 0.00)", effects[0].transform.position.ToString());
        var model = GameObject.Find("Model").transform;
        Assert.Equal(16f, Quaternion.Angle(Quaternion.identity, model.rotation), 2);
    }
}
