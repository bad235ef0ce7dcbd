/*
 * Wraps a native COM coclass so that .NET code can create the object and call it. No method here
 * has a managed body: each is a virtual extern stub marked InternalCall, and the runtime forwards
 * every call to the matching member of the COM interfaces the class implements. Strings go in only
 * as BSTRs, and BSTR results come back as managed strings. Pairs of SpecialName accessors share a
 * DispId and form indexed properties. Events reach .NET handlers through the source interface
 * named in ComSourceInterfaces.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Obvemex
{
    /// <summary>
    /// ComImport together with the Guid makes the Guid the CLSID, so new ApiClass() activates the
    /// registered COM object instead of building a managed instance. ClassInterfaceType.None means
    /// no class interface is generated, so callers reach the object only through the interfaces it
    /// implements. The ComSourceInterfaces string is a null-separated list of source interface
    /// names, and the trailing double null ends that list. The runtime uses it to connect handlers
    /// added through IApiEvents_Event.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("A79D8FA5-734E-4CA1-8931-FC76FAF5FCFE")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComSourceInterfaces("Obvemex.IApiEvents\0\0")]
    [ComImport]
    public class ApiClass : IApi, Api, IApiEvents_Event
    {
        /// <summary>
        /// A DispId is the number that late-bound IDispatch callers use to name a member. These ids
        /// are neither contiguous nor in order, and that is fine because lookup is by id, not by
        /// position. Changing an id would send late-bound calls to a different member. For this and
        /// every other stub, a failing HRESULT from the native call appears as a managed exception
        /// rather than as a return value.
        /// </summary>
        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddUrl([MarshalAs(UnmanagedType.BStr), In] string Urls, [In] int Flag);

        /// <summary>
        /// The filename is marshalled as it stands, as a BSTR. Resolving a path, and failing on a
        /// missing file, happen on the native side.
        /// </summary>
        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Import([MarshalAs(UnmanagedType.BStr), In] string Filename);
        
        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Save();

        [DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Quit();

        [DispId(16)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Download([MarshalAs(UnmanagedType.BStr), In] string Url, [In] int Flag);

        [DispId(18)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Clear();

        [DispId(19)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ForegroundWindow();

        /// <summary>
        /// The Flag integer passes through unchanged, and the same holds for the Flag parameters
        /// throughout this class. Its accepted values are decided natively, not here.
        /// </summary>
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Start([In] int Flag);

        [DispId(21)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Stop([In] int Flag);

        [DispId(22)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Dialup();

        [DispId(23)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Hangup();

        [DispId(26)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Paste([In] int Flag);

        /// <summary>
        /// Whatever this returns arrives as one BSTR, and a null BSTR becomes a null managed
        /// string. Callers should therefore check for null before they parse the result.
        /// </summary>
        [DispId(29)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string EnumQueueFolders([MarshalAs(UnmanagedType.BStr), In] string AbsolutePath);

        /// <summary>
        /// GetOptionData and SetOptionData use DispIds 28 and 30. The get_OptionData and
        /// set_OptionData accessors further down take the same Section and Ident arguments but
        /// share DispId 62, so late-bound callers see these as separate members.
        /// </summary>
        [DispId(28)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetOptionData([MarshalAs(UnmanagedType.BStr), In] string Section, [MarshalAs(UnmanagedType.BStr), In] string Ident);

        [DispId(30)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetOptionData([MarshalAs(UnmanagedType.BStr), In] string Section, [MarshalAs(UnmanagedType.BStr), In] string Ident, [MarshalAs(UnmanagedType.BStr), In] string Value);

        [DispId(31)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetFolderData([MarshalAs(UnmanagedType.BStr), In] string Section, [MarshalAs(UnmanagedType.BStr), In] string Ident);

        [DispId(32)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetFolderData([MarshalAs(UnmanagedType.BStr), In] string Section, [MarshalAs(UnmanagedType.BStr), In] string Ident, [MarshalAs(UnmanagedType.BStr), In] string Value);

        /// <summary>
        /// The bool result is the native answer. A call that fails throws instead of returning
        /// false, so false and a failure are different outcomes.
        /// </summary>
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool CreateQueueFolder([MarshalAs(UnmanagedType.BStr), In] string Name, [In] bool OpenFolder);

        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddIRI([MarshalAs(UnmanagedType.BStr), In] string IriaListText);

        [DispId(33)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ImportLinks([MarshalAs(UnmanagedType.BStr), In] string Urls, [In] int Flag);

        [DispId(34)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddUrlAndReferer([MarshalAs(UnmanagedType.BStr), In] string Urls, [MarshalAs(UnmanagedType.BStr), In] string Referer, [In] int Flag);

        [DispId(35)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool DeleteQueueFolder([MarshalAs(UnmanagedType.BStr), In] string AbsolutePath, [In] bool Confirm);

        [DispId(36)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool CreateQueueItem([MarshalAs(UnmanagedType.BStr), In] string DataText, [In] bool Confirm);

        [DispId(37)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool ExecuteAction([MarshalAs(UnmanagedType.BStr), In] string ActionName);

        /// <summary>
        /// The Index is sent as a raw 32-bit integer. This wrapper does no bounds check, so every
        /// index-taking member here depends on the native object to reject values that are out of
        /// range.
        /// </summary>
        [DispId(40)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetItemData([In] int Index);

        [DispId(41)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetItemData([In] int Index, [MarshalAs(UnmanagedType.BStr), In] string Value);

        [DispId(42)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool GetItemSelected([In] int Index);

        [DispId(43)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetItemSelected([In] int Index, [In] bool Value);

        /// <summary>
        /// IgnoreChars and SpaceToPlus are forwarded unchanged. UrlDecode below has a matching
        /// PlusToSpace flag under its own DispId, 38.
        /// </summary>
        [DispId(25)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string UrlEncode([MarshalAs(UnmanagedType.BStr), In] string Str, [MarshalAs(UnmanagedType.BStr), In] string IgnoreChars, [In] bool SpaceToPlus);

        [DispId(38)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string UrlDecode([MarshalAs(UnmanagedType.BStr), In] string Str, [In] bool PlusToSpace);

        [DispId(44)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Invalidate();

        /// <summary>
        /// Nothing in this wrapper makes BeginProgressBar come before ProgressBarStepBy or
        /// EndProgressBar. Any ordering or counting against MaxCount is up to the native object.
        /// </summary>
        [DispId(45)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeginProgressBar([In] int MaxCount);

        [DispId(46)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void EndProgressBar();

        [DispId(47)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ProgressBarStepBy([In] int Delta);

        /// <summary>
        /// DeleteItem uses DispId 48 and DeleteQueueItem uses 70, so although both take only an
        /// Index they are distinct members.
        /// </summary>
        [DispId(48)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DeleteItem([In] int Index);

        [DispId(49)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetItemFilename([In] int Index);

        [DispId(50)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ForceQueueFolders([MarshalAs(UnmanagedType.BStr), In] string AbsolutePath, [In] bool OpenFolder, [In] int Flag);

        [DispId(51)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool UpQueueFolder();

        [DispId(52)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ChangeTab([In] int Mode);

        [DispId(53)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetItemIndexFilename([In] int Index); 
        
        /// <summary>
        /// The result is marshalled as a 32-bit signed integer, so it can only hold values up to
        /// 2,147,483,647. A size such as 3,000,000,000 bytes cannot be represented in the return
        /// value.
        /// </summary>
        [DispId(54)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.I4)]
        public virtual extern int GetItemFileSize([In] int Index);

        /// <summary>
        /// The same 32-bit signed return range applies here, with the file named by a BSTR path
        /// rather than by an item index.
        /// </summary>
        [DispId(55)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.I4)]
        public virtual extern int GetFileSize([MarshalAs(UnmanagedType.BStr), In] string Filename);

        /// <summary>
        /// EnumQueueFolders2 takes the same argument as EnumQueueFolders but is a separate member,
        /// at DispId 56 rather than 29.
        /// </summary>
        [DispId(56)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string EnumQueueFolders2([MarshalAs(UnmanagedType.BStr), In] string AbsolutePath); 

        /// <summary>
        /// SpecialName with a get_ prefix, and the same DispId 61 as set_ItemSelected below, makes
        /// this pair the getter and setter of one indexed property in the COM view. In C# they are
        /// called as ordinary methods. GetItemSelected and SetItemSelected above cover the same
        /// arguments at DispIds 42 and 43.
        /// </summary>
        [DispId(61)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool get_ItemSelected([In] int Index);

        [DispId(61)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_ItemSelected([In] int Index, [In] bool Value);

        /// <summary>
        /// Together with set_OptionData, this forms an indexed property keyed by two strings,
        /// Section and Ident, under the shared DispId 62.
        /// </summary>
        [DispId(62)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_OptionData([MarshalAs(UnmanagedType.BStr), In] string Section, [MarshalAs(UnmanagedType.BStr), In] string Ident);

        [DispId(62)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_OptionData([MarshalAs(UnmanagedType.BStr), In] string Section, [MarshalAs(UnmanagedType.BStr), In] string Ident, [MarshalAs(UnmanagedType.BStr), In] string Value);

        /// <summary>
        /// This is the getter of the FolderData property pair at DispId 63, keyed by Section and
        /// Ident like OptionData.
        /// </summary>
        [DispId(63)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_FolderData([MarshalAs(UnmanagedType.BStr), In] string Section, [MarshalAs(UnmanagedType.BStr), In] string Ident);

        [DispId(63)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_FolderData([MarshalAs(UnmanagedType.BStr), In] string Section, [MarshalAs(UnmanagedType.BStr), In] string Ident, [MarshalAs(UnmanagedType.BStr), In] string Value);

        /// <summary>
        /// This returns the native answer as a bool, so a caller can test for a key before reading
        /// it instead of relying on whatever the getter returns for a missing key.
        /// </summary>
        [DispId(64)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool OptionDataExists([MarshalAs(UnmanagedType.BStr), In] string Section, [MarshalAs(UnmanagedType.BStr), In] string Ident);

        [DispId(65)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool FolderDataExists([MarshalAs(UnmanagedType.BStr), In] string Section, [MarshalAs(UnmanagedType.BStr), In] string Ident);

        /// <summary>
        /// The ImportLinks members use DispIds 66 to 73 and 82 to 84. This wrapper imposes no order
        /// between Start, Stop, Clear, Save, Load, Close and Regist.
        /// </summary>
        [DispId(66)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void StartImportLinks();

        [DispId(67)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void StopImportLinks();

        [DispId(68)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string AddQueueItem([MarshalAs(UnmanagedType.BStr), In] string ParentFolder, [MarshalAs(UnmanagedType.BStr), In] string DataText);

        [DispId(70)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DeleteQueueItem([In] int Index);

        [DispId(71)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ClearImportLinks();

        [DispId(72)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SaveImportLinks([MarshalAs(UnmanagedType.BStr), In] string Filename);

        [DispId(73)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void LoadImportLinks([MarshalAs(UnmanagedType.BStr), In] string Filename);

        [DispId(82)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CloseImportLinks();

        [DispId(83)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RegistImportLinks([MarshalAs(UnmanagedType.BStr), In] string FolderPath);

        /// <summary>
        /// IsBusyImportLinks and IsBusy are separate members at DispIds 84 and 85, each returning
        /// the native answer directly.
        /// </summary>
        [DispId(84)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool IsBusyImportLinks();

        [DispId(85)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool IsBusy();

        [DispId(74)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool FolderExists([MarshalAs(UnmanagedType.BStr), In] string AbsolutePath);

        [DispId(75)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ExtractQueueItem([In] int Index);

        /// <summary>
        /// Urls goes in as one BSTR and the expanded result comes back as one BSTR. A null result
        /// becomes a null managed string.
        /// </summary>
        [DispId(87)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ExpandUrls([MarshalAs(UnmanagedType.BStr), In] string Urls);

        /// <summary>
        /// The single-key Option and Folder members from here to DispId 93 take only an Ident and
        /// no Section. They are distinct from the two-key Section and Ident members above.
        /// </summary>
        [DispId(88)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetOptionValue([MarshalAs(UnmanagedType.BStr), In] string Ident);

        [DispId(89)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetOptionValue([MarshalAs(UnmanagedType.BStr), In] string Ident, [MarshalAs(UnmanagedType.BStr), In] string Value);

        [DispId(90)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool OptionValueExists([MarshalAs(UnmanagedType.BStr), In] string Ident);

        [DispId(91)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetFolderValue([MarshalAs(UnmanagedType.BStr), In] string Ident);

        [DispId(92)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetFolderValue([MarshalAs(UnmanagedType.BStr), In] string Ident, [MarshalAs(UnmanagedType.BStr), In] string Value);
        
        [DispId(93)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool FolderValueExists([MarshalAs(UnmanagedType.BStr), In] string Ident);

        /// <summary>
        /// Together with set_OptionValues, this forms an indexed property keyed by Ident alone,
        /// sharing DispId 94. get_FolderValues and set_FolderValues follow the same pattern at
        /// DispId 95.
        /// </summary>
        [DispId(94)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_OptionValues([MarshalAs(UnmanagedType.BStr), In] string Ident);

        [DispId(94)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_OptionValues([MarshalAs(UnmanagedType.BStr), In] string Ident, [MarshalAs(UnmanagedType.BStr), In] string Value);

        [DispId(95)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_FolderValues([MarshalAs(UnmanagedType.BStr), In] string Ident);

        [DispId(95)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_FolderValues([MarshalAs(UnmanagedType.BStr), In] string Ident, [MarshalAs(UnmanagedType.BStr), In] string Value);

        [DispId(96)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Update();

        /// <summary>
        /// Interval is passed on as a plain integer. Its unit and valid range are decided natively.
        /// </summary>
        [DispId(97)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ShowMessage([MarshalAs(UnmanagedType.BStr), In] string Title, [MarshalAs(UnmanagedType.BStr), In] string Msg, [In] int Interval);

        /// <summary>
        /// The I4 return is a 32-bit signed integer passed back unchanged. Event and GUIDSt are
        /// passed as BSTRs.
        /// </summary>
        [DispId(98)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.I4)]
        public virtual extern int ExecuteScript([MarshalAs(UnmanagedType.BStr), In] string Event, [MarshalAs(UnmanagedType.BStr), In] string GUIDSt);

        [DispId(99)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void FlashTrayIcon();

        /// <summary>
        /// This wrapper does not enforce that BeginUpdate and EndUpdate are called in matched
        /// pairs. Any nesting or counting between them happens inside the native object.
        /// </summary>
        [DispId(101)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeginUpdate();

        [DispId(102)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void EndUpdate();
    }
}
