/*
 * Puts a random card into the hand when this card resolves on the board. The pool is chosen when
 * the card is drawn. Terra_Chest and Terra_Mimic draw from unlocked GBCPack Nature cards plus
 * three mimic cards, with every Terra_Chest removed. Any other card draws from unlocked ChoiceNode
 * Nature cards.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using UnityEngine;

namespace Terrariascryption
{
    public class RandomRare : AbilityBehaviour
    {
        public List<CardInfo> rares = new List<CardInfo>();

        public static Ability ability;

        public override Ability Ability
        {
            get
            {
                return ability;
            }
        }

        public override IEnumerator OnDrawn()
        {
            if (base.Card.Info.name == "Terra_Chest" || base.Card.Info.name == "Terra_Mimic")
            {
                // The pool is chosen when the card is drawn; OnResolveOnBoard chooses it for a card
                // that was never drawn.
                this.rares = CardLoader.GetUnlockedCards(CardMetaCategory.GBCPack, CardTemple.Nature);
                // The three mimic cards are added after the unlocked list is fetched, so they are
                // always in the chest pool.
                this.rares.Add(CardLoader.GetCardByName("Terra_Mimic"));
                this.rares.Add(CardLoader.GetCardByName("Terra_CoMimic"));
                this.rares.Add(CardLoader.GetCardByName("Terra_CrMimic"));
                // Every Terra_Chest entry is stripped out, so a chest can never produce another
                // chest.
                this.rares.RemoveAll(x => x.name == "Terra_Chest");
            }
            else
            {
                this.rares = CardLoader.GetUnlockedCards(CardMetaCategory.ChoiceNode, CardTemple.Nature);
            }
            yield break;
        }

        public override bool RespondsToDrawn()
        {
            return true;
        }

        public override IEnumerator OnResolveOnBoard()
        {
            // An empty pool means the card was never drawn, so the pool is built here before a
            // card is picked.
            if (this.rares.Count == 0)
                yield return this.OnDrawn();
            System.Random random = new System.Random();
            // Next(n) returns an index from 0 to n - 1. With a pool of 12 cards, any of the 12
            // entries can be picked.
            CardInfo randomcard = rares[random.Next(this.rares.Count)];
            yield return base.PreSuccessfulTriggerSequence();
            yield return new WaitForSeconds(0.3f);
            Singleton<ViewManager>.Instance.SwitchToView(View.Default, false);
            yield return CardSpawner.Instance.SpawnCardToHand(randomcard, 0.25f);
            yield return base.LearnAbility(0.5f);
            yield break;
        }

        public override bool RespondsToResolveOnBoard()
        {
            return true;
        }
    }
}
