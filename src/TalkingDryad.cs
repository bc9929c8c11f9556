/*
 * Builds the Dryad's animated talking portrait from a prefab in Plugin.MoonlordBundle. It attaches
 * and wires the face, eye and mouth components, supplies a single neutral emotion and moves every
 * part onto off-screen card layers. It also registers the Dryad's dialogue events. DryadTalking
 * then maps card events to those event ids by the exact same strings, so a renamed event must be
 * renamed in both places. The bundle must be loaded before Init runs.
 */
using DiskCardGame;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TalkingCardUtility;

namespace Terrariascryption;

internal static class TalkingDryad
{
    public static GameObject Face;
    public static void Init()
    {
        Face = Plugin.MoonlordBundle.LoadAsset<GameObject>("DryadAnimatedPortrait");
        var characterFace = Face.AddComponent<CharacterFace>();
        // The prefab must contain the hierarchy Anim/Body/Eyes and Anim/Body/Mouth. The eye and
        // mouth behaviours are added at load time, but the Animator already exists on the prefab.
        characterFace.anim = Face.transform.Find("Anim").GetComponent<Animator>();
        characterFace.eyes = Face.transform.Find("Anim").Find("Body").Find("Eyes").gameObject.AddComponent<CharacterEyes>();
        characterFace.mouth = Face.transform.Find("Anim").Find("Body").Find("Mouth").gameObject.AddComponent<CharacterMouth>();
        characterFace.face = Face.transform.Find("Anim").Find("Body").GetComponent<SpriteRenderer>();
        // The neutral emotion is the only one defined. The face, open eyes and closed mouth reuse
        // the sprites already on the prefab. The closed eyes, eye emission and open mouth come
        // from textures with a bottom-centre pivot of (0.5, 0).
        characterFace.emotionSprites = new List<CharacterFace.EmotionSprites>
        {
            new CharacterFace.EmotionSprites
            {
                emotion = Emotion.Neutral,
                face = characterFace.face.sprite,
                eyesOpen = characterFace.eyes.GetComponent<SpriteRenderer>().sprite,
                mouthClosed = characterFace.mouth.GetComponent<SpriteRenderer>().sprite,
                eyesClosed = Tools.LoadTexture("Dryad_Eyes_closed").ConvertTexToSprite(new Vector2(0.5f, 0f)), 
                eyesOpenEmission = Tools.LoadTexture("Dryad_Eyes_Emission").ConvertTexToSprite(new Vector2(0.5f, 0f)),
                mouthOpen = Tools.LoadTexture("Dryad_Mouth_open").ConvertTexToSprite(new Vector2(0.5f, 0f)),
            }
        };
        // The voice uses the female1_voice sound, pitched down to 0.7.
        characterFace.voiceSoundId = "female1_voice";
        characterFace.voiceSoundPitch = 0.7f;
        characterFace.eyes.blinkRate = 1.5f;
        int layer = LayerMask.NameToLayer("CardOffscreen");
        // GetComponentsInChildren also returns the root's own transform, so every object in the
        // prefab moves to the CardOffscreen layer.
        foreach (Transform child in Face.GetComponentsInChildren<Transform>())
        {
            child.gameObject.layer = layer;
        }
        Face.layer = layer;
        
        // The Emission child is optional. Without it the renderer stays null and the emission
        // layer change is skipped.
        characterFace.eyes.emissionRenderer = characterFace.eyes.transform.Find("Emission")?.GetComponent<SpriteRenderer>();
        if (characterFace.eyes.emissionRenderer != null)
        {
            characterFace.eyes.emissionRenderer.gameObject.layer = LayerMask.NameToLayer("CardOffscreenEmission");
        }
        

        // Plain strings convert into CustomLine entries here.
        var DryadDrawn = new List<CustomLine> { "Fortunate draw." };
        var DryadDrawnAlt = new List<List<CustomLine>> { new List<CustomLine> { "Be safe" }, new List<CustomLine> { "Perfect" } }; 
        // The main line plays first, and the repeat sets follow on later triggers. With the
        // default behaviour they loop once the maximum number of repeats is reached.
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
        
        // This main set has two lines, which are spoken one after the other.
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
/// Connects each talking-card event to one of the dialogue ids registered in TalkingDryad.Init.
/// Some ids are reused: the drawn fallback uses the played line, and card removal uses the
/// bad-selection line.
/// </summary>
public class DryadTalking : PaperTalkingCard
{
    public override string OnDrawnDialogueId => "DryadDrawn";
    public override string OnAttackedDialogueId => "DryadHurt";
    public override string OnSacrificedDialogueId => "DryadSacrificed";
    public override string OnBecomeSelectableNegativeDialogueId => "DryadSelectableBad";
    public override string OnBecomeSelectablePositiveDialogueId => "DryadSelectableGood";
    public override string OnPlayFromHandDialogueId => "DryadPlayed";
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
    /// <summary>
    /// The speaker reported here is Bonelord, although the generated events themselves list Single
    /// as their only speaker.
    /// </summary>
    public override DialogueEvent.Speaker SpeakerType => DialogueEvent.Speaker.Bonelord;
    public override IEnumerator OnShownForCardSelect(bool forPositiveEffect)
    {
        // Waits one frame before running the base selection behaviour.
        yield return new WaitForEndOfFrame();
        yield return base.OnShownForCardSelect(forPositiveEffect);
        yield break;
    }
}
