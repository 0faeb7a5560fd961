/*
 * Publishes LocalDirectEditHandlerBase objects on a loopback TCP channel and uses them through
 * transparent proxies. The checks cover the Guid and lease times read through a proxy, the renewal
 * the shared client sponsor grants, and a dispose that raises its event only once. All tests share
 * one channel, so each handler is published under its own Guid.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Serialization.Formatters;
using RentaZo.SharedData;
using Xunit;

namespace RentaZo.SharedData.Tests
{
    public class LocalDirectEditHandlerBaseTests
    {
        /// <summary>
        /// Set once by the static constructor and never unregistered, so it stays open for the
        /// whole test run.
        /// </summary>
        private static readonly TcpChannel channel;

        /// <summary>
        /// One loopback channel on a free port for all tests, with the full type filter level that
        /// passing a sponsor by reference needs.
        /// </summary>
        static LocalDirectEditHandlerBaseTests()
        {
            // Port 0 lets the system pick a free port; machineName makes the published URLs name
            // 127.0.0.1.
            var properties = new Hashtable { { "port", 0 }, { "bindTo", "127.0.0.1" }, { "machineName", "127.0.0.1" } };
            var serverProvider = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
            channel = new TcpChannel(properties, new BinaryClientFormatterSinkProvider(), serverProvider);
            ChannelServices.RegisterChannel(channel, false);
        }

        /// <summary>
        /// Publishes the handler and returns a proxy to it from the channel's URL.
        /// </summary>
        private static LocalDirectEditHandlerBase Publish(LocalDirectEditHandlerBase handler)
        {
            string uri = handler.Guid.ToString();
            RemotingServices.Marshal(handler, uri);
            return (LocalDirectEditHandlerBase)Activator.GetObject(typeof(LocalDirectEditHandlerBase), channel.GetUrlsForUri(uri)[0]);
        }

        [Fact]
        public void ProxyGivesGuidAndLeaseTimes()
        {
            var guid = Guid.NewGuid();
            var proxy = Publish(new LocalDirectEditHandlerBase(guid));

            // Makes sure the calls below cross the channel rather than reaching the local object
            // directly.
            Assert.True(RemotingServices.IsTransparentProxy(proxy));
            Assert.Equal(guid, proxy.Guid);
            var lease = (ILease)RemotingServices.GetLifetimeService(proxy);
            Assert.Equal(LeaseState.Active, lease.CurrentState);
            // These are the lease times the handler itself sets; a change there has to be made
            // here too.
            Assert.Equal(TimeSpan.FromMinutes(3), lease.InitialLeaseTime);
            Assert.Equal(TimeSpan.FromMinutes(3), lease.RenewOnCallTime);
            Assert.Equal(TimeSpan.FromMinutes(2), lease.SponsorshipTimeout);
        }

        [Fact]
        public void SharedSponsorRenewsRegisteredProxyByTwoMinutes()
        {
            var proxy = Publish(new LocalDirectEditHandlerBase(Guid.NewGuid()));
            // Reads the private static sponsor through reflection, so renaming that field breaks
            // this test.
            var sponsor = (ClientSponsor)typeof(LocalDirectEditHandlerBase)
                .GetField("clientSponsor", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

            LocalDirectEditHandlerBase.RegisterAtSponsor(proxy);
            // ClientSponsor.Renewal returns the sponsor's RenewalTime, which the test expects to
            // be two minutes.
            Assert.Equal(TimeSpan.FromMinutes(2), sponsor.Renewal((ILease)RemotingServices.GetLifetimeService(proxy)));
            // Unregisters so that the static sponsor does not keep this proxy's lease alive in
            // later tests.
            LocalDirectEditHandlerBase.UnregisterAtSponsor(proxy);
        }

        [Fact]
        public void DisposeRaisesEventOnceWithHandlerAsSender()
        {
            var handler = new LocalDirectEditHandlerBase(Guid.NewGuid());
            var proxy = Publish(handler);
            var senders = new ArrayList();
            // Subscribes on the local object, so the delegate is not passed through the proxy.
            handler.DisposeEvent += (sender, e) => senders.Add(sender);

            proxy.Dispose();
            proxy.Dispose();

            // Exactly one entry, and it is the handler itself rather than the proxy, so the second
            // Dispose raised nothing.
            Assert.Equal(new object[] { handler }, senders.ToArray());
        }
    }
}
