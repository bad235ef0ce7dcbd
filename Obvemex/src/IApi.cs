/*
 * Declares the managed view of a COM dual interface that an external automation server implements,
 * so C# code holding such an object can call it through a runtime callable wrapper. Nothing here
 * is implemented in managed code, and each call crosses into native code with strings marshalled
 * as BSTR. Members can be reached early bound through vtable slots, which follow declaration
 * order, or late bound through IDispatch by their DispId numbers. For that reason the GUID, the
 * member order and every DispId must match the server's own definition.
 */
using System;
using System.Runtime.InteropServices;

namespace Obvemex {

    /// <summary>
    /// FDual and FDispatchable mark the interface as deriving from IDispatch while also having a
    /// vtable. ComImport with the Guid makes the runtime request that IID from the native object
    /// through QueryInterface instead of treating this as a managed interface, so changing the GUID
    /// breaks the cast to IApi.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("552808B4-8E20-48EF-9168-262FCD0C566E")]
    [ComImport]
    public interface IApi {
        /// <summary>
        /// DispIds here are neither in declaration order nor contiguous, for example 12 and 13 come
        /// before 7 and 11 further down. Vtable slots follow declaration order, not DispId, so
        /// members must not be moved and new ones belong after the last member. Flag arguments pass
        /// as plain 32-bit ints with no check on this side.
        /// </summary>
        [DispId(12)]
        void AddUrl([In, MarshalAs(UnmanagedType.BStr)] string Urls, [In] int Flag);

        [DispId(13)]
        void Import([In, MarshalAs(UnmanagedType.BStr)] string Filename);

        [DispId(14)]
        void Save();

        [DispId(15)]
        void Quit();

        [DispId(16)]
        void Download([In, MarshalAs(UnmanagedType.BStr)] string Url, [In] int Flag);

        [DispId(18)]
        void Clear();

        [DispId(19)]
        void ForegroundWindow();

        [DispId(20)]
        void Start([In] int Flag);

        [DispId(21)]
        void Stop([In] int Flag);

        [DispId(22)]
        void Dialup();

        [DispId(23)]
        void Hangup();

        [DispId(26)]
        void Paste([In] int Flag);

