/*
 * Builds the playable scene in code: a top-down camera, a ground box, inactive prefabs wired into
 * GameManager and PromptManager by field name, the player's ship and an enemy prefab. The
 * constructor first clears every object, so each new Scene starts empty. Enemy then spawns active
 * copies, and Run advances time in whole frames.
 */
using UnityEngine;

/// <summary>
/// What the game's scene and prefab files would hold, built in code: blank placeholders, no art.
/// Layers: 8 units, 9 objects (the player's buildings and ship), 10 ground. A prefab is an
/// inactive GameObject; other values stay the scripts' defaults.
/// </summary>
public class Scene
{
    /// <summary>
    /// Kept so Enemy can copy it; being inactive, the prefab's own behaviours never wake.
    /// </summary>
    public GameObject enemyPrefab;
    /// <summary>
    /// Kept so the host can report which prompts are active.
    /// </summary>
    public GameObject winPrompt;
    public GameObject losePrompt;
    public GameObject moreGasPrompt;

    public Scene()
    {
        Driver.Reset();

        GameObject camera = new GameObject("Camera");
        camera.AddComponent<Camera>();
        // Fifty units up, turned 90 degrees about x so it looks straight down; screen x then runs
        // along world x and screen y along world z.
        camera.transform.SetPositionAndRotation(new Vector3(0, 50, 0), Quaternion.Euler(new Vector3(90, 0, 0)));

        GameObject ground = new GameObject("Ground") { layer = 10 };
        ground.transform.position = new Vector3(0, -0.5f, 0);
        // Centred half a unit down with height 1, so its top face is at y = 0.
        ground.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);

        GameObject turret = Placeable("Turret", 9, Factions.Player, Factions.Enemy);
        Driver.Set(turret.AddComponent<Attack>(), "attackType", AttackType.Ranged, "myParticleSystem", turret.AddComponent<ParticleSystem>());
        // Hostile 0 holds no faction flag, so the wall is hostile to no faction.
        GameObject wall = Placeable("Wall", 9, Factions.Player, 0);

        GameObject reapEffect = Prefab("ReapEffect", 0);
        reapEffect.AddComponent<Harvest>();

        GameObject landingPad = Prefab("LandingPad", 0);
        Driver.Set(landingPad.AddComponent<LandingPad>(), "ThrusterEffect", landingPad.AddComponent<ParticleSystem>());

        // Layer masks are bit sets: ground 1 << 10 is 1024, and attackable 1 << 8 | 1 << 9 is 768,
        // covering both units and objects.
        Driver.Set(new GameObject("GameManager").AddComponent<GameManager>(),
            "turretPrefab", turret, "turretNopePrefab", Prefab("TurretNope", 0),
            "wallPrefab", wall, "wallNopePrefab", Prefab("WallNope", 0),
            "reapEffectPrefab", reapEffect, "landingPadPrefab", landingPad,
            "groundLayers", (LayerMask)(1 << 10), "unitsLayers", (LayerMask)(1 << 8),
            "objectsLayers", (LayerMask)(1 << 9), "attackableLayers", (LayerMask)(1 << 8 | 1 << 9));

        GameObject ship = new GameObject("Ship") { layer = 9 };
        ship.AddComponent<BoxCollider>();
        ship.AddComponent<Ship>();
        ship.AddComponent<Attackable>();
        Driver.Set(ship.AddComponent<FactionInfo>(), "faction", Factions.Player);

        winPrompt = Prefab("WinPrompt", 0);
        losePrompt = Prefab("LosePrompt", 0);
        moreGasPrompt = Prefab("MoreGasPrompt", 0);
        Driver.Set(new GameObject("PromptManager").AddComponent<PromptManager>(), "winPrompt", winPrompt, "losePrompt", losePrompt, "moreGasPrompt", moreGasPrompt);

        enemyPrefab = Placeable("Enemy", 8, Factions.Enemy, Factions.Player);
        enemyPrefab.AddComponent<Motor>();
        Driver.Set(enemyPrefab.AddComponent<Attack>(), "attackType", AttackType.Melee, "radius", 2f, "myParticleSystem", enemyPrefab.AddComponent<ParticleSystem>());
    }

    /// <summary>
    /// An enemy unit enters, standing on the ground.
    /// </summary>
    public GameObject Enemy(float x, float z)
    {
        // At y = 0.5 the default unit box rests on the ground's top at y = 0.
        return Object.Instantiate(enemyPrefab, new Vector3(x, 0.5f, z), Quaternion.identity);
    }

    /// <summary>
    /// Runs the game for so many seconds, in frames of 0.02 s.
    /// </summary>
    public void Run(float seconds)
    {
        // Rounded to whole frames: 1 s gives 50 frames, and 0.001 s gives none.
        for (int frame = 0; frame < System.Math.Round(seconds / 0.02f); frame++)
        {
            Driver.Step(0.02f);
        }
    }

    private static GameObject Prefab(string name, int layer)
    {
        GameObject prefab = new GameObject(name) { layer = layer };
        // Inactive, so adding components runs no Awake until a copy is activated.
        prefab.SetActive(false);
        return prefab;
    }

    private static GameObject Placeable(string name, int layer, Factions faction, Factions hostile)
    {
        GameObject prefab = Prefab(name, layer);
        prefab.AddComponent<BoxCollider>();
        Driver.Set(prefab.AddComponent<FactionInfo>(), "faction", faction, "hostile", hostile);
        prefab.AddComponent<Attackable>();
        prefab.AddComponent<HarvestInfo>();
        return prefab;
    }
}
