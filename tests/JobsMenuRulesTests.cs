using System.Collections.Generic;
using System.Text.RegularExpressions;
using CyleBex.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules the menu jobs rest on (issue 8): toggle states, a skin option's four states and its buy
// check, notification counts along navigation parents, the layout grid, the message dialog's resize
// to its text.
// In-process ones destroy what they create, since the game's statics live as long as the process.
public class JobsMenuRulesTests
{
	class Probe : UIElement { }

	static RectTransform Graphic(string name, Transform parent)
	{
		var rt = new GameObject(name).AddComponent<RectTransform>();
		rt.SetParent(parent, false);
		return rt;
	}

	[Fact]
	public void ToggleButtonStates()
	{
		var go = new GameObject("Toggle");
		try
		{
			var toggle = go.AddComponent<ToggleButton>();
			toggle.OnToggled = new ToggleButton.OnToggleStateChangedEvent();
			toggle.OnGraphic = Graphic("On", go.transform);
			toggle.OffGraphic = Graphic("Off", go.transform);
			var heard = new List<bool>();
			toggle.OnToggled.AddListener(heard.Add);
			Assert.True(toggle.IsOn);

			// Set from code: the graphics follow, no event.
			toggle.IsOn = false;
			Assert.False(toggle.OnGraphic.gameObject.activeSelf);
			Assert.True(toggle.OffGraphic.gameObject.activeSelf);
			Assert.Empty(heard);

			// A click flips it and tells the new state.
			go.GetComponent<Button>().OnPointerClick(null);
			Assert.True(toggle.IsOn);
			Assert.True(toggle.OnGraphic.gameObject.activeSelf);
			Assert.False(toggle.OffGraphic.gameObject.activeSelf);
			Assert.Equal(new[] { true }, heard);

			// Not togglable: clicks are ignored, Toggle still works.
			toggle.Togglable = false;
			go.GetComponent<Button>().OnPointerClick(null);
			Assert.True(toggle.IsOn);
			toggle.Toggle();
			Assert.False(toggle.IsOn);
			Assert.Equal(new[] { true, false }, heard);
		}
		finally { Object.DestroyImmediate(go); }
	}

	[Fact]
	public void UIToggleButtonStates()
	{
		var go = new GameObject("UIToggle");
		go.AddComponent<RectTransform>();
		try
		{
			var toggle = go.AddComponent<UIToggleButton>();
			toggle.SetOnGraphic(Graphic("On", go.transform));
			toggle.SetOffGraphic(Graphic("Off", go.transform));
			var heard = new List<bool>();
			toggle.OnToggled.AddListener(heard.Add);
			Assert.True(toggle.IsToggled);
			Assert.True(toggle.OnGraphic.gameObject.activeSelf);
			Assert.False(toggle.OffGraphic.gameObject.activeSelf);

			toggle.SetToggledState(false);
			Assert.False(toggle.IsToggled);
			Assert.True(toggle.OffGraphic.gameObject.activeSelf);
			Assert.Empty(heard);

			toggle.Button.OnPointerClick(null);
			Assert.True(toggle.IsToggled);
			Assert.True(toggle.OnGraphic.gameObject.activeSelf);
			Assert.Equal(new[] { true }, heard);

			// Not toggleable: the button is not interactable, so neither clicks nor Toggle change it.
			toggle.Toggleable = false;
			Assert.False(toggle.Button.interactable);
			toggle.Button.OnPointerClick(null);
			toggle.Toggle();
			Assert.True(toggle.IsToggled);
			Assert.Equal(new[] { true }, heard);
		}
		finally { Object.DestroyImmediate(go); }
	}

