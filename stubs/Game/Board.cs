// Stand-in for the card game (DiskCardGame): the board, its cards, their triggers, the hand and the scale.
// Cards get the behaviours of their sigils, special abilities, stat icon and appearances from the API's registries.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using InscryptionAPI.Card;
using UnityEngine;

namespace DiskCardGame
{
	public class TriggerReceiver : ManagedBehaviour
	{
		public virtual int Priority => 0;

		public virtual bool RespondsToResolveOnBoard() => false;
		public virtual IEnumerator OnResolveOnBoard() { yield break; }
		public virtual bool RespondsToPlayFromHand() => false;
		public virtual IEnumerator OnPlayFromHand() { yield break; }
		public virtual bool RespondsToDrawn() => false;
		public virtual IEnumerator OnDrawn() { yield break; }
		public virtual bool RespondsToUpkeep(bool playerUpkeep) => false;
		public virtual IEnumerator OnUpkeep(bool playerUpkeep) { yield break; }
		public virtual bool RespondsToTurnEnd(bool playerTurnEnd) => false;
		public virtual IEnumerator OnTurnEnd(bool playerTurnEnd) { yield break; }
		public virtual bool RespondsToTakeDamage(PlayableCard source) => false;
		public virtual IEnumerator OnTakeDamage(PlayableCard source) { yield break; }
		public virtual bool RespondsToDealDamage(int amount, PlayableCard target) => false;
		public virtual IEnumerator OnDealDamage(int amount, PlayableCard target) { yield break; }
		public virtual bool RespondsToSacrifice() => false;
		public virtual IEnumerator OnSacrifice() { yield break; }
		public virtual bool RespondsToDie(bool wasSacrifice, PlayableCard killer) => false;
		public virtual IEnumerator OnDie(bool wasSacrifice, PlayableCard killer) { yield break; }
		public virtual bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer) => false;
		public virtual IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer) { yield break; }

		/// <summary>The host's part: asks each receiver, highest priority first, and runs those that respond.</summary>
		public static IEnumerator Fire(IEnumerable<TriggerReceiver> receivers, Func<TriggerReceiver, bool> respondsTo, Func<TriggerReceiver, IEnumerator> run)
		{
			foreach (TriggerReceiver receiver in receivers.OrderByDescending(r => r.Priority).ToList())
			{
				if (receiver && respondsTo(receiver))
					yield return run(receiver);
			}
		}
	}

	public class CardTriggerHandler : TriggerReceiver
	{
		public PlayableCard Card => GetComponent<PlayableCard>();
	}

	public abstract class AbilityBehaviour : CardTriggerHandler
	{
		public abstract Ability Ability { get; }

		protected IEnumerator PreSuccessfulTriggerSequence()
		{
			Debug.Log($"{Card.Info.displayedName}: {Ability} triggers");
			yield break;
		}

		protected IEnumerator LearnAbility(float delay = 0f)
		{
			ProgressionData.SetAbilityLearned(Ability);
			yield return new WaitForSeconds(delay);
		}
	}

	/// <summary>At its owner's turn end the card moves one slot in its direction, turning back where it can't go on.</summary>
	public abstract class Strafe : AbilityBehaviour
	{
		protected bool movingLeft;

		public override bool RespondsToTurnEnd(bool playerTurnEnd) => Card.OpponentCard != playerTurnEnd;

		public override IEnumerator OnTurnEnd(bool playerTurnEnd)
		{
			CardSlot toLeft = BoardManager.Instance.GetAdjacent(Card.Slot, true);
			CardSlot toRight = BoardManager.Instance.GetAdjacent(Card.Slot, false);
			yield return DoStrafe(toLeft, toRight);
		}

		protected virtual IEnumerator DoStrafe(CardSlot toLeft, CardSlot toRight)
		{
			bool canLeft = toLeft != null && toLeft.Card == null;
			bool canRight = toRight != null && toRight.Card == null;
			if (movingLeft && !canLeft)
				movingLeft = false;
			else if (!movingLeft && !canRight)
				movingLeft = true;
			CardSlot destination = movingLeft ? toLeft : toRight;
			yield return MoveToSlot(destination, destination != null && destination.Card == null);
		}

		protected IEnumerator MoveToSlot(CardSlot destination, bool destinationValid)
		{
			if (!destinationValid)
				yield break;
			CardSlot oldSlot = Card.Slot;
			yield return BoardManager.Instance.AssignCardToSlot(Card, destination);
			yield return PostSuccessfulMoveSequence(oldSlot);
		}

		public virtual IEnumerator PostSuccessfulMoveSequence(CardSlot oldSlot) { yield break; }
	}

	/// <summary>A sigil the player uses: the host checks its bones cost and whether it can be used.</summary>
	public abstract class ActivatedAbilityBehaviour : AbilityBehaviour
	{
		public virtual int BonesCost => 0;

		public virtual bool CanActivate() => true;

		public abstract IEnumerator Activate();

		public IEnumerator OnActivatedAbility()
		{
			// Only the bones cost is checked and paid here, while the game's activated sigils can
			// also cost energy or health, which it checks as well.
			if (ResourcesManager.Instance.PlayerBones < BonesCost || !CanActivate())
			{
				Debug.Log($"{Card.Info.displayedName}: {Ability} can't be used now");
				yield break;
			}
			ResourcesManager.Instance.PlayerBones -= BonesCost;
			yield return Activate();
		}
	}

	public class SpecialCardBehaviour : CardTriggerHandler
	{
		public PlayableCard PlayableCard => Card;
	}

	public abstract class VariableStatBehaviour : SpecialCardBehaviour
	{
		public abstract SpecialStatIcon IconType { get; }

		public abstract int[] GetStatValues();
	}

	public class RenderStatsLayer : ManagedBehaviour { }

	public class RenderLiveStatsLayer : RenderStatsLayer { }

	public class GiantAnimatedPortrait : ManagedBehaviour
	{
		public Card Card { get; internal set; }

		public virtual RenderLiveStatsLayer AddStatsLayerComponent(GameObject statsLayerObj) => statsLayerObj.AddComponent<RenderLiveStatsLayer>();
	}

	public class CardAnimationController : ManagedBehaviour
	{
		public Action impactKeyframeCallback;

		public Card Card => GetComponent<Card>();
		public PlayableCard PlayableCard => GetComponent<PlayableCard>();
		public bool DoingAttackAnimation { get; set; }

		public virtual void PlayAttackAnimation(bool attackPlayer, CardSlot targetSlot)
		{
			// The impact callback runs at once, and DoingAttackAnimation is true only during this
			// call. In the game the callback waits for the animation's impact keyframe, and the
			// flag stays set while the animation plays.
			DoingAttackAnimation = true;
			if (attackPlayer)
				OnImpactAttackPlayerKeyframe();
			else
				OnImpactKeyframe();
			DoingAttackAnimation = false;
		}

		public void OnImpactKeyframe() => impactKeyframeCallback?.Invoke();
		public void OnImpactAttackPlayerKeyframe() => impactKeyframeCallback?.Invoke();
		/// <summary>
		/// These three do nothing in the stub, while in the game they play the card's transform and
		/// negation effects.
		/// </summary>
		public void PlayTransformAnimation() { }
		public void LightNegationEffect() { }
		public void StrongNegationEffect() { }
	}

	public class PaperCardAnimationController : CardAnimationController
	{
		public GameObject deathParticles;
	}

	public class GiantCardAnimationController : CardAnimationController
	{
		public override void PlayAttackAnimation(bool attackPlayer, CardSlot targetSlot)
		{
			Debug.Log($"{Card.Info.displayedName} slams the table");
			base.PlayAttackAnimation(attackPlayer, targetSlot);
		}
	}

	public class Card : ManagedBehaviour
	{
		public CardInfo Info { get; protected set; }
		public CardRenderInfo RenderInfo { get; } = new CardRenderInfo();
		public RenderStatsLayer StatsLayer { get; internal set; }
		public CardAnimationController Anim => GetComponent<CardAnimationController>();
		public Texture Cardback { get; private set; }

		public void SetCardback(Texture cardback) => Cardback = cardback;
	}

	public class PlayableCard : Card
	{
		public class CardStatus
		{
			public int damageTaken;
		}

		public CardSlot slot;
		public List<CardModificationInfo> temporaryMods = new List<CardModificationInfo>();
		public CardStatus Status { get; } = new CardStatus();
		public bool OpponentCard { get; internal set; }
		public bool Dead { get; private set; }
		public bool FaceDown { get; private set; }
		public CardSlot Slot => slot;
		public bool OnBoard => slot != null && slot.Card == this && !Dead;

		public int MaxHealth => Info.Health + temporaryMods.Sum(m => m.healthAdjustment) + GetPassiveHealthBuffs();
		public int Health => MaxHealth - Status.damageTaken;

		public int Attack
		{
			get
			{
				int attack = Info.Attack + temporaryMods.Sum(m => m.attackAdjustment);
				VariableStatBehaviour stat = GetComponent<VariableStatBehaviour>();
				// Only the attack value of a stat icon is counted, read from index 0 of
				// GetStatValues. MaxHealth never adds the icon's health value, which the game
				// applies when the icon's appliesToHealth is set.
				if (stat != null && StatIconManager.AllStatIcons.Find(s => s.Id == stat.IconType)?.Info.appliesToAttack == true)
					attack += stat.GetStatValues()[0];
				// No passive attack buffs are added, so a neighbour with the Leader sigil changes
				// nothing here, unlike in the game.
				return Math.Max(0, attack);
			}
		}

		/// <summary>Health given by sigils around the card; no stock sigil here gives any.</summary>
		public int GetPassiveHealthBuffs() => 0;

		public bool HasAbility(Ability ability) => Info.HasAbility(ability) || temporaryMods.Any(m => m.abilities.Contains(ability));
		public bool LacksAbility(Ability ability) => !HasAbility(ability);
		public bool LacksTrait(Trait trait) => !Info.HasTrait(trait);
		public bool HasTriStrike() => HasAbility(Ability.TriStrike);

		/// <summary>
		/// This is always the one slot straight across, whatever the card's sigils, even with
		/// TriStrike. In the game, strike sigils such as TriStrike and SplitStrike add to or change
		/// the slots in this list.
		/// </summary>
		public List<CardSlot> GetOpposingSlots() => new List<CardSlot> { slot.opposingSlot };

		public void SetInfo(CardInfo info)
		{
			Info = info;
			AttachBehaviours();
		}

		public void AddTemporaryMod(CardModificationInfo mod)
		{
			temporaryMods.Add(mod);
			AttachBehaviours();
		}

		public void SetFaceDown(bool faceDown, bool immediate = false) => FaceDown = faceDown;

		public void UpdateFaceUpOnBoardEffects() { }

		internal IEnumerator Trigger(Func<TriggerReceiver, bool> respondsTo, Func<TriggerReceiver, IEnumerator> run) =>
			TriggerReceiver.Fire(GetComponents<TriggerReceiver>(), respondsTo, run);

		public IEnumerator TakeDamage(int damage, PlayableCard attacker)
		{
			// Damage always lands here. The game first checks for a shield sigil such as
			// DeathShield, and the hit breaks the shield instead of dealing damage.
			Status.damageTaken += Math.Max(0, damage);
			Debug.Log($"{Info.displayedName} takes {damage} damage, health {Health}");
			yield return Trigger(r => r.RespondsToTakeDamage(attacker), r => r.OnTakeDamage(attacker));
			if (Health <= 0)
				yield return Die(false, attacker);
			if (attacker != null)
				yield return attacker.Trigger(r => r.RespondsToDealDamage(damage, this), r => r.OnDealDamage(damage, this));
		}

		public IEnumerator Die(bool wasSacrifice, PlayableCard killer = null, bool playSound = true)
		{
			if (Dead)
				yield break;
			if (wasSacrifice)
				yield return Trigger(r => r.RespondsToSacrifice(), r => r.OnSacrifice());
			Dead = true;
			CardSlot deathSlot = slot;
			if (deathSlot != null && deathSlot.Card == this)
				deathSlot.Card = null;
			Debug.Log($"{Info.displayedName} dies");
			yield return Trigger(r => r.RespondsToDie(wasSacrifice, killer), r => r.OnDie(wasSacrifice, killer));
			yield return TriggerReceiver.Fire(BoardManager.Instance.AllReceivers(), r => r.RespondsToOtherCardDie(this, deathSlot, killer != null, killer), r => r.OnOtherCardDie(this, deathSlot, killer != null, killer));
			Destroy(gameObject);
		}

		public void ExitBoard(float tweenLength, Vector3 destinationOffset)
		{
			if (slot != null && slot.Card == this)
				slot.Card = null;
			Destroy(gameObject);
		}

		/// <summary>The host's part: each sigil, special ability and stat icon brings its behaviour once.</summary>
		internal void AttachBehaviours()
		{
			var types = new List<Type>();
			foreach (Ability ability in Info.Abilities.Concat(temporaryMods.SelectMany(m => m.abilities)))
				types.Add(AbilityManager.AllAbilities.Find(a => a.Id == ability)?.AbilityBehavior);
			foreach (SpecialTriggeredAbility special in Info.SpecialAbilities)
				types.Add(SpecialTriggeredAbilityManager.AllSpecialTriggers.Find(s => s.Id == special)?.AbilityBehaviour);
			types.Add(StatIconManager.AllStatIcons.Find(s => s.Id == Info.specialStatIcon)?.VariableStatBehavior);
			foreach (Type type in types.Where(t => t != null && t != typeof(AbilityBehaviour)).Distinct())
			{
				if (!GetComponents<Component>().Any(c => c.GetType() == type))
					gameObject.AddComponent(type);
			}
		}

		internal void Build(CardInfo info)
		{
			Info = info;
			name = info.name;
			var anim = (CardAnimationController)gameObject.AddComponent(info.HasTrait(Trait.Giant) ? typeof(GiantCardAnimationController) : typeof(PaperCardAnimationController));
			if (anim is PaperCardAnimationController paper)
			{
				paper.deathParticles = new GameObject("DeathParticles");
				paper.deathParticles.AddComponent<ParticleSystem>();
				paper.deathParticles.AddComponent<ParticleSystemRenderer>().material = new Material { name = "DeathParticle" };
				paper.deathParticles.transform.SetParent(transform);
				paper.deathParticles.SetActive(false);
			}
			var statsLayer = new GameObject("StatsLayer");
			statsLayer.transform.SetParent(transform);
			StatsLayer = statsLayer.AddComponent<RenderStatsLayer>();
			AttachBehaviours();
			foreach (CardAppearanceBehaviour.Appearance appearance in info.appearanceBehaviour)
			{
				Type type = CardAppearanceBehaviourManager.AllAppearances.Find(a => a.Id == appearance)?.AppearanceBehaviour;
				if (type != null)
					((CardAppearanceBehaviour)gameObject.AddComponent(type)).ApplyAppearance();
			}
			if (info.animatedPortrait != null)
			{
				GameObject portrait = Instantiate(info.animatedPortrait, transform);
				foreach (GiantAnimatedPortrait giant in portrait.GetComponentsInChildren<GiantAnimatedPortrait>(true))
				{
					giant.Card = this;
					StatsLayer = giant.AddStatsLayerComponent(statsLayer);
				}
			}
		}
	}

	public class CardSlot : ManagedBehaviour
	{
		public PlayableCard Card { get; internal set; }
		public int Index { get; internal set; }
		public bool IsPlayerSlot { get; internal set; }
		public CardSlot opposingSlot;
	}

	public class BoardManager : Singleton<BoardManager>
	{
		readonly List<CardSlot> playerSlots = new List<CardSlot>();
		readonly List<CardSlot> opponentSlots = new List<CardSlot>();

		public CardSlot PlayerPick { get; set; }
		public CardSlot LastSelectedSlot { get; private set; }

		protected void Awake()
		{
			for (int i = 0; i < 4; i++)
			{
				playerSlots.Add(MakeSlot("PlayerSlot" + i, i, true));
				opponentSlots.Add(MakeSlot("OpponentSlot" + i, i, false));
				playerSlots[i].opposingSlot = opponentSlots[i];
				opponentSlots[i].opposingSlot = playerSlots[i];
			}
		}

		CardSlot MakeSlot(string slotName, int index, bool player)
		{
			var obj = new GameObject(slotName);
			obj.transform.SetParent(transform);
			obj.transform.localPosition = new Vector3(index * 1.5f, 0f, player ? -1.5f : 1.5f);
			CardSlot slot = obj.AddComponent<CardSlot>();
			slot.Index = index;
			slot.IsPlayerSlot = player;
			return slot;
		}

		public List<CardSlot> PlayerSlotsCopy => new List<CardSlot>(playerSlots);
		public List<CardSlot> OpponentSlotsCopy => new List<CardSlot>(opponentSlots);
		public List<CardSlot> AllSlotsCopy => playerSlots.Concat(opponentSlots).ToList();

		public List<CardSlot> GetSlots(bool getPlayerSlots) => getPlayerSlots ? PlayerSlotsCopy : OpponentSlotsCopy;

		public CardSlot GetAdjacent(CardSlot slot, bool adjacentOnLeft)
		{
			List<CardSlot> row = slot.IsPlayerSlot ? playerSlots : opponentSlots;
			int index = slot.Index + (adjacentOnLeft ? -1 : 1);
			return index >= 0 && index < row.Count ? row[index] : null;
		}

		public List<CardSlot> GetAdjacentSlots(CardSlot slot) =>
			new[] { GetAdjacent(slot, true), GetAdjacent(slot, false) }.Where(s => s != null).ToList();

		public List<PlayableCard> CardsOnBoard => AllSlotsCopy.Where(s => s.Card != null).Select(s => s.Card).ToList();

		/// <summary>Every trigger receiver in play: the cards on the board and the battle's sequencer.</summary>
		public List<TriggerReceiver> AllReceivers()
		{
			var receivers = CardsOnBoard.SelectMany(c => c.GetComponents<TriggerReceiver>()).ToList();
			if (TurnManager.Instance.SpecialSequencer)
				receivers.Add(TurnManager.Instance.SpecialSequencer);
			return receivers;
		}

		public static PlayableCard CreateCard(CardInfo info)
		{
			PlayableCard card = new GameObject(info.name).AddComponent<PlayableCard>();
			card.Build(info);
			return card;
		}

		public IEnumerator CreateCardInSlot(CardInfo info, CardSlot slot, float transitionLength = 0.1f, bool resolveTriggers = true)
		{
			PlayableCard card = CreateCard(info);
			yield return TransitionToSlot(card, slot);
			if (resolveTriggers)
				yield return card.Trigger(r => r.RespondsToResolveOnBoard(), r => r.OnResolveOnBoard());
		}

		public IEnumerator AssignCardToSlot(PlayableCard card, CardSlot slot)
		{
			if (card.slot != null && card.slot.Card == card)
				card.slot.Card = null;
			yield return TransitionToSlot(card, slot);
		}

		IEnumerator TransitionToSlot(PlayableCard card, CardSlot slot)
		{
			slot.Card = card;
			card.slot = slot;
			card.OpponentCard = !slot.IsPlayerSlot;
			card.transform.SetParent(slot.transform);
			yield return new WaitForSeconds(0.1f);
		}

		/// <summary>The player plays a card from the hand into a slot.</summary>
		public IEnumerator ResolveCardOnBoard(PlayableCard card, CardSlot slot)
		{
			PlayerHand.Instance.CardsInHand.Remove(card);
			yield return TransitionToSlot(card, slot);
			yield return card.Trigger(r => r.RespondsToResolveOnBoard(), r => r.OnResolveOnBoard());
			yield return card.Trigger(r => r.RespondsToPlayFromHand(), r => r.OnPlayFromHand());
		}

		/// <summary>The player picks a slot; the stand-in takes the pick set in PlayerPick when it is one of the valid slots.</summary>
		public IEnumerator ChooseSlot(List<CardSlot> validSlots, bool canCancel)
		{
			LastSelectedSlot = validSlots.Contains(PlayerPick) ? PlayerPick : null;
			yield break;
		}
	}

	public class PlayerHand : Singleton<PlayerHand>
	{
		public List<PlayableCard> CardsInHand { get; } = new List<PlayableCard>();
	}

	public class ResourcesManager : Singleton<ResourcesManager>
	{
		public int PlayerBones { get; set; }
	}

	public class CardSpawner : Singleton<CardSpawner>
	{
		public IEnumerator SpawnCardToHand(CardInfo info, float onDrawnTriggerDelay = 0f) => SpawnCardToHand(info, new List<CardModificationInfo>(), onDrawnTriggerDelay, null);

		public IEnumerator SpawnCardToHand(CardInfo info, List<CardModificationInfo> temporaryMods, float onDrawnTriggerDelay, Action<PlayableCard> cardSpawnedCallback)
		{
			PlayableCard card = BoardManager.CreateCard(info);
			foreach (CardModificationInfo mod in temporaryMods)
				card.AddTemporaryMod(mod);
			PlayerHand.Instance.CardsInHand.Add(card);
			Debug.Log(info.displayedName + " goes to the hand");
			cardSpawnedCallback?.Invoke(card);
			yield return new WaitForSeconds(onDrawnTriggerDelay);
			yield return card.Trigger(r => r.RespondsToDrawn(), r => r.OnDrawn());
		}
	}

	public class LifeManager : Singleton<LifeManager>
	{
		public int PlayerDamage { get; private set; }
		public int OpponentDamage { get; private set; }
		public int Balance => OpponentDamage - PlayerDamage;

		public IEnumerator ShowDamageSequence(int damage, int numWeights, bool toPlayer, float waitAfter = 0.125f, GameObject alternateWeightPrefab = null, float waitBeforeCalcDamage = 0f, bool changeView = true)
		{
			AddDamage(damage, toPlayer);
			Debug.Log($"{damage} damage to the {(toPlayer ? "player" : "opponent")}, balance {Balance}");
			yield return new WaitForSeconds(waitAfter);
		}

		internal void AddDamage(int damage, bool toPlayer)
		{
			if (toPlayer)
				PlayerDamage += damage;
			else
				OpponentDamage += damage;
		}
	}

	public class CardDrawPiles : Singleton<CardDrawPiles>
	{
		/// <summary>The draw pile is empty: the player starves and takes 1 damage.</summary>
		public IEnumerator ExhaustedSequence()
		{
			yield return TextDisplayer.Instance.ShowUntilInput("Your draw pile is empty. You starve.");
			yield return LifeManager.Instance.ShowDamageSequence(1, 1, true);
		}
	}
}
