/*
 * Tests the game's jobs on the shared scene: manager setup, turret fire, harvest release, enemy
 * movement, placement, repair and reap, the landing pulse, and win, lose, load and quit. Each test
 * spawns prefabs or enemies or clicks. It then advances time by one 0.02 s frame with Driver.Step
 * or over a span with scene.Run, and asserts on components and GameManager statics. A destroyed
 * object reads as false in Assert.True and Assert.False.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests : SceneTests
{
    [Fact]
    public void StartAddsTheManagersAndTheLandingPadOnce()
    {
        // A second GameManager on its own object: after one frame only the first remains as a
        // component, while the second object stays alive without a PlacementManager.
        GameObject second = new GameObject("Second");
        second.AddComponent<GameManager>();
        Driver.Step(0.02f);

        GameManager first = Object.FindObjectsOfType<GameManager>().Single();
        // 1 << 9 is 512, a mask of layer 9 alone.
        Assert.Equal(1 << 9, (int)first.GetComponent<InteractionManager>().interactableMask);
        Assert.Same(GameManager.PlacementManager, first.GetComponent<PlacementManager>());
        Assert.Equal(Vector3.zero, Object.FindObjectsOfType<LandingPad>().Single().transform.position);
        Assert.True(second);
        Assert.Null(second.GetComponent<PlacementManager>());
    }

    [Fact]
    public void TurretHitsAfterHitDelayThenWaitsOutItsCooldown()
    {
        // The enemy stands 4 units east of the turret. It is untouched at 0.08 s and halved by one
        // hit at 0.18 s. It is still at half at 0.98 s, and the second hit has destroyed it by
        // 1.28 s.
        Object.Instantiate(GameManager.TurretPrefab, new Vector3(30, 0, 30), Quaternion.identity);
        Attackable enemy = scene.Enemy(34, 30).GetComponent<Attackable>();

        scene.Run(0.08f);
        Assert.Equal(1, enemy.GetHealthPercentage());
        scene.Run(0.1f);
        Assert.Equal(0.5f, enemy.GetHealthPercentage());
        scene.Run(0.8f);
        Assert.Equal(0.5f, enemy.GetHealthPercentage());
        scene.Run(0.3f);
        Assert.False(enemy);
    }

    [Fact]
    public void DestroyedAttackableReleasesItsWorthOnce()
    {
        // Halving the wall before the reap yields a single Harvest worth 15. The Harvest is gone
        // after 4 s, having raised the total from 100 to 115 just once.
        Attackable wall = Object.Instantiate(GameManager.WallPrefab, new Vector3(10, 0, 0), Quaternion.identity).GetComponent<Attackable>();
        Driver.Step(0.02f);
        wall.TakeDamage(5);
        wall.Reap();
        Driver.Step(0.02f);

        Harvest harvest = Object.FindObjectsOfType<Harvest>().Single();
        Assert.Equal(15, harvest.value);
        scene.Run(4);
        Assert.False(harvest);
        Assert.Equal(115, GameManager.Harvest);
    }

    [Fact]
    public void MotorAdvancesInvestigatesAttacksAndRetreats()
    {
        // Enemy takes x and z; from x 30 the enemy walks toward the origin, about 1 unit in the
        // first second.
        Motor motor = scene.Enemy(30, 0).GetComponent<Motor>();
        scene.Run(1);
        Assert.Equal(DecisionTypes.Advance, motor.decision);
        Assert.Equal(29, motor.transform.position.x, 1);

        // A wall 3 units off its path makes it investigate and drift past z 0.2 within 0.5 s; 1.5
        // s later it attacks and holds still for a frame.
        Object.Instantiate(GameManager.WallPrefab, new Vector3(26, 0, 3), Quaternion.identity);
        scene.Run(0.5f);
        Assert.Equal(DecisionTypes.Investigate, motor.decision);
        Assert.True(motor.transform.position.z > 0.2f);

        scene.Run(1.5f);
        Assert.Equal(DecisionTypes.Attack, motor.decision);
        Vector3 stopped = motor.transform.position;
        Driver.Step(0.02f);
        Assert.Equal(stopped, motor.transform.position);

        GameManager.Retreat();
        scene.Run(1);
        Assert.Equal(DecisionTypes.Retreat, motor.decision);
        Assert.True(motor.transform.position.x > stopped.x + 0.5f);
    }

    [Fact]
    public void PlacingATurretPaysItsCostAndSpawnsItOnTheGround()
    {
        // A level loaded after a landing starts interactable, with the default choice.
        GameManager.Interactable = true;
        scene = new Scene();
        Driver.Step(0.02f);
        GameManager.LandingPad.StopLanding();
        GameManager.PlacementManager.selectedPlacement = PlaceableTypes.Turret;
        Click(20, 10);

        // The turret costs 40, taking 100 to 60. The height filter picks the placed one out of all
        // Attack components, and screen (20, 10) lands it at world (20, 0, 10).
        Assert.Equal(60, GameManager.Harvest);
        Vector3 placed = Object.FindObjectsOfType<Attack>().Single(a => a.transform.position.y < 1).transform.position;
        Assert.Equal(20, placed.x, 3);
        Assert.Equal(0, placed.y, 3);
        Assert.Equal(10, placed.z, 3);
    }

    [Fact]
    public void RepairPaysAndRestoresAndReapReleasesTwiceTheWorth()
    {
        GameManager.LandingPad.StopLanding();
        Attackable wall = Object.Instantiate(GameManager.WallPrefab, new Vector3(20, 0, 10), Quaternion.identity).GetComponent<Attackable>();
        Driver.Step(0.02f);
        wall.TakeDamage(5);

        GameManager.InteractionManager.currentInteraction = InteractionTypes.Repair;
        Click(20, 10);
        // Repair costs 10 and restores the half-health wall; reaping it at full health then yields
        // 20.
        Assert.Equal(90, GameManager.Harvest);
        Assert.Equal(1, wall.GetHealthPercentage());

        GameManager.InteractionManager.currentInteraction = InteractionTypes.Reap;
        Click(20, 10);
        Assert.False(wall);
        Assert.Equal(20, Object.FindObjectsOfType<Harvest>().Single().value);
    }

    [Fact]
    public void LandingPulsesEveryAttackableInRadiusButTheShip()
    {
        Attackable near = scene.Enemy(10, 0).GetComponent<Attackable>();
        Attackable far = scene.Enemy(30, 0).GetComponent<Attackable>();
        GameManager.LandingPad.Landing();
        Assert.True(GameManager.IsRetreating);
        Assert.True(GameManager.LandingPad.GetComponent<ParticleSystem>().isPlaying);

        // The pulse destroys the enemy 10 units out between 2.4 s and 2.6 s, but spares the one at
        // 30 and the ship.
        scene.Run(2.4f);
        Assert.True(near);
        scene.Run(0.2f);
        Assert.False(near);
        Assert.True(far);
        Assert.True(GameManager.Ship);

        GameManager.LandingPad.StopLanding();
        Assert.False(GameManager.IsRetreating);
        Assert.True(GameManager.Interactable);
    }

    [Fact]
    public void WinLoseLoadAndQuit()
    {
        GameManager.Win();
        Assert.True(GameManager.WeWin);
        Assert.True(scene.winPrompt.activeSelf);
        GameManager.Lose();
        Assert.True(scene.losePrompt.activeSelf);

        GameManager.IsQuitting = true;
        // Loading a level resets WeWin and IsQuitting; quitting below then leaves no Harvest from
        // the enemy.
        Driver.Broadcast("OnLevelWasLoaded", 0);
        Assert.False(GameManager.WeWin);
        Assert.False(GameManager.IsQuitting);

        scene.Enemy(10, 0);
        Driver.Step(0.02f);
        GameManager.Quit();
        Assert.True(GameManager.IsQuitting);
        Assert.Empty(Object.FindObjectsOfType<Harvest>());
    }
}
