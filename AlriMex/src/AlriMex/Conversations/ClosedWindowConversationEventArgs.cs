/*
 * Event data for CWindowConversation.Closed, carrying the closed conversation's id.
 */
using System;

namespace AlriMex.Conversations {
    public class ClosedWindowConversationEventArgs : EventArgs {
        public string ConversationId { get; set; }
    }
}
