using System;
using System.Collections.Generic;
using DispatchCore.UserManager;
using TurboVUi;

namespace TMSBackend
{
    public enum TextMessageStatus
    {
        Sent,
        Received
    }

    public interface ITextMessage
    {
        string Text { get; }
        User To { get; }
        User From { get; }
        DateTime CreationTimestamp { get; }
        DateTime SentTimestamp { get; }
    }

    /// <summary>
    /// A text between the console and a subscriber. subscriberList is the console's subscriber
    /// list the users belong to; isNew marks a text the operator has not seen yet.
    /// </summary>
    public class TextMessageImpl : ITextMessage
    {
        public TextMessageImpl(DispatchSubscriberList subscriberList, string text, User to, User from, bool isNew)
        {
            Text = text;
            To = to;
            From = from;
            IsNew = isNew;
            CreationTimestamp = SentTimestamp = DateTime.UtcNow;
        }

        public string Text { get; private set; }
        public User To { get; private set; }
        public User From { get; private set; }
        public bool IsNew { get; private set; }
        public DateTime CreationTimestamp { get; set; }
        public DateTime SentTimestamp { get; set; }
    }

    public class TextMessageWithStatus
    {
        public TextMessageWithStatus(ITextMessage message, TextMessageStatus status)
        {
            Message = message;
            Status = status;
        }

        public ITextMessage Message { get; private set; }
        public TextMessageStatus Status { get; private set; }
    }

    /// <summary>
    /// The console's texts in the order they were added; adding a message again updates its
    /// status in place.
    /// </summary>
    public class TMSHistory
    {
        private readonly List<TextMessageWithStatus> messages = new List<TextMessageWithStatus>();

        public void AddOrUpdate(TextMessageWithStatus[] texts)
        {
            lock (messages)
            {
                foreach (TextMessageWithStatus text in texts)
                {
                    int index = messages.FindIndex(m => m.Message == text.Message);
                    if (index >= 0) messages[index] = text;
                    else messages.Add(text);
                }
            }
        }

        public TextMessageWithStatus[] GetMessages()
        {
            lock (messages)
            {
                return messages.ToArray();
            }
        }
    }
}
