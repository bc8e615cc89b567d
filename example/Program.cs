/* The start: WireCAD is not rebuilt, so this console program does the host's part and no more.
 * It loads MyPlugin, raises the two library events, draws the device given on the command line
 * with each registered body, the KITE pins and the group markers, prints each block, and unloads. */
using System;
using System.Collections.Generic;
using System.Linq;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using WireCAD.BodyProviders;
using WireCAD.Enums;
using WireCAD.GlobalDataAccess;
using WireCAD.GroupMarkers;
using WireCAD.PortProviders;

namespace WireCAD.Library.ExtraShapes.Plugin.Example
{
    class Program
    {
        static int Main(string[] args)
        {
            List<Inputs> inputs = new List<Inputs>();
            List<Outputs> outputs = new List<Outputs>();
            DisplayPropertyInfoEx display = new DisplayPropertyInfoEx();
            string group = null;
            foreach (string arg in args)
            {
                // Splitting into at most two parts keeps any later '=' inside the value, and an
                // argument without '=' gets an empty value.
                string[] pair = arg.Split(new[] { '=' }, 2);
                string value = pair.Length > 1 ? pair[1] : "";
                // The three padding nulls make f[0] to f[3] always exist, so "in=A|B" gives Name
                // A, Conn B, and null Type and TagString, while a bare "in=" gives an empty Name
                // and nulls elsewhere.
                string[] f = value.Split('|').Concat(new string[3]).ToArray(); /* Name|Conn|Type[|TagString] */
                // Keys other than the four cases are ignored, and repeated mode or group arguments
                // leave the last one in force.
                switch (pair[0])
                {
                    case "in": inputs.Add(new Inputs { Name = f[0], Conn = f[1], Type = f[2], TagString = f[3] }); break;
                    case "out": outputs.Add(new Outputs { Name = f[0], Conn = f[1], Type = f[2], TagString = f[3] }); break;
                    // Enum.Parse is case-sensitive here and throws on a name that is not a
                    // CreationModes member, which ends the program.
                    case "mode": display.CreationMode = (CreationModes)Enum.Parse(typeof(CreationModes), value); break;
                    // Any group argument, even "group=" with an empty value, makes group non-null
                    // and so turns the group markers on.
                    case "group": group = value; break;
                }
            }
            // Requiring at least one pin also keeps the Math.Max(...) - 1 term in the body height
            // at zero or above.
            if (inputs.Count + outputs.Count == 0)
            {
                Console.WriteLine("usage: Example in=Name|Conn|Type[|TagString] ... out=Name|Conn|Type[|TagString] ... [mode=<{0}>] [group=<text>]",
                    string.Join("|", Enum.GetNames(typeof(CreationModes))));
                return 1;
            }

            vdDocument doc = new vdDocument();
            Workspace workspace = new Workspace();
            MyPlugin plugin = new MyPlugin();
            // The permission check must pass before Load; a refusal exits with 1, like the usage
            // case.
            if (!plugin.HasPermissionToRun(workspace, new Identity()))
            {
                Console.WriteLine("MyPlugin has no permission to run.");
                return 1;
            }
            plugin.Load(workspace);

            GetCustomLibraryShapesEventArgs shapes = new GetCustomLibraryShapesEventArgs(doc);
            // The lists on shapes are read after this call and used for the whole drawing loop
            // below.
            workspace.RaiseGetCustomLibraryShapes(shapes);
            Console.WriteLine("Bodies: " + Names(shapes.TheListOfBodies));
            Console.WriteLine("Input pins: " + Names(shapes.TheListOfInputPortTypes));
            Console.WriteLine("Output pins: " + Names(shapes.TheListOfOuputPortTypes));
            Console.WriteLine("Input group markers: " + Names(shapes.TheListOfInputGroupMarkers));
            Console.WriteLine("Output group markers: " + Names(shapes.TheListOfOutputGroupMarkers));

            // ShapeSize is set before the event is raised, and the image sizes printed for each
            // stock shape show what came back.
            GetCustomLibraryShapeInfosEventArgs infos = new GetCustomLibraryShapeInfosEventArgs { ShapeSize = 64 };
            workspace.RaiseGetCustomLibraryShapeInfos(infos);
            foreach (StockShapeInfoEx stock in infos.TheStockShapes)
                Console.WriteLine("Stock shape: {0}, \"{1}\", image {2}x{3}", stock.ShapeName, stock.Description, stock.ShapeImage.Width, stock.ShapeImage.Height);

            InputPinProviderBase inPin = shapes.TheListOfInputPortTypes.FindName("KITE");
            OutputPinProviderBase outPin = shapes.TheListOfOuputPortTypes.FindName("KITE");
            // spacing is the vertical step between neighbouring pins on either side.
            double spacing = MathEx.DivideByOneHundred(display.PinSpacing);
            // Each body gets its own new block and config, so the entities and points printed for
            // one body never include another's.
            foreach (BodyProviderBase body in shapes.TheListOfBodies)
            {
                /* The body as tall as its pins and paddings need, at 0,0; the width is the host's choice */
                BodyProviderConfig settings = new BodyProviderConfig
                {
                    DisplayPropertyInfo = display, Layer = doc.Layers.FindName("0"), Block = new vdBlock(), Width = 4,
                    Height = MathEx.DivideByOneHundred(2 * display.VerticalPadding) + (Math.Max(inputs.Count, outputs.Count) - 1) * spacing
                };
                // Draw runs before top is read, so top uses settings.Height and VerticalPadding as
                // they stand after the body has drawn.
                body.Draw(settings);

                /* The pins step down from the padding in force after the body's Draw */
                double top = settings.Height - MathEx.DivideByOneHundred(display.VerticalPadding);
                gPoints points = new gPoints();
                // Pin i sits i * spacing below top with a 1-based Position; with top 2 and spacing
                // 0.5, three inputs land at y 2, 1.5 and 1, and outputs do the same at x = Width.
                for (int i = 0; i < inputs.Count; i++)
                    points.AddRange(inPin.Draw(new InputPortProviderConfig { DisplayPropertyInfo = display, Layer = settings.Layer, Block = settings.Block, Input = inputs[i], Position = i + 1, OriginY = top - i * spacing }));
                for (int i = 0; i < outputs.Count; i++)
                    points.AddRange(outPin.Draw(new OutputPortProviderConfig { DisplayPropertyInfo = display, Layer = settings.Layer, Block = settings.Block, Output = outputs[i], Position = i + 1, OriginX = settings.Width, OriginY = top - i * spacing }));
                // Markers on a side span from top down to that side's last pin, and are skipped
                // when that side has no pins.
                if (group != null && inputs.Count > 0)
                    foreach (InputGroupMarkerProviderBase marker in shapes.TheListOfInputGroupMarkers)
                        marker.Draw(GroupMarker<InputGroupMarkerConfig>(settings, top, top - (inputs.Count - 1) * spacing, group));
                if (group != null && outputs.Count > 0)
                    foreach (OutputGroupMarkerProviderBase marker in shapes.TheListOfOutputGroupMarkers)
                        marker.Draw(GroupMarker<OutputGroupMarkerConfig>(settings, top, top - (outputs.Count - 1) * spacing, group));
                // AfterDrawAll comes only once the body, pins and markers are all in the block.
                body.AfterDrawAll(settings);

                Console.WriteLine();
                Console.WriteLine("{0}: block origin {1}", body.Name, Point(settings.Block.Origin));
                // Entities print in block order, one line each, followed by the collected
                // connection points.
                foreach (vdFigure figure in settings.Block.Entities)
                    Console.WriteLine("  " + Describe(figure));
                Console.WriteLine("  connection points: " + string.Join(" ", points.Select(Point)));
            }

            // Unload runs only on the full path; the early returns above exit without it.
            plugin.Unload(workspace);
            return 0;
        }

