/*
 * These tests drive the example game through Example.Frame and check the printed scene text and
 * what the scripts write to the console. xUnit makes a new GameTests for each test, so each test
 * starts with a freshly loaded scene and with Console output captured into log. Play runs its
 * lines as consecutive frames and returns only the last frame's text. FullBasket drops a Coconut
 * into each of the seven spots within a single line.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class GameTests
{
    static string FullBasket = string.Concat(Enumerable.Range(1, 7).Select(i => $"enter {i} Coconut "));
    Example game = new(false);
    StringWriter log = new();

    public GameTests()
    {
        Console.SetOut(log);
    }

    string Play(params string[] lines)
    {
        return lines.Select(game.Frame).ToArray().Last();
    }

    [Fact]
    public void BasketSpotRaisesItsTargetForCoconutsOnly()
    {
        string shown = Play("enter 3 Coconut enter 4 Rock");
        Assert.Contains(" target3 ", shown);
        Assert.DoesNotContain("target4", shown);
        // Exactly one line is logged, so the Rock that enters spot 4 writes nothing.
        Assert.Equal("Trigger\n", log.ToString());
    }

    [Fact]
    public void FullBasketGivesWayToSlingshotOnce()
    {
        string shown = Play(FullBasket, "");
        Assert.Contains(" text2 ", shown);
        Assert.Contains(" slingshot ", shown);
        Assert.DoesNotContain("text1", shown);
        Assert.DoesNotContain("basket", shown);
        Assert.EndsWith("Trigger\nsling active\n", log.ToString());
    }

    [Fact]
    public void FireLaunchesCoconutFromPouchAlongItsForward()
    {
        string shown = Play(FullBasket, "fire");
        Assert.Contains(" text3 ", shown);
        Assert.DoesNotContain("text2", shown);
        Assert.Contains(" coconut(Clone)(0, 1, 0) ", shown);
        // One more 0.1 s frame moves the clone by (0, 0.5, 0.87), the pouch's forward, from (0, 1,
        // 0).
        Assert.Contains(" coconut(Clone)(0, 1.5, 0.87) ", Play(""));
    }

    [Fact]
    public void TriggerFiresOnlyWithSlingshotUpAndAfterRateOfFire()
    {
        Assert.DoesNotContain("Clone", Play("fire"));
        Play(FullBasket);
        // Fire stays held over five consecutive 0.1 s frames, and the count is the number of
        // clones shown in each frame's text.
        int[] fired = Enumerable.Range(0, 5).Select(_ => Play("fire").Split("coconut(Clone)").Length - 1).ToArray();
        Assert.Equal([1, 1, 1, 1, 2], fired);
    }

    [Fact]
    public void HardHitBreaksCoconutOnceWhereItWasAndSlowHitDoesNot()
    {
        string shown = Play(FullBasket, "fire", "", "hit hit");
        Assert.DoesNotContain("coconut(Clone)", shown);
        Assert.Contains(" broken(Clone)(0, 1.5, 0.87) splash(Clone)(0, 1.5, 0.87) ", shown);
        Assert.EndsWith("sling active\nsplash\nbroken\n", log.ToString());
        game = new(false);
        // The same sequence at a lower launch speed must leave no broken copy.
        game.launcher.speed = 200;
        Assert.DoesNotContain("broken", Play(FullBasket, "fire", "", "hit"));
    }

    [Fact]
    public void ClickStepsSkyAndHandsOnLightOncePerPress()
    {
        foreach (string sky in new[] { "dusk sky light2", "night sky light3", "dawn sky light4", "day sky light1" })
        {
            // An empty line releases click between presses, so each press steps the sky once and
            // the light moves along with it.
            Assert.Contains($" {sky} launcher ", Play("click", ""));
        }
        // Three held click lines count as one press, stepping day to dusk.
        Assert.Contains(" dusk ", Play("click", "click", "click"));
    }

    [Fact]
    public void CutSceneClickStepsSky()
    {
        game = new(true);
        foreach (string sky in new[] { "dusk", "night", "dawn", "day" })
        {
            Assert.EndsWith($" {sky} cutscene", Play("click", ""));
        }
    }

    [Fact]
    public void StringsFollowPulledPouch()
    {
        // The middle point follows the pouch pulled to z = -0.3, between the fixed left and right
        // ends.
        Assert.EndsWith(" strings(-0.1, 1, 0)(0, 1, -0.3)(0.1, 1, 0)", Play(FullBasket, "", "pull -0.3"));
    }
}
