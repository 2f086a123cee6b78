namespace AsyncSocket {
    /// <summary>
    /// The buffer stream of 013's Shared.LinkedListStream, whose source file is compiled into this
    /// assembly (see AsyncSocket.csproj), under the name this part's callers use.
    /// </summary>
    public class LinkedListStream : Shared.LinkedListStream {
    }
}
