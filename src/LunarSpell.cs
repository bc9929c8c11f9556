/*
 * Reuses Strafe's movement. After each successful move, it places one of three spell cards, chosen
 * at random, in the slot the card just left.
 */
using System.Collections;
using DiskCardGame;

namespace Terrariascryption;

public class LunarSpell : Strafe
{
    public static Ability ability;
    public override Ability Ability => ability;

    private static readonly string[] spells = { "Terra_LunarCultistFire", "Terra_LunarCultistBolt", "Terra_LunarCultistIce" };

    public override IEnumerator PostSuccessfulMoveSequence(CardSlot oldSlot)
    {
        // Next(3) returns 0, 1 or 2, giving one index per spell name.
        string spell = spells[new System.Random().Next(spells.Length)];
        yield return BoardManager.Instance.CreateCardInSlot(CardLoader.GetCardByName(spell), oldSlot, 0.1f, true);
    }
}
