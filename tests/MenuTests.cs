using System;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
	[Fact]
	public void Launch_loads_the_main_menu_after_a_second_with_a_tip()
	{
		Start();
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.StartsWith("Advanced", Text("randomtips"));
		Wait(0.9f);
		Assert.Equal("Loading", Application.loadedLevelName);
		Wait(0.2f);
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.True(Shown("main_play"));
		NoErrors();
	}
}
