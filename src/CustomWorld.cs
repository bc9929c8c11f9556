using DiskCardGame;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TalkingCardUtility;



namespace Terrariascryption;



/// <summary>
/// Builds the Dryad's animated face from the asset bundle and registers every dialogue event named
/// by DryadTalking. Init must run before the card talks, since those ids only exist after
/// GenerateEvent.
/// </summary>
internal static class TalkingDryad
{
    public static GameObject Face;
    public static void Init()
    {
        // The prefab must contain Anim/Body with Eyes and Mouth children; each Find below assumes
        // that path and throws if a level is missing.
        Face = Plugin.MoonlordBundle.LoadAsset<GameObject>("DryadAnimatedPortrait");
        var characterFace = Face.AddComponent<CharacterFace>();
        characterFace.anim = Face.transform.Find("Anim").GetComponent<Animator>();
        characterFace.eyes = Face.transform.Find("Anim").Find("Body").Find("Eyes").gameObject.AddComponent<CharacterEyes>();
        characterFace.mouth = Face.transform.Find("Anim").Find("Body").Find("Mouth").gameObject.AddComponent<CharacterMouth>();
        characterFace.face = Face.transform.Find("Anim").Find("Body").GetComponent<SpriteRenderer>();
        characterFace.emotionSprites = new List<CharacterFace.EmotionSprites>
        {
            new CharacterFace.EmotionSprites
            {
                // Only a Neutral entry is given, so this is the only emotion the face has sprites
                // for.
                emotion = Emotion.Neutral,
                face = characterFace.face.sprite,
                eyesOpen = characterFace.eyes.GetComponent<SpriteRenderer>().sprite,
                mouthClosed = characterFace.mouth.GetComponent<SpriteRenderer>().sprite,
                eyesClosed = Tools.LoadTexture("Dryad_Eyes_closed").ConvertTexToSprite(new Vector2(0.5f, 0f)), 
                eyesOpenEmission = Tools.LoadTexture("Dryad_Eyes_Emission").ConvertTexToSprite(new Vector2(0.5f, 0f)),
                mouthOpen = Tools.LoadTexture("Dryad_Mouth_open").ConvertTexToSprite(new Vector2(0.5f, 0f)),
            }
        };
        characterFace.voiceSoundId = "female1_voice";
        characterFace.voiceSoundPitch = 0.7f;
        characterFace.eyes.blinkRate = 1.5f;
        // Every child is moved to the CardOffscreen layer, the parent too, so the whole face
        // renders in the offscreen card pass rather than in the main scene.
        int layer = LayerMask.NameToLayer("CardOffscreen");
        foreach (Transform item in Face.GetComponentsInChildren<Transform>())
        {
            item.gameObject.layer = layer;
        }
        Face.layer = layer;
        
        // The Emission child is optional; the null-conditional leaves emissionRenderer null when
        // the prefab has none, and the layer change below is then skipped.
        characterFace.eyes.emissionRenderer = characterFace.eyes.transform.Find("Emission")?.GetComponent<SpriteRenderer>();
        if (characterFace.eyes.emissionRenderer != null)
        {
            characterFace.eyes.emissionRenderer.gameObject.layer = LayerMask.NameToLayer("CardOffscreenEmission");
        }
        

        // Each event pairs a main line list with alternative lists; the card speaks from these
        // ids, so the string passed to GenerateEvent must match the override in DryadTalking
        // exactly.
        var DryadDrawn = new List<CustomLine> { "Fortunate draw." };
        var DryadDrawnAlt = new List<List<CustomLine>> { new List<CustomLine> { "Be safe" }, new List<CustomLine> { "Perfect" } }; 
        DialogueEventGenerator.GenerateEvent("DryadDrawn", DryadDrawn, DryadDrawnAlt);

        var DryadPlayed = new List<CustomLine> { "Here we go." };
        var DryadPlayedAlt = new List<List<CustomLine>> { new List<CustomLine> { "The sands of time are flowing." }, new List<CustomLine> { "Are you sure about this?" }, new List<CustomLine> { "Fine."}, new List<CustomLine> { "wouldn't have done that."}, new List<CustomLine> { "Keep me alive."}, new List<CustomLine> { "...sure."} }; 
        DialogueEventGenerator.GenerateEvent("DryadPlayed", DryadPlayed, DryadPlayedAlt);

        var DryadSacrificed = new List<CustomLine> { "I Hope you aren't making a Mistake!" };
        var DryadSacrificedAlt = new List<List<CustomLine>> { new List<CustomLine> { "You think this works?" }, new List<CustomLine> { "Oh what a misplay?" }, new List<CustomLine> { "Oh!"} }; 
        DialogueEventGenerator.GenerateEvent("DryadSacrificed", DryadSacrificed, DryadSacrificedAlt);
        
        var DryadSelectableGood = new List<CustomLine> { "Choose Me." };
        var DryadSelectableGoodAlt = new List<List<CustomLine>> { new List<CustomLine> { "Choose Me." }, new List<CustomLine> { "It's me." }}; 
        DialogueEventGenerator.GenerateEvent("DryadSelectableGood", DryadSelectableGood, DryadSelectableGoodAlt);
        
        var DryadSelectableBad = new List<CustomLine> { "Hmm..." };
        var DryadSelectableBadAlt = new List<List<CustomLine>> { new List<CustomLine> { "Hmm..." }, new List<CustomLine> { "Don't Sacrifice me." }, new List<CustomLine> { "If you need to...."}}; 
        DialogueEventGenerator.GenerateEvent("DryadSelectableBad", DryadSelectableBad, DryadSelectableBadAlt);
        
        var DryadHurt  = new List<CustomLine> { "Ow." };
        var DryadHurtAlt = new List<List<CustomLine>> { new List<CustomLine> { "Stop that." }, new List<CustomLine> { "Ow." }, new List<CustomLine> { "Ouch."} }; 
        DialogueEventGenerator.GenerateEvent("DryadHurt", DryadHurt, DryadHurtAlt);
        
        // The main Angler line is two lines spoken in sequence, not alternatives.
        var DryadAngler = new List<CustomLine> { "The Angler...", "how disgusting" };
        var DryadAnglerAlt = new List<List<CustomLine>> { new List<CustomLine> { "The Angler..." }, new List<CustomLine> { "Just defeat him already" }, new List<CustomLine> { "Boss time, eh?" } };
        DialogueEventGenerator.GenerateEvent("DryadAngler", DryadAngler, DryadAnglerAlt);
        
        var DryadGivenSigil = new List<CustomLine> { "What an honor." };
        var DryadGivenSigilAlt = new List<List<CustomLine>> { new List<CustomLine> { "This is great!" }, new List<CustomLine> { "What an honor" } };
        DialogueEventGenerator.GenerateEvent("DryadGivenSigil", DryadGivenSigil, DryadGivenSigilAlt); 
        
        var DryadTrial = new List<CustomLine> { "Good luck." };
        var DryadTrialAlt = new List<List<CustomLine>> { new List<CustomLine> { "Good luck..." }, new List<CustomLine> { "Good luck!" }, new List<CustomLine> { "Fingers crossed" }};
        DialogueEventGenerator.GenerateEvent("DryadTrial", DryadTrial, DryadTrialAlt); 
    }

}



