/*
 * Declares a dual COM interface through which managed code drives an unmanaged folder object.
 * Through it, code can query the folder's state flags, read and write keyed string data, and add,
 * start, stop, download, extract and delete entries addressed by an integer index. Because the
 * interface is dual, calls go either through the vtable in declaration order or through IDispatch
 * by the DispId on each member.
 */
using System.Runtime.InteropServices;

namespace Obvemex {
    /// <summary>
    /// ComImport means the runtime never implements this interface itself. The GUID must match the
    /// unmanaged interface identifier, and members must not be reordered, added or removed, because
    /// vtable slots follow declaration order.
    /// </summary>
    [System.Runtime.InteropServices.ComImport, Guid("9D18DB2E-D84C-4318-817E-0883141597EF"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IFolder {
        [DispId(5)]
        Folder get_Folders([In] int Index);
        [DispId(6)]
        bool IsCurrent();
        [DispId(7)]
        bool IsDefault();
        [DispId(8)]
        bool IsTrash();
        [DispId(9)]
        bool IsRoot();
        /// <summary>
        /// get_Data and set_Data share DispId 11, so late-bound callers see them as one indexed
        /// property keyed by Section and Ident. The same pairing applies to ItemData at 27 and
        /// Values at 34.
        /// </summary>
        [DispId(11)]
        string get_Data([In] [MarshalAs(UnmanagedType.BStr)] string Section, [In] [MarshalAs(UnmanagedType.BStr)] string Ident);
        [DispId(11)]
        void set_Data([In] [MarshalAs(UnmanagedType.BStr)] string Section, [In] [MarshalAs(UnmanagedType.BStr)] string Ident, [In] [MarshalAs(UnmanagedType.BStr)] string Value);
        [DispId(14)]
        bool DataExists([In] [MarshalAs(UnmanagedType.BStr)] string Section, [In] [MarshalAs(UnmanagedType.BStr)] string Ident);
        [DispId(17)]
        int AddItemData([In] [MarshalAs(UnmanagedType.BStr)] string DataText);
        [DispId(18)]
        void DeleteItem([In] int Index);
        [DispId(19)]
        void Start();
        [DispId(20)]
        void Stop();
        [DispId(21)]
        void StartItem([In] int Index);
        [DispId(22)]
        void StopItem([In] int Index);
        [DispId(23)]
        string GetItemFilename([In] int Index);
        [DispId(24)]
        string GetItemIndexFilename([In] int Index);
        [DispId(25)]
        int GetItemFileSize([In] int Index);
        [DispId(26)]
        void DownloadItem([In] int Index);
        [DispId(27)]
        string get_ItemData([In] int Index);
        [DispId(27)]
        void set_ItemData([In] int Index, [In] [MarshalAs(UnmanagedType.BStr)] string Value);
        [DispId(28)]
        int AddItem([In] [MarshalAs(UnmanagedType.Interface)] Item Item);
        [DispId(29)]
        bool IsBusy();
        [DispId(4)]
        bool Exists();
        [DispId(32)]
        bool Make();
        [DispId(33)]
        void ExtractItem([In] int Index);
        [DispId(34)]
        string get_Values([In] [MarshalAs(UnmanagedType.BStr)] string Ident);
        [DispId(34)]
        void set_Values([In] [MarshalAs(UnmanagedType.BStr)] string Ident, [In] [MarshalAs(UnmanagedType.BStr)] string Value);
        [DispId(35)]
        bool ValueExists([In] [MarshalAs(UnmanagedType.BStr)] string Ident);
        [DispId(36)]
        void AssignData([In] [MarshalAs(UnmanagedType.Interface)] Folder Source);
    }
}
