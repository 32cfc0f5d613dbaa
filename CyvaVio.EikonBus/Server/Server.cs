using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using CyvaVio.EikonBus.Messages;
using CyvaVio.EikonBus.Tools;
using CyvaVio.EikonBus.Transport;
using Type = CyvaVio.EikonBus.Transport.Type;

namespace CyvaVio.EikonBus.Server
{
    /// <summary>
    /// Represents an EikonBusServer.
    /// </summary>
    public class Server : IDisposable
    {
        private const int OutstandingPipesPoolSize = 10;
        private const int InBufferSize = 4096;
        private const int OutBufferSize = 4096;

        private readonly ConcurrentDictionary<IAsyncResult, NamedPipeServerStream> outstandingPipes;
        private readonly List<Pipe> unsyncedPipes;
        private readonly ConcurrentDictionary<int, Pipe> pipesByGatewayId;
        private readonly ConcurrentDictionary<string, List<Pipe>> routingTable;
        private readonly List<Pipe> backdoorPipes;

        private readonly object sync, subSync;

        private bool keepAlive;

        private int gatewayIdGenerator;
        private Thread thread;

        /// <summary>
        /// Initializes a new instance of the CyvaVio.EikonBus.Server.Server class with the specified name.
        /// </summary>
        /// <param name="serverName">The name of the server.</param>
        public Server(string  serverName)
        {
            Name = serverName;

            outstandingPipes = new ConcurrentDictionary<IAsyncResult, NamedPipeServerStream>();
            unsyncedPipes = new List<Pipe>();
            pipesByGatewayId = new ConcurrentDictionary<int, Pipe>();
            routingTable = new ConcurrentDictionary<string, List<Pipe>>();
            backdoorPipes = new List<Pipe>();

            keepAlive = true;

            sync = new object();
            subSync = new object();

            IsRunning = false;
        }

        /// <summary>
        /// Gets the name of the server.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets a bool value indicating whether the <see cref="CyvaVio.EikonBus.Server"/> is running.
        /// </summary>
        public bool IsRunning { get; private set; }

        /// <summary>
        /// Starts the server.
        /// </summary>
        public void Start()
        {
            //Ensure keepAlive is true
            keepAlive = true;
            IsRunning = false;

            lock (sync)
            {
                thread = new Thread(Run);
                thread.Start();

                Monitor.Wait(sync);
            }
        }

        /// <summary>
        /// Stops the server.
        /// </summary>
        public void Stop()
        {
            if (IsRunning)
            {
                //Stop Run()
                keepAlive = false;

                lock (sync)
                {
                    Monitor.Pulse(sync);
                }
            }
            //Deactivate pipes
            foreach (var pipe in unsyncedPipes)
            {
                pipe.Stop();
            }

            foreach (var kvp in pipesByGatewayId)
            {
                kvp.Value.Stop();
            }
            
            //Close all the outstanding streams
            foreach(var ns in outstandingPipes)
            {
                ns.Value.Dispose();
            }

            //Clear the collections
            pipesByGatewayId.Clear();
            unsyncedPipes.Clear();
            outstandingPipes.Clear();
            backdoorPipes.Clear();
            routingTable.Clear();
        }

        /// <summary>
        /// Releases the managed resources for this <see cref="CyvaVio.EikonBus.Server"/> object.
        /// </summary>
        public void Dispose()
        {
            Stop();
        }

        private static void OnPipeConnected(IAsyncResult iar)
        {
            var server = (Server)iar.AsyncState;
            
            NamedPipeServerStream pipeServerStream;

            if (server.IsRunning && server.outstandingPipes.TryGetValue(iar, out pipeServerStream) && iar.IsCompleted && server.outstandingPipes.TryRemove(iar, out pipeServerStream))
            {
                //Wrap pipeServerStream
                var connected = false;
                try
                {
                    pipeServerStream.EndWaitForConnection(iar);
                    connected = true;
                }
                catch (ObjectDisposedException)
                {
                }
                catch (IOException)
                {
                }

                if (connected)
                {
                    var pipe = new Pipe(server.Name, pipeServerStream);
                    pipe.MessageReceived += server.OnMessageReceived;
                    pipe.PipeClosed += server.OnPipeClosed;
                    lock (server.subSync)
                    {
                        server.unsyncedPipes.Add(pipe);
                    }
                    pipe.Start(null);

                    //Pulse Run
                    lock (server.sync)
                    {
                        Monitor.Pulse(server.sync);
                    }
                }
                else
                {
                    pipeServerStream.Dispose();
                }
            }
        }

        private void Run()
        {
            lock (sync)
            {
                IsRunning = true;

                var pipeName = string.Format(@"{0}\{1}", GetUserInformation.GetLogonId(), Name);

                while (keepAlive)
                {
                    while(outstandingPipes.Count < OutstandingPipesPoolSize)
                    {
                        //Create the NamedPipeServerStream
                        var pipeServerStream = new NamedPipeServerStream(
                            pipeName,
                            PipeDirection.InOut,
                            NamedPipeServerStream.MaxAllowedServerInstances,
                            PipeTransmissionMode.Byte,
                            PipeOptions.Asynchronous | PipeOptions.CurrentUserOnly,
                            InBufferSize, 
                            OutBufferSize);

                        //Start listening for a pipe connection as an async task.
                        var iar = pipeServerStream.BeginWaitForConnection(OnPipeConnected, this);

                        //Store the outstanding pipeServerStream in a collection for later Disposing.
                        //This will avoid an ObjectDisposedException in the EndWaitForConnection which will occur if the 
                        //pipeServerStream still has an outstanding async accept and we dispose it.
                        outstandingPipes.TryAdd(iar, pipeServerStream);
                    }

                    Monitor.Pulse(sync);
                    Monitor.Wait(sync, 100);
                }

                IsRunning = false;
            }
        }