/// <summary>
/// Maps each card moment to a dialogue id registered in TalkingDryad.Init.
/// </summary>
public class DryadTalking : PaperTalkingCard
{
    public override string OnDrawnDialogueId => "DryadDrawn";
    public override string OnAttackedDialogueId => "DryadHurt";
    public override string OnSacrificedDialogueId => "DryadSacrificed";
    public override string OnBecomeSelectableNegativeDialogueId => "DryadSelectableBad";
    public override string OnBecomeSelectablePositiveDialogueId => "DryadSelectableGood";
    public override string OnPlayFromHandDialogueId => "DryadPlayed";
    /// <summary>
    /// The drawn fallback reuses the played line rather than a separate event.
    /// </summary>
    public override string OnDrawnFallbackDialogueId => "DryadPlayed";
    public override string OnSelectedForCardRemoveDialogueId => "DryadSelectableBad";
    public override string OnSelectedForCardMergeDialogueId => "DryadGivenSigil";
    public override string OnSelectedForDeckTrialDialogueId => "DryadTrial";
    /// <summary>
    /// A new dictionary is built on each read; only the AnglerBoss opponent gets the special line.
    /// </summary>
    public override Dictionary<Opponent.Type, string> OnDrawnSpecialOpponentDialogueIds => new Dictionary<Opponent.Type, string>
    {
        { Opponent.Type.AnglerBoss, "DryadAngler" }
    };
    public override DialogueEvent.Speaker SpeakerType => DialogueEvent.Speaker.Bonelord;
    /// <summary>
    /// Waits one frame before the base selection behaviour runs, so the base call starts after the
    /// current frame has rendered.
    /// </summary>
    public override IEnumerator OnShownForCardSelect(bool forPositiveEffect)
    {
        yield return new WaitForEndOfFrame();
        yield return base.OnShownForCardSelect(forPositiveEffect);
        yield break;
    }
}







