/*
 * Serves as the base for objects passed by reference through .NET Remoting; each carries a fixed
 * Guid and raises DisposeEvent once on explicit disposal. Its lease starts at three minutes. Once
 * RegisterAtSponsor adds an instance, a shared ClientSponsor keeps renewing that lease, until
 * UnregisterAtSponsor removes it.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;

namespace RentaZo.SharedData
{
    public class LocalDirectEditHandlerBase : MarshalByRefObject, IDisposable
    {
        private readonly Guid guid;

        public LocalDirectEditHandlerBase(Guid guid)
        {
            this.guid = guid;
        }

        #region ClientSponsor

        /// <summary>
        /// Shared by all instances; each renewal it grants extends a registered lease by two
        /// minutes.
        /// </summary>
        static ClientSponsor clientSponsor = new ClientSponsor(TimeSpan.FromMinutes(2));

        public static void RegisterAtSponsor(LocalDirectEditHandlerBase o)
        {
            clientSponsor.Register(o);
        }

        public static void UnregisterAtSponsor(LocalDirectEditHandlerBase o)
        {
            clientSponsor.Unregister(o);
        }

        public override object InitializeLifetimeService() 
        {
            ILease lease = (ILease)base.InitializeLifetimeService();
            
            // Lease settings can only be changed while the lease is still Initial; otherwise the
            // lease is returned unchanged.
            if (lease.CurrentState == LeaseState.Initial) 
            {
                lease.InitialLeaseTime = TimeSpan.FromMinutes(3);
                lease.SponsorshipTimeout = TimeSpan.FromMinutes(2);
                lease.RenewOnCallTime = TimeSpan.FromMinutes(3);
            }

            return lease;
        }

        #endregion

        #region Dispose

        // Public implementation of Dispose pattern callable by consumers. 
        public void Dispose()
        { 
            dispose( true );
        }

        protected bool disposed = false;

        // Protected implementation of Dispose pattern. 
        protected virtual void dispose( bool disposing )
        {
            if( disposed )
                return; 
  
            // Set before the event is raised, so a handler that calls Dispose again returns at
            // once.
            disposed = true;

            // The finalizer passes false, so DisposeEvent fires only on explicit Dispose.
            if( disposing )
            {
                GC.SuppressFinalize(this);           

                if (DisposeEvent != null)
                    DisposeEvent(this, null);
            }
        }

        ~LocalDirectEditHandlerBase() 
        {
            dispose( false );
        }

        public event EventHandler DisposeEvent;

        #endregion

        public Guid Guid
        {
            get { return guid; }
        }
    }
}
