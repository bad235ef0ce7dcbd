/*
 * Connects COM connection-point events to .NET for two event interfaces, using the same pattern
 * for each. A sink helper implements the event interface and holds an integer cookie field that
 * starts at zero. An event provider wraps an object cast to a connection point container. Init
 * asks that container for the connection point matching the event interface's GUID and creates an
 * empty sink-helper list, so both fields stay null until Init runs.
 */
#pragma warning disable 1591

namespace Obvemex
{
    /// <summary>
    /// ClassInterfaceType.None stops COM from getting a generated class interface, so COM sees only
    /// the event interface this class implements.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    
    public sealed class IUrlManagerEvents_SinkHelper : Obvemex.IUrlManagerEvents
    {
        
        public int m_dwCookie;

        internal IUrlManagerEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
        }
    }

    internal sealed partial class IUrlManagerEvents_EventProvider : Obvemex.IUrlManagerEvents_Event, System.IDisposable
    { 
        System.Runtime.InteropServices.UCOMIConnectionPointContainer m_ConnectionPointContainer;
        System.Collections.ArrayList m_aEventSinkHelpers;
        System.Runtime.InteropServices.UCOMIConnectionPoint m_ConnectionPoint; 
        
        private void Init()
        {
            System.Runtime.InteropServices.UCOMIConnectionPoint pCP = null;
            System.Guid iid = typeof(Obvemex.IUrlManagerEvents).GUID;
            // FindConnectionPoint matches by interface ID, so the GUID taken from the event
            // interface type decides which connection point comes back.
            m_ConnectionPointContainer.FindConnectionPoint(ref iid, out pCP);
            m_ConnectionPoint = pCP;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        public IUrlManagerEvents_EventProvider (object container)
        {
            // The cast throws InvalidCastException if the object does not implement the connection
            // point container interface.
            m_ConnectionPointContainer = (System.Runtime.InteropServices.UCOMIConnectionPointContainer)container;
        }

        public void Dispose ()
        {
            Finalize();
            // Finalization is suppressed after the explicit Finalize call, so the garbage
            // collector does not repeat the same cleanup.
            System.GC.SuppressFinalize(this);
        }

    }

    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    
    public sealed class IApiEvents_SinkHelper : Obvemex.IApiEvents
    {
        
        public int m_dwCookie;

        internal IApiEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
        }
    }

    internal sealed partial class IApiEvents_EventProvider : Obvemex.IApiEvents_Event, System.IDisposable
    { 
        System.Runtime.InteropServices.UCOMIConnectionPointContainer m_ConnectionPointContainer;
        System.Collections.ArrayList m_aEventSinkHelpers;
        System.Runtime.InteropServices.UCOMIConnectionPoint m_ConnectionPoint; 
        
        private void Init()
        {
            System.Runtime.InteropServices.UCOMIConnectionPoint pCP = null;
            System.Guid iid = typeof(Obvemex.IApiEvents).GUID;
            // Here the IApiEvents GUID selects the connection point in the same way.
            m_ConnectionPointContainer.FindConnectionPoint(ref iid, out pCP);
            m_ConnectionPoint = pCP;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        public IApiEvents_EventProvider (object container)
        {
            m_ConnectionPointContainer = (System.Runtime.InteropServices.UCOMIConnectionPointContainer)container;
        }

        public void Dispose ()
        {
            Finalize();
            System.GC.SuppressFinalize(this);
        }

    }
}
