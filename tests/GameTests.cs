using System;
using System.IO;
using System.Linq;
using Xunit;

// Each test builds the example's scene, plays typed lines and reads the lines it prints.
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
        string shown = null;
        foreach (string line in lines)
        {
            shown = game.Frame(line);
        }
        return shown;
    }

    static int Count(string shown, string name)
    {
        return shown.Split(name).Length - 1;
    }

    [Fact]
    public void BasketSpotRaisesItsTargetForCoconutsOnly()
    {
        string shown = Play("enter 3 Coconut enter 4 Rock");
        Assert.Contains(" target3 ", shown);
        Assert.DoesNotContain("target4", shown);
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
        Assert.Equal(1, Count(log.ToString(), "sling active"));
    }

    [Fact]
    public void FireLaunchesCoconutFromPouchAlongItsForward()
    {
        string shown = Play(FullBasket, "fire");
        Assert.Contains(" text3 ", shown);
        Assert.DoesNotContain("text2", shown);
        Assert.Contains(" coconut(Clone)(0, 1, 0) ", shown);
        Assert.Contains(" coconut(Clone)(0, 1.5, 0.87) ", Play(""));
    }

    [Fact]
    public void TriggerFiresOnlyWithSlingshotUpAndAfterRateOfFire()
    {
        Assert.DoesNotContain("Clone", Play("fire"));
        Play(FullBasket);
        int[] fired = Enumerable.Range(0, 5).Select(_ => Count(Play("fire"), "coconut(Clone)")).ToArray();
        Assert.Equal([1, 1, 1, 1, 2], fired);
    }

    [Fact]
    public void HardHitBreaksCoconutOnceWhereItWas()
    {
        Play(FullBasket, "fire", "");
        string shown = Play("hit hit");
        Assert.DoesNotContain("coconut(Clone)", shown);
        Assert.Contains(" broken(Clone)(0, 1.5, 0.87) splash(Clone)(0, 1.5, 0.87) strings", shown);
        Assert.Equal(1, Count(shown, "broken"));
        Assert.EndsWith("sling active\nsplash\nbroken\n", log.ToString());
    }

    [Fact]
    public void SlowHitLeavesCoconutWhole()
    {
        game.launcher.speed = 200;
        string shown = Play(FullBasket, "fire", "", "hit");
        Assert.Contains("coconut(Clone)", shown);
        Assert.DoesNotContain("broken", shown);
    }

    [Fact]
    public void ClickStepsSkyAndHandsOnLightOncePerPress()
    {
        foreach (string sky in new[] { "dusk sky light2", "night sky light3", "dawn sky light4", "day sky light1" })
        {
            Assert.Contains($" {sky} launcher ", Play("click", ""));
        }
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
        Assert.EndsWith(" strings(-0.1, 1, 0)(0, 1, -0.3)(0.1, 1, 0)", Play(FullBasket, "", "pull -0.3"));
    }
}
