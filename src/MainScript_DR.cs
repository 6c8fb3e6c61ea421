/*
 * Subclass of MainParentScript whose overrides only call the base.
 */
using UnityEngine;

public class MainScript_DR : MainParentScript
{
    protected override void Start()
    {
        base.Start();
    }


    protected override void StartNewGame()
    {
        base.StartNewGame();
    }
}
