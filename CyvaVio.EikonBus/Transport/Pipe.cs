using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using CyvaVio.EikonBus.Tools;

namespace CyvaVio.EikonBus.Transport
{
    /// <summary>
    /// One end of a bus connection: a named pipe in byte mode carrying each <see cref="Call"/> after its int32 byte length.
    /// </summary>
    internal class Pipe
    {
        private const int ConnectTimeoutMs = 1000;

        private readonly object writeLock;
        private PipeStream stream;
        private int running;

        /// <summary>
        /// Initializes the client end of the pipe of the server with the specified name.
        /// </summary>
        public Pipe(string name)
        {
            Name = name;
            writeLock = new object();
        }

        /// <summary>
        /// Initializes the server end of a pipe that a client has connected to.
        /// </summary>
        public Pipe(string name, NamedPipeServerStream pipeServerStream) : this(name)
        {
            stream = pipeServerStream;
        }

        public event EventHandler<MessageReceivedEventArgs> MessageReceived;
        public event EventHandler<PipeClosedEventArgs> PipeClosed;
        public event EventHandler<UnhandledExceptionEventArgs> UnhandledException;

        /// <summary>
        /// Gets the name of the server.
        /// </summary>
        public string Name { get; private set; }

        public bool IsRunning
        {
            get { return running == 1; }
        }

        public bool Connected
        {
            get
            {
                var s = stream;
                return s != null && s.IsConnected;
            }
        }

        /// <summary>
        /// Connects a client end to its server if needed, starts reading calls, then calls onConnected.
        /// </summary>
        public void Start(Action onConnected)
        {
            if (!Connected)
            {
                var pipeName = string.Format(@"{0}\{1}", GetUserInformation.GetLogonId(), Name);
                var clientStream = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut, PipeOptions.CurrentUserOnly);
                try
                {
                    clientStream.Connect(ConnectTimeoutMs);
                }
                catch (TimeoutException)
                {
                    clientStream.Dispose();
                    return;
                }
                stream = clientStream;
            }

            running = 1;
            var readStream = stream;
            new Thread(() => Read(readStream)) { IsBackground = true, Name = "EikonBus pipe " + Name }.Start();

            if (onConnected != null)
            {
                onConnected();
            }
        }

        /// <summary>
        /// Closes this end; the peer sees the pipe closed. Does not raise <see cref="PipeClosed"/>.
        /// </summary>
        public void Stop()
        {
            Interlocked.Exchange(ref running, 0);
            var s = stream;
            if (s != null)
            {
                s.Dispose();
            }
        }

        public void WriteCall(Call call)
        {
            var bytes = call.Serialize();
            var buffer = new byte[bytes.Length + 4];
            BinaryPrimitives.WriteInt32LittleEndian(buffer, bytes.Length);
            bytes.CopyTo(buffer, 4);

            lock (writeLock)
            {
                if (!IsRunning)
                {
                    return;
                }
                try
                {
                    stream.Write(buffer, 0, buffer.Length);
                    stream.Flush();
                }
                catch (IOException)
                {
                    // The peer has gone; the reader raises PipeClosed.
                }
                catch (ObjectDisposedException)
                {
                    // Stopped meanwhile.
                }
            }
        }

        private void Read(PipeStream readStream)
        {
            var reason = "Pipe closed by peer";
            try
            {
                var length = new byte[4];
                while (true)
                {
                    readStream.ReadExactly(length, 0, length.Length);
                    var buffer = new byte[BinaryPrimitives.ReadInt32LittleEndian(length)];
                    readStream.ReadExactly(buffer, 0, buffer.Length);

                    var call = new Call();
                    if (call.Deserialize(buffer))
                    {
                        call.ServerName = Name;
                        OnMessageReceived(call);
                    }
                }
            }
            catch (EndOfStreamException)
            {
            }
            catch (IOException e)
            {
                reason = e.Message;
            }
            catch (ObjectDisposedException)
            {
            }

            readStream.Dispose();
            if (readStream == stream && Interlocked.Exchange(ref running, 0) == 1)
            {
                var handler = PipeClosed;
                if (handler != null)
                {
                    handler(this, new PipeClosedEventArgs(reason));
                }
            }
        }

        private void OnMessageReceived(Call call)
        {
            try
            {
                var handler = MessageReceived;
                if (handler != null)
                {
                    handler(this, new MessageReceivedEventArgs(call));
                }
            }
            catch (Exception e)
            {
                var handler = UnhandledException;
                if (handler != null)
                {
                    handler(this, new UnhandledExceptionEventArgs(e));
                }
            }
        }

        /// <summary>
        /// Carries a received <see cref="Call"/>.
        /// </summary>
        public class MessageReceivedEventArgs : EventArgs
        {
            public MessageReceivedEventArgs(Call call)
            {
                Call = call;
            }

            public Call Call { get; private set; }
        }
    }
}
