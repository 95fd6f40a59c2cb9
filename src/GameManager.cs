/*
 * Keeps one scene-wide GameManager and exposes its prefabs, layer masks, harvest total and game
 * flags through static properties, so other components reach shared state without holding
 * references. Awake registers the first instance, and Start adds the placement and interaction
 * components and spawns the landing pad. Reap and Sow are the only places harvest changes: Reap
 * adds and clamps to maxHarvest, while Sow subtracts and throws if the total falls below zero.
 * Motor reads the retreating flag, and Attackable reads the quitting flag.
 */
using System;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// The static accessors dereference this, so a GameManager must be in the scene and have run
    /// Awake.
    /// </summary>
    private static GameManager instance = null;

    [SerializeField] private GameObject turretPrefab = null;
    [SerializeField] private GameObject turretNopePrefab = null;
    [SerializeField] private GameObject wallPrefab = null;
    [SerializeField] private GameObject wallNopePrefab = null;
    [SerializeField] private GameObject reapEffectPrefab = null;
    [SerializeField] private GameObject landingPadPrefab = null;

    [SerializeField] private LayerMask groundLayers = 0;
    [SerializeField] private LayerMask unitsLayers = 0;
    [SerializeField] private LayerMask objectsLayers = 0;
    [SerializeField] private LayerMask attackableLayers = 0;
    [SerializeField] private LayerMask uiLayers = 0;

    [SerializeField] private float harvest = 100.0f;
    [SerializeField] private float maxHarvest = 10000.0f;

    private bool isQuitting = false;
    private bool isRetreating = false;

    private PlacementManager placementManager = null;
    private InteractionManager interactionManager = null;

    private LandingPad landingPad = null;

    private void Awake()
    {
        if (instance != null)
        {
            // Destroy(this) removes only the duplicate component, leaving its GameObject in the
            // scene.
            Destroy(this);
        }
        else
        {
            instance = this;
        }
    }

    public static GameObject TurretPrefab { get { return instance.turretPrefab; } }
    public static GameObject TurretNopePrefab { get { return instance.turretNopePrefab; } }
    public static GameObject WallPrefab { get { return instance.wallPrefab; } }
    public static GameObject WallNopePrefab { get { return instance.wallNopePrefab; } }
    public static GameObject ReapEffectPrefab { get { return instance.reapEffectPrefab; } }

    public static LayerMask GroundLayers { get { return instance.groundLayers; } }
    public static LayerMask UnitsLayers { get { return instance.unitsLayers; } }
    public static LayerMask ObjectsLayers { get { return instance.objectsLayers; } }
    public static LayerMask AttackableLayers { get { return instance.attackableLayers; } }
    public static LayerMask UILayers { get { return instance.uiLayers; } }

    public static float Harvest { get { return instance.harvest; } }
    public static float MaxHarvest { get { return instance.maxHarvest; } }

    public static bool IsQuitting { get { return instance.isQuitting; } set { instance.isQuitting = value; } }
    public static bool IsRetreating { get { return instance.isRetreating; } }

    public static PlacementManager PlacementManager { get { return instance.placementManager; } }
    public static InteractionManager InteractionManager { get { return instance.interactionManager; } }
    public static LandingPad LandingPad { get { return instance.landingPad; } }

    /// <summary>
    /// These static auto-properties live on the class rather than the instance, so they are set and
    /// read independently of which GameManager registered.
    /// </summary>
    public static Ship Ship { get; set; }
    /// <summary>
    /// Defaults to false; while false, InteractionManager and PlacementManager reset their
    /// selections to None every frame.
    /// </summary>
    public static bool Interactable { get; set; }

    public static PromptManager PromptManager { get; set; }

    public static bool WeWin { get; private set; }

    // Start is called before the first frame update
    void Start()
    {
        if (placementManager == null)
        {
            placementManager = gameObject.AddComponent<PlacementManager>();
        }

        if (interactionManager == null)
        {
            interactionManager = gameObject.AddComponent<InteractionManager>();
            // Interaction raycasts hit only objectsLayers; the starting mode Place is not one
            // InteractionManager acts on.
            interactionManager.interactableMask = objectsLayers;
            interactionManager.currentInteraction = InteractionTypes.Place;
        }

        // The landing pad is always spawned at the world origin.
        GameObject goLandingPad = Instantiate(landingPadPrefab, Vector3.zero, Quaternion.identity);
        landingPad = goLandingPad.GetComponent<LandingPad>();
    }

    public static void Lose() {
        PromptManager.Lose();
    }

    public static void Win() {
        WeWin = true;
        PromptManager.Win();
    }

    public static void Quit() {
        Application.Quit();
    }

    public static void StopRetreat() {
        instance.isRetreating = false;
    }

    public static void Retreat() {
        instance.isRetreating = true;
    }

    private void OnApplicationQuit()
    {
        // Read by Attackable.OnDestroy to skip spawning reap effects during shutdown.
        isQuitting = true;
    }

    private void OnLevelWasLoaded(int level)
    {
        // Clears flags carried over from the previous level.
        isQuitting = false;
        WeWin = false;
    }


    public static void Reap(float harvest)
    {
        // Example: harvest 9990 with max 10000 and Reap(50) gives 10040, clamped to 10000.
        instance.harvest += harvest;

        if (instance.harvest > instance.maxHarvest)
        {
            instance.harvest = instance.maxHarvest;
        }
    }

    public static void Sow(float harvest)
    {
        instance.harvest -= harvest;

        // The subtraction has already happened, so harvest stays negative when this throws; the
        // shown callers check the balance first.
        if (instance.harvest < 0)
        {
            throw new Exception("Sow(" + harvest + ") dropping harvest below zero");
        }
    }
}
