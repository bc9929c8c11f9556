/*
 * Builds the Guide's animated talking face from an asset bundle prefab and registers the Guide's
 * dialogue events; GuideTalking then points each card moment at those event ids. Init wires a
 * CharacterFace to child objects found by path and supplies one neutral emotion from prefab
 * sprites and loaded textures. It also moves the whole face onto the offscreen card layers. Each
 * event is generated from a main line and a list of one-line alternatives, all built from strings
 * through CustomLine's implicit conversion. Init has to run before a GuideTalking card speaks,
 * since every id GuideTalking returns is one that Init generates.
 */
using DiskCardGame;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TalkingCardUtility;

namespace Terrariascryption;

/// <summary>
/// Same setup as TalkingDryad but for the Guide portrait and Guide dialogue ids. Any change to the
/// face layout or layers has to be made in both classes.
/// </summary>
internal static class TalkingGuide
{
    /// <summary>
    /// Set by Init to the prefab loaded from Plugin.MoonlordBundle, so the bundle must already be
    /// loaded when Init is called.
    /// </summary>
    public static GameObject Face;
    public static void Init()
    {
        Face = Plugin.MoonlordBundle.LoadAsset<GameObject>("GuideAnimatedPortrait");
        var characterFace = Face.AddComponent<CharacterFace>();
        // Every Find follows a fixed path: Anim, Anim/Body, Anim/Body/Eyes and Anim/Body/Mouth. If
        // the prefab lacks one of them, Find returns null and the next call on it throws.
        characterFace.anim = Face.transform.Find("Anim").GetComponent<Animator>();
        characterFace.eyes = Face.transform.Find("Anim").Find("Body").Find("Eyes").gameObject.AddComponent<CharacterEyes>();
        characterFace.mouth = Face.transform.Find("Anim").Find("Body").Find("Mouth").gameObject.AddComponent<CharacterMouth>();
        characterFace.face = Face.transform.Find("Anim").Find("Body").GetComponent<SpriteRenderer>();
        // Only a Neutral entry is defined, so the face has sprites for no other emotion.
        characterFace.emotionSprites = new List<CharacterFace.EmotionSprites>
        {
            new CharacterFace.EmotionSprites
            {
                // Open eyes, closed mouth and the face come from the prefab's current sprites. The
                // closed-eyes, open-mouth and eye-emission sprites are loaded textures with a
                // bottom-centre pivot of (0.5, 0).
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
        // blinkRate is set on the CharacterEyes component added above, so this step must come
        // after that component exists.
        characterFace.eyes.blinkRate = 1.5f;
        int layer = LayerMask.NameToLayer("CardOffscreen");
        // GetComponentsInChildren includes Face's own transform, so the root is already covered
        // before the separate assignment below.
        foreach (Transform child in Face.GetComponentsInChildren<Transform>())
        {
            child.gameObject.layer = layer;
        }
        Face.layer = layer;
        
        // This runs after the layer loop, which first puts the emission object on CardOffscreen;
        // this step then moves it to CardOffscreenEmission. A prefab without an Emission child
        // leaves emissionRenderer null and skips the layer change.
        characterFace.eyes.emissionRenderer = characterFace.eyes.transform.Find("Emission")?.GetComponent<SpriteRenderer>();
        if (characterFace.eyes.emissionRenderer != null)
        {
            characterFace.eyes.emissionRenderer.gameObject.layer = LayerMask.NameToLayer("CardOffscreenEmission");
        }
        
        // Each id below gets one main line and a list of alternatives. Every alternative is a
        // one-line list, and each string becomes a CustomLine through the implicit conversion.
        var GuideDrawn = new List<CustomLine> { "Fortunate draw." };
        var GuideDrawnAlt = new List<List<CustomLine>> { new List<CustomLine> { "Fortunate draw." }, new List<CustomLine> { "Nice Deck." }, new List<CustomLine> { "Iam here to help You!" }, new List<CustomLine> { "Lucky." }, new List<CustomLine> { "Don't die" }, new List<CustomLine> { "not the worst draw." } }; 
        // This id must equal the one GuideTalking returns for the drawn moment, "GuideDrawn".
        DialogueEventGenerator.GenerateEvent("GuideDrawn", GuideDrawn, GuideDrawnAlt);

        var GuidePlayed = new List<CustomLine> { "Here we go." };
        var GuidePlayedAlt = new List<List<CustomLine>> { new List<CustomLine> { "Good Choice!" }, new List<CustomLine> { "Iam a Guide afterall." }, new List<CustomLine> { "Are you sure about this?" }, new List<CustomLine> { "OK..."}, new List<CustomLine> { "Fine."}, new List<CustomLine> { "Its a Good Choice." }, new List<CustomLine> { "Total misplay." }, new List<CustomLine> { "Keep me alive."}, new List<CustomLine> { "Yep."}, new List<CustomLine> { "...sure."} }; 
        // GuidePlayed serves two moments in GuideTalking: playing from hand and the drawn
        // fallback.
        DialogueEventGenerator.GenerateEvent("GuidePlayed", GuidePlayed, GuidePlayedAlt);

        var GuideSacrificed = new List<CustomLine> { "I Hope this is right!" };
        var GuideSacrificedAlt = new List<List<CustomLine>> { new List<CustomLine> { "You think this works?" }, new List<CustomLine> { "Sure I guess?" }, new List<CustomLine> { "Oh!"} }; 
        DialogueEventGenerator.GenerateEvent("GuideSacrificed", GuideSacrificed, GuideSacrificedAlt);
        
        var GuideSelectableGood = new List<CustomLine> { "Choose Who you want." };
        var GuideSelectableGoodAlt = new List<List<CustomLine>> { new List<CustomLine> { "Choose Who you want." }, new List<CustomLine> { "It's me." }}; 
        DialogueEventGenerator.GenerateEvent("GuideSelectableGood", GuideSelectableGood, GuideSelectableGoodAlt);
        
        var GuideSelectableBad = new List<CustomLine> { "Hmm..." };
        var GuideSelectableBadAlt = new List<List<CustomLine>> { new List<CustomLine> { "Hmm..." }, new List<CustomLine> { "Sacrifice me if you need to." }, new List<CustomLine> { "If you need to...."}, new List<CustomLine> { "I will still guide you!"}}; 
        // GuideTalking returns this id both for negative selection and for selection for card
        // removal.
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
        // Returned by GuideTalking when the card is chosen for a card merge.
        DialogueEventGenerator.GenerateEvent("GuideGivenSigil", GuideGivenSigil, GuideGivenSigilAlt); 
        
        var GuideTrial = new List<CustomLine> { "Good luck." };
        var GuideTrialAlt = new List<List<CustomLine>> { new List<CustomLine> { "Good luck..." }, new List<CustomLine> { "Good luck!" }, new List<CustomLine> { "Fingers crossed" }};
        // Used for the deck trial selection moment.
        DialogueEventGenerator.GenerateEvent("GuideTrial", GuideTrial, GuideTrialAlt); 
    }
}



/// <summary>
/// Maps each card moment to a dialogue id registered in TalkingGuide.Init.
/// </summary>
public class GuideTalking : PaperTalkingCard
{
    /// <summary>
    /// Each override returns an id generated in TalkingGuide.Init. A name spelled differently here
    /// would match no event created there.
    /// </summary>
    public override string OnDrawnDialogueId => "GuideDrawn";
    public override string OnAttackedDialogueId => "GuideHurt";
    public override string OnSacrificedDialogueId => "GuideSacrificed";
    public override string OnBecomeSelectableNegativeDialogueId => "GuideSelectableBad";
    public override string OnBecomeSelectablePositiveDialogueId => "GuideSelectableGood";
    public override string OnPlayFromHandDialogueId => "GuidePlayed";
    /// <summary>
    /// The drawn fallback reuses the played-from-hand event rather than having its own.
    /// </summary>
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
    /// <summary>
    /// These lines use Bonelord as the speaker type, while CustomLine's implicit conversion tags
    /// each line as Speaker.Single.
    /// </summary>
    public override DialogueEvent.Speaker SpeakerType => DialogueEvent.Speaker.Bonelord;
    public override IEnumerator OnShownForCardSelect(bool forPositiveEffect)
    {
        // Waits until the end of the current frame, then runs the base sequence, then ends.
        yield return new WaitForEndOfFrame();
        yield return base.OnShownForCardSelect(forPositiveEffect);
        yield break;
    }
}
