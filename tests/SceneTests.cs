using UnityEngine;
using Xunit;

// The engine and GameManager hold static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from the example's scene after its first frame, with the ship not yet landed.
/// </summary>
public abstract class SceneTests
{
    protected Scene scene = new Scene();

    protected SceneTests()
    {
        GameManager.Interactable = false;
        Driver.Step(0.02f);
    }

    protected void Click(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.leftButtonReleased = true;
        Driver.Step(0.02f);
    }
}
