/*
 * Checks the two talking cards: that their animated faces are built from the bundle prefabs, that
 * every dialogue id they name is a registered event with non-empty lines, and that each moment
 * makes them speak exactly the main lines of the matching event. Said builds a fresh scene, starts
 * a battle against the given opponent, places the card without resolving it, clears the text
 * history and fires one moment, so only that moment's speech is returned. The last tests cover
 * texture loading, sprite building, dialogue event generation and the act number, and each one
 * restores any shared state it changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using TalkingCardUtility;
using UnityEngine;
using Xunit;

namespace Terrariascryption.Tests;

public class TalkingTests
{
	/// <summary>
	/// The speaker prefix joined with a moment's suffix gives the event id, for example "Guide" +
	/// "Hurt" = "GuideHurt".
	/// </summary>
	static readonly (string card, string speaker)[] Talkers = { ("Terra_GuideTalk", "Guide"), ("Terra_DryadTalk", "Dryad") };

	/// <summary>
	/// Kept as its own field because both the Moments table and the boss test fire it.
	/// </summary>
	static readonly Func<PlayableCard, IEnumerator> Drawn = card => CardSpawner.Instance.SpawnCardToHand(card.Info);

	// Each moment the host fires on a talking card, with the end of the event id it speaks.
	static readonly (string evt, Func<PlayableCard, IEnumerator> fire)[] Moments =
	{
		("Drawn", Drawn),
		("Played", card => BoardManager.Instance.ResolveCardOnBoard(card, card.Slot)),
		("Hurt", card => card.TakeDamage(1, null)),
		("Sacrificed", card => card.Die(true)),
		("SelectableGood", card => card.GetComponent<TalkingCard>().OnShownForCardSelect(true)),
		("SelectableBad", card => card.GetComponent<TalkingCard>().OnShownForCardSelect(false)),
		("SelectableBad", card => card.GetComponent<TalkingCard>().OnSelectedForCardRemove()),
		("GivenSigil", card => card.GetComponent<TalkingCard>().OnSelectedForCardMerge()),
		("Trial", card => card.GetComponent<TalkingCard>().OnSelectedForDeckTrial()),
	};

	/// <summary>
	/// Single fails if the id is missing or registered twice; only the main line texts are
	/// returned.
	/// </summary>
	static List<string> MainLines(string eventId) => DialogueDataUtil.Data.events.Single(e => e.id == eventId).mainLines.lines.Select(l => l.text).ToList();

	/// <summary>What the card says when the moment is fired on it, in a new battle against the opponent.</summary>
	static List<string> Said(string cardName, Func<PlayableCard, IEnumerator> moment, Opponent.Type opponent = Opponent.Type.Default)
	{
		Host.NewScene();
		// The boss node sets the opponent type, which decides whether a special drawn line
		// applies.
		Host.Run(TurnManager.Instance.StartGame(new BossBattleNodeData { bossType = opponent }));
		// resolve is false, so placing does not fire the "Played" moment before the history is
		// cleared.
		PlayableCard card = Host.Place(cardName, 0, true, false);
		// Cleared after placement, so speech from setting up the board is not counted.
		TextDisplayer.Instance.History.Clear();
		Host.Run(moment(card));
		// This is the displayer's own history list, so compare it before the next Said clears it.
		return TextDisplayer.Instance.History;
	}

	[Fact]
	public void TalkingFacesAreBuiltFromTheBundlePrefabs()
	{
		Host.Load();

		foreach (var (card, eyesClosed, eyesEmission, mouthOpen) in new[] { ("Terra_GuideTalk", "Guide_eyes2", "Guide_eyes1Emission", "Guide_mouth2"), ("Terra_DryadTalk", "Dryad_Eyes_closed", "Dryad_Eyes_Emission", "Dryad_Mouth_open") })
		{
			GameObject prefab = CardLoader.GetCardByName(card).animatedPortrait;
			CharacterFace face = prefab.GetComponent<CharacterFace>();
			Transform body = prefab.transform.Find("Anim/Body");
			// Each face reference must be the very component at its fixed path under the prefab.
			Assert.Same(prefab.transform.Find("Anim").GetComponent<Animator>(), face.anim);
			Assert.Same(body.Find("Eyes").GetComponent<CharacterEyes>(), face.eyes);
			Assert.Same(body.Find("Mouth").GetComponent<CharacterMouth>(), face.mouth);
			Assert.Same(body.GetComponent<SpriteRenderer>(), face.face);

			// Exactly one emotion set, and it is Neutral.
			CharacterFace.EmotionSprites neutral = Assert.Single(face.emotionSprites);
			Assert.Equal(Emotion.Neutral, neutral.emotion);
			Sprite[] made = { neutral.eyesClosed, neutral.eyesOpenEmission, neutral.mouthOpen };
			// The sprites' texture names must match the expected art for each card.
			Assert.Equal(new[] { eyesClosed, eyesEmission, mouthOpen }, made.Select(s => s.texture.name));
			// Every face sprite is pivoted at bottom centre.
			Assert.All(made, s => Assert.Equal(new Vector2(0.5f, 0f), s.pivot));
			// Both cards share the same voice id, pitch and blink rate.
			Assert.Equal(("female1_voice", 0.7f, 1.5f), (face.voiceSoundId, face.voiceSoundPitch, face.eyes.blinkRate));

			// Only the Guide's placeholder has the optional Emission child.
			Transform emission = body.Find("Eyes/Emission");
			Assert.Equal(card == "Terra_GuideTalk", emission != null);
			// For the Dryad both sides are null, so its eyes must have no emission renderer.
			Assert.Same(emission?.GetComponent<SpriteRenderer>(), face.eyes.emissionRenderer);
			// Every transform, inactive ones included, sits on CardOffscreen, except the emission
			// child, which sits on CardOffscreenEmission.
			Assert.All(prefab.GetComponentsInChildren<Transform>(true), t => Assert.Equal(LayerMask.NameToLayer(t == emission ? "CardOffscreenEmission" : "CardOffscreen"), t.gameObject.layer));
		}
	}

	[Fact]
	public void EveryDialogueIdTheTalkingCardsNameIsARegisteredEvent()
	{
		Host.NewScene();

		foreach (Type type in new[] { typeof(GuideTalking), typeof(DryadTalking) })
		{
			// Each component is created on a new GameObject so its id properties can be read.
			var talking = (TalkingCard)new GameObject(type.Name).AddComponent(type);
			// Takes every property whose name ends in DialogueId, read by reflection, plus the ids
			// of the special opponent lines.
			IEnumerable<string> ids = type.GetProperties().Where(p => p.Name.EndsWith("DialogueId")).Select(p => (string)p.GetValue(talking)).Concat(talking.OnDrawnSpecialOpponentDialogueIds.Values);
			Assert.All(ids, id =>
			{
				DialogueEvent dialogue = Assert.Single(DialogueDataUtil.Data.events, e => e.id == id);
				Assert.NotEmpty(dialogue.mainLines.lines);
				Assert.NotEmpty(dialogue.repeatLines);
				// The main set is prepended to the repeat sets, so every line of every set must
				// have text.
				Assert.All(dialogue.repeatLines.Prepend(dialogue.mainLines), set => Assert.All(set.lines, line => Assert.False(string.IsNullOrEmpty(line.text))));
			});
		}
	}

	[Fact]
	public void TalkingCardsSpeakTheEventOfEachMoment()
	{
		Host.Load();
		foreach (var (card, speaker) in Talkers)
		{
			foreach (var (evt, fire) in Moments)
				Assert.Equal(MainLines(speaker + evt), Said(card, fire));
		}
	}

	[Fact]
	public void TalkingCardsDrawnAgainstTheirNamedBossSpeakTheSpecialLineOnly()
	{
		Host.Load();
		Assert.Equal(MainLines("GuideProspector"), Said("Terra_GuideTalk", Drawn, Opponent.Type.ProspectorBoss));
		Assert.Equal(MainLines("DryadAngler"), Said("Terra_DryadTalk", Drawn, Opponent.Type.AnglerBoss));
		// Against a boss other than the card's named one, the regular drawn line is spoken.
		Assert.Equal(MainLines("GuideDrawn"), Said("Terra_GuideTalk", Drawn, Opponent.Type.AnglerBoss));
		Assert.Equal(MainLines("DryadDrawn"), Said("Terra_DryadTalk", Drawn, Opponent.Type.ProspectorBoss));
	}

	[Fact]
	public void TexturesLoadFromTheEmbeddedArtAndBecomeSprites()
	{
		// The extension is optional: both names load the same 1×1 art, named without ".png".
		Assert.All(new[] { Tools.LoadTexture("BlueSlime"), Tools.LoadTexture("BlueSlime.png") }, tex => Assert.Equal(("BlueSlime", 1, 1), (tex.name, tex.width, tex.height)));
		// A null name gives null instead of an exception.
		Assert.Null(Tools.LoadTexture(null));

		Texture2D loaded = TextureLoadUtility.LoadTex("Terrariascryption/Resources/Art/BlueSlime.png");
		Assert.Equal((1, 1, FilterMode.Point), (loaded.width, loaded.height, loaded.filterMode));
		// A resource that is not embedded gives null.
		Assert.Null(TextureLoadUtility.ExtractEmbeddedResource("Terrariascryption/Resources/Art/Missing.png"));

		Texture2D tex = Tools.LoadTexture("RedSlime");
		// Without an argument the pivot is the centre; the second sprite passes a bottom-centre
		// pivot.
		Sprite centred = tex.ConvertTexToSprite(), footed = tex.ConvertTexToSprite(new Vector2(0.5f, 0f));
		Assert.Equal(new Vector2(0.5f, 0.5f), centred.pivot);
		Assert.Equal(new Vector2(0.5f, 0f), footed.pivot);
		// Both sprites cover the whole 1×1 texture at 100 pixels per unit.
		Assert.All(new[] { centred, footed }, s => Assert.Equal((tex, new Rect(0f, 0f, 1f, 1f), 100f), (s.texture, s.rect, s.pixelsPerUnit)));
		Assert.Equal(FilterMode.Point, tex.filterMode);
	}

	[Fact]
	public void GenerateEventBuildsAndRegistersItsEvent()
	{
		// The strings become CustomLine values through conversion from string.
		DialogueEvent made = DialogueEventGenerator.GenerateEvent("TerraTestEvent", new List<CustomLine> { "One.", "Two." }, new List<List<CustomLine>> { new List<CustomLine> { "Again." } });
		// The finally block removes the event from the shared dialogue data so other tests never
		// see it.
		try
		{
			Assert.Same(made, Assert.Single(DialogueDataUtil.Data.events, e => e.id == "TerraTestEvent"));
			Assert.Equal(new[] { "One.", "Two." }, made.mainLines.lines.Select(l => l.text));
			Assert.Equal("Again.", Assert.Single(Assert.Single(made.repeatLines).lines).text);
			// One speaker, and every line points at it with index 0.
			Assert.Equal(new[] { DialogueEvent.Speaker.Single }, made.speakers);
			Assert.All(made.mainLines.lines, l => Assert.Equal(0, l.speakerIndex));
			Assert.Equal(DialogueEvent.MaxRepeatsBehaviour.Loop, made.maxRepeatsBehaviour);
		}
		finally
		{
			DialogueDataUtil.Data.events.Remove(made);
		}
	}

	[Fact]
	public void GetActAsIntMapsEachActAndNone()
	{
		// Kept so the finally block can put back the shared save file.
		SaveFile saved = SaveManager.SaveFile;
		try
		{
			// Each index is the expected act: a default SaveFile gives 1, every other entry turns
			// IsPart1 off so only its own flag is set, and with no flag set the result is 0.
			SaveFile[] byAct = { new SaveFile { IsPart1 = false }, new SaveFile(), new SaveFile { IsPart1 = false, IsPart2 = true }, new SaveFile { IsPart1 = false, IsPart3 = true }, new SaveFile { IsPart1 = false, IsGrimora = true }, new SaveFile { IsPart1 = false, IsMagnificus = true } };
			for (int act = 0; act < byAct.Length; act++)
			{
				SaveManager.SaveFile = byAct[act];
				Assert.Equal(act, Tools.GetActAsInt());
			}
		}
		finally
		{
			SaveManager.SaveFile = saved;
		}
	}
}
