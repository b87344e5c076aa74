using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its scene in static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One short test a job of JOBS.md, each through the start's scene and input lines.</summary>
public class JobTests
{
    private readonly StringWriter _printed = new StringWriter();

    public JobTests() => Console.SetOut(_printed);

    private static GameScene Play(params string[] lines)
    {
        GameScene game = GameScene.Build();
        foreach (string line in lines) game.Run(line);
        return game;
    }

    [Fact]
    public void Clock_ShowsTimeAndCountsDays()
    {
        GameScene game = Play("150");
        Assert.Matches(@"^10:\d\d - Day: 1$", game.clock.clockText.text);
        game.Run("900");
        Assert.Matches(@"^01:\d\d - Day: 2$", game.clock.clockText.text);
    }
}
