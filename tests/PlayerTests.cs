/*
 * Checks the player in SampleScene: movement and turning from held keys, bubble shooting with its
 * cooldown, and losing lives. It also checks the ending scene chosen on the last life by the pearl
 * total. Hits come from a still fish placed next to the player at the origin.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The player: Movement, PlayerAbility and PlayerHealthManager.
/// </summary>
public class PlayerTests
{
    [Fact]
    public void HeldKeysMoveThePlayerAtMoveSpeedAndTurnIt()
    {
        Game.Load("SampleScene");
        GameObject player = GameObject.Find("Player");
        // The test expects 51 frames of holding RightArrow to bring the player to x 5, facing
        // right.
        Game.Run("run 51 RightArrow");
        Assert.Equal(5f, player.transform.position.x, 3);
        Assert.Equal(1f, player.transform.right.x, 4);

        Game.Run("run 2 LeftArrow DownArrow");
        Vector2 velocity = player.GetComponent<Rigidbody2D>().velocity;
        // A diagonal has speed 5 split evenly between the axes: 5/√2 ≈ 3.5355 on each.
        Assert.Equal(-3.5355f, velocity.x, 3);
        Assert.Equal(-3.5355f, velocity.y, 3);
        Assert.Equal(-1f, player.transform.right.x, 4);
    }

    [Fact]
    public void SpaceShootsABubbleAlongTheFacingOncePerCooldown()
    {
        Game.Load("SampleScene");
        // The first frame turns the player left, so the shot in the next frame goes left at 5
        // units per second, starting from BubbleSpawnPoint.
        Game.Run("run 1 LeftArrow");
        Game.Run("run 1 LeftArrow Space");
        Rigidbody2D bubble = Assert.Single(Bubbles());
        Assert.Equal(-5f, bubble.velocity.x, 4);
        Assert.Equal(GameObject.Find("BubbleSpawnPoint").transform.position.x, bubble.transform.position.x, 3);

        Game.Run("run 1");
        // A Space two frames after the shot is blocked by the cooldown. After 50 more frames a
        // Space fires again.
        Game.Run("run 1 Space");
        Assert.Single(Bubbles());
        Game.Run("run 50");
        Game.Run("run 1 Space");
        Assert.Equal(2, Bubbles().Length);
    }

    private static Rigidbody2D[] Bubbles()
    {
        return Object.FindObjectsOfType<Rigidbody2D>().Where(body => body.CompareTag("PlayerBubble")).ToArray();
    }

    [Fact]
    public void AnEnemyCostsOneLifeAndFlashesRedThenInvincibilityHolds()
    {
        Game.Quiet();
        PlayerHealthManager health = Game.Find<PlayerHealthManager>("Player");
        // The fish placed at x 0.9 touches the player at the origin during the next frame.
        Hit();
        Assert.Equal(4, health.currentLives);
        Assert.Equal("Lives: 4", Game.Find<Text>("LivesText").text);
        Assert.Equal(Color.red, health.playerSprite.color);

        // A second hit right away costs nothing, because the player is still invincible. After 100
        // frames the red is gone and a hit costs a life again.
        Hit();
        Assert.Equal(4, health.currentLives);
        Game.Run("run 100");
        Assert.Equal(Color.white, health.playerSprite.color);
        Hit();
        Assert.Equal(3, health.currentLives);
    }

    [Theory]
    [InlineData(3, "GoodEndingScene")]
    [InlineData(2, "BadEndingScene")]
    public void TheLastLifeEndsWellWithPearlThresholdPearlsOrMore(int pearls, string ending)
    {
        Game.Quiet();
        PlayerHealthManager health = Game.Find<PlayerHealthManager>("Player");
        health.currentLives = 1;
        // With a threshold of 3, 3 pearls lead to the good ending and 2 to the bad one. In both
        // cases the lose-all-lives sound must be playing after the load.
        health.pearlThreshold = 3;
        PearlManager.Instance.pearlsCollected = pearls;
        AudioClip gameOver = health.loseAllLivesSound;
        Hit();
        Assert.Equal(ending, Game.Scene);
        Assert.Contains(Object.FindObjectsOfType<AudioSource>(), source => source.clip == gameOver && source.isPlaying);
    }

    private static void Hit()
    {
        Game.Spawn("Fish", 0.9f, 0f);
        Game.Run("run 1");
    }
}
