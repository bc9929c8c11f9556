/*
 * Builds a single-speaker DialogueEvent from plain custom lines. The main lines become one line
 * set, and each inner list of repeat lines becomes its own line set. The event is added to the
 * game's dialogue data when that data exists, and returned either way.
 */
using System.Collections.Generic;
using DiskCardGame;

namespace TalkingCardUtility
{
    public static class DialogueEventGenerator
    {
        public static DialogueEvent GenerateEvent(string name, List<CustomLine> mainLines, List<List<CustomLine>> repeatLines, DialogueEvent.MaxRepeatsBehaviour afterMaxRepeats = DialogueEvent.MaxRepeatsBehaviour.Loop)
        {
            DialogueEvent dialogueEvent = new DialogueEvent();
            // One speaker list is shared by every line conversion, and the event stores its own
            // copy of it.
            List<DialogueEvent.Speaker> speakers = new List<DialogueEvent.Speaker> { DialogueEvent.Speaker.Single };
            dialogueEvent.id = name;
            dialogueEvent.mainLines = new DialogueEvent.LineSet(mainLines.ConvertAll<DialogueEvent.Line>((CustomLine x) => x.ToLine(speakers)));
            // Each inner list becomes one repeat set. For example, three inner lists produce three
            // repeat sets.
            dialogueEvent.repeatLines = repeatLines.ConvertAll<DialogueEvent.LineSet>((List<CustomLine> x) => new DialogueEvent.LineSet(x.ConvertAll<DialogueEvent.Line>((CustomLine x2) => x2.ToLine(speakers))));
            dialogueEvent.maxRepeatsBehaviour = afterMaxRepeats;
            dialogueEvent.speakers = new List<DialogueEvent.Speaker>(speakers);
            // If the dialogue data or its event list is null, nothing is registered, but the event
            // is still returned to the caller.
            DialogueDataUtil.Data?.events?.Add(dialogueEvent);
            return dialogueEvent;
        }
    }
}
