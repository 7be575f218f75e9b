/*
 * Checks shells and pearls in a quiet SampleScene: where shells are placed, the limit on their
 * number, expiry, collection by the player, and the pearl count with the PearlFish it brings.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Shells and pearls: ShellManager, Shell and PearlManager.
/// </summary>
public class PearlTests
{
    [Fact]
    public void ShellsLieOnTheFloorUpToMaxAndFreeTheirSlotWhenTheyExpireOrAreCollected()
    {
        Game.Quiet();
        ShellManager shellManager = Game.Find<ShellManager>("ShellManager");
        // A spawn chance of 100 with one slot makes a shell appear as soon as the slot is free.
        shellManager.spawnChance = 100f;
        shellManager.maxShellCount = 1;
        shellManager.shellLifetime = 1f;

        Game.Run("run 1");
        Shell shell = Assert.Single(Object.FindObjectsOfType<Shell>());
        Assert.Equal(-4.5f, shell.transform.position.y);
        Assert.InRange(shell.transform.position.x, -8f, 8f);
        // With a lifetime of 1, the shell has expired 100 frames later.
        Game.Run("run 100");
        Assert.Empty(Object.FindObjectsOfType<Shell>());

        shellManager.shellLifetime = 100f;
        Game.Run("run 150");
        shell = Assert.Single(Object.FindObjectsOfType<Shell>());
        Game.Run("run 250");
        // With a long lifetime, the single slot stays filled, so no second shell appears.
        Assert.Single(Object.FindObjectsOfType<Shell>());

        Transform player = GameObject.Find("Player").transform;
        // Moving the player onto the shell collects it on the next frame.
        player.position = shell.transform.position;
        Game.Run("run 1");
        Assert.False(shell);
        Assert.Equal(1, PearlManager.Instance.pearlsCollected);
        // The player is moved away so it doesn't collect the next shell. The new shell then proves
        // that collection freed the slot.
        player.position = new Vector3(0f, 0f, 0f);
        Game.Run("run 250");
        Assert.Single(Object.FindObjectsOfType<Shell>());
    }

    [Fact]
    public void PearlsAreCountedAndShownAndAThresholdBringsThePearlFish()
    {
        Game.Quiet();
        Text text = Game.Find<Text>("PearlText");
        Assert.Equal("Pearls: 0", text.text);
        PearlManager.Instance.IncrementPearlCount();
        Assert.Equal("Pearls: 1", text.text);
        Assert.Empty(Game.Fish());
        // Spawning is off in the quiet scene, so the PearlFish can come only from reaching 2
        // pearls.
        PearlManager.Instance.IncrementPearlCount();
        Assert.Equal("Pearls: 2", text.text);
        Assert.Equal("PearlFish(Clone)", Assert.Single(Game.Fish()).name);
    }
}