        /// <summary>
        /// Both marker config types are filled the same way from the body's display, layer and
        /// block, with Height = top - bottom, so top 2 and bottom 1 give 1, and a single pin gives
        /// 0.
        /// </summary>
        static T GroupMarker<T>(BodyProviderConfig body, double top, double bottom, string group) where T : GroupMarkerConfig, new()
        {
            return new T { DisplayPropertyInfo = body.DisplayPropertyInfo, Layer = body.Layer, Block = body.Block, ParentBody = body, TopPortY = top, BottomPortY = bottom, Height = top - bottom, GroupText = group };
        }

        static string Names(IEnumerable<ProviderBase> providers)
        {
            // Each provider prints as its Name followed by its runtime type name in brackets.
            return string.Join(", ", providers.Select(p => p.Name + " (" + p.GetType().Name + ")"));
        }

        static string Point(gPoint p)
        {
            // Up to three decimals are kept and trailing zeros dropped, so 1.5 prints as 1.5 and
            // 1/3 as 0.333.
            return string.Format("({0:0.###}, {1:0.###})", p.x, p.y);
        }

        static string Describe(vdFigure figure)
        {
            string text = figure.GetType().Name + " on " + figure.Layer.Name + ": ";
            // Cases are tried top to bottom and the first match wins; a figure matching none gets
            // only its type and layer.
            switch (figure)
            {
                case vdLine line:
                    return text + Point(line.StartPoint) + " - " + Point(line.EndPoint);
                case vdPolyline poly:
                    // A bulge is shown only on vertices where it is nonzero.
                    return text + string.Join(" - ", poly.VertexList.Select(v => Point(v) + (v.Bulge != 0 ? " bulge " + v.Bulge : "")));
                case vdAttribDef attrib:
                    return text + string.Format("{0}=\"{1}\" at {2}{3}", attrib.TagString, attrib.ValueString, Point(attrib.InsertionPoint), attrib.InVisibleMode ? ", hidden" : "");
                case vdText label:
                    // Rotation is stored in radians and printed in degrees, so pi/2 shows as 90.
                    return text + string.Format("\"{0}\" at {1}, turned {2:0.#} degrees", label.TextString, Point(label.InsertionPoint), label.Rotation * 180 / Math.PI);
            }
            return text;
        }
    }
}
