/*
 * Adds each listed component type alone to a freshly reset world and checks that waking its object
 * logs exactly one line, the deprecation error, and nothing else.
 */
using System;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void DeprecatedComponentsLogWhenTheirObjectWakes()
	{
		Type[] deprecated = { typeof(FrontEndInit), typeof(FrontEndButton), typeof(FrontEndHelpPopUp), typeof(FrontEndOptionPopup),
			typeof(FrontEndConfirmPopup), typeof(FrontEndInputManager), typeof(FrontEndPurchasePopUp), typeof(CharacterScreen), typeof(CharacterPanel) };
		foreach (Type type in deprecated)
		{
			World.Reset();
			new GameObject(type.Name).AddComponent(type);
			Assert.Equal(new[] { "Error: RORY: deprecated" }, Host.Log);
		}
	}
}