/// <summary>
/// Same setup as TalkingDryad but for the Guide portrait and Guide dialogue ids. Any change to the
/// face layout or layers has to be made in both classes.
/// </summary>
internal static class TalkingGuide
{
    public static GameObject Face;
    public static void Init()
    {
        Face = Plugin.MoonlordBundle.LoadAsset<GameObject>("GuideAnimatedPortrait");
        var characterFace = Face.AddComponent<CharacterFace>();
        characterFace.anim = Face.transform.Find("Anim").GetComponent<Animator>();
        characterFace.eyes = Face.transform.Find("Anim").Find("Body").Find("Eyes").gameObject.AddComponent<CharacterEyes>();
        characterFace.mouth = Face.transform.Find("Anim").Find("Body").Find("Mouth").gameObject.AddComponent<CharacterMouth>();
        characterFace.face = Face.transform.Find("Anim").Find("Body").GetComponent<SpriteRenderer>();
        characterFace.emotionSprites = new List<CharacterFace.EmotionSprites>
        {
            new CharacterFace.EmotionSprites
            {
                emotion = Emotion.Neutral,
                face = characterFace.face.sprite,
                eyesOpen = characterFace.eyes.GetComponent<SpriteRenderer>().sprite,
                mouthClosed = characterFace.mouth.GetComponent<SpriteRenderer>().sprite,
                eyesClosed = Tools.LoadTexture("Guide_eyes2").ConvertTexToSprite(new Vector2(0.5f, 0f)), 
                eyesOpenEmission = Tools.LoadTexture("Guide_eyes1Emission").ConvertTexToSprite(new Vector2(0.5f, 0f)),
                mouthOpen = Tools.LoadTexture("Guide_mouth2").ConvertTexToSprite(new Vector2(0.5f, 0f)),
            }
        };
        // The Guide uses the same voice and pitch as the Dryad.
        characterFace.voiceSoundId = "female1_voice";
        characterFace.voiceSoundPitch = 0.7f;
        characterFace.eyes.blinkRate = 1.5f;
        int layer = LayerMask.NameToLayer("CardOffscreen");
        foreach (Transform item in Face.GetComponentsInChildren<Transform>())
        {
            item.gameObject.layer = layer;
        }
        Face.layer = layer;
        
        characterFace.eyes.emissionRenderer = characterFace.eyes.transform.Find("Emission")?.GetComponent<SpriteRenderer>();
        if (characterFace.eyes.emissionRenderer != null)
        {
            characterFace.eyes.emissionRenderer.gameObject.layer = LayerMask.NameToLayer("CardOffscreenEmission");
        }
        
        var GuideDrawn = new List<CustomLine> { "Fortunate draw." };
        var GuideDrawnAlt = new List<List<CustomLine>> { new List<CustomLine> { "Fortunate draw." }, new List<CustomLine> { "Nice Deck." }, new List<CustomLine> { "Iam here to help You!" }, new List<CustomLine> { "Lucky." }, new List<CustomLine> { "Don't die" }, new List<CustomLine> { "not the worst draw." } }; 
        DialogueEventGenerator.GenerateEvent("GuideDrawn", GuideDrawn, GuideDrawnAlt);

        var GuidePlayed = new List<CustomLine> { "Here we go." };
        var GuidePlayedAlt = new List<List<CustomLine>> { new List<CustomLine> { "Good Choice!" }, new List<CustomLine> { "Iam a Guide afterall." }, new List<CustomLine> { "Are you sure about this?" }, new List<CustomLine> { "OK..."}, new List<CustomLine> { "Fine."}, new List<CustomLine> { "Its a Good Choice." }, new List<CustomLine> { "Total misplay." }, new List<CustomLine> { "Keep me alive."}, new List<CustomLine> { "Yep."}, new List<CustomLine> { "...sure."} }; 
        DialogueEventGenerator.GenerateEvent("GuidePlayed", GuidePlayed, GuidePlayedAlt);

        var GuideSacrificed = new List<CustomLine> { "I Hope this is right!" };
        var GuideSacrificedAlt = new List<List<CustomLine>> { new List<CustomLine> { "You think this works?" }, new List<CustomLine> { "Sure I guess?" }, new List<CustomLine> { "Oh!"} }; 
        DialogueEventGenerator.GenerateEvent("GuideSacrificed", GuideSacrificed, GuideSacrificedAlt);
        
        var GuideSelectableGood = new List<CustomLine> { "Choose Who you want." };
        var GuideSelectableGoodAlt = new List<List<CustomLine>> { new List<CustomLine> { "Choose Who you want." }, new List<CustomLine> { "It's me." }}; 
        DialogueEventGenerator.GenerateEvent("GuideSelectableGood", GuideSelectableGood, GuideSelectableGoodAlt);
        
        var GuideSelectableBad = new List<CustomLine> { "Hmm..." };
        var GuideSelectableBadAlt = new List<List<CustomLine>> { new List<CustomLine> { "Hmm..." }, new List<CustomLine> { "Sacrifice me if you need to." }, new List<CustomLine> { "If you need to...."}, new List<CustomLine> { "I will still guide you!"}}; 
        DialogueEventGenerator.GenerateEvent("GuideSelectableBad", GuideSelectableBad, GuideSelectableBadAlt);
        
        var GuideHurt  = new List<CustomLine> { "Ow." };
        var GuideHurtAlt = new List<List<CustomLine>> { new List<CustomLine> { "Stop that." }, new List<CustomLine> { "Ow." }, new List<CustomLine> { "Ouch."} }; 
        DialogueEventGenerator.GenerateEvent("GuideHurt", GuideHurt, GuideHurtAlt);
        
        // Spoken in place of the normal drawn line when facing the ProspectorBoss, as mapped in
        // GuideTalking.
        var GuideProspector = new List<CustomLine> { "The Prospector. Watch out for his Pickaxe." };
        var GuideProspectorAlt = new List<List<CustomLine>> { new List<CustomLine> { "The Prospector. Watch out for his Pickaxe." }, new List<CustomLine> { "The Prospector..." }, new List<CustomLine> { "Boss time, eh?" }, new List<CustomLine> { "Kill the Mule for Cards" }, new List<CustomLine> { "the mule's key" } };
        DialogueEventGenerator.GenerateEvent("GuideProspector", GuideProspector, GuideProspectorAlt);
        
        var GuideGivenSigil = new List<CustomLine> { "What an honor." };
        var GuideGivenSigilAlt = new List<List<CustomLine>> { new List<CustomLine> { "This is great!" }, new List<CustomLine> { "What an honor" } };
        DialogueEventGenerator.GenerateEvent("GuideGivenSigil", GuideGivenSigil, GuideGivenSigilAlt); 
        
        var GuideTrial = new List<CustomLine> { "Good luck." };
        var GuideTrialAlt = new List<List<CustomLine>> { new List<CustomLine> { "Good luck..." }, new List<CustomLine> { "Good luck!" }, new List<CustomLine> { "Fingers crossed" }};
        DialogueEventGenerator.GenerateEvent("GuideTrial", GuideTrial, GuideTrialAlt); 
    }
}



