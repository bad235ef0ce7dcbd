/*
 * Declares the dual COM interface of an unmanaged URL manager, covering lifecycle calls, a queue
 * fed from a string of URLs, and per-index item text and selection state.
 */
using System.Runtime.InteropServices;

namespace Obvemex {
    [System.Runtime.InteropServices.ComImport, Guid("34C0EA41-0000-4CDE-999C-CD5D04FE9AA0"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IUrlManager {
        [DispId(1)]
        void Close();
        [DispId(2)]
        void Start();
        [DispId(3)]
        void Stop();
        [DispId(4)]
        void Clear();
        [DispId(5)]
        void Show();
        [DispId(7)]
        bool OptionValueExists([In] [MarshalAs(UnmanagedType.BStr)] string Ident);
        /// <summary>
        /// The get_Items/set_Items pair at DispId 8 and the get_ItemSelected/set_ItemSelected pair
        /// at DispId 10 each form one indexed property for late-bound callers. The DispIds have
        /// gaps, so keep the existing numbers when editing.
        /// </summary>
        [DispId(8)]
        string get_Items([In] int Index);
        [DispId(8)]
        void set_Items([In] int Index, [In] [MarshalAs(UnmanagedType.BStr)] string Value);
        [DispId(10)]
        bool get_ItemSelected([In] int Index);
        [DispId(10)]
        void set_ItemSelected([In] int Index, [In] bool Value);
        [DispId(11)]
        void IsBusy();
        [DispId(12)]
        void Regist();
        [DispId(16)]
        void AddQueue([In] [MarshalAs(UnmanagedType.BStr)] string Urls);
        [DispId(17)]
        void ClearQueue();
        [DispId(20)]
        void SelectExt();
    }
}