	[Fact]
	public void NotificationsCountAlongNavigationParents()
	{
		var root = new GameObject("Root");
		try
		{
			Probe Make(string name)
			{
				var rt = Graphic(name, root.transform);
				var probe = rt.gameObject.AddComponent<Probe>();
				probe.NotificationIcon = Graphic(name + " Icon", rt);
				probe.NotificationIcon.gameObject.SetActive(false);
				return probe;
			}
			Probe hud = Make("HUD"), screen = Make("Screen"), button = Make("Button"), a = Make("A"), b = Make("B");
			screen.AddNavParent(hud);
			button.AddNavParent(screen);
			a.AddNavParent(button);
			b.AddNavParent(button);
			// A parent already listed is not added twice.
			a.AddNavParent(button);
			Assert.Equal(1, a.NavigationParentCount);

			a.Notify();
			b.Notify();
			Assert.Equal(new uint[] { 1, 1, 2, 2, 2 }, new[] { a.Notifications, b.Notifications, button.Notifications, screen.Notifications, hud.Notifications });
			Assert.True(hud.NotificationIcon.gameObject.activeSelf);

			a.ResetNotify();
			Assert.Equal(new uint[] { 0, 1, 1, 1, 1 }, new[] { a.Notifications, b.Notifications, button.Notifications, screen.Notifications, hud.Notifications });
			Assert.False(a.NotificationIcon.gameObject.activeSelf);
			Assert.True(hud.NotificationIcon.gameObject.activeSelf);
			// A reset with nothing to reset is refused and changes no count.
			a.ResetNotify();
			Assert.Equal(new uint[] { 0, 1, 1, 1, 1 }, new[] { a.Notifications, b.Notifications, button.Notifications, screen.Notifications, hud.Notifications });

			b.ResetNotify();
			Assert.False(hud.IsNotifying);
			Assert.False(hud.NotificationIcon.gameObject.activeSelf);
		}
		finally { Object.DestroyImmediate(root); }
	}

	// The menus' layout grid, with y growing downward as negative values from the container's top.
	[Fact]
	public void AGridSmallerThanItsContainerSitsInItsMiddle()
	{
		var grid = new LayoutGrid { Rows = 1, Columns = 1, CellSize = new Vector2(10f, 10f), ContainerSize = new Vector2(30f, 30f) };
		Assert.Equal(new Vector2(10f, -20f), grid.GetRect(0, 0).position);
	}

	// The four states from the change-car list: current, owned, affordable (badge, buy works), too
	// dear (no badge, buy and activate do nothing).
	[Fact]
	public void SkinOptionStatesAndTheBuyCheck()
	{
		string dir = JobsMenuTests.SaveDir("i tipsCount 60", "i showTutorial 0");
		using (var game = new GameProcess(dir))
		{
			string list = game.Send("wait 4", "click UI_Button Settings", "click UI_Button Change Car");
			GameProcess.AssertHas(list, "badge UI_Button Buy Taxi");
			Assert.DoesNotContain("badge UI_Button Buy Police", list);

			string dear = game.Send("click UI_Button Buy Police", "click UI_Button Activate Police", "wait 2");
			GameProcess.AssertHas(dear, "text UI_Text Dropshadow: 60");
			GameProcess.AssertHas(dear, "text UI_Text: 150");
			GameProcess.AssertHas(dear, "= Classic Car Body");

			// Bought: the price and badge go, the 10 left cannot pay for Police either.
			string owned = game.Send("click UI_Button Buy Taxi", "wait 2");
			GameProcess.AssertHas(owned, "text UI_Text Dropshadow: 10");
			Assert.DoesNotContain("text UI_Text: 50", owned);
			Assert.DoesNotContain("badge ", owned);
			GameProcess.AssertHas(game.Send("click UI_Button Activate Taxi"), "= Taxi Car Body");
			// The current skin's button does nothing; an owned one switches back.
			GameProcess.AssertHas(game.Send("click UI_Button Activate Taxi"), "= Taxi Car Body");
			string classic = game.Send("click UI_Button Activate Classic");
			GameProcess.AssertHas(classic, "= Classic Car Body");
			Assert.DoesNotContain("extra Taxi Sign HUD", classic);
			Assert.DoesNotContain("sprite Taxi Sign", classic);
		}
		Assert.Contains("i\ttaxi\t1", JobsMenuTests.Prefs(dir));
		Assert.DoesNotContain("police", JobsMenuTests.Prefs(dir));
	}

	static int MessageHeight(string output)
	{
		var m = Regex.Match(output, @"panel UI_Screen Message \d+x(\d+)");
		Assert.True(m.Success, "no message dialog in:\n" + output);
		return int.Parse(m.Groups[1].Value);
	}

	[Fact]
	public void TheMessageDialogFitsItsText()
	{
		using (var game = new GameProcess(null, "refuse-sign-in"))
		{
			game.Send("wait 4", "click UI_Button OK", "click UI_Button Settings");
			int shortOne = MessageHeight(game.Send("click UI_Button Trophy"));
			int longOne = MessageHeight(game.Send("click UI_Button OK", "click UI_Button Leaderboard"));
			Assert.True(longOne > shortOne, longOne + " <= " + shortOne);
			// Back to the short text: the dialog shrinks again to the same height.
			Assert.Equal(shortOne, MessageHeight(game.Send("click UI_Button OK", "click UI_Button Trophy")));
		}
	}
}
