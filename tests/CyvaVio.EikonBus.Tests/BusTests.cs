using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CyvaVio.EikonBus.Client;
using CyvaVio.EikonBus.Messages;
using CyvaVio.EikonBus.Server;
using Xunit;

namespace CyvaVio.EikonBus.Tests
{
    public class BusTests
    {
        private const int TimeoutMs = 5000;

        [Fact]
        public void TwoGatewaysListSendAndPostThroughTheServer()
        {
            var serverName = "BusTest" + Guid.NewGuid().ToString("N");
            var server = new Server.Server(serverName);
            server.Start();
            try
            {
                using (var responder = new LocalGateway())
                using (var requester = new LocalGateway())
                {
                    var posted = new BlockingCollection<byte[]>();
                    var service = new Channel(serverName, "service") { SyncMessageHandler = data => data.Reverse().ToArray() };
                    service.AsyncMessageReceived += (sender, args) => posted.Add(args.Data);
                    Assert.True(responder.Connect(service, TimeoutMs));
                    responder.Subscribe(service);
                    var client = new Channel(serverName, "service");
                    Assert.True(requester.Connect(client, TimeoutMs));

                    Assert.Equal(new[] { "service" }, requester.GetChannelsList(serverName));

                    byte[] response;
                    Assert.True(requester.SendDataMessage(client, new DataMessage { Data = new byte[] { 1, 2, 3 } }, out response, TimeoutMs));
                    Assert.Equal(new byte[] { 3, 2, 1 }, response);

                    requester.PostDataMessage(client, new DataMessage { Data = new byte[] { 7 } });
                    byte[] received;
                    Assert.True(posted.TryTake(out received, TimeoutMs));
                    Assert.Equal(new byte[] { 7 }, received);
                }
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void ReconnectAfterServerRestartGetsItsResponses()
        {
            var serverName = "BusTest" + Guid.NewGuid().ToString("N");
            var server = new Server.Server(serverName);
            server.Start();
            try
            {
                using (var responder = new LocalGateway())
                using (var requester = new LocalGateway())
                {
                    var service = new Channel(serverName, "service") { SyncMessageHandler = data => data.Reverse().ToArray() };
                    var client = new Channel(serverName, "service");
                    var closed = new CountdownEvent(2);
                    service.Closed += (sender, args) => closed.Signal();
                    client.Closed += (sender, args) => closed.Signal();
                    Assert.True(responder.Connect(service, TimeoutMs));
                    responder.Subscribe(service);
                    Assert.True(requester.Connect(client, TimeoutMs));

                    server.Stop();
                    Assert.True(closed.Wait(TimeoutMs));
                    server = new Server.Server(serverName);
                    server.Start();

                    // The other order: the requester now gets the id the responder had.
                    Assert.True(requester.Connect(client, TimeoutMs));
                    Assert.True(responder.Connect(service, TimeoutMs));

                    byte[] response;
                    Assert.True(requester.SendDataMessage(client, new DataMessage { Data = new byte[] { 1, 2 } }, out response, TimeoutMs));
                    Assert.Equal(new byte[] { 2, 1 }, response);
                }
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void ChannelList_OfAServerNotConnected_ReturnsNothing()
        {
            using (var gateway = new LocalGateway())
            {
                var list = Task.Run(() => gateway.GetChannelsList("BusTest" + Guid.NewGuid().ToString("N")));

                Assert.True(list.Wait(TimeoutMs), "GetChannelsList did not return");
                Assert.Null(list.Result);
            }
        }

        [Fact]
        public void Subscribe_WhilePostsArriveOnAnotherChannel_Completes()
        {
            var serverName = "BusTest" + Guid.NewGuid().ToString("N");
            var server = new Server.Server(serverName);
            server.Start();
            try
            {
                using (var subscriber = new LocalGateway())
                using (var poster = new LocalGateway())
                {
                    var quotes = new Channel(serverName, "quotes");
                    var received = new ManualResetEventSlim();
                    quotes.AsyncMessageReceived += (sender, args) => received.Set();
                    Assert.True(subscriber.Connect(quotes, TimeoutMs));
                    subscriber.Subscribe(quotes);
                    var source = new Channel(serverName, "quotes");
                    Assert.True(poster.Connect(source, TimeoutMs));
                    var posting = new CancellationTokenSource();
                    var posts = Task.Run(() =>
                    {
                        while (!posting.IsCancellationRequested)
                        {
                            poster.PostDataMessage(source, new DataMessage { Data = new byte[] { 1 } });
                        }
                    });
                    Assert.True(received.Wait(TimeoutMs));

                    bool subscribed = Enumerable.Range(0, 20).All(i => Task.Run(() => subscriber.Subscribe(new Channel(serverName, "news" + i))).Wait(TimeoutMs));
                    posting.Cancel();
                    posts.Wait(TimeoutMs);

                    Assert.True(subscribed, "Subscribe did not complete");
                }
            }
            finally
            {
                server.Stop();
            }
        }
    }
}
