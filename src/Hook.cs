using DiskCardGame;

namespace Terrariascryption;

public class Hook : AbilityBehaviour
{
    /// <summary>
    /// The PassiveAttackBuffs patch acts on this sigil; the behaviour itself adds no logic.
    /// </summary>
    public static Ability ability;
    public override Ability Ability => ability;
}
