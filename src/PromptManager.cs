/*
 * Registers itself with GameManager on Awake, and each call turns on one of three assigned prompt
 * objects; nothing here turns a prompt off.
 */
using UnityEngine;

/// <summary>
/// Shows the game's prompts.
/// </summary>
public class PromptManager : MonoBehaviour
{
    [SerializeField] private GameObject winPrompt = null;
    [SerializeField] private GameObject losePrompt = null;
    [SerializeField] private GameObject moreGasPrompt = null;

    private void Awake()
    {
        GameManager.PromptManager = this;
    }

    public void Win()
    {
        winPrompt.SetActive(true);
    }

    public void Lose()
    {
        losePrompt.SetActive(true);
    }

    public void MoreGas()
    {
        moreGasPrompt.SetActive(true);
    }
}
