// Stand-in for the card game (DiskCardGame): talking cards and the character faces they show.
// A talking card speaks the dialogue event named for each moment the host fires on it.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DiskCardGame
{
	public class CharacterEyes : ManagedBehaviour
	{
		public float blinkRate;
		public SpriteRenderer emissionRenderer;
	}

	public class CharacterMouth : ManagedBehaviour { }

	public class CharacterFace : ManagedBehaviour
	{
		public class EmotionSprites
		{
			public Emotion emotion;
			public Sprite face;
			public Sprite eyesOpen;
			public Sprite eyesClosed;
			public Sprite eyesOpenEmission;
			public Sprite mouthOpen;
			public Sprite mouthClosed;
		}

		public Animator anim;
		public CharacterEyes eyes;
		public CharacterMouth mouth;
		public SpriteRenderer face;
		public List<EmotionSprites> emotionSprites = new List<EmotionSprites>();
		public string voiceSoundId;
		public float voiceSoundPitch = 1f;
	}

	public abstract class TalkingCard : SpecialCardBehaviour
	{
		public abstract string OnDrawnDialogueId { get; }
		public abstract string OnDrawnFallbackDialogueId { get; }
		public abstract string OnPlayFromHandDialogueId { get; }
		public abstract string OnAttackedDialogueId { get; }
		public abstract string OnSacrificedDialogueId { get; }
		public abstract string OnBecomeSelectablePositiveDialogueId { get; }
		public abstract string OnBecomeSelectableNegativeDialogueId { get; }
		public abstract string OnSelectedForCardRemoveDialogueId { get; }
		public abstract string OnSelectedForCardMergeDialogueId { get; }
		public abstract string OnSelectedForDeckTrialDialogueId { get; }
		public abstract Dictionary<Opponent.Type, string> OnDrawnSpecialOpponentDialogueIds { get; }
		public abstract DialogueEvent.Speaker SpeakerType { get; }

		/// <summary>
		/// Every line goes through TextDisplayer, so speech reaches only its log and History.
		/// Nothing here drives the CharacterFace sprites, blink rate or voice sound, which the
		/// game's talking cards animate while they speak.
		/// </summary>
		IEnumerator Speak(string eventId) => TextDisplayer.Instance.PlayDialogueEvent(eventId, SpeakerType);

		public override bool RespondsToDrawn() => true;

		public override IEnumerator OnDrawn()
		{
			Opponent opponent = TurnManager.Instance.Opponent;
			if (opponent != null && OnDrawnSpecialOpponentDialogueIds.TryGetValue(opponent.OpponentType, out string special))
				yield return Speak(special);
			else
				yield return Speak(OnDrawnDialogueId);
		}

		public override bool RespondsToPlayFromHand() => true;
		public override IEnumerator OnPlayFromHand() => Speak(OnPlayFromHandDialogueId);

		public override bool RespondsToTakeDamage(PlayableCard source) => !Card.Dead;
		public override IEnumerator OnTakeDamage(PlayableCard source) => Speak(OnAttackedDialogueId);

		public override bool RespondsToSacrifice() => true;
		public override IEnumerator OnSacrifice() => Speak(OnSacrificedDialogueId);

		public virtual IEnumerator OnShownForCardSelect(bool forPositiveEffect) =>
			Speak(forPositiveEffect ? OnBecomeSelectablePositiveDialogueId : OnBecomeSelectableNegativeDialogueId);

		public IEnumerator OnSelectedForCardRemove() => Speak(OnSelectedForCardRemoveDialogueId);
		public IEnumerator OnSelectedForCardMerge() => Speak(OnSelectedForCardMergeDialogueId);
		public IEnumerator OnSelectedForDeckTrial() => Speak(OnSelectedForDeckTrialDialogueId);
	}

	public abstract class PaperTalkingCard : TalkingCard { }
}
