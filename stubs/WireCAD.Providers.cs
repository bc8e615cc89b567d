/* Stand-in for WireCAD's provider bases, the host CAD program's side of the bodies, pins and
 * group markers that a plug-in registers; it is not rebuilt. Only the members that the plug-in,
 * the example and the tests call. */
using System.Drawing;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using WireCAD.BodyProviders;
using WireCAD.GlobalDataAccess;

namespace WireCAD.BodyProviders
{
    public class BodyProviderBase : ProviderBase
    {
        public BodyProviderBase(vdDocument doc) : base(doc) { }
        public int OldShapeNumber { get; set; }
        public bool CanTearRight { get; set; }
        public bool CanTearTop { get; set; }
        public bool CanTearLeft { get; set; }
        public bool CanTearBottom { get; set; }
        public ExtendedPropertyBase ExtendedProperties { get; set; }
        public virtual void Draw(BodyProviderConfig settings) { }
        public virtual void AfterDrawAll(BodyProviderConfig settings) { }
        /* The body's preview: WireCAD's renderer is not rebuilt, so a blank bitmap of the asked size */
        public Bitmap GetImage(int width, int height, DisplayPropertyInfoEx display)
        {
            return new Bitmap(width, height);
        }
    }

    public class ExtendedPropertyBase
    {
    }

    public class BodyProviderConfig : ProviderConfig
    {
        public double OriginX { get; set; }
        public double OriginY { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public bool DefaultInputTextOutside { get; set; }
        public bool DefaultOutputTextOutside { get; set; }
        public bool DefaultVerticallyCenterPins { get; set; }
        public vdFigure InputIntersectingBody { get; set; }
        public vdFigure OutputIntersectingBody { get; set; }
        public gPoint BodyCenterPoint { get { return new gPoint(OriginX + Width / 2, OriginY + Height / 2); } }
    }

    public class BodyList : ProviderList<BodyProviderBase>
    {
        public BodyList(vdDocument doc) : base(doc) { }
    }
}

namespace WireCAD.PortProviders
{
    /* What the input and output pins have in common */
    public class PinProviderBase : ProviderBase
    {
        public PinProviderBase(vdDocument doc) : base(doc) { }
        /* An attribute on the named layer and text style, each found or added by name; hidden unless visible */
        public vdAttribDef CreateAttrib(bool visible, string tag, string value, gPoint point, double height, string layerName, string styleName)
        {
            vdAttribDef attrib = new vdAttribDef { TagString = tag, ValueString = value, InsertionPoint = point, Height = height, InVisibleMode = !visible };
            attrib.SetUnRegisterDocument(TheDocument);
            attrib.Layer = TheDocument.Layers.FindName(layerName) ?? TheDocument.Layers.Add(layerName);
            if (styleName != null)
                attrib.Style = TheDocument.TextStyles.FindName(styleName) ?? TheDocument.TextStyles.Add(styleName);
            return attrib;
        }
    }

    public class InputPinProviderBase : PinProviderBase
    {
        public InputPinProviderBase(vdDocument doc) : base(doc) { }
        public virtual gPoints Draw(InputPortProviderConfig settings)
        {
            return new gPoints();
        }
    }

    public class OutputPinProviderBase : PinProviderBase
    {
        public OutputPinProviderBase(vdDocument doc) : base(doc) { }
        public virtual gPoints Draw(OutputPortProviderConfig settings)
        {
            return new gPoints();
        }
    }

    /* The host's own solid dot pins; the dot is the host renderer's, so they only return the connection point, the pin's origin */
    public class InputPinDotSolid : InputPinProviderBase
    {
        public InputPinDotSolid(vdDocument doc) : base(doc) { }
        public bool IgnoreDrawBase { get; set; }
        public override gPoints Draw(InputPortProviderConfig settings)
        {
            return new gPoints { settings.Origin };
        }
    }

    public class OutputPinDotSolid : OutputPinProviderBase
    {
        public OutputPinDotSolid(vdDocument doc) : base(doc) { }
        public bool IgnoreDrawBase { get; set; }
        public override gPoints Draw(OutputPortProviderConfig settings)
        {
            return new gPoints { settings.Origin };
        }
    }

    public class PortProviderConfig : ProviderConfig
    {
        public int Position { get; set; }
        public double OriginX { get; set; }
        public double OriginY { get; set; }
        public gPoint Origin { get { return new gPoint(OriginX, OriginY); } }
    }

    public class InputPortProviderConfig : PortProviderConfig
    {
        public Inputs Input { get; set; }
        public string GetCPName()
        {
            return "IN" + Position;
        }
    }

    public class OutputPortProviderConfig : PortProviderConfig
    {
        public Outputs Output { get; set; }
        public string GetCPName()
        {
            return "OUT" + Position;
        }
    }
}

namespace WireCAD.GroupMarkers
{
    public class InputGroupMarkerProviderBase : ProviderBase
    {
        public InputGroupMarkerProviderBase(vdDocument doc) : base(doc) { }
        public virtual void Draw(InputGroupMarkerConfig settings) { }
    }

    public class OutputGroupMarkerProviderBase : ProviderBase
    {
        public OutputGroupMarkerProviderBase(vdDocument doc) : base(doc) { }
        public virtual void Draw(OutputGroupMarkerConfig settings) { }
    }

    public class GroupMarkerConfig : ProviderConfig
    {
        public BodyProviderConfig ParentBody { get; set; }
        public double TopPortY { get; set; }
        public double BottomPortY { get; set; }
        public double Height { get; set; }
        public string GroupText { get; set; }
    }

    public class InputGroupMarkerConfig : GroupMarkerConfig
    {
    }

    public class OutputGroupMarkerConfig : GroupMarkerConfig
    {
    }
}