        /// <summary>
        /// The returned BSTR is copied into a managed string and then freed by the marshaller, and
        /// a null BSTR arrives as null. PreserveSig is not set, so the native HRESULT is hidden and
        /// a failure code is raised as an exception instead of being returned.
        /// </summary>
        [DispId(29)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string EnumQueueFolders([In, MarshalAs(UnmanagedType.BStr)] string AbsolutePath);

        [DispId(28)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOptionData([In, MarshalAs(UnmanagedType.BStr)] string Section, [In, MarshalAs(UnmanagedType.BStr)] string Ident);

        [DispId(30)]
        void SetOptionData([In, MarshalAs(UnmanagedType.BStr)] string Section, [In, MarshalAs(UnmanagedType.BStr)] string Ident, [In, MarshalAs(UnmanagedType.BStr)] string Value);

        [DispId(31)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFolderData([In, MarshalAs(UnmanagedType.BStr)] string Section, [In, MarshalAs(UnmanagedType.BStr)] string Ident);

        [DispId(32)]
        void SetFolderData([In, MarshalAs(UnmanagedType.BStr)] string Section, [In, MarshalAs(UnmanagedType.BStr)] string Ident, [In, MarshalAs(UnmanagedType.BStr)] string Value);

        /// <summary>
        /// A bool without MarshalAs in a COM interface marshals as VARIANT_BOOL. Because the
        /// HRESULT is consumed by the runtime, the declared bool is the method's retval output, not
        /// its native return value.
        /// </summary>
        [DispId(7)]
        bool CreateQueueFolder([In, MarshalAs(UnmanagedType.BStr)] string Name, [In] bool OpenFolder);

        [DispId(11)]
        void AddIRI([In, MarshalAs(UnmanagedType.BStr)] string IriaListText);

        [DispId(33)]
        void ImportLinks([In, MarshalAs(UnmanagedType.BStr)] string Urls, [In] int Flag);

        [DispId(34)]
        void AddUrlAndReferer([In, MarshalAs(UnmanagedType.BStr)] string Urls, [In, MarshalAs(UnmanagedType.BStr)] string Referer, [In] int Flag);

        [DispId(35)]
        bool DeleteQueueFolder([In, MarshalAs(UnmanagedType.BStr)] string AbsolutePath, [In] bool Confirm);

        [DispId(36)]
        bool CreateQueueItem([In, MarshalAs(UnmanagedType.BStr)] string DataText, [In] bool Confirm);

        [DispId(37)]
        bool ExecuteAction([In, MarshalAs(UnmanagedType.BStr)] string ActionName);

        /// <summary>
        /// The interface performs no range check on Index. Any error the server reports as a
        /// failing HRESULT reaches the caller as an exception.
        /// </summary>
        [DispId(40)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetItemData([In] int Index);

        [DispId(41)]
        void SetItemData([In] int Index, [In, MarshalAs(UnmanagedType.BStr)] string Value);

        [DispId(42)]
        bool GetItemSelected([In] int Index);

        [DispId(43)]
        void SetItemSelected([In] int Index, [In] bool Value);

        [DispId(25)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string UrlEncode([In, MarshalAs(UnmanagedType.BStr)] string Str, [In, MarshalAs(UnmanagedType.BStr)] string IgnoreChars, [In] bool SpaceToPlus);

        [DispId(38)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string UrlDecode([In, MarshalAs(UnmanagedType.BStr)] string Str, [In] bool PlusToSpace);

        [DispId(44)]
        void Invalidate();

        [DispId(45)]
        void BeginProgressBar([In] int MaxCount);

        [DispId(46)]
        void EndProgressBar();

        [DispId(47)]
        void ProgressBarStepBy([In] int Delta);

        [DispId(48)]
        void DeleteItem([In] int Index);

        [DispId(49)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetItemFilename([In] int Index);

        [DispId(50)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ForceQueueFolders([In, MarshalAs(UnmanagedType.BStr)] string AbsolutePath, [In] bool OpenFolder, [In] int Flag);

        [DispId(51)]
        bool UpQueueFolder();

        [DispId(52)]
        void ChangeTab([In] int Mode);

        [DispId(53)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetItemIndexFilename([In] int Index);

        /// <summary>
        /// The size comes back as a signed 32-bit int exactly as the server's retval provides it,
        /// with no conversion on this side.
        /// </summary>
        [DispId(54)]
        int GetItemFileSize([In] int Index);

        [DispId(55)]
        int GetFileSize([In, MarshalAs(UnmanagedType.BStr)] string Filename);

        [DispId(56)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string EnumQueueFolders2([In, MarshalAs(UnmanagedType.BStr)] string AbsolutePath);

        /// <summary>
        /// A property getter and setter share one DispId (61 here) because IDispatch tells get from
        /// put by invoke kind, not by id. C# cannot declare named properties with parameters, so
        /// each half is written as a plain method, and the pair takes two consecutive vtable slots
        /// in this order.
        /// </summary>
        [DispId(61)]
        bool get_ItemSelected([In] int Index);
        [DispId(61)]
        void set_ItemSelected([In] int Index, [In] bool Value);

        /// <summary>
        /// Separate from GetOptionData and SetOptionData, which have their own DispIds 28 and 30.
        /// Keep both sets even if they look alike, because each one occupies its own vtable slot.
        /// </summary>
        [DispId(62)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_OptionData([In, MarshalAs(UnmanagedType.BStr)] string Section, [In, MarshalAs(UnmanagedType.BStr)] string Ident);
        [DispId(62)]
        void set_OptionData([In, MarshalAs(UnmanagedType.BStr)] string Section, [In, MarshalAs(UnmanagedType.BStr)] string Ident, [In, MarshalAs(UnmanagedType.BStr)] string Value);

        [DispId(63)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_FolderData([In, MarshalAs(UnmanagedType.BStr)] string Section, [In, MarshalAs(UnmanagedType.BStr)] string Ident);
        [DispId(63)]
        void set_FolderData([In, MarshalAs(UnmanagedType.BStr)] string Section, [In, MarshalAs(UnmanagedType.BStr)] string Ident, [In, MarshalAs(UnmanagedType.BStr)] string Value);

        [DispId(64)]
        bool OptionDataExists([In, MarshalAs(UnmanagedType.BStr)] string Section, [In, MarshalAs(UnmanagedType.BStr)] string Ident);

        [DispId(65)]
        bool FolderDataExists([In, MarshalAs(UnmanagedType.BStr)] string Section, [In, MarshalAs(UnmanagedType.BStr)] string Ident);

        [DispId(66)]
        void StartImportLinks();

        [DispId(67)]
        void StopImportLinks();

        /// <summary>
        /// Two BSTRs go in and one comes back. Each inbound string is converted to a temporary BSTR
        /// that the marshaller releases after the call.
        /// </summary>
        [DispId(68)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string AddQueueItem([In, MarshalAs(UnmanagedType.BStr)] string ParentFolder, [In, MarshalAs(UnmanagedType.BStr)] string DataText);

        [DispId(70)]
        void DeleteQueueItem([In] int Index);

        [DispId(71)]
        void ClearImportLinks();

        [DispId(72)]
        void SaveImportLinks([In, MarshalAs(UnmanagedType.BStr)] string Filename);

        [DispId(73)]
        void LoadImportLinks([In, MarshalAs(UnmanagedType.BStr)] string Filename);

        [DispId(82)]
        void CloseImportLinks();

        [DispId(83)]
        void RegistImportLinks([In, MarshalAs(UnmanagedType.BStr)] string FolderPath);

        [DispId(84)]
        bool IsBusyImportLinks();

        [DispId(85)]
        bool IsBusy();

        [DispId(74)]
        bool FolderExists([In, MarshalAs(UnmanagedType.BStr)] string AbsolutePath);

        [DispId(75)]
        void ExtractQueueItem([In] int Index);

        [DispId(87)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ExpandUrls([In, MarshalAs(UnmanagedType.BStr)] string Urls);

        [DispId(88)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOptionValue([In, MarshalAs(UnmanagedType.BStr)] string Ident);

        [DispId(89)]
        void SetOptionValue([In, MarshalAs(UnmanagedType.BStr)] string Ident, [In, MarshalAs(UnmanagedType.BStr)] string Value);

        [DispId(90)]
        bool OptionValueExists([In, MarshalAs(UnmanagedType.BStr)] string Ident);

        [DispId(91)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFolderValue([In, MarshalAs(UnmanagedType.BStr)] string Ident);

        [DispId(92)]
        void SetFolderValue([In, MarshalAs(UnmanagedType.BStr)] string Ident, [In, MarshalAs(UnmanagedType.BStr)] string Value);

        [DispId(93)]
        bool FolderValueExists([In, MarshalAs(UnmanagedType.BStr)] string Ident);

        /// <summary>
        /// These are the same get/put pattern as DispIds 61 to 63, this time with one key argument,
        /// and each pair must stay adjacent.
        /// </summary>
        [DispId(94)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_OptionValues([In, MarshalAs(UnmanagedType.BStr)] string Ident);
        [DispId(94)]
        void set_OptionValues([In, MarshalAs(UnmanagedType.BStr)] string Ident, [In, MarshalAs(UnmanagedType.BStr)] string Value);

        [DispId(95)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_FolderValues([In, MarshalAs(UnmanagedType.BStr)] string Ident);
        [DispId(95)]
        void set_FolderValues([In, MarshalAs(UnmanagedType.BStr)] string Ident, [In, MarshalAs(UnmanagedType.BStr)] string Value);

        [DispId(96)]
        void Update();

        /// <summary>
        /// Interval is passed through unchanged as an int. This side does not interpret units or
        /// ranges.
        /// </summary>
        [DispId(97)]
        void ShowMessage([In, MarshalAs(UnmanagedType.BStr)] string Title, [In, MarshalAs(UnmanagedType.BStr)] string Msg, [In] int Interval);

        /// <summary>
        /// The int result is the retval, distinct from the hidden HRESULT, so a failing call throws
        /// rather than returning a value here.
        /// </summary>
        [DispId(98)]
        int ExecuteScript([In, MarshalAs(UnmanagedType.BStr)] string Event, [In, MarshalAs(UnmanagedType.BStr)] string GUIDSt);

        [DispId(99)]
        void FlashTrayIcon();

        /// <summary>
        /// DispIds 101 and 102 are the highest in the interface, and these are its last two vtable
        /// slots, so any addition after them must also come after them in declaration order.
        /// </summary>
        [DispId(101)]
        void BeginUpdate();

        [DispId(102)]
        void EndUpdate();
    }
}
