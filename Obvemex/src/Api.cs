using System.Runtime.InteropServices;

namespace Obvemex {
    /// <summary>
    /// Coclass interface: shares IApi's GUID, and new Api() creates an ApiClass.
    /// </summary>
    [ComImport, Guid("552808B4-8E20-48EF-9168-262FCD0C566E"), CoClass(typeof(ApiClass))]
    public interface Api : IApi, IApiEvents_Event {
    }

    /// <summary>
    /// Outgoing event interface of ApiClass; its IID is the one IApiEvents_EventProvider.Init
    /// looks up. No event member is used, so none is declared.
    /// </summary>
    [ComImport, Guid("1E6DA0A3-6449-4864-8798-417DBB297AA5"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IApiEvents {
    }

    [ComEventInterface(typeof(IApiEvents), typeof(IApiEvents_EventProvider))]
    public interface IApiEvents_Event {
    }

    internal sealed partial class IApiEvents_EventProvider {
        /// <summary>
        /// Undoes what Init set up, when it ran: unadvises every sink and releases the
        /// connection point.
        /// </summary>
        public void Finalize() {
            if (m_ConnectionPoint == null)
                return;
            foreach (IApiEvents_SinkHelper sink in m_aEventSinkHelpers)
                m_ConnectionPoint.Unadvise(sink.m_dwCookie);
            m_aEventSinkHelpers.Clear();
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
        }
    }
}
