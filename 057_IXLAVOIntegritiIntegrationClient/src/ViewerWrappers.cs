/*
 * Builds the IPC messages that create and initialize embedded viewers, and provides export-result
 * and grid-layout types around them. Each viewer wrapper overrides the base class's two message
 * factories. Each factory builds a message from a processor type and a parent window handle, tags
 * it with an integration viewer type and adds the wrapper's own fields. The export-result classes
 * are plain property holders, with one subclass per target kind. LayoutConfigurationHelper sizes a
 * table layout group to fit every viewer location, then places each layout item in its cell.
 */
namespace IXLAVO.Integriti.Integration.Client;

using System;
using System.Linq;
using System.Windows.Forms;
using App.Singletons;
using DevExpress.XtraLayout;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Common.ViewerIPC;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
/// <summary>
/// Viewer wrapper fixed to the DSLRCamera processor type, used both for the base constructor and
/// for both messages it builds.
/// </summary>
public class DSLRCameraViewerWrapper : ViewerWrapperBase
{
    public DSLRCameraViewerWrapper(Control parentPanel)
    : base(parentPanel, ProcessorType.DSLRCamera)
    {
    }
    /// <summary>
    /// Besides the processor type and handle, the create message gets a pool string through
    /// SingletonHolder101 but no viewer id.
    /// </summary>
    protected override CreateViewerIPCMessage CreateCreateViewerIPCMessage(nint parentHandle)
    {
        CreateViewerIPCMessage message = SingletonHolder98.Create(ProcessorType.DSLRCamera, parentHandle);
        SingletonHolder101.Invoke(message, StringPool.ReadString(1));
        SingletonHolder24.Invoke(message, IntegrationViewerType.DSLRCamera);
        return message;
    }
    /// <summary>
    /// The initialize message gets the base class's m_viewerId through UplandFlag in place of the
    /// pool string. Both messages get the same viewer type tag.
    /// </summary>
    protected override InitializeViewerIPCMessage CreateInitializeViewerIPCMessage(nint parentHandle)
    {
        InitializeViewerIPCMessage message = SingletonHolder31.Create(ProcessorType.DSLRCamera, parentHandle);
        UplandFlag.Invoke(message, m_viewerId);
        SingletonHolder24.Invoke(message, IntegrationViewerType.DSLRCamera);
        return message;
    }
}
/// <summary>
/// Shared fields for one footage export: the device, the time window and the outcome. Subclasses
/// add the item the footage was exported for.
/// </summary>
public class ExportCCTVFootageResultDetailsBase
{
    private IntegratedDevice m_exportDevice;

    private DateTimeOffset m_exportStartTime;

    private DateTimeOffset m_exportEndTime;

