/*
 * Declares a COM-imported class whose members are all extern InternalCall stubs, so the runtime
 * forwards each call to a registered COM server and no behavior lives in managed code. Creating an
 * instance with new asks COM to create the class identified by the Guid attribute. Strings cross
 * the boundary as BSTRs and object arguments as interface pointers. Three pairs of SpecialName
 * get_/set_ methods each share one DispId, forming indexed properties keyed by section and ident,
 * by item index, or by ident alone.
 */
namespace Obvemex {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterfaceType.None means no class interface is generated, so callers reach these
    /// members through the implemented interfaces. FCanCreate, ComImport and the Guid together let
    /// the runtime create the underlying COM object.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    [Guid("DD7AAD75-594D-445F-8EF4-FB2244BEAD2F")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class FolderClass : IFolder, Folder {
        
        /// <summary>
        /// No set_Folders with DispId 5 is declared, so this indexed property is read-only: a
        /// caller can fetch an entry by Index but not replace it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual Folder get_Folders([In()] int Index);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        public extern virtual bool IsCurrent();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        public extern virtual bool IsDefault();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        public extern virtual bool IsTrash();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        public extern virtual bool IsRoot();
        
        /// <summary>
        /// get_Data and set_Data share DispId 11, so late-bound callers see one property with get
        /// and put, addressed by the Section and Ident pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(11)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string get_Data([In()] [MarshalAs(UnmanagedType.BStr)] string Section, [In()] [MarshalAs(UnmanagedType.BStr)] string Ident);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(11)]
        public extern virtual void set_Data([In()] [MarshalAs(UnmanagedType.BStr)] string Section, [In()] [MarshalAs(UnmanagedType.BStr)] string Ident, [In()] [MarshalAs(UnmanagedType.BStr)] string Value);
        
        /// <summary>
        /// Takes the same Section and Ident pair as the Data property, so it can be checked before
        /// reading an entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        public extern virtual bool DataExists([In()] [MarshalAs(UnmanagedType.BStr)] string Section, [In()] [MarshalAs(UnmanagedType.BStr)] string Ident);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(17)]
        public extern virtual int AddItemData([In()] [MarshalAs(UnmanagedType.BStr)] string DataText);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(18)]
        public extern virtual void DeleteItem([In()] int Index);
        
        /// <summary>
        /// Start and Stop return nothing. A failing HRESULT from the server reaches the caller as
        /// an exception raised by the interop layer, not as a return value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(19)]
        public extern virtual void Start();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        public extern virtual void Stop();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(21)]
        public extern virtual void StartItem([In()] int Index);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(22)]
        public extern virtual void StopItem([In()] int Index);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(23)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string GetItemFilename([In()] int Index);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(24)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string GetItemIndexFilename([In()] int Index);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(25)]
        public extern virtual int GetItemFileSize([In()] int Index);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(26)]
        public extern virtual void DownloadItem([In()] int Index);
        
        /// <summary>
        /// Same get/put pattern as Data under DispId 27, but keyed by an int item index instead of
        /// two strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(27)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string get_ItemData([In()] int Index);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(27)]
        public extern virtual void set_ItemData([In()] int Index, [In()] [MarshalAs(UnmanagedType.BStr)] string Value);
        
        /// <summary>
        /// AddItem and AddItemData return an int, and the item methods take an int Index. The
        /// managed side passes these numbers through unchanged and does no range checking.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(28)]
        public extern virtual int AddItem([In()] [MarshalAs(UnmanagedType.Interface)] Item Item);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(29)]
        public extern virtual bool IsBusy();
        
        /// <summary>
        /// Exists carries DispId 4 though it is declared after DispId 29. Late-bound dispatch goes
        /// by id, not declaration order, so each id must match the server's.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public extern virtual bool Exists();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(32)]
        public extern virtual bool Make();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(33)]
        public extern virtual void ExtractItem([In()] int Index);
        
        /// <summary>
        /// Values under DispId 34 is keyed by Ident alone. ValueExists is its matching existence
        /// check.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(34)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string get_Values([In()] [MarshalAs(UnmanagedType.BStr)] string Ident);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(34)]
        public extern virtual void set_Values([In()] [MarshalAs(UnmanagedType.BStr)] string Ident, [In()] [MarshalAs(UnmanagedType.BStr)] string Value);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(35)]
        public extern virtual bool ValueExists([In()] [MarshalAs(UnmanagedType.BStr)] string Ident);
        
        /// <summary>
        /// Source travels as an interface pointer. What is copied from it is decided entirely by
        /// the server.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(36)]
        public extern virtual void AssignData([In()] [MarshalAs(UnmanagedType.Interface)] Folder Source);
    }
}
