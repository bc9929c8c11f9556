/*
 * When the card resolves on the board, fills every empty slot on its owner's side with a new
 * Terra_WoF card and skips occupied slots.
 */
using DiskCardGame;
using System.Collections;
using System.Collections.Generic;

namespace Terrariascryption;

public class WallAbility : AbilityBehaviour
{
    public static Ability ability;
    public override Ability Ability => ability;
    public override bool RespondsToResolveOnBoard()
    {
        return true;
    }
    public override IEnumerator OnResolveOnBoard()
    {
        // Passing !OpponentCard selects the owner's own side. A player card passes true and gets
        // the player's slots.
        List<CardSlot> sameSideSlots = Singleton<BoardManager>.Instance.GetSlots(!base.Card.OpponentCard);
        Singleton<ViewManager>.Instance.SwitchToView(View.Board, false, false);
        yield return base.PreSuccessfulTriggerSequence();
        foreach (CardSlot slot in sameSideSlots)
        {
            // Each slot is checked at the moment the loop reaches it, so only slots that are empty
            // then receive a Terra_WoF.
            if (slot.Card == null)
            {
                yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Terra_WoF"), slot, 0.15f, false);
            }
        }
        yield return base.LearnAbility(0.5f);
        yield break;
    }
}
