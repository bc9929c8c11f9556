/*
 * A dialogue line paired with its speaker. A bare string converts to a line spoken by
 * Speaker.Single, and ToLine turns the speaker into its index in the event's speaker list.
 */
using System.Collections.Generic;
using DiskCardGame;

namespace TalkingCardUtility
{
    public struct CustomLine
    {
        public string text;
        public DialogueEvent.Speaker speaker;

        public static implicit operator CustomLine(string text) => new CustomLine { text = text, speaker = DialogueEvent.Speaker.Single };

        /// <summary>
        /// List.IndexOf gives -1 when the speaker is not in the passed list.
        /// </summary>
        public DialogueEvent.Line ToLine(List<DialogueEvent.Speaker> speakers) => new DialogueEvent.Line { text = text, speakerIndex = speakers.IndexOf(speaker) };
    }
}
