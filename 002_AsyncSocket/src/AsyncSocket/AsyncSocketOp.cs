using System;
using System.Net.Sockets;

namespace AsyncSocket {
    /// <summary>
    /// opWasPerformed is set only when an operation was issued; willRaiseEvent carries the Async
    /// call's result.
    /// </summary>
    public delegate void OnAsyncOpActionDel(SocketAsyncEventArgs eventArgs, ref bool willRaiseEvent, ref bool opWasPerformed);
    public delegate void OnAsyncOpActionCompleteDel(SocketAsyncEventArgs eventArgs);
}

namespace AsyncSocket {
    /// <summary>
    /// One repeating socket operation with its own SocketAsyncEventArgs and buffer. Start raises
    /// OnAsyncOpAction, which issues the operation; when it completes, at once or through the
    /// Completed event, OnAsyncOpActionComplete is raised and the action runs again. The loop
    /// ends when the action performs nothing or Stop is called; a Start during a running loop
    /// makes it run the action once more instead of starting a second operation.
    /// </summary>
    public class AsyncSocketOp : IDisposable {
        public event OnAsyncOpActionDel OnAsyncOpAction = null;
        public event OnAsyncOpActionCompleteDel OnAsyncOpActionComplete = null;

        public int BufferSize { get; private set; }
        public string DebugStr { get; set; }

        SocketAsyncEventArgs eventArgs;
        object sync = new object();
        bool running = false;
        bool pending = false;
        bool stopped = false;

        public AsyncSocketOp(int bufferSize) {
            BufferSize = bufferSize;
            eventArgs = new SocketAsyncEventArgs();
            eventArgs.SetBuffer(new byte[bufferSize], 0, bufferSize);
            eventArgs.Completed += eventArgs_Completed;
        }

        public void Start() {
            lock (sync) {
                stopped = false;
                if (running) {
                    pending = true;
                    return;
                }
                running = true;
            }
            Run();
        }

        public void Stop() {
            lock (sync) {
                stopped = true;
            }
        }

        public void Dispose() {
            Stop();
            eventArgs.Completed -= eventArgs_Completed;
            eventArgs.Dispose();
        }

        void Run() {
            while (true) {
                bool willRaiseEvent = false;
                bool opWasPerformed = false;

                lock (sync) {
                    if (stopped) {
                        running = false;
                        return;
                    }
                    pending = false;
                }

                OnAsyncOpActionDel action = OnAsyncOpAction;
                if (action != null) {
                    action(eventArgs, ref willRaiseEvent, ref opWasPerformed);
                }

                if (opWasPerformed) {
                    if (willRaiseEvent) {
                        // eventArgs_Completed carries on.
                        return;
                    }
                    Complete();
                }
                else {
                    lock (sync) {
                        if (!pending) {
                            running = false;
                            return;
                        }
                    }
                }
            }
        }

        void eventArgs_Completed(object sender, SocketAsyncEventArgs e) {
            Complete();
            Run();
        }

        void Complete() {
            OnAsyncOpActionCompleteDel complete = OnAsyncOpActionComplete;
            if (complete != null) {
                complete(eventArgs);
            }
        }
    }
}
