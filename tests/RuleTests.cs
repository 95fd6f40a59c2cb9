/*
 * Tests single rules: faction hostility, who an Attack hits, the FactionInfo requirement, how a
 * Motor ranks points, harvest limits, when placement and repair are refused, key rotation and what
 * losing interactability clears. Faction builds bare FactionInfo components; the other tests use
 * the shared scene.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class RuleTests : SceneTests
{
    /// <summary>
    /// Sets the faction and hostile fields by name on a new object's FactionInfo.
    /// </summary>
    private static FactionInfo Faction(Factions faction, Factions hostile)
    {
        return Driver.Set(new GameObject("Unit").AddComponent<FactionInfo>(), "faction", faction, "hostile", hostile);
    }

    [Fact]
    public void EveryBitOfTheTargetsFactionMustBeHostile()
    {
        // Each target bit must be hostile: Enemy|Player is not a target for a unit hostile only to
        // Enemy, but is once Player is added.
        Assert.True(Faction(Factions.Player, Factions.Enemy).IsHostileTarget(Faction(Factions.Enemy, 0)));
        Assert.False(Faction(Factions.Player, Factions.Enemy).IsHostileTarget(Faction(Factions.Enemy | Factions.Player, 0)));
        Assert.True(Faction(Factions.Player, Factions.Enemy | Factions.Player).IsHostileTarget(Faction(Factions.Enemy | Factions.Player, 0)));
    }

    [Theory]
    [InlineData(AttackType.Ranged, 1)]
    [InlineData(AttackType.AoE, 0.5f)]
    public void AttackHitsTheNearestTargetOrAllForAoEButNeverItself(AttackType type, float farHealth)
    {
        // The prefab itself is changed, so the spawned turret carries the new type and mask. The
        // near enemy is 3 units away and the far one 4. Ranged halves only the near one, while AoE
        // halves both. Though the mask now covers Player, the turret stays at full health.
        Driver.Set(GameManager.TurretPrefab.GetComponent<Attack>(), "attackType", type);
        Driver.Set(GameManager.TurretPrefab.GetComponent<FactionInfo>(), "hostile", Factions.Enemy | Factions.Player);
        Attackable turret = Object.Instantiate(GameManager.TurretPrefab, new Vector3(30, 0, 30), Quaternion.identity).GetComponent<Attackable>();
        Attackable near = scene.Enemy(33, 30).GetComponent<Attackable>();
        Attackable far = scene.Enemy(30, 34).GetComponent<Attackable>();

        scene.Run(0.2f);
        Assert.Equal(1, turret.GetHealthPercentage());
        Assert.Equal(0.5f, near.GetHealthPercentage());
        Assert.Equal(farHealth, far.GetHealthPercentage());
    }

    [Fact]
    public void AttackAndMotorNeedAFactionInfo()
    {
        GameObject walker = new GameObject("Walker");
        walker.AddComponent<Motor>();
        // The Motor throws on the first frame; destroying the walker leaves the gunner as the only
        // cause of the next throw.
        Assert.Equal("No faction info", Assert.Throws<Exception>(() => Driver.Step(0.02f)).Message);
        Object.Destroy(walker);

        GameObject gunner = new GameObject("Gunner");
        // The gunner is given a ParticleSystem, so FactionInfo is what it lacks.
        Driver.Set(gunner.AddComponent<Attack>(), "myParticleSystem", gunner.AddComponent<ParticleSystem>());
        Assert.Equal("No faction info", Assert.Throws<Exception>(() => Driver.Step(0.02f)).Message);
    }

    [Fact]
    public void MotorRanksArmedPointsFirstThenTheNearestBeyondMinRadius()
    {
        // Unarmed, so that the wall within minRadius is not attacked either.
        GameObject unarmed = scene.Enemy(30, 0);
        Object.Destroy(unarmed.GetComponent<Attack>());
        // Of walls at z 0.6 (inside minRadius), -3 and 5, the unarmed enemy heads for -3, the
        // nearest outside minRadius.
        Object.Instantiate(GameManager.WallPrefab, new Vector3(30, 0, 0.6f), Quaternion.identity);
        Object.Instantiate(GameManager.WallPrefab, new Vector3(30, 0, -3), Quaternion.identity);
        Object.Instantiate(GameManager.WallPrefab, new Vector3(30, 0, 5), Quaternion.identity);

        // This enemy heads for the turret at z 6 over the nearer wall at -3, since armed points
        // rank first.
        GameObject armedAhead = scene.Enemy(-30, 0);
        Object.Instantiate(GameManager.WallPrefab, new Vector3(-30, 0, -3), Quaternion.identity);
        Object.Instantiate(GameManager.TurretPrefab, new Vector3(-30, 0, 6), Quaternion.identity);

        scene.Run(0.2f);
        Assert.True(unarmed.transform.position.z < -0.1f);
        Assert.True(armedAhead.transform.position.z > 0.1f);
    }

    [Fact]
    public void HarvestIsClampedAtItsMaximumAndCannotGoBelowZero()
    {
        // Reaping MaxHarvest on top of the starting 100 stays at MaxHarvest; sowing more than it
        // throws.
        GameManager.Reap(GameManager.MaxHarvest);
        Assert.Equal(GameManager.MaxHarvest, GameManager.Harvest);
        Assert.Throws<Exception>(() => GameManager.Sow(GameManager.MaxHarvest + 1));
    }

    [Fact]
    public void PlacementIsRefusedOverObjectsAndWithoutMoreHarvestThanTheCost()
    {
        GameManager.LandingPad.StopLanding();
        PlacementManager placement = GameManager.PlacementManager;
        placement.selectedPlacement = PlaceableTypes.Turret;

        // A click at the origin falls over an object: the preview stays shown and 100 is kept.
        Click(0, 0);
        Assert.True(placement.GetPlacementObject(PlaceableTypes.Turret, false).activeSelf);
        Assert.Equal(100, GameManager.Harvest);

        // Sowing 60 leaves 40, equal to the turret's cost, which is not enough, so the prompt
        // shows and nothing is paid.
        GameManager.Sow(60);
        Click(20, 10);
        Assert.True(scene.moreGasPrompt.activeSelf);
        Assert.Equal(40, GameManager.Harvest);
    }

    [Fact]
    public void KeysTurnThePlacementOneDegreeAPhysicsStepWithin0To360()
    {
        PlacementManager placement = GameManager.PlacementManager;
        // Five 0.02 s steps with S take 0 down to -5, wrapped to 355. Then D takes 359.5 to 360.5,
        // wrapped to 0.5.
        Input.heldKeys.Add(KeyCode.S);
        scene.Run(0.1f);
        Assert.Equal(355, placement.placementRotation);

        placement.placementRotation = 359.5f;
        Input.heldKeys.Clear();
        Input.heldKeys.Add(KeyCode.D);
        Driver.Step(0.02f);
        Assert.Equal(0.5f, placement.placementRotation);
    }

    [Fact]
    public void RepairNeedsMoreHarvestThanItsCostAndNoModeTouchesAnEnemy()
    {
        GameManager.LandingPad.StopLanding();
        Attackable wall = Object.Instantiate(GameManager.WallPrefab, new Vector3(20, 0, 10), Quaternion.identity).GetComponent<Attackable>();
        Attackable enemy = scene.Enemy(-20, 10).GetComponent<Attackable>();
        // Layer 9 puts the enemy in the interactable mask, so clicks reach it.
        enemy.gameObject.layer = 9;
        Driver.Step(0.02f);
        wall.TakeDamage(5);
        enemy.TakeDamage(5);
        // This leaves 10, equal to the repair cost, so the wall is refused and nothing is charged
        // for the enemy.
        GameManager.Sow(90);

        GameManager.InteractionManager.currentInteraction = InteractionTypes.Repair;
        Click(20, 10);
        Click(-20, 10);
        Assert.Equal(0.5f, wall.GetHealthPercentage());
        Assert.Equal(10, GameManager.Harvest);

        // Even with 100 again, repair leaves the enemy at half and reap leaves it alive.
        GameManager.Reap(90);
        Click(-20, 10);
        Assert.Equal(0.5f, enemy.GetHealthPercentage());
        GameManager.InteractionManager.currentInteraction = InteractionTypes.Reap;
        Click(-20, 10);
        Assert.True(enemy);
    }

    [Fact]
    public void NotInteractableClearsTheChoiceAndTheMode()
    {
        GameManager.LandingPad.StopLanding();
        GameManager.PlacementManager.selectedPlacement = PlaceableTypes.Wall;
        GameManager.InteractionManager.currentInteraction = InteractionTypes.Repair;
        // The choice survives a frame while interactable; after launching, the next frame clears
        // the choice and the mode.
        Driver.Step(0.02f);
        Assert.Equal(PlaceableTypes.Wall, GameManager.PlacementManager.selectedPlacement);

        GameManager.LandingPad.Launching();
        Driver.Step(0.02f);
        Assert.Equal(PlaceableTypes.None, GameManager.PlacementManager.selectedPlacement);
        Assert.Equal(InteractionTypes.None, GameManager.InteractionManager.currentInteraction);
    }
}
