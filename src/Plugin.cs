/*
 * Registers the JALRINEX kite bodies, kite input and output pins and winglet group markers with
 * the workspace by handling two workspace events. The shape event adds one instance of each
 * provider to the lists it receives and keeps the body list. The info event then reads that body
 * list to build stock-shape thumbnails, so it needs the shape event to have run first.
 */
using WireCAD.Interfaces;
using WireCAD.Delegates;
using WireCAD.BodyProviders;
using WireCAD.PortProviders;
using VectorDraw.Professional.vdCollections;
using WireCAD;

namespace WireCAD.Library.ExtraShapes.Plugin
{
    public class MyPlugin : IPluginCore
    {
        Workspace workspace = null;
        /// <summary>
        /// Set by the shape handler and read by the info handler; it stays null until the shape
        /// event has fired.
        /// </summary>
        BodyList list = null;

        public bool HasPermissionToRun(IWorkspace ws, Identity id)
        {
            // Every workspace and identity is allowed to run the plugin.
            return true;
        }
        public void Load(IWorkspace ws)
        {
            // The cast throws if the workspace is not a concrete Workspace.
            workspace = (Workspace)ws;
            workspace.GetCustomLibraryShapes += new GetCustomLibraryShapesDelegate(Workspace_GetCustomLibraryShapes);
            workspace.GetCustomLibraryShapeInfos += new GetCustomLibraryShapeInfosDelegate(Workspace_GetCustomLibraryShapeInfos);
        }

        public void Unload(IWorkspace ws)
        {
            // Removing a new delegate instance works because delegates compare equal by target and
            // method; the stored workspace is used here, not the ws argument.
            workspace.GetCustomLibraryShapes -= new GetCustomLibraryShapesDelegate(Workspace_GetCustomLibraryShapes);
            workspace.GetCustomLibraryShapeInfos -= new GetCustomLibraryShapeInfosDelegate(Workspace_GetCustomLibraryShapeInfos);
        }


        void Workspace_GetCustomLibraryShapes(object sender, GetCustomLibraryShapesEventArgs e)
        {
            // Each provider is constructed with the document of the list it is added to.
            JALRINEXBodyRectangleKite rectangle = new JALRINEXBodyRectangleKite(e.TheListOfBodies.TheDocument);
            e.TheListOfBodies.Add(rectangle);
            JALRINEXBodyOvalKite oval = new JALRINEXBodyOvalKite(e.TheListOfBodies.TheDocument);
            e.TheListOfBodies.Add(oval);
            list = e.TheListOfBodies;

            InputPinJALRINEXKite inkite = new InputPinJALRINEXKite(e.TheListOfInputPortTypes.TheDocument);
            e.TheListOfInputPortTypes.Add(inkite);

            OutputPinJALRINEXKite outkite = new OutputPinJALRINEXKite(e.TheListOfOuputPortTypes.TheDocument);
            e.TheListOfOuputPortTypes.Add(outkite);

            InputGroupMarkerVerticalLineWGroupTextAndWinglets ingroup = new InputGroupMarkerVerticalLineWGroupTextAndWinglets(e.TheListOfInputGroupMarkers.TheDocument);
            e.TheListOfInputGroupMarkers.Add(ingroup);

            OutputGroupMarkerVerticalLineWGroupTextAndWinglets outgroup = new OutputGroupMarkerVerticalLineWGroupTextAndWinglets(e.TheListOfOutputGroupMarkers.TheDocument);
            e.TheListOfOutputGroupMarkers.Add(outgroup);
        }
        void Workspace_GetCustomLibraryShapeInfos(object sender, GetCustomLibraryShapeInfosEventArgs e)
        {
            // The thumbnails are square, ShapeSize on each side, taken from the bodies found by
            // name in the stored list.
            StockShapeInfoEx TheStockShape = new StockShapeInfoEx
            {
                ShapeImage = list.FindName("JALRINEX-Rectangle-Kite").GetImage(e.ShapeSize, e.ShapeSize, null),
                Description = "JALRINEX-Rectangle-Kite",
                ShapeName = "JALRINEX-Rectangle-Kite"
            };
            // Inserting at positions 0 and 1 puts the rectangle, then the oval, ahead of the other
            // stock shapes.
            e.TheStockShapes.Insert(0, TheStockShape);
            TheStockShape = new StockShapeInfoEx
            {
                ShapeImage = list.FindName("JALRINEX-Oval-Kite").GetImage(e.ShapeSize, e.ShapeSize, null),
                Description = "JALRINEX-Oval-Kite",
                ShapeName = "JALRINEX-Oval-Kite"
            };
            e.TheStockShapes.Insert(1, TheStockShape);
        }

    }
}
