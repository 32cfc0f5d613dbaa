/*
 * Keeps one Pipe per server name and routes calls between local Channel objects and the gateway
 * behind each pipe. Connect starts the pipe, asks for a gateway id and, once it arrives, replays
 * the recorded subscriptions for that server. Subscriptions live in a map keyed by (server,
 * channel name), and connections in a separate per-server list of channels that acts as a
 * reference count for the pipe. Each request that expects a reply (gateway id, subscribe, channel
 * list, synchronous data) blocks in Monitor.Wait on its own lock object until the receive handler
 * stores the result and pulses that object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Collections.Concurrent;
using CyvaVio.EikonBus.Exceptions;
using CyvaVio.EikonBus.Messages;
using CyvaVio.EikonBus.Transport;
using Type = CyvaVio.EikonBus.Transport.Type;
using UnhandledExceptionEventArgs = CyvaVio.EikonBus.Transport.UnhandledExceptionEventArgs;

namespace CyvaVio.EikonBus.Client
{
    // Class used in EikonBus local client

    internal class LocalGateway : IGateway, IDisposable
    {
        // Custom constructor that create channels list when instantiate

        public LocalGateway()
        {
            getChannelsResult = null;
            // Keyed by a Tuple, which compares by value, so lookups with a freshly built Tuple of
            // the same server and channel names find the stored list.
            channels = new ConcurrentDictionary<Tuple<string, string>, List<Channel>>();
            gatewayIdFromServerName = new ConcurrentDictionary<string, int>();
            pipesFromServerName = new ConcurrentDictionary<string, Pipe>();
            cnxRefCountPerServer = new ConcurrentDictionary<string, List<Channel>>();

            // Each lock object below guards one group of shared state or one wait/pulse pair; the
            // receive handler takes the matching lock before pulsing.
            connectLock = new object();
            idWaitLock = new object();
            subscribeLock = new object();
            subscriptionWaitLock = new object();
            getChannelsLock = new object();
        }

        public void Subscribe(Channel channel)
        {
            var needsSubscribeToServer = false;

            List<Channel> channelslist;
            bool haveTuple;
            lock (subscribeLock)
            {
                haveTuple = false;
                // Finds the subscriber list for this (server, channel name) pair; null means no
                // local channel is subscribed to that pair yet.
                channelslist = channels.Where(s => (s.Key.Item1 == channel.ServerName) && (s.Key.Item2 == channel.ChannelName)).Select(s => s.Value).FirstOrDefault();
                if (channelslist != null)
                {
                    haveTuple = channelslist.Contains(channel);
                }
                else
                {
                    // A server-side subscription is sent only for the first local subscriber of a
                    // pair; later subscribers share it.
                    needsSubscribeToServer = true;
                }

                // Subscribing the same Channel instance twice leaves the list unchanged.
                if (!haveTuple)
                {
                    if (channelslist == null)
                    {
                        channelslist = new List<Channel>();
                        // The new list is stored before the channel is added to it, and a failed
                        // insert throws GatewayException.
                        if (channels.TryAdd(new Tuple<string, string>(channel.ServerName, channel.ChannelName), channelslist) == false)
                        {
                            throw new GatewayException("Add failed in Channels");
                        }
                    }

                    channelslist.Add(channel);
                }
            }

            // Sent after subscribeLock is released, so the wait for the server's reply in
            // SendSubscription does not hold that lock; if the pipe is not connected yet, Connect
            // sends it later.
            if (needsSubscribeToServer)
            {
                SendSubscription(channel);
            }
        }

        // Method which unsubscribe the channel

        public void Unsubscribe(Channel channel)
        {
            var needsUnsubscribeToServer = false;
            List<Channel> channelslist;
            lock (subscribeLock)
            {
                channelslist = channels.Where(s => (s.Key.Item1 == channel.ServerName) && (s.Key.Item2 == channel.ChannelName)).Select(s => s.Value).FirstOrDefault();

                if (channelslist != null)
                {
                    // Removing a channel that is not in the list changes nothing, but the list
                    // still counts as emptied if it was already empty.
                    channelslist.Remove(channel);
                    if (channelslist.Count == 0)
                    {
                        needsUnsubscribeToServer = true;
                        channels.TryRemove(new Tuple<string, string>(channel.ServerName, channel.ChannelName), out channelslist);
                    }
                }

                // The server is told only when the last local subscriber for the pair is gone and
                // the pipe is connected; no reply is awaited.
                if (needsUnsubscribeToServer && IsConnectedToServer(channel.ServerName))
                {
                    PostControlMessage(channel.ServerName, new UnsubscribeGatewayRequest { ChannelName = channel.ChannelName });
                }
            }
        }

        // Method which send request to get the list of channels

        public List<string> GetChannelsList(string serverName)
        {
            // Only one channel-list request can be in flight at a time because this lock is held
            // until the result is read.
            lock (getChannelsLock)
            {
                // Cleared first, so a null return means no response arrived before the connection
                // was lost.
                getChannelsResult = null;
                PostControlMessage(serverName, new GetChannelsListRequest());
                // Monitor.Wait releases getChannelsLock so ProcessControlMessage can store the
                // result and pulse; the loop rechecks the connection every ConnectionCheckMs and
                // gives up once the pipe is gone.
                while (!Monitor.Wait(getChannelsLock, ConnectionCheckMs) && IsConnectedToServer(serverName))
                {
                }

                return getChannelsResult;
            }
        }

        // Method to post a Data Message

        public void PostDataMessage(Channel channel, DataMessage message)
        {
            // Fire-and-forget call; CallId -1 because no reply is matched to it.
            var call = new Call
            {
				ServerName = channel.ServerName,
				ChannelName = channel.ChannelName,
                Content = Content.CcData,
                Type = Type.CtRequest,
                DstGatewayId = -1,
                DstEndPointId = -1,
                SrcGatewayId = gatewayIdFromServerName.GetOrAdd(channel.ServerName, key => (-1)),
                SrcEndPointId = channel.Id,
                CallId = -1,
                Synchronicity = Synchronicity.CsOneWayAsynchronousCall,
                Message = message
            };

            Pipe pipe;
            // Without a pipe for the server the message is dropped silently.
            if (pipesFromServerName.TryGetValue(channel.ServerName, out pipe))
            {
                pipe.WriteCall(call);
            }
        }

        // Method which send a synchronous message 

        public bool SendDataMessage(Channel channel, DataMessage message, out byte[] response, int timeoutMs)
        {
            // The call id is the key that lets OnMessageReceived find this call's lock object when
            // the response arrives.
            var callId = Call.GetNextCallId();

            var syncLock = new object();
            response = null;

            // If the id is already pending, the call fails without writing anything.
            if (syncLocks.TryAdd(callId, syncLock) == false)
            {
                return false;
            }

            var call = new Call
            {
                ServerName = channel.ServerName,
                ChannelName = channel.ChannelName,
                Content = Content.CcData,
                Type = Type.CtRequest,
                DstGatewayId = -1,
                DstEndPointId = -1,
                SrcGatewayId = gatewayIdFromServerName.GetOrAdd(channel.ServerName, key => (-1)),
                SrcEndPointId = channel.Id,
                CallId = callId,
                Synchronicity = Synchronicity.CsRequestResponseSynchronousCall,
                Message = message
            };

            Pipe pipe;
            if (pipesFromServerName.TryGetValue(channel.ServerName, out pipe))
            {
                // The lock is taken before WriteCall, so a fast response cannot pulse before Wait
                // starts: the response handler blocks on lock(syncLock) until Wait releases it.
                lock (syncLock)
                {
                    pipe.WriteCall(call);
                    if (Monitor.Wait(syncLock, timeoutMs))
                    {
                        // On a pulse the response handler has already removed the syncLocks entry
                        // and stored the bytes under the same call id.
                        return syncResponses.TryRemove(callId, out response);
                    }

                    // On timeout the lock object is removed, so a late response finds no entry and
                    // is discarded; with timeoutMs 500 and a reply after 600 ms, false is returned
                    // and the reply is ignored.
                    syncLocks.TryRemove(callId, out _);
                }
            }
            else
            {
                syncLocks.TryRemove(callId, out _);
            }

            return false;
        }

        // Method which connect to gateway running

        public bool Connect(Channel channel, int timeoutMs)
        {
            lock (connectLock)
            {
                var serverName = channel.ServerName;

                // Records the channel in the server's connection list; Disconnect stops the pipe
                // only when this list empties.
                var pipeCloseSubscribedChannel = cnxRefCountPerServer.GetOrAdd(serverName, new List<Channel>());
                if (pipeCloseSubscribedChannel.Count == 0 || !pipeCloseSubscribedChannel.Contains(channel))
                {
                    pipeCloseSubscribedChannel.Add(channel);
                }

                // The existing pipe for the server is reused if present; otherwise the new Pipe is
                // stored.
                var pipe = pipesFromServerName.GetOrAdd(serverName, new Pipe(serverName));
                // An already running and connected pipe returns true at once, without another
                // gateway-id exchange or subscription replay.
                if (!pipe.IsRunning || !pipe.Connected)
                {
                    var ret = false;
                    lock (idWaitLock)
                    {
                        // Removing each handler before adding it keeps a restarted pipe from
                        // getting duplicate handlers.
                        pipe.MessageReceived -= OnMessageReceived;
                        pipe.MessageReceived += OnMessageReceived;
                        pipe.PipeClosed -= OnPipeClosed;
                        pipe.PipeClosed += OnPipeClosed;
            			pipe.UnhandledException -= OnUnhandledException;
            			pipe.UnhandledException += OnUnhandledException;
                        // idWaitLock is held across Start, so the id response cannot be pulsed
                        // before Wait begins; Wait releases it for ProcessControlMessage.
                        pipe.Start(() => PostControlMessage(serverName, new GetGatewayIdRequest()));
                        ret = Monitor.Wait(idWaitLock, timeoutMs);
                    }

                    if (ret)
                    {
                        List<List<Channel>> channelslist;
                        lock (subscribeLock)
                        {
                            // Copies each subscriber list under subscribeLock, then sends
                            // subscriptions outside it because each SendSubscription blocks for a
                            // reply.
                            channelslist = channels.Where(kvp => kvp.Key.Item1 == serverName).Select(kvp => new List<Channel>(kvp.Value)).ToList();
                        }
                        foreach (var channellist in channelslist)
                        {
                            foreach (var channelitem in channellist)
                            {
                                SendSubscription(channelitem);
                            }
                        }

                        return ret;
                    }

                    // On timeout the channel is taken back out of the connection list and false is
                    // returned; the pipe stays stored under the server name.
                    pipeCloseSubscribedChannel.Remove(channel);
                }
                else
                {
                    return true;
                }
            }

            return false;
        }

        // Method which disconnect to gateway

        public void Disconnect(Channel channel)
        {
            lock (connectLock)
            {
                var serverName = channel.ServerName;

                List<Channel> pipeCloseSubscribedChannel;
                if (cnxRefCountPerServer.TryGetValue(serverName, out pipeCloseSubscribedChannel))
                {
                    // Subscriptions in the channels map are kept, so a later Connect for this
                    // server replays them.
                    pipeCloseSubscribedChannel.Remove(channel);
                    // The last connected channel stops the pipe and drops the cached gateway id
                    // and the empty connection list.
                    if (pipeCloseSubscribedChannel.Count == 0)
                    {
                        Pipe pipe;
                        if (pipesFromServerName.TryRemove(serverName, out pipe))
                        {
                            pipe.Stop();

                            gatewayIdFromServerName.TryRemove(serverName, out _);
                            cnxRefCountPerServer.TryRemove(serverName, out pipeCloseSubscribedChannel);
                        }
                    }
                }
            }
        }

        // Returns true if client is connected to Gateway run

        public bool IsConnectedToServer(string serverName)
        {
            // A server without a stored pipe counts as not connected; OnPipeClosed and Disconnect
            // remove pipes, which ends every wait loop that polls this method.
            Pipe pipe;
            var ret = false;
            if (pipesFromServerName.TryGetValue(serverName, out pipe))
            {
                ret = (pipe.IsRunning && pipe.Connected);
            }

            return ret;
        }

		// Dispose

		public void Dispose()
		{
            // Stops every pipe, then clears every map, including pending synchronous calls and
            // their responses.
            foreach (var pipe in pipesFromServerName)
            {
                pipe.Value.Stop();
            }

            pipesFromServerName.Clear();
            cnxRefCountPerServer.Clear();
            getChannelsResult = null;

            gatewayIdFromServerName.Clear();
            channels.Clear();
            syncLocks.Clear();
            syncResponses.Clear();
        }

        private void SendSubscription(Channel channel)
        {
            // With no live connection nothing is sent; Connect replays the subscription once
            // connected.
            if (IsConnectedToServer(channel.ServerName))
            {
                lock (subscriptionWaitLock)
                {
                    PostControlMessage(channel.ServerName, new SubscribeGatewayRequest() { ChannelName = channel.ChannelName });
                    // The subscribe response carries no channel name, so any
                    // CmtSubscribeGatewayResponse pulse ends this wait; the loop also exits when
                    // the connection drops.
                    while (!Monitor.Wait(subscriptionWaitLock, ConnectionCheckMs) && IsConnectedToServer(channel.ServerName))
                    {
                    }
                }
            }
        }

        // Method to Post a Control Message

        private void PostControlMessage(string serverName, ControlMessage message)
        {
            // Control calls carry no channel name, endpoints or call id; every field that names a
            // party is -1.
            var call = new Call
            {
                ServerName = serverName,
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

            Pipe pipe;
            // Without a pipe for the server the control message is dropped silently.
            if (pipesFromServerName.TryGetValue(serverName, out pipe))
            {
                pipe.WriteCall(call);
            }
        }

		// Filter appropriate event subscriber by pipe able to catch UnhandledException

		private void OnUnhandledException(object sender, UnhandledExceptionEventArgs args)
		{
			// Forwards the exception to every channel subscribed on the pipe's server, while
			// holding subscribeLock.
			var pipe = (Pipe) sender;
			lock(subscribeLock) {
				foreach(var channellist in channels.Where(kvp => kvp.Key.Item1 == pipe.Name).Select(kvp => kvp.Value)) {
					foreach(var channel in channellist) {
						channel.ProcessUnhandledExceptionEvent(args);
					}
				}
			}
		}

        // Filter appropriate event subscriber by pipe able to catch closed by peer

        private void OnPipeClosed(object sender, PipeClosedEventArgs pipeClosedEventArgs)
        {
            // connectLock keeps this from interleaving with Connect and Disconnect on the same
            // maps.
            lock (connectLock)
            {
                var pipe = (Pipe)sender;
                // Removing the pipe makes IsConnectedToServer return false, which ends the wait
                // loops; only the first close for a name notifies channels.
                if (pipesFromServerName.TryRemove(pipe.Name, out pipe))
                {
                    lock (subscribeLock)
                    {
                        // Notifies the channels recorded by Connect, not the subscribers; the
                        // gateway id and connection list for the server are left in place.
                        foreach (var channellist in cnxRefCountPerServer.Where(kvp => kvp.Key == pipe.Name).Select(kvp => kvp.Value))
                        {
                            foreach (var channel in channellist)
                            {
                                channel.ProcessCloseEvent(pipeClosedEventArgs.Reason);
                            }
                        }
                    }
                }
            }
        }

        // Message received from the pipe

        private void OnMessageReceived(object sender, Pipe.MessageReceivedEventArgs args)
        {
            // Control content goes to ProcessControlMessage; data content is split into incoming
            // requests and responses to this side's synchronous calls.
            switch (args.Call.Content)
            {
                case Content.CcControl:
                    ProcessControlMessage((Pipe)sender, (ControlMessage)args.Call.Message);
                    break;
                case Content.CcData:
                    if (args.Call.Type == Type.CtRequest)
                    {
                        switch (args.Call.Synchronicity)
                        {
                            case Synchronicity.CsOneWayAsynchronousCall:
                                // One-way requests are handed to every local subscriber of the
                                // channel, and nothing is written back.
                                ProcessPostedDataMessage(args.Call.ServerName, args.Call.ChannelName, ((DataMessage)args.Call.Message).Data);
                                break;
                            case Synchronicity.CsRequestResponseSynchronousCall:
                                byte[] response;
                                // When no local channel answers, no response is written.
                                if (!ProcessSentDataMessage(args.Call.ServerName, args.Call.ChannelName, ((DataMessage)args.Call.Message).Data, out response))
                                {
                                    return;
                                }
                                var message = new DataMessage { Data = response };
                                // The reply reuses the incoming call: the sender's ids become the
                                // destination, this side's gateway id becomes the source and
                                // CallId is kept so the caller can match it.
                                var call = args.Call;
                                call.ChannelName = string.Empty;
                                call.DstGatewayId = call.SrcGatewayId;
                                call.DstEndPointId = call.SrcEndPointId;
                                call.SrcGatewayId = gatewayIdFromServerName.GetOrAdd(call.ServerName, key => (-1));
                                call.Type = Type.CtResponse;
                                call.Message = message;
                                ((Pipe)sender).WriteCall(call);
                                break;
                        }
                    }
                    else if (args.Call.Type == Type.CtResponse)
                    {
                        object syncLock;
                        int callId = args.Call.CallId;
                        // TryRemove means only one response is accepted per call id; after a
                        // timeout the entry is gone and the response is dropped.
                        if (syncLocks.TryRemove(callId, out syncLock))
                        {
                            lock (syncLock)
                            {
                                // The bytes are stored before the pulse, so SendDataMessage finds
                                // them as soon as its Wait returns.
                                if (syncResponses.TryAdd(callId, ((DataMessage)args.Call.Message).Data))
                                {
                                    Monitor.Pulse(syncLock);
                                }
                            }
                        }
                    }
                    break;
            }
        }

        // Method which process control message responses to get gateway id, subscribe and get channel list

        private void ProcessControlMessage(Pipe pipe, ControlMessage message)
        {
            switch (message.MessageType)
            {
                case ControlMessageType.CmtGetGatewayIdResponse:
                    lock (idWaitLock)
                    {
                        // The id is stored before the pulse that releases Connect, so calls built
                        // after Connect returns carry it.
                        gatewayIdFromServerName[pipe.Name] = ((GetGatewayIdResponse)message).GatewayId;
                        Monitor.Pulse(idWaitLock);
                    }
                    break;
                case ControlMessageType.CmtSubscribeGatewayResponse:
                    lock (subscriptionWaitLock)
                    {
                        Monitor.Pulse(subscriptionWaitLock);
                    }
                    break;
                case ControlMessageType.CmtGetChannelsListResponse:
                    lock (getChannelsLock)
                    {
                        // Stored under getChannelsLock, which GetChannelsList releases while
                        // waiting.
                        getChannelsResult = ((GetChannelsListResponse)message).Channels;
                        Monitor.Pulse(getChannelsLock);
                    }
                    break;
                case ControlMessageType.CmtControlMessage:
                // Request types and the generic control type need no handling here.
                case ControlMessageType.CmtGetGatewayIdRequest:
                case ControlMessageType.CmtSubscribeGatewayRequest:
                case ControlMessageType.CmtUnsubscribeGatewayRequest:
                case ControlMessageType.CmtGetChannelsListRequest:
                default:
                    break;
            }
        }

        private bool ProcessSentDataMessage(string serverName, string channelName, byte[] data, out byte[] response)
        {
            List<Channel> channellist = null;
            var result = false;
            response = null;
            lock (subscribeLock) {
                // The subscriber list is copied under subscribeLock so channel callbacks run
                // without the lock and unaffected by concurrent Subscribe or Unsubscribe.
                if (channels.TryGetValue(new Tuple<string, string>(serverName, channelName), out channellist)) {
                    channellist = new List<Channel>(channellist);
                }
            }
            if (channellist != null) {
                foreach (var channel in channellist) {
                    // The first channel that returns true supplies the response, and the remaining
                    // channels are not asked.
                    if (channel.ProcessSyncMessage(data, out response)) {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }

        private void ProcessPostedDataMessage(string serverName, string channelName, byte[] data)
        {
            List<Channel> channellist = null;
            lock (subscribeLock) {
                // Copied under subscribeLock for the same reason; every subscriber then receives
                // the data in list order.
                if (channels.TryGetValue(new Tuple<string, string>(serverName, channelName), out channellist)) {
                    channellist = new List<Channel>(channellist);
                }
            }
            if (channellist != null) {
                foreach (var channel in channellist) {
                    channel.ProcessAsyncMessage(data);
                }
            }
        }
        
		public const string BackdoorChannel = "|*";
        /// <summary>
        /// Poll interval for the wait loops that also watch for a lost connection.
        /// </summary>
        private const int ConnectionCheckMs = 100;
        private readonly object connectLock;
        private readonly object idWaitLock;
        private readonly object subscribeLock;
        private readonly object subscriptionWaitLock;
        private readonly object getChannelsLock;

        private readonly ConcurrentDictionary<Tuple<string, string>, List<Channel>> channels;
        /// <summary>
        /// Pending synchronous calls: call id to the lock object the caller waits on, removed by
        /// whichever side finishes first.
        /// </summary>
        private readonly ConcurrentDictionary<int, object> syncLocks = new ConcurrentDictionary<int, object>();
        /// <summary>
        /// Response bytes per call id, taken out by SendDataMessage after the pulse.
        /// </summary>
        private readonly ConcurrentDictionary<int, byte[]> syncResponses = new ConcurrentDictionary<int, byte[]>();
        private readonly ConcurrentDictionary<string, int> gatewayIdFromServerName;
        /// <summary>
        /// Channels that called Connect per server; the pipe is stopped when this list empties.
        /// </summary>
        private readonly ConcurrentDictionary<string, List<Channel>> cnxRefCountPerServer;
        private readonly ConcurrentDictionary<string, Pipe> pipesFromServerName;
        /// <summary>
        /// Latest channel-list result, null until a response arrives.
        /// </summary>
        private List<String> getChannelsResult;
	}
}