/// <summary>
/// Maps each card moment to a dialogue id registered in TalkingGuide.Init.
/// </summary>
public class GuideTalking : PaperTalkingCard
{
    public override string OnDrawnDialogueId => "GuideDrawn";
    public override string OnAttackedDialogueId => "GuideHurt";
    public override string OnSacrificedDialogueId => "GuideSacrificed";
    public override string OnBecomeSelectableNegativeDialogueId => "GuideSelectableBad";
    public override string OnBecomeSelectablePositiveDialogueId => "GuideSelectableGood";
    public override string OnPlayFromHandDialogueId => "GuidePlayed";
    public override string OnDrawnFallbackDialogueId => "GuidePlayed";
    public override string OnSelectedForCardRemoveDialogueId => "GuideSelectableBad";
    public override string OnSelectedForCardMergeDialogueId => "GuideGivenSigil";
    public override string OnSelectedForDeckTrialDialogueId => "GuideTrial";
    /// <summary>
    /// Only ProspectorBoss has a special opponent line for this card.
    /// </summary>
    public override Dictionary<Opponent.Type, string> OnDrawnSpecialOpponentDialogueIds => new Dictionary<Opponent.Type, string>
    {
        { Opponent.Type.ProspectorBoss, "GuideProspector" }
    };
    public override DialogueEvent.Speaker SpeakerType => DialogueEvent.Speaker.Bonelord;
    public override IEnumerator OnShownForCardSelect(bool forPositiveEffect)
    {
        yield return new WaitForEndOfFrame();
        yield return base.OnShownForCardSelect(forPositiveEffect);
        yield break;
    }
}







