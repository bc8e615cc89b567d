/* Stand-in for WireCAD, the host CAD program that loads this plug-in; it is not rebuilt.
 * Only the members that the plug-in, the example and the tests call. */
using System;
using System.Collections.Generic;
using System.Drawing;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using WireCAD.BodyProviders;
using WireCAD.Delegates;
using WireCAD.Enums;
using WireCAD.GroupMarkers;
using WireCAD.Interfaces;
using WireCAD.PortProviders;

namespace WireCAD
{
    public static class MathEx
    {
        public static double DivideByOneHundred(double value)
        {
            return value / 100;
        }
    }

    /* The display properties of a shape, in 1/100 DU, with the host's defaults */
    public class DisplayPropertyInfoEx
    {
        public CreationModes CreationMode { get; set; }
        public double VerticalPadding { get; set; } = 100;
        public double PinSpacing { get; set; } = 100;
        public double PinWidth { get; set; } = 50;
        public double TextHeight { get; set; } = 10;
        public double BodyPenWidth { get; set; } = 1;
        public vdColor BodyColor { get; set; }
        public bool HideInputConnector { get; set; }
        public bool HideOutputConnector { get; set; }
        public double NudgeHorizontalConnectorTextPosition { get; set; } = 5;
        public double NudgeVerticalConnectorTextPosition { get; set; } = 5;
        public double NudgeVerticalPinTextPosition { get; set; } = 5;
        public double InputGroupCenterOffset { get; set; } = -150;
        public double OutputGroupCenterOffset { get; set; } = 150;
    }

    /* The plug-ins hook the workspace's library events, and the host raises them */
    public class Workspace : IWorkspace
    {
        public event GetCustomLibraryShapesDelegate GetCustomLibraryShapes;
        public event GetCustomLibraryShapeInfosDelegate GetCustomLibraryShapeInfos;
        public void RaiseGetCustomLibraryShapes(GetCustomLibraryShapesEventArgs e)
        {
            GetCustomLibraryShapes?.Invoke(this, e);
        }
        public void RaiseGetCustomLibraryShapeInfos(GetCustomLibraryShapeInfosEventArgs e)
        {
            GetCustomLibraryShapeInfos?.Invoke(this, e);
        }
    }

    public class Identity
    {
    }

    /* Fresh lists of the document, for the plug-ins to add their shapes to */
    public class GetCustomLibraryShapesEventArgs : EventArgs
    {
        public GetCustomLibraryShapesEventArgs(vdDocument doc)
        {
            TheListOfBodies = new BodyList(doc);
            TheListOfInputPortTypes = new ProviderList<InputPinProviderBase>(doc);
            TheListOfOuputPortTypes = new ProviderList<OutputPinProviderBase>(doc);
            TheListOfInputGroupMarkers = new ProviderList<InputGroupMarkerProviderBase>(doc);
            TheListOfOutputGroupMarkers = new ProviderList<OutputGroupMarkerProviderBase>(doc);
        }
        public BodyList TheListOfBodies { get; }
        public ProviderList<InputPinProviderBase> TheListOfInputPortTypes { get; }
        public ProviderList<OutputPinProviderBase> TheListOfOuputPortTypes { get; }
        public ProviderList<InputGroupMarkerProviderBase> TheListOfInputGroupMarkers { get; }
        public ProviderList<OutputGroupMarkerProviderBase> TheListOfOutputGroupMarkers { get; }
    }

    public class GetCustomLibraryShapeInfosEventArgs : EventArgs
    {
        public int ShapeSize { get; set; }
        public List<StockShapeInfoEx> TheStockShapes { get; } = new List<StockShapeInfoEx>();
    }

    public class StockShapeInfoEx
    {
        public Image ShapeImage { get; set; }
        public string Description { get; set; }
        public string ShapeName { get; set; }
    }

    /* What bodies, pins and group markers have in common: a name, and the document they draw into */
    public class ProviderBase
    {
        public ProviderBase(vdDocument doc)
        {
            TheDocument = doc;
        }
        public string Name { get; set; }
        public vdDocument TheDocument { get; }
    }

    public class ProviderList<T> : List<T> where T : ProviderBase
    {
        public ProviderList(vdDocument doc)
        {
            TheDocument = doc;
        }
        public vdDocument TheDocument { get; }
        public T FindName(string name)
        {
            return Find(provider => provider.Name == name);
        }
    }

    /* What the settings of bodies, pins and group markers have in common */
    public class ProviderConfig
    {
        public DisplayPropertyInfoEx DisplayPropertyInfo { get; set; }
        public vdLayer Layer { get; set; }
        public vdBlock Block { get; set; }
    }
}

namespace WireCAD.Interfaces
{
    public interface IPluginCore
    {
        bool HasPermissionToRun(IWorkspace ws, Identity id);
        void Load(IWorkspace ws);
        void Unload(IWorkspace ws);
    }

    public interface IWorkspace
    {
    }
}

namespace WireCAD.Delegates
{
    public delegate void GetCustomLibraryShapesDelegate(object sender, GetCustomLibraryShapesEventArgs e);
    public delegate void GetCustomLibraryShapeInfosDelegate(object sender, GetCustomLibraryShapeInfosEventArgs e);
}

namespace WireCAD.Enums
{
    /* QuickTag: a shape drawn by hand from the library */
    public enum CreationModes { QuickTag, EditMode, OperationalMode, QuickTagFromDatabase }
}

namespace WireCAD.GlobalDataAccess
{
    public class Inputs
    {
        public string Name { get; set; }
        public string Conn { get; set; }
        public string Type { get; set; }
        public string TagString { get; set; }
    }

    public class Outputs
    {
        public string Name { get; set; }
        public string Conn { get; set; }
        public string Type { get; set; }
        public string TagString { get; set; }
    }
}
