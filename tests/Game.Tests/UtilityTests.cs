/*
 * Checks the small helpers: aspect-ratio resizing, the growing stack, the shared box, ForEach and
 * the MD5 digest. The assembly attribute turns off parallel runs for every test class, because the
 * tests share static game state and the save file.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class UtilityTests
{
    [Fact]
    public void ResizeFitsToHeightAndFallsBackToWidthOnOverflow()
    {
        Vector2 tall = AspectRatioUtil.Resize(300f, 600f, 800f, 600f);
        Assert.Equal(new[] { 300f, 600f }, new[] { tall.x, tall.y });

        // Fitting 1600×900 to height 600 would make it about 1067 wide, more than 800, so it is
        // fitted to width instead: 800 × 450.
        Vector2 wide = AspectRatioUtil.Resize(new Vector2(1600f, 900f), new Vector2(800f, 600f));
        Assert.Equal(new[] { 800f, 450f }, new[] { wide.x, wide.y });
    }

    [Fact]
    public void BetterStackIsLastInFirstOutAndGrowsFromCapacityZero()
    {
        // A starting capacity of 0 with 40 pushes makes the stack grow several times.
        BetterStack<int> stack = new BetterStack<int>(0);
        Assert.True(stack.Empty);
        for (int i = 0; i < 40; ++i)
        {
            stack.Push(i);
        }
        for (int i = 39; i >= 0; --i)
        {
            Assert.False(stack.Empty);
            Assert.Equal(i, stack.Pop());
        }
        Assert.True(stack.Empty);
    }

    [Fact]
    public void BoxConvertsImplicitlyAndSharesWritesWithEveryHolder()
    {
        Box<int> box = new Box<int>(3);
        Box<int> holder = box;
        Set(box, 7);
        // holder refers to the same box, so the write made through Set is seen here, read back as
        // an int through the implicit conversion.
        int value = holder;
        Assert.Equal(7, value);
    }

    private static void Set(Box<int> box, int value)
    {
        box.Item = value;
    }

    [Fact]
    public void ForEachRunsTheActionOnEveryItemInOrder()
    {
        List<string> seen = new List<string>();
        ((IEnumerable<string>)new[] { "a", "b", "c" }).ForEach(seen.Add);
        Assert.Equal(new[] { "a", "b", "c" }, seen);
    }

    [Fact]
    public void Md5HashIsTheKnownLowercaseDigest()
    {
        // The well-known MD5 test digest of "abc", in lowercase hex.
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Md5Util.GetMd5Hash("abc"));
    }
}