/// <summary>
/// Sigil that fills every empty slot on its owner's side with a Terra_WoF card when the card
/// bearing it resolves on the board.
/// </summary>
public class WallAbility : AbilityBehaviour
{
    /// <summary>
    /// Assigned from outside this class; Ability reports whatever is stored here, so it must be set
    /// before any card with the sigil is played.
    /// </summary>
    public static Ability ability;
    public override Ability Ability => ability;
    /// <summary>
    /// This always responds, so the fill runs every time a card with this sigil resolves on the
    /// board.
    /// </summary>
    public override bool RespondsToResolveOnBoard()
    {
        return true;
    }
    public override IEnumerator OnResolveOnBoard()
    {
        // GetSlots takes true for the player's side, so negating OpponentCard picks the slots on
        // the owner's side, which is the side the walls fill.
        List<CardSlot> sameSideSlots = Singleton<BoardManager>.Instance.GetSlots(!base.Card.OpponentCard);
        // The board view is switched to before the trigger sequence so the new cards are seen as
        // they appear.
        Singleton<ViewManager>.Instance.SwitchToView(View.Board, false, false);
        yield return base.PreSuccessfulTriggerSequence();
        // Only slots that are empty at the moment of the loop get a wall, so a side with every
        // slot filled gets none, and cards already there are never replaced.
        foreach (CardSlot slot in sameSideSlots)
        {
            if (slot.Card == null)
            {
                // Each wall is created one at a time and waited on, so the slots fill in order
                // with a 0.15 second pause per card.
                yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Terra_WoF"), slot, 0.15f, false);
            }
        }
        // LearnAbility runs even when no slot was empty, after all the walls are placed.
        yield return base.LearnAbility(0.5f);
        yield break;
    }
}
