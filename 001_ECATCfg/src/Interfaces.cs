/*
 * Declares callbacks: a filter that picks devices from a parsed ESI file and confirms prompts, a
 * COM-visible logger, and an upward Parent link for walking a hierarchy.
 */
using System;
using System.Runtime.InteropServices;

namespace ECATCfg
{
	public interface IImportESIFilter
	{
		ESIFile.EtherCATInfoDescriptionsDevice[] SelectDevices(string esiFileName, ESIFile.EtherCATInfo esiInfo);
		bool ConfirmDlg(string msg, bool alert);
	}

    [ComVisible(true)]
    [Guid("3FE6484D-37CC-4C07-B6CF-ED64F1BC6E30")]
    public interface ILogger
    {
        void PrintMessage(string msg, enuLogLevels level);
    }

	public interface IParentHierarchy
	{
		IParentHierarchy Parent { get; }
	}
}
