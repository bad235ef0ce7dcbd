using System.Runtime.InteropServices;

namespace Obvemex {
    /// <summary>
    /// Coclass interface: shares IFolder's GUID, and new Folder() creates a FolderClass.
    /// </summary>
    [ComImport, Guid("9D18DB2E-D84C-4318-817E-0883141597EF"), CoClass(typeof(FolderClass))]
    public interface Folder : IFolder {
    }

    /// <summary>
    /// A queue item, passed to IFolder.AddItem as an interface pointer; none of its members is
    /// used, so none is declared.
    /// </summary>
    public interface Item {
    }
}