        private void OnMessageReceived(object sender, Pipe.MessageReceivedEventArgs args)
        {
            switch (args.Call.Content)
            {
                case Content.CcData:
                    if(args.Call.Type == Type.CtRequest)
                    {
                        if (backdoorPipes.Count > 0)
                        {
                            var call = (Call) args.Call.Clone();
                            call.Message = new BackdoorMessage
                                {
                                    ChannelName = args.Call.ChannelName, 
                                    Data = ((DataMessage)args.Call.Message).Data
                                };
                            call.ChannelName = "|*";

                            lock (subSync)
                            {
                                foreach (var p in backdoorPipes)
                                {
                                    p.WriteCall(call);
                                }
                            }
                        }


                        List<Pipe> pipes;
                        if (routingTable.TryGetValue(args.Call.ChannelName, out pipes))
                        {
                            lock (subSync)
                            {
                                foreach(var p in pipes)
                                {
                                    p.WriteCall(args.Call);
                                }
                            }
                        }
                    }
                    else if(args.Call.Type == Type.CtResponse)
                    {
                        Pipe p;
                        if (pipesByGatewayId.TryGetValue(args.Call.DstGatewayId, out p))
                        {
                            p.WriteCall(args.Call);
                        }
                    }
                    break;
                case Content.CcControl:
                    ProcessControlMessage((Pipe)sender, (ControlMessage) args.Call.Message);
                    break;
            }
        }

        private void OnPipeClosed(object sender, EventArgs args)
        {
            lock (subSync)
            {
                var pipe = (Pipe) sender;
                unsyncedPipes.Remove(pipe);
                backdoorPipes.Remove(pipe);
                foreach(var kvp in routingTable)
                {
                    kvp.Value.Remove(pipe);
                }
                foreach (var kvp in pipesByGatewayId)
                {
                    if (kvp.Value == pipe)
                    {
                        pipesByGatewayId.TryRemove(kvp);
                    }
                }
            }
        }

        private void PostControlMessage(Pipe pipe, ControlMessage message)
        {
            var call = new Call
            {
                ServerName = Name,
                ChannelName = string.Empty,
                Content = Content.CcControl,
                Type = Type.CtRequest,
                DstGatewayId = -1,
                DstEndPointId = -1,
                SrcGatewayId = -1,
                SrcEndPointId = -1,
                CallId = -1,
                Synchronicity = Synchronicity.CsOneWayAsynchronousCall,
                Message = message
            };
            pipe.WriteCall(call);
        }

        private void ProcessControlMessage(Pipe sender, ControlMessage message)
        {
            switch (message.MessageType)
            {
                case ControlMessageType.CmtGetGatewayIdRequest:
                    {
                        var getGwIdResponse = new GetGatewayIdResponse()
                        {
                            GatewayId = Interlocked.Increment(ref gatewayIdGenerator),
                            EventHandle = message.EventHandle
                        };

                        lock (subSync)
                        {
                            unsyncedPipes.Remove(sender);
                        }
                        pipesByGatewayId.TryAdd(getGwIdResponse.GatewayId, sender);
                        

                        PostControlMessage(sender, getGwIdResponse);
                    }
                    break;
                case ControlMessageType.CmtSubscribeGatewayRequest:
                    if (((SubscribeGatewayRequest) message).ChannelName == "|*")
                    {
                        lock (subSync)
                        {
                            backdoorPipes.Add(sender);
                        }
                    }
                    else
                    {
                        var channelList = routingTable.GetOrAdd(((SubscribeGatewayRequest) message).ChannelName,
                                                  s => new List<Pipe>());
                        lock (subSync)
                        {
                            if (!channelList.Contains(sender))
                            {
                                channelList.Add(sender);
                            }
                        }
                    }
                    
                    var subscribeResponse = new SubscribeGatewayResponse{EventHandle = message.EventHandle};
                    PostControlMessage(sender, subscribeResponse);
                    break;
                case ControlMessageType.CmtUnsubscribeGatewayRequest:
                    if (((UnsubscribeGatewayRequest) message).ChannelName == "|*")
                    {
                        lock (subSync)
                        {
                            backdoorPipes.Remove(sender);
                        }
                    }
                    else
                    {
                        List<Pipe> channelList;
                        if(routingTable.TryGetValue(((UnsubscribeGatewayRequest) message).ChannelName, out channelList))
                        {
                            lock (subSync)
                            {
                                channelList.Remove(sender);
                            }
                        }
                    }

                    PostControlMessage(sender, new UnsubscribeGatewayResponse());
                    break;
                case ControlMessageType.CmtGetChannelsListRequest:
                    var getChannelsListResponse = new GetChannelsListResponse();
                    getChannelsListResponse.Channels.AddRange(routingTable.Keys);
                    PostControlMessage(sender, getChannelsListResponse);
                    break;
            }
        }
    }
}
