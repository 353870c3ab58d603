/*
 * Declares the IDispatch-only COM interface used to query a catalog database by XPath string, load
 * it from a path and reset its cache.
 */
using System;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Runtime.InteropServices;

namespace CatalogManager
{
    #region Catalog database schema COM interfaces

    [ComImport]
    [Guid("F5113834-94EA-4CAA-ACAF-8CA57CA20B81")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICatalogInterface
    {
        /// <summary>
        /// IDispatch calls are routed by DispId, so these numbers, not the order of the methods,
        /// must match the COM server.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(1)]
        object Query([MarshalAs(UnmanagedType.BStr)] string xpath);

        [DispId(3)]
        bool Load([MarshalAs(UnmanagedType.BStr)] string path);

        [DispId(11)]
        bool ResetCache([MarshalAs(UnmanagedType.BStr)] string path);
    }
    #endregion

}
