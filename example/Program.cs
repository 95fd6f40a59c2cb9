/*
 * Plays the game from text: builds the Scene, steps one frame so behaviours on active objects run
 * Start, then reads one command a line from standard input until input ends or quit is typed.
 * Commands set input state that the scripts read, advance frames of 0.02 s, or call GameManager
 * directly. Any exception is printed and the next line is read.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The host's part, which Unity plays for the game: it builds the scene, runs the frames and types
// the player's input, one command a line on standard input (see the README).
Scene scene = new Scene();
Driver.Step(0.02f);

for (string line; (line = Console.ReadLine()) != null;)
{
    // Runs of spaces count as one separator, so "mouse  10 20" still gives three words, and a
    // blank line gives none.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;

    // As in Unity, an exception from a script is reported and the game goes on.
    try
    {
        switch (words[0])
        {
        case "wait":
            // Seconds are rounded to whole frames: "wait 1" runs 50 frames.
            scene.Run(Number(1));
            break;
        case "mouse":
            Input.mousePosition = new Vector3(Number(1), Number(2), 0);
            break;
        case "click":
            // The release lasts one frame, because Step clears it at its end; scripts see the
            // click only in this frame.
            Input.leftButtonReleased = true;
            Driver.Step(0.02f);
            break;
        case "key":
            // The key is held only for the frames of the given seconds, then let go.
            KeyCode key = Enum.Parse<KeyCode>(words[1]);
            Input.heldKeys.Add(key);
            scene.Run(Number(2));
            Input.heldKeys.Remove(key);
            break;
        case "place":
            GameManager.PlacementManager.selectedPlacement = Enum.Parse<PlaceableTypes>(words[1]);
            break;
        case "mode":
            GameManager.InteractionManager.currentInteraction = Enum.Parse<InteractionTypes>(words[1]);
            break;
        case "enemy":
            scene.Enemy(Number(1), Number(2));
            break;
        case "land":
            GameManager.LandingPad.Landing();
            break;
        case "landed":
            GameManager.LandingPad.StopLanding();
            break;
        case "launch":
            GameManager.LandingPad.Launching();
            break;
        case "launched":
            GameManager.LandingPad.StopLaunching();
            break;
        case "win":
            GameManager.Win();
            break;
        case "lose":
            GameManager.Lose();
            break;
        case "quit":
            GameManager.Quit();
            // Ends the program after quitting, so no further lines are read.
            return;
        case "load":
            // Sends OnLevelWasLoaded with level 0 to the behaviours on active objects.
            Driver.Broadcast("OnLevelWasLoaded", 0);
            break;
        case "status":
            Console.WriteLine($"harvest {GameManager.Harvest}, retreating {GameManager.IsRetreating}, interactable {GameManager.Interactable}, we win {GameManager.WeWin}");
            Console.WriteLine("prompts: " + string.Join(", ", new[] { scene.winPrompt, scene.losePrompt, scene.moreGasPrompt }.Where(p => p.activeSelf).Select(p => p.name)));
            foreach (Attackable a in UnityEngine.Object.FindObjectsOfType<Attackable>())
            {
                // Health is rebuilt as percentage times maximum.
                Console.WriteLine($"  {a.gameObject.name} {a.GetComponent<FactionInfo>().Faction} at {a.transform.position}, health {a.GetHealthPercentage() * a.GetMaxHealth()}");
            }
            break;
        default:
            Console.WriteLine("unknown command: " + line);
            break;
        }
    }
    catch (Exception e)
    {
        Console.WriteLine("'" + line + "': " + e.Message);
    }

    float Number(int index)
    {
        // Invariant culture makes "0.5" parse the same in any locale; a missing word throws, and
        // the catch reports it.
        return float.Parse(words[index], CultureInfo.InvariantCulture);
    }
}
