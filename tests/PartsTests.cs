/*
 * Places the parts that no scene places, GUIPause, SampleInfo and CompositeXffect, on new objects
 * and drives them with Play. Art and Style build textures and styles with set names, because Play
 * finds drawn items by those names.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The parts that the game's scenes do not place, each placed here as a scene would.
/// </summary>
public class PartsTests
{
	static Texture2D Art(string name) { Texture2D t = new Texture2D(100, 60); t.name = name; return t; }

	static GUIStyle Style(string name) { GUIStyle s = new GUIStyle(); s.name = name; s.normal.background = Art(name + "_art"); return s; }

	[Fact]
	public void GUIPauseDrawsWithItsSkinAndItsButtonsWork()
	{
		using (Play play = new Play())
		{
			GUIPause pause = new GameObject("Pause").AddComponent<GUIPause>();
			// Every public Texture2D field gets a texture named after the field, so a picture such
			// as pauseBg is found by its field name.
			foreach (var field in typeof(GUIPause).GetFields().Where(f => f.FieldType == typeof(Texture2D)))
				field.SetValue(pause, Art(field.Name));
			pause.pauseSkin = new GUISkin();
			// The styles carry background textures named with _art, which is the name that
			// replayBtn_art and menuBtn_art are looked up by.
			pause.pauseSkin.customStyles = new[] { Style("replayBtn"), Style("resumeBtn"), Style("menuBtn"), Style("soundBtn"), Style("vibrateBtn") };
			play.Run(0.1f);
			Assert.True(play.Shows("pauseBg") && play.Shows("title") && play.Shows("replayBtn_art"));
			Assert.True(play.Shows("soundBtn") && play.Shows("vibrationBtn"));

			// Sound off is saved as the string 0 under isMusic, and the button is then drawn as
			// soundOnBtn.
			play.Tap("soundBtn");
			Assert.False(Common.isMusic);
			Assert.Equal("0", new DataHandler().GetValueFromHashTable("isMusic").ToString());
			Assert.True(play.Shows("soundOnBtn"));
			play.Tap("vibrationBtn");
			Assert.False(Common.isVibrat);
			Assert.True(play.Shows("vibrationOnBtn"));

			// The menu button destroys the pause object, and the home page loads within 2 s.
			play.Tap("menuBtn_art");
			play.Run(0.1f);
			Assert.Null(GameObject.Find("Pause"));
			play.Until(() => play.Shows("homepage_btn_play"), 2);
		}
	}

	[Fact]
	public void SampleInfoLaysOutItsLabelsAndOpensTheLibrarysPage()
	{
		using (Play play = new Play())
		{
			new GameObject("Info").AddComponent<SampleInfo>();
			play.Run(0.1f);
			Engine.Drawn[] labels = Engine.screen.Where(d => d.kind == "label" && d.text.StartsWith("iTween")).ToArray();
			Assert.Equal(2, labels.Length);
			// The second label starts at or below the bottom of the first, so they do not overlap.
			Assert.True(labels[1].rect.y >= labels[0].rect.yMax);
			// The link button is found by its text; tapping it prints the OpenURL line.
			play.Tap(Engine.screen.Single(d => d.kind == "button" && d.text == "http://itween.pixelplacement.com").rect.center);
			Assert.Contains("OpenURL http://itween.pixelplacement.com", play.printed);
		}
	}

	[Fact]
	public void CompositeXffectSwitchesItsEffectsAndHidesOnceAllAreOff()
	{
		using (Play play = new Play())
		{
			GameObject effect = new GameObject("Effect");
			XffectComponent[] parts = new XffectComponent[2];
			for (int i = 0; i < parts.Length; i++)
			{
				GameObject part = new GameObject("Part" + i);
				part.transform.parent = effect.transform;
				parts[i] = part.AddComponent<XffectComponent>();
			}
			CompositeXffect composite = effect.AddComponent<CompositeXffect>();
			play.Run(0.1f);
			Assert.True(effect.activeSelf);
			// With only one part off, the composite stays active; DeActive on the composite hides
			// it and every part, and Active shows them all again.
			parts[0].DeActive();
			play.Run(0.1f);
			Assert.True(effect.activeSelf);
			composite.DeActive();
			play.Run(0.1f);
			Assert.False(effect.activeSelf);
			Assert.All(parts, p => Assert.False(p.gameObject.activeSelf));
			composite.Active();
			play.Run(0.1f);
			Assert.True(effect.activeSelf);
			Assert.All(parts, p => Assert.True(p.gameObject.activeInHierarchy));
		}
	}
}
