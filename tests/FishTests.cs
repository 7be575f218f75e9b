/*
 * Checks the fish against a freshly loaded SampleScene: spawning limits, where new fish appear and
 * which way they face, swimming and despawning, and what happens to a fish trapped in a bubble.
 * The tests use Game's helpers to load scenes, run frames, place still fish and trap one. Most
 * tests start from Game.Quiet, so automatic spawning is off and only the fish a test makes are
 * present.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The fish: FishManager, FishMover, BubbleFish and SwordfishNose.
/// </summary>
public class FishTests
{
    [Fact]
    public void FishNeverOutnumberMaxFishCountAndTheirSlotsAreFreedAgain()
    {
        Game.Load("SampleScene");
        // Disabling the player means FishManager's spawning and despawning are the only things
        // that change the fish count.
        GameObject.Find("Player").SetActive(false);
        FishManager fishManager = Game.Find<FishManager>("FishManager");
        fishManager.spawnInterval = 0.02f;
        fishManager.maxFishCount = 3;
        HashSet<GameObject> seen = new HashSet<GameObject>();
        // With a 0.02 spawn interval, 600 frames give many spawns, so the limit of 3 is hit often.
        for (int frame = 0; frame < 600; frame++)
        {
            Game.Run("run 1");
            GameObject[] fish = Game.Fish();
            // The count is checked after every frame, so at no point in the run may there be more
            // than maxFishCount fish.
            Assert.InRange(fish.Length, 0, 3);
            seen.UnionWith(fish);
        }
        // Seeing more than 3 different fish overall proves that despawned fish free their slots
        // for new ones.
        Assert.True(seen.Count > 3);
        // No pearls were collected, so regular spawning must never pick the PearlFish.
        Assert.DoesNotContain(seen, fish => fish.name == "PearlFish(Clone)");
    }

    [Fact]
    public void PearlFishComeOnlyWithTheirPearlsAndNeverAsNonPearlFish()
    {
        Game.Quiet();
        FishManager fishManager = Game.Find<FishManager>("FishManager");
        fishManager.CheckAndSpawnPearlFish();
        Assert.Empty(Game.Fish());
        // With 2 pearls collected, the next check must bring exactly one PearlFish.
        PearlManager.Instance.pearlsCollected = 2;
        fishManager.CheckAndSpawnPearlFish();
        Assert.Equal("PearlFish(Clone)", Assert.Single(Game.Fish()).name);

        // The pool now holds only pearl-requiring entries, so SpawnNonPearlFish finds nothing it
        // may spawn and the count stays at one.
        fishManager.fishPool = fishManager.fishPool.Where(data => data.requiresPearls).ToArray();
        fishManager.SpawnNonPearlFish();
        Assert.Single(Game.Fish());
    }

    [Fact]
    public void FishAppearJustOffEitherEdgeBelowTheMiddlePickedBySpawnChance()
    {
        Game.Quiet();
        // A fixed seed makes the 400 random picks, and so the Swordfish count below, the same on
        // every run.
        Random.InitState(7);
        FishManager fishManager = Game.Find<FishManager>("FishManager");
        for (int i = 0; i < 400; i++)
        {
            fishManager.SpawnNonPearlFish();
        }
        // The spawn x is the camera's half-width (orthographicSize times aspect) plus
        // offscreenBuffer, on either side.
        float edge = Camera.main.orthographicSize * Camera.main.aspect + fishManager.offscreenBuffer;
        GameObject[] spawned = Game.Fish();
        Vector3[] positions = spawned.Select(fish => fish.transform.position).ToArray();
        Assert.All(positions, position => Assert.Equal(edge, System.Math.Abs(position.x), 3));
        Assert.All(positions, position => Assert.InRange(position.y, -5f, -0.5f));
        Assert.Contains(positions, position => position.x < 0f);
        Assert.Contains(positions, position => position.x > 0f);
        // Fish face inward: a fish at negative x has right.x of +1, so it swims toward the screen.
        Assert.All(spawned, fish => Assert.Equal(-System.Math.Sign(fish.transform.position.x), fish.transform.right.x, 4));
        // A band around 100 of the 400 spawns is allowed for the Swordfish share.
        Assert.InRange(spawned.Count(fish => fish.name == "Swordfish(Clone)"), 70, 130);
    }

    [Fact]
    public void FishSwimAlongTheirFacingAndGoOnceDestroyBufferPastTheEdge()
    {
        Game.Quiet();
        GameObject.Find("Player").SetActive(false);
        GameObject right = Game.Spawn("Fish", 0f, 2f);
        GameObject left = Game.Spawn("Fish", 0f, 3f);
        // A 180-degree turn about y flips the fish's right vector, so this fish swims toward
        // negative x.
        left.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        right.GetComponent<FishMover>().horizontalSpeed = left.GetComponent<FishMover>().horizontalSpeed = 2f;
        // The test expects 50 frames at speed 2 to cover 2 units, in opposite directions for the
        // two fish.
        Game.Run("run 50");
        Assert.Equal(2f, right.transform.position.x, 3);
        Assert.Equal(-2f, left.transform.position.x, 3);

        float edge = Camera.main.orthographicSize * Camera.main.aspect + 2f;
        // Frames are stepped until the right fish is just short of the edge, 2 units past the
        // camera's half-width. The cap of 1000 frames ends the loop if that never happens. The
        // left fish mirrors it and reaches the other edge in the same frame.
        for (int frame = 0; frame < 1000 && right && right.transform.position.x < edge - 0.05f; frame++)
        {
            Game.Run("run 1");
        }
        Assert.True(right && left);
        // Three more frames carry both fish past the edge, and both must then be destroyed.
        Game.Run("run 3");
        Assert.False(right || left);
    }

    [Fact]
    public void ABubbleTrapsAFishUntilBubbleDurationThenItFallsAndIsGoneThreeSecondsLater()
    {
        Game.Quiet();
        GameObject fish = Game.Trapped();
        BubbleFish bubbleFish = fish.GetComponent<BubbleFish>();
        Assert.Equal("BubbledFish", fish.tag);
        Assert.True(bubbleFish.bubbleVisual.activeSelf);
        // The bubble shot is gone once it has trapped the fish.
        Assert.DoesNotContain(Object.FindObjectsOfType<Transform>(), transform => transform.CompareTag("PlayerBubble"));

        // The count starts at 30 so that it includes the frames Game.Trapped ran after the shot.
        int frames = 30;
        while (bubbleFish.bubbleVisual.activeSelf && frames < 400)
        {
            Game.Run("run 1");
            frames++;
        }
        Assert.InRange(frames, 255, 265);
        // While the fish is trapped it stays exactly where it was spawned.
        Assert.Equal(new Vector2(3f, 0f), (Vector2)fish.transform.position);
        Game.Run("run 50");
        // After 50 more frames the fish has fallen fallingSpeed units, which matches one second if
        // 50 frames make a second, as in the swimming test.
        Assert.Equal(-bubbleFish.fallingSpeed, fish.transform.position.y, 2);
        // The fish is still present after 145 frames of falling and gone after 155, which brackets
        // the three seconds.
        Game.Run("run 95");
        Assert.True(fish);
        Game.Run("run 10");
        Assert.False(fish);
    }

    [Fact]
    public void ThePlayersTouchPopsABubbledFishAndCostsNoLife()
    {
        Game.Quiet();
        GameObject fish = Game.Trapped();
        // Moving right for 25 frames brings the player from the origin to the fish at x 3.
        Game.Run("run 25 RightArrow");
        Assert.False(fish.GetComponent<BubbleFish>().bubbleVisual.activeSelf);
        // Popping the bubble leaves the fish falling at 2 units per second, and the player keeps
        // all 5 lives.
        Assert.Equal(-2f, fish.GetComponent<Rigidbody2D>().velocity.y);
        Assert.Equal(5, Game.Find<PlayerHealthManager>("Player").currentLives);
    }

    [Fact]
    public void TheSwordfishNoseRemovesABubbledFishAndLeavesAFreeOne()
    {
        Game.Quiet();
        GameObject bubbled = Game.Trapped();
        // The player is disabled after the fish is trapped, so it can't pop the bubble itself.
        GameObject.Find("Player").SetActive(false);
        GameObject free = Game.Spawn("Fish", 5f, 0f);
        // The Swordfish faces right, so its path from x 1 crosses the bubbled fish at x 3 and then
        // the free one at x 5.
        Game.Spawn("Swordfish", 1f, 0f).GetComponent<FishMover>().horizontalSpeed = 2f;
        Game.Run("run 200");
        Assert.False(bubbled);
        Assert.True(free);
    }
}
