/*
 * Plays the house-building wheel scene. An arrow picks one of six stacks, a new element waits at
 * the wheel's centre, and top elements may be moved between stacks before mainStack is clicked.
 * The win test reads the stacks and plans its own moves: a breadth-first search of up to five
 * moves that only lays a higher rank on a lower top, keeping the plan whose placement scores best.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class HouseBuilderWheelOfFortuneTests : Play
{
    static HouseBuilderWheelOfFortune Start(int seed)
    {
        UnityEngine.Random.InitState(seed);
        var game = (HouseBuilderWheelOfFortune)HouseBuilderWheelOfFortuneScene.Build();
        Wait(5.1f);
        return game;
    }

    /// <summary>The stack the arrow shows: the one whose rotation is nearest the arrow's angle.</summary>
    static int ArrowTarget(HouseBuilderWheelOfFortune game) => Enumerable.Range(0, 6).OrderBy(i => ArrowOff(game, i)).First();

    /// <summary>How many degrees the arrow stands off rotations[i].</summary>
    static float ArrowOff(HouseBuilderWheelOfFortune game, int i) =>
        Math.Abs(Mathf.Clamp((game.arrow.transform.eulerAngles.z - game.arrow.rotations[i] + 540) % 360 - 180, -180, 180));

    /// <summary>The rank of the new element, waiting at the wheel's centre.</summary>
    static int NewRank() => int.Parse(Engine.Show().Split('\n').Single(l => l.StartsWith("houseElement(Clone) (0, 0)")).Split("child ")[1]);

    static int[][] Contents(HouseBuilderWheelOfFortune game) => game.stacks.Select(s => Enumerable.Range(0, 4).Where(s.Has).ToArray()).ToArray();

    static int Top(int[] stack) => stack.Length == 0 ? -1 : stack[^1];

    /// <summary>
    /// Full stacks score nothing and an empty one scores 2. A stack holding exactly 0, 1, … in
    /// order scores its length squared, so [0,1] gives 4. Any other stack loses 6 per element, and
    /// 8 more with a 3 on top, so [1,3] gives -20.
    /// </summary>
    static double Score(IEnumerable<int[]> stacks) => stacks.Where(s => s.Length < 4).Sum(s =>
        s.Length == 0 ? 2 : s.SequenceEqual(Enumerable.Range(0, s.Length)) ? s.Length * s.Length : -6 * s.Length - (Top(s) == 3 ? 8 : 0));

    /// <summary>The moves (at most five) after which the target takes the rank and the stacks look best.</summary>
    static List<(int from, int to)> Plan(int[][] stacks, int target, int rank)
    {
        static string State(int[][] stacks) => string.Join("|", stacks.Select(s => string.Join(",", s)));
        var seen = new HashSet<string> { State(stacks) };
        var queue = new Queue<(int[][] stacks, List<(int, int)> moves)>();
        queue.Enqueue((stacks, new List<(int, int)>()));
        List<(int, int)> best = null;
        double bestValue = double.MinValue;
        while (queue.Count > 0)
        {
            var (state, moves) = queue.Dequeue();
            // Whenever the target's top is below the new rank, placing the rank there is scored.
            // Each full stack adds 1000, which outweighs any Score. Each move takes off 0.01, so
            // fewer moves win a tie, and the strict > keeps the first such plan found.
            if (Top(state[target]) < rank)
            {
                var placed = state.Select((s, i) => i == target ? s.Append(rank).ToArray() : s).ToArray();
                double value = placed.Count(s => s.Length == 4) * 1000 + Score(placed) - moves.Count * 0.01;
                if (value > bestValue) (best, bestValue) = (moves, value);
            }
            if (moves.Count == 5) continue;
            for (int a = 0; a < 6; a++)
                for (int b = 0; b < 6; b++)
                {
                    // A move needs a non-empty source and a lower top on the target (an empty
                    // target counts as -1), so planned stacks only rise.
                    if (a == b || state[a].Length == 0 || Top(state[b]) >= Top(state[a])) continue;
                    var next = state.Select((s, i) => i == a ? s[..^1] : i == b ? s.Append(Top(state[a])).ToArray() : s).ToArray();
                    // Each state string is queued once, so moves back and forth cannot loop.
                    if (seen.Add(State(next)))
                        queue.Enqueue((next, moves.Append((a, b)).ToList()));
                }
        }
        return best ?? new List<(int, int)>();
    }

    static void Move(HouseBuilderWheelOfFortune game, int from, int to)
    {
        Click(game.colliders[from].name);
        Click(game.colliders[to].name);
        Wait(0.6f);
    }

    [Fact]
    public void BuildingAndClearingToClearStacksWins()
    {
        var game = Start(1);
        for (int turn = 0; turn < 100 && !game.gameIsDead; turn++)
        {
            foreach (var (from, to) in Plan(Contents(game), ArrowTarget(game), NewRank())) Move(game, from, to);
            Click("mainStack");
            Wait(5.7f);
        }
        Won(game, "end game good!");
    }

    [Fact]
    public void RefusedMovesCostLivesUntilLost()
    {
        var game = Start(2);
        int first = ArrowTarget(game);
        // The wait grows by half a second per rank of the new element. After it, the first target
        // holds just that one element.
        Wait(5 + NewRank() * 0.5f + 0.6f);
        Assert.Single(Contents(game)[first]);
        Wait(5.1f);
        int second = ArrowTarget(game);
        Click("mainStack");
        Wait(0.6f);
        var stacks = Contents(game);
        var (low, high) = Top(stacks[first]) < Top(stacks[second]) ? (first, second) : (second, first);
        // Clicking the same stack twice costs no life. Moving the lower top onto the higher one is
        // then refused, and each refusal takes a life.
        Click(game.colliders[low].name);
        Click(game.colliders[low].name);
        Move(game, low, high);
        Assert.Equal(2, game.lifeHUD._currentLifes);
        Move(game, low, high);
        Move(game, low, high);
        Lost(game, "END GAME BAD!!!");
        Wait(15);
        Assert.DoesNotContain("move", Printed[Printed.IndexOf("die(0)")..]);
    }

    [Fact]
    public void StackTakesRisingRanksOnlyAndIsCompleteAtFour()
    {
        var game = Start(3);
        var elements = Enumerable.Range(0, 4).Select(rank =>
        {
            var element = UnityEngine.Object.Instantiate(game.houseElementPrefab);
            element.setCurrentChildIndex(rank);
            return element;
        }).ToArray();
        var stack = new HouseElementStack();
        Assert.Null(stack.GetTopOfStack());
        Assert.Null(stack.Remove());
        Assert.True(stack.Add(elements[1]));
        Assert.False(stack.Add(elements[0]));
        Assert.False(stack.Add(elements[1]));
        Assert.True(stack.Has(1));
        Assert.False(stack.Has(0));
        Assert.Same(elements[1], stack.Remove());
        foreach (var element in elements) Assert.True(stack.Add(element));
        Assert.True(stack.isComplete());
        Assert.Same(elements[3], stack.GetTopOfStack());
    }

    [Fact]
    public void ArrowEndsOnTheChosenRotation()
    {
        var game = Start(4);
        for (int i = 0; i < 6; i++)
        {
            game.arrow.RotateTo(i, 1f);
            Wait(1.1f);
            Assert.Equal(i, ArrowTarget(game));
            Assert.True(ArrowOff(game, i) < 0.01f);
        }
    }
}