    private ExportCCTVFootageResult m_result;
    [IXLAVO.Util.Translation.IRDisplayName("Export Device")]
    public IntegratedDevice ExportDevice
    {
        get
        {
            return m_exportDevice;
        }
        set
        {
            m_exportDevice = value;
        }
    }
    [IXLAVO.Util.Translation.IRDisplayName("Start Time")]
    public DateTimeOffset ExportStartTime
    {
        get
        {
            return m_exportStartTime;
        }
        set
        {
            m_exportStartTime = value;
        }
    }
    [IXLAVO.Util.Translation.IRDisplayName("End Time")]
    public DateTimeOffset ExportEndTime
    {
        get
        {
            return m_exportEndTime;
        }
        set
        {
            m_exportEndTime = value;
        }
    }
    /// <summary>
    /// Unlike the other properties, Result carries no IRDisplayName attribute.
    /// </summary>
    public ExportCCTVFootageResult Result
    {
        get
        {
            return m_result;
        }
        set
        {
            m_result = value;
        }
    }
}
/// <summary>
/// Export details whose target is a Review.
/// </summary>
public class ExportReviewCCTVFootageResultDetails : ExportCCTVFootageResultDetailsBase
{
    private Review m_targetReview;
    [IXLAVO.Util.Translation.IRDisplayName("Target Review")]
    public Review TargetReview
    {
        get
        {
            return m_targetReview;
        }
        set
        {
            m_targetReview = value;
        }
    }
}
/// <summary>
/// Export details whose target is an Alert, named in full to pick the Alert type from the
/// DbObjects.Alert namespace.
/// </summary>
public class ExportAlertCCTVFootageResultDetails : ExportCCTVFootageResultDetailsBase
{
    private IXLAVO.Integriti.DbObjects.Alert.Alert m_targetAlert;
    [IXLAVO.Util.Translation.IRDisplayName("Target Alert")]
    public IXLAVO.Integriti.DbObjects.Alert.Alert TargetAlert
    {
        get
        {
            return m_targetAlert;
        }
        set
        {
            m_targetAlert = value;
        }
    }
}
/// <summary>
/// Export details whose target is an Entity.
/// </summary>
public class ExportEntityCCTVFootageResultDetails : ExportCCTVFootageResultDetailsBase
{
    private Entity m_targetEntity;
    [IXLAVO.Util.Translation.IRDisplayName("Target Entity")]
    public Entity TargetEntity
    {
        get
        {
            return m_targetEntity;
        }
        set
        {
            m_targetEntity = value;
        }
    }
}
public static class LayoutConfigurationHelper
{
    /// <summary>
    /// Makes the table exactly large enough for the farthest cell used by any location, and splits
    /// it into equal percentages. An empty location list makes Max throw before the table is
    /// changed.
    /// </summary>
    public static void ConfigureLayoutGrid(LayoutControlGroup layoutGroup, ViewerLayoutConfiguration viewerConfig)
    {
        // Row count is the largest row index plus row span, matching ConfigureLayoutItem; a
        // location at row 1 spanning 2 rows needs 3 rows.
        int rowCount = SingletonHolder08.Invoke(viewerConfig)
            .Max(location => SingletonHolder113.Invoke(location) + SingletonHolder46.Invoke(location));
        int columnCount = SingletonHolder08.Invoke(viewerConfig)
            .Max(location => XReader.Invoke(location) + FjordTag.Invoke(location));
        while (layoutGroup.OptionsTableLayoutGroup.RowDefinitions.Count < rowCount)
        {
            layoutGroup.OptionsTableLayoutGroup.AddRow();
        }
        // Extra rows are removed from the end, so the indices of the kept rows do not shift.
        while (layoutGroup.OptionsTableLayoutGroup.RowDefinitions.Count > rowCount)
        {
            layoutGroup.OptionsTableLayoutGroup.RemoveRowAt(layoutGroup.OptionsTableLayoutGroup.RowDefinitions.Count - 1, true);
        }
        while (layoutGroup.OptionsTableLayoutGroup.ColumnDefinitions.Count < columnCount)
        {
            layoutGroup.OptionsTableLayoutGroup.AddColumn();
        }
        while (layoutGroup.OptionsTableLayoutGroup.ColumnDefinitions.Count > columnCount)
        {
            layoutGroup.OptionsTableLayoutGroup.RemoveColumnAt(layoutGroup.OptionsTableLayoutGroup.ColumnDefinitions.Count - 1, true);
        }
        // Every column gets an equal share; with 3 columns each is 100.0 / 3, about 33.33 percent.
        foreach (ColumnDefinition cd in layoutGroup.OptionsTableLayoutGroup.ColumnDefinitions)
        {
            cd.SizeType = SizeType.Percent;
            cd.Width = 100.0 / columnCount;
        }
        foreach (RowDefinition c in layoutGroup.OptionsTableLayoutGroup.RowDefinitions)
        {
            c.SizeType = SizeType.Percent;
            c.Height = 100.0 / rowCount;
        }
    }
    public static void ConfigureLayoutItem(LayoutControlItem item, ViewerLayoutLocation locationConfig)
    {
        // Reset clears earlier cell settings before the index and span values from the location
        // are applied.
        item.OptionsTableLayoutItem.Reset();
        item.OptionsTableLayoutItem.ColumnIndex = XReader.Invoke(locationConfig);
        item.OptionsTableLayoutItem.RowIndex = SingletonHolder113.Invoke(locationConfig);
        item.OptionsTableLayoutItem.ColumnSpan = FjordTag.Invoke(locationConfig);
        item.OptionsTableLayoutItem.RowSpan = SingletonHolder46.Invoke(locationConfig);
        // Hides the item's caption so the viewer fills its cell.
        item.TextVisible = false;
    }
}
/// <summary>
/// Viewer wrapper for ID scanner plugins, using the processor type, device info and plugin id
/// supplied by the caller.
/// </summary>
public class ScannerIntegrationViewerWrapper : ViewerWrapperBase
{
    private Guid m_pluginId;
    public ScannerIntegrationViewerWrapper(Control parentPanel, DeviceInfo deviceInfo, ProcessorType
        processorType, Guid pluginId)
    : base(parentPanel, processorType)
    {
        // Both messages read CameraInfo and m_pluginId, so these must be set here before either
        // factory runs.
        CameraInfo = deviceInfo;
        m_pluginId = pluginId;
    }
    protected override CreateViewerIPCMessage CreateCreateViewerIPCMessage(nint parentHandle)
    {
        // Uses the base's m_targetProcessorType rather than a fixed type. Adds the device info, a
        // pool string, the IdScanner tag and the plugin id.
        CreateViewerIPCMessage message = SingletonHolder98.Create(m_targetProcessorType, parentHandle);
        CameraInfoHolder.Invoke(message, CameraInfo);
        SingletonHolder101.Invoke(message, StringPool.ReadString(58));
        SingletonHolder24.Invoke(message, IntegrationViewerType.IdScanner);
        PluginIdHolder.Invoke(message, m_pluginId);
        return message;
    }
    protected override InitializeViewerIPCMessage CreateInitializeViewerIPCMessage(nint parentHandle)
    {
        // Carries the same device info, IdScanner tag and plugin id as the create message, plus
        // m_viewerId and no pool string.
        InitializeViewerIPCMessage message = SingletonHolder31.Create(m_targetProcessorType, parentHandle);
        CameraInfoHolder.Invoke(message, CameraInfo);
        UplandFlag.Invoke(message, m_viewerId);
        SingletonHolder24.Invoke(message, IntegrationViewerType.IdScanner);
        PluginIdHolder.Invoke(message, m_pluginId);
        return message;
    }
}
