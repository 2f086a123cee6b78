namespace TurboVUi
{
    /// <summary>
    /// Marks a message that changes the gateway's configuration.
    /// </summary>
    public interface AdminBaseMessage
    {
    }

    /// <summary>
    /// Marks a message that may pass before the login has completed.
    /// </summary>
    public interface IgnoreLoginBaseMessage
    {
    }

    /// <summary>
    /// Marks a message that a client in audio-only mode still exchanges.
    /// </summary>
    public interface AudioOnlyClientModeMessage
    {
    }
}
