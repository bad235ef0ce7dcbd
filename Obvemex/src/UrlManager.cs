using System.Runtime.InteropServices;

namespace Obvemex {
    /// <summary>
    /// Coclass interface: shares IUrlManager's GUID, and new UrlManager() creates a
    /// UrlManagerClass.
    /// </summary>
    [ComImport, Guid("34C0EA41-0000-4CDE-999C-CD5D04FE9AA0"), CoClass(typeof(UrlManagerClass))]
    public interface UrlManager : IUrlManager, IUrlManagerEvents_Event {
    }

    /// <summary>
    /// Outgoing event interface of UrlManagerClass; its IID is the one
    /// IUrlManagerEvents_EventProvider.Init looks up. No event member is used, so none is declared.
    /// </summary>
    [ComImport, Guid("346442A3-B78F-49ED-99F2-B468F8AD8635"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IUrlManagerEvents {
    }

    [ComEventInterface(typeof(IUrlManagerEvents), typeof(IUrlManagerEvents_EventProvider))]
    public interface IUrlManagerEvents_Event {
    }

    internal sealed partial class IUrlManagerEvents_EventProvider {
        /// <summary>
        /// Undoes what Init set up, when it ran: unadvises every sink and releases the
        /// connection point.
        /// </summary>
        public void Finalize() {
            if (m_ConnectionPoint == null)
                return;
            foreach (IUrlManagerEvents_SinkHelper sink in m_aEventSinkHelpers)
                m_ConnectionPoint.Unadvise(sink.m_dwCookie);
            m_aEventSinkHelpers.Clear();
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
        }
    }
}
