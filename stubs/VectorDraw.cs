/* Stand-in for VectorDraw, the drawing library that WireCAD draws with; no registry serves it.
 * Only the members that the plug-in, the example and the tests call. No renderer is rebuilt:
 * figures hold their geometry, and Update and Invalidate have nothing to do. */
using System;
using System.Collections.Generic;
using System.Linq;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Geometry
{
    public class gPoint
    {
        public gPoint(double x, double y)
        {
            this.x = x;
            this.y = y;
        }
        public double x { get; set; }
        public double y { get; set; }
    }

    public class gPoints : List<gPoint>
    {
    }

    /* A polyline's vertex: a point with the bulge of the arc that starts at it */
    public class Vertex : gPoint
    {
        public Vertex(double x, double y) : base(x, y) { }
        public double Bulge { get; set; }
    }

    public class Vertexes : List<Vertex>
    {
        public void Add(gPoint p)
        {
            base.Add(new Vertex(p.x, p.y));
        }
    }

    /* The box that holds the given points */
    public class Box
    {
        gPoint Min, Max;
        public Box(params gPoint[] points)
        {
            Min = new gPoint(points.Min(p => p.x), points.Min(p => p.y));
            Max = new gPoint(points.Max(p => p.x), points.Max(p => p.y));
        }
        public gPoint MidPoint { get { return new gPoint((Min.x + Max.x) / 2, (Min.y + Max.y) / 2); } }
        public double Height { get { return Max.y - Min.y; } }
    }

    public static class Globals
    {
        public static double DegreesToRadians(double degrees)
        {
            return degrees * Math.PI / 180;
        }
    }
}

namespace VectorDraw.Professional.Constants
{
    public enum VdConstHorJust { VdTextHLeft, VdTextHCenter, VdTextHRight }
    public enum VdConstVerJust { VdTextVBottom, VdTextVTop }
}

namespace VectorDraw.Professional.vdObjects
{
    public class vdDocument
    {
        public vdDocument()
        {
            Layers.Add("0"); /* the default layer of the figures */
        }
        public vdLayers Layers { get; } = new vdLayers();
        public vdTextstyles TextStyles { get; } = new vdTextstyles();
    }

    public class vdColor
    {
        public vdPalette Palette { get; set; }
    }

    public class vdPalette
    {
    }
}

namespace VectorDraw.Professional.vdPrimaries
{
    /* A named record of the document's tables */
    public class vdPrimary
    {
        public string Name { get; set; }
    }

    public class vdLayer : vdPrimary
    {
    }

    public class vdTextstyle : vdPrimary
    {
        public double Height { get; set; }
    }

    public class vdBlock
    {
        public vdEntities Entities { get; } = new vdEntities();
        public gPoint Origin { get; set; } = new gPoint(0, 0);
    }

    public class vdFigure
    {
        public vdDocument Document { get; private set; }
        public vdLayer Layer { get; set; }
        public double PenWidth { get; set; }
        public vdColor PenColor { get; set; }
        public void SetUnRegisterDocument(vdDocument doc)
        {
            Document = doc;
        }
        public void setDocumentDefaults()
        {
            Layer = Document.Layers.FindName("0");
        }
        public void Update() { }
        public void Invalidate() { }
    }
}

namespace VectorDraw.Professional.vdCollections
{
    /* A table of named records; names compare without regard to case */
    public class vdNamedCollection<T> : List<T> where T : vdPrimary, new()
    {
        public T FindName(string name)
        {
            return Find(item => string.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase));
        }
        public T Add(string name)
        {
            T item = new T { Name = name };
            Add(item);
            return item;
        }
    }

    public class vdLayers : vdNamedCollection<vdLayer>
    {
    }

    public class vdTextstyles : vdNamedCollection<vdTextstyle>
    {
    }

    public class vdEntities : List<vdFigure>
    {
        public void AddItem(vdFigure figure)
        {
            Add(figure);
        }
    }
}

namespace VectorDraw.Professional.vdFigures
{
    public class vdLine : vdFigure
    {
        public vdLine(vdDocument doc)
        {
            SetUnRegisterDocument(doc);
        }
        public vdLine(gPoint start, gPoint end)
        {
            StartPoint = start;
            EndPoint = end;
        }
        public gPoint StartPoint { get; set; }
        public gPoint EndPoint { get; set; }
        public Box BoundingBox { get { return new Box(StartPoint, EndPoint); } }
    }

    public class vdPolyline : vdFigure
    {
        public Vertexes VertexList { get; set; }
    }

    public class vdText : vdFigure
    {
        public vdText() { }
        public vdText(vdDocument doc)
        {
            SetUnRegisterDocument(doc);
        }
        public string TextString { get; set; }
        public double Height { get; set; }
        public double Rotation { get; set; }
        public gPoint InsertionPoint { get; set; }
        public VdConstHorJust HorJustify { get; set; }
        public VdConstVerJust VerJustify { get; set; }
        public vdTextstyle Style { get; set; }
        /* A fixed-pitch font: each character as wide as the text is high. The text's box
         * stands on InsertionPoint and is turned by Rotation about it. */
        public Box BoundingBox
        {
            get
            {
                double width = TextString.Length * Height, cos = Math.Cos(Rotation), sin = Math.Sin(Rotation);
                gPoint p = InsertionPoint;
                return new Box(p, new gPoint(p.x + width * cos, p.y + width * sin),
                    new gPoint(p.x - Height * sin, p.y + Height * cos),
                    new gPoint(p.x + width * cos - Height * sin, p.y + width * sin + Height * cos));
            }
        }
    }

    public class vdAttribDef : vdText
    {
        public string TagString { get; set; }
        public string ValueString { get; set; }
        public bool InVisibleMode { get; set; }
    }
}
