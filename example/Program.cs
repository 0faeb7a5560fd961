using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Serialization.Formatters;
using RentaZo.SharedData;

namespace Example
{
    /// <summary>
    /// A caller's own resource metadata.
    /// </summary>
    [Serializable]
    public class Glossary : GlobalInfo
    {
    }

    /// <summary>
    /// Does a caller's part: prints a record, publishes a handler on a loopback channel, and
    /// uses it through a proxy.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var glossary = new Glossary { Name = "Legal terms", Guid = Guid.NewGuid(), AuthorInfo = "Ann", ClientID = "C1" };
            Console.Write(glossary);

            // Full type filter level, so that a sponsor can be passed to the lease by reference.
            var properties = new Hashtable { { "port", 0 }, { "bindTo", "127.0.0.1" }, { "machineName", "127.0.0.1" } };
            var serverProvider = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
            var channel = new TcpChannel(properties, new BinaryClientFormatterSinkProvider(), serverProvider);
            ChannelServices.RegisterChannel(channel, false);

            var handler = new LocalDirectEditHandlerBase(Guid.NewGuid());
            handler.DisposeEvent += (sender, e) => Console.WriteLine("Disposed: " + ((LocalDirectEditHandlerBase)sender).Guid);
            RemotingServices.Marshal(handler, "handler");
            var proxy = (LocalDirectEditHandlerBase)Activator.GetObject(typeof(LocalDirectEditHandlerBase), channel.GetUrlsForUri("handler")[0]);

            Console.WriteLine("Handler Guid through proxy: " + proxy.Guid);
            var lease = (ILease)RemotingServices.GetLifetimeService(proxy);
            Console.WriteLine("Lease: initial " + lease.InitialLeaseTime + ", renew on call " + lease.RenewOnCallTime +
                ", sponsorship timeout " + lease.SponsorshipTimeout);

            LocalDirectEditHandlerBase.RegisterAtSponsor(proxy);
            LocalDirectEditHandlerBase.UnregisterAtSponsor(proxy);

            proxy.Dispose();
            proxy.Dispose();
            ChannelServices.UnregisterChannel(channel);
        }
    }
}
