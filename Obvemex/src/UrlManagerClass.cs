/*
 * Binds the URL manager COM class to managed code. Creating an instance with new makes the runtime
 * create the unmanaged object from the class GUID, and each method call is then forwarded to that
 * object through IUrlManager.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Obvemex {
    /// <summary>
    /// ClassInterfaceType.None generates no class interface, so callers reach the object only
    /// through the interfaces it lists. ComSourceInterfaces names the events interface whose
    /// callbacks surface through IUrlManagerEvents_Event.
    /// </summary>
    [System.Runtime.InteropServices.ComImport, ClassInterface(ClassInterfaceType.None), Guid("21C0DE0B-9111-46A5-973E-14A74CE2CA82"), ComSourceInterfaces("Obvemex.IUrlManagerEvents\x0\0"), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class UrlManagerClass : IUrlManager, UrlManager, IUrlManagerEvents_Event {
        /// <summary>
        /// Each member is extern with InternalCall and has no managed body, because the runtime
        /// dispatches the call to the COM object. Its signature and DispId must therefore match the
        /// same member of IUrlManager.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern void Close();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern void Start();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern void Stop();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern void Clear();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern void Show();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        public virtual extern bool OptionValueExists([In] [MarshalAs(UnmanagedType.BStr)] string Ident);
        /// <summary>
        /// The return value is marshaled as a BSTR, which the runtime turns into a managed string
        /// and then frees.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(8)]
        public virtual extern string get_Items([In] int Index);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        public virtual extern void set_Items([In] int Index, [In] [MarshalAs(UnmanagedType.BStr)] string Value);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        public virtual extern bool get_ItemSelected([In] int Index);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        public virtual extern void set_ItemSelected([In] int Index, [In] bool Value);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        public virtual extern void IsBusy();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        public virtual extern void Regist();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(16)]
        public virtual extern void AddQueue([In] [MarshalAs(UnmanagedType.BStr)] string Urls);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(17)]
        public virtual extern void ClearQueue();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        public virtual extern void SelectExt();
    }
}
