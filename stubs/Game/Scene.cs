// Stand-in for the card game (DiskCardGame): scene managers, camera views, text, audio and table effects.
// What a player would see or hear goes to the log; drawing-only members do nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
	public class ManagedBehaviour : MonoBehaviour
	{
		public virtual void ManagedFixedUpdate() { }
	}

	/// <summary>The scene's one object of a kind, found or made when first asked for (again once it is destroyed).</summary>
	public class Singleton<T> : ManagedBehaviour where T : ManagedBehaviour
	{
		static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
					instance = FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
				return instance;
			}
		}
	}

	public class CustomCoroutine : Singleton<CustomCoroutine>
	{
		static readonly List<KeyValuePair<Func<bool>, Action>> waiting = new List<KeyValuePair<Func<bool>, Action>>();

		static CustomCoroutine() => Time.Advanced += CheckWaiting;

		public static void WaitOnConditionThenExecute(Func<bool> condition, Action action)
		{
			if (condition())
				action();
			else
				waiting.Add(new KeyValuePair<Func<bool>, Action>(condition, action));
		}

		/// <summary>
		/// The unscaledTime argument is ignored. The wait always goes through WaitForSeconds, while
		/// the game's version waits in real time when asked.
		/// </summary>
		public static void WaitThenExecute(float wait, Action action, bool unscaledTime = false) => Instance.StartCoroutine(Delayed(wait, action));

		static IEnumerator Delayed(float wait, Action action)
		{
			yield return new WaitForSeconds(wait);
			action();
		}

		static void CheckWaiting()
		{
			foreach (var entry in waiting.Where(w => w.Key()).ToList())
			{
				waiting.Remove(entry);
				entry.Value();
			}
		}
	}

	public static class SceneLoader
	{
		public static string ActiveSceneName { get; private set; }

		/// <summary>Ends every object of the current scene and starts the named one.</summary>
		public static void Load(string sceneName)
		{
			UnityEngine.Object.DestroySceneObjects();
			ActiveSceneName = sceneName;
			Debug.Log("Scene loaded: " + sceneName);
		}
	}

	public class GameFlowManager : Singleton<GameFlowManager> { }

	public class Part1GameFlowManager : GameFlowManager
	{
		protected virtual void SceneSpecificInitialization()
		{
			Debug.Log("Part 1 scene initialised");
		}
	}

	public enum View { Default, Board, Hand, OpponentQueue }

	public enum ViewLockState { Unlocked, Locked }

	public class ViewController
	{
		public ViewLockState LockState { get; set; }
	}

	public class ViewManager : Singleton<ViewManager>
	{
		public View CurrentView { get; private set; }
		public ViewController Controller { get; } = new ViewController();

		public void SwitchToView(View view, bool immediate = false, bool lockAfter = false)
		{
			CurrentView = view;
			Controller.LockState = lockAfter ? ViewLockState.Locked : ViewLockState.Unlocked;
		}
	}

	public enum Emotion { Neutral, Anger, Curious, Surprise }

	public class TextDisplayer : Singleton<TextDisplayer>
	{
		public enum LetterAnimation { None, Jitter, WavyJitter }

		readonly Dictionary<string, int> timesPlayed = new Dictionary<string, int>();

		public List<string> History { get; } = new List<string>();

		/// <summary>
		/// This never waits for a key press, unlike the game, which holds the line until the player
		/// continues. It only logs the line, records it in History and waits waitAfter seconds. The
		/// speed, emotion, letterAnimation, variableStrings and obeyCollapse arguments have no
		/// effect.
		/// </summary>
		public IEnumerator ShowUntilInput(string message, float speed = 1f, float waitAfter = 0f, Emotion emotion = Emotion.Neutral, LetterAnimation letterAnimation = LetterAnimation.None, DialogueEvent.Speaker speaker = DialogueEvent.Speaker.Single, string[] variableStrings = null, bool obeyCollapse = true)
		{
			History.Add(message);
			Debug.Log($"[{speaker}] {message}");
			yield return new WaitForSeconds(waitAfter);
		}

		/// <summary>Speaks an event's main lines the first time, then its repeat sets in turn.</summary>
		public IEnumerator PlayDialogueEvent(string eventId, DialogueEvent.Speaker speaker = DialogueEvent.Speaker.Single)
		{
			DialogueEvent dialogueEvent = DialogueDataUtil.Data.events.Find(e => e.id == eventId);
			if (dialogueEvent == null)
			{
				Debug.LogError("No dialogue event " + eventId);
				yield break;
			}
			timesPlayed.TryGetValue(eventId, out int played);
			timesPlayed[eventId] = played + 1;
			// The event's maxRepeatsBehaviour is never read; repeat sets always loop. For example,
			// with two repeat sets, the second play speaks set 0, the third speaks set 1 and the
			// fourth speaks set 0 again.
			DialogueEvent.LineSet set = played == 0 || dialogueEvent.repeatLines.Count == 0
				? dialogueEvent.mainLines
				: dialogueEvent.repeatLines[(played - 1) % dialogueEvent.repeatLines.Count];
			foreach (DialogueEvent.Line line in set.lines)
				yield return ShowUntilInput(line.text, speaker: speaker);
		}
	}

	public class DialogueEvent
	{
		public enum Speaker { Single, Bonelord, Leshy }

		public enum MaxRepeatsBehaviour { Loop, RandomDefinedRepeat }

		public class Line
		{
			public string text;
			public int speakerIndex;
		}

		public class LineSet
		{
			public List<Line> lines;
			public LineSet(List<Line> lines) => this.lines = lines;
		}

		public string id;
		public LineSet mainLines;
		public List<LineSet> repeatLines = new List<LineSet>();
		public MaxRepeatsBehaviour maxRepeatsBehaviour;
		public List<Speaker> speakers = new List<Speaker>();
	}

	public class DialogueData
	{
		public List<DialogueEvent> events = new List<DialogueEvent>();
	}

	public static class DialogueDataUtil
	{
		public static DialogueData Data { get; } = new DialogueData();
	}

	public enum MixerGroup { None, TableObjectsSFX, CardPaperSFX }

	public class AudioController : Singleton<AudioController>
	{
		public List<AudioClip> SFX = new List<AudioClip>();
		public List<AudioClip> Loops = new List<AudioClip>();
		public Dictionary<int, AudioClip> PlayingLoops { get; } = new Dictionary<int, AudioClip>();
		public List<string> PlayedSounds { get; } = new List<string>();

		public AudioClip GetAudioClip(string soundId) => SFX.Find(clip => clip.name == soundId);

		public AudioClip GetLoopClip(string loopId) => Loops.Find(clip => clip.name == loopId);

		public void PlaySound2D(string soundId, MixerGroup mixerGroup = MixerGroup.None, float volume = 1f, float skipToTime = 0f, object pitch = null, object repetition = null, object randomization = null, object distortion = null, bool looping = false) => Play(soundId);

		public void PlaySound3D(string soundId, MixerGroup mixerGroup, Vector3 position, float volume = 1f, float skipToTime = 0f, object pitch = null, object repetition = null, object randomization = null, object distortion = null, bool looping = false) => Play(soundId);

		void Play(string soundId)
		{
			AudioClip clip = GetAudioClip(soundId);
			if (clip == null)
			{
				Debug.Log("Sound not found: " + soundId);
				return;
			}
			PlayedSounds.Add(clip.name);
			Debug.Log("Sound: " + clip.name);
		}

		public void SetLoopAndPlay(string loopId, int loopIndex = 0, bool fadeIn = true, bool skipToRandomTime = false)
		{
			AudioClip clip = GetLoopClip(loopId);
			if (clip == null)
			{
				Debug.Log("Loop not found: " + loopId);
				return;
			}
			PlayingLoops[loopIndex] = clip;
			Debug.Log($"Loop {loopIndex}: {clip.name}");
		}

		public void FadeOutLoop(float fadeTime, params int[] loopIndices)
		{
			foreach (int index in loopIndices.Length == 0 ? PlayingLoops.Keys.ToArray() : loopIndices)
				PlayingLoops.Remove(index);
		}

		/// <summary>
		/// This method and the two below have empty bodies. Loop volume never changes here, whereas
		/// the game's controller sets or fades the volume of the playing loop.
		/// </summary>
		public void SetLoopVolumeImmediate(float volume, int loopIndex = 0) { }

		public void SetLoopVolume(float volume, float duration, int loopIndex = 0, bool stopPreviousTween = true) { }

		public void DoFadeToVolume(float volume, float duration, int loopIndex = 0) { }
	}

	public class TableVisualEffectsManager : Singleton<TableVisualEffectsManager>
	{
		public void ThumpTable(float intensity) { }
		public void SetDustParticlesActive(bool active) { }
		public void SetFogPlaneShown(bool shown) { }
		public void ChangeTableColors(Color mainColor, Color cardLightColor, Color interactablesColor, Color slotDefaultColor, Color slotInteractableColor, Color slotHighlightedColor, Color queueSlotDefaultColor, Color queueSlotInteractableColor, Color queueSlotHighlightedColor) { }
		public void ResetTableColors() { }
	}

	public class CameraEffects : Singleton<CameraEffects>
	{
		public void SetFogEnabled(bool enabled) { }
		public void SetFogAlpha(float alpha) { }
		public void TweenFogAlpha(float alpha, float duration) { }
	}

	public class GameColors : Singleton<GameColors>
	{
		public Color purple = new Color(0.5f, 0f, 0.8f);
		public Color darkPurple = new Color(0.3f, 0f, 0.5f);
		public Color lightPurple = new Color(0.7f, 0.4f, 1f);
		public Color red = new Color(0.8f, 0f, 0f);
		public Color darkRed = new Color(0.5f, 0f, 0f);
		public Color brightRed = new Color(1f, 0.1f, 0.1f);
		public Color gray = new Color(0.5f, 0.5f, 0.5f);
		public Color lightGray = new Color(0.75f, 0.75f, 0.75f);
		public Color seafoam = new Color(0.2f, 0.8f, 0.6f);
		public Color glowSeafoam = new Color(0.4f, 1f, 0.8f);
		public Color brightBlue = new Color(0.2f, 0.5f, 1f);
	}

	public class InteractionCursor : Singleton<InteractionCursor>
	{
		public void SetHidden(bool hidden) { }
	}

	public class ScreenColorEffect : ManagedBehaviour
	{
		public void SetColor(Color color) { }
		public void SetIntensity(float intensity, float speed) { }
	}

	public class UIEffects
	{
		GameObject holder;
		public T GetEffect<T>() where T : ManagedBehaviour => (holder ?? (holder = new GameObject("UIEffects"))).GetComponent<T>() ?? holder.AddComponent<T>();
	}

	public class UIManager : Singleton<UIManager>
	{
		public UIEffects Effects { get; } = new UIEffects();
	}

	public class ExplorableAreaManager : Singleton<ExplorableAreaManager> { }

	public class CabinManager : ExplorableAreaManager
	{
		public bool WestWallHidden { get; private set; }
		public void SetWestWallHidden(bool hidden) => WestWallHidden = hidden;
	}

	/// <summary>The renderer is not rebuilt: no live render camera is ever made here.</summary>
	public class CardRenderCamera : Singleton<CardRenderCamera>
	{
		public Camera GetLiveRenderCamera(RenderStatsLayer layer) => null;
	}

	public static class ProgressionData
	{
		static readonly HashSet<Ability> learned = new HashSet<Ability>();
		/// <summary>
		/// This stub keeps learned sigils only in this static set for the life of the process, and
		/// nothing reads it. The game records them in its save data.
		/// </summary>
		public static void SetAbilityLearned(Ability ability) => learned.Add(ability);
	}
}
