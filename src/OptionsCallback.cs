using UnityEngine;

/// <summary>
/// Receives the index of the option the player picked.
/// </summary>
public delegate void OptionsCallback(int selectedOption);
