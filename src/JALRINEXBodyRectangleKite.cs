/*
 * Builds a custom body of a thin rectangular band at the top of the body area, with a vertical
 * tail running down its middle. Draw raises the vertical padding by AdditionalPadding, sizes both
 * shapes from the raised value and adds two polylines to settings.Block. AfterDrawAll puts back
 * the padding and the two connector-hide flags from the values Draw saved. The two calls share
 * state through the Old properties and must come in that order, one AfterDrawAll per Draw, or the
 * raised padding stays in place.
 */
using WireCAD.BodyProviders;
using VectorDraw.Professional.vdObjects;
using System.ComponentModel;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Geometry;
namespace WireCAD.Library.ExtraShapes.Plugin
{
    public class JALRINEXBodyRectangleKite : BodyProviderBase
    {
        public JALRINEXBodyRectangleKite(vdDocument doc)
            : base(doc)
        {
            /* Decide upon unique body types only which are not likely to be used by other providers out there */
            Name = "JALRINEX-Rectangle-Kite"; /* This provider draws a rectangle with a kite tail*/
            OldShapeNumber = -1;
            CanTearRight = CanTearTop = CanTearLeft = CanTearBottom = false;
            this.ExtendedProperties = new ExProps();
        }
        /// <summary>
        /// Property-grid settings under the Body category; the tail pen colour starts as a new
        /// vdColor with its own new vdPalette.
        /// </summary>
        public class ExProps : ExtendedPropertyBase
        {
            public ExProps()
                : base()
            {
                // The default adds 200 hundredths to the padding, which the comment in Draw counts
                // as 2 DU.
                this.AdditionalPadding = 200; /* 2.0 DU */
                this.PenWidth = 1;
                this.PenColor = new VectorDraw.Professional.vdObjects.vdColor();
                this.PenColor.Palette = new VectorDraw.Professional.vdObjects.vdPalette();
            }
            /// <summary>
            /// May be specified in 1/100 DU
            /// </summary>
            [CategoryAttribute("Body")]
            [DisplayNameAttribute("Additional Padding")]
            public double AdditionalPadding { get; set; }

            [CategoryAttribute("Body")]
            [DisplayNameAttribute("Tail Pen Width")]
            [DescriptionAttribute("Sets the pen width of the kite tail in 1/10 DU")]
            public double PenWidth { get; set; }

            [CategoryAttribute("Body")]
            [DisplayNameAttribute("Tail Pen Color")]
            [DescriptionAttribute("Sets the Pen Color of the kite tail")]
            public VectorDraw.Professional.vdObjects.vdColor PenColor { get; set; }
        }
        /// <summary>
        /// Snapshots taken at the start of Draw and written back in AfterDrawAll. Nothing else in
        /// this class changes the two connector flags, so restoring them returns them to what Draw
        /// saw.
        /// </summary>
        public double OldVerticalPadding { get; set; }
        public bool OldHideInputConnector { get; set; }
        public bool OldHideOutputConnector { get; set; }
        public override void Draw(BodyProviderConfig settings)
        {
            base.Draw(settings);
            settings.DefaultInputTextOutside = true;
            settings.DefaultOutputTextOutside = true;
            settings.DefaultVerticallyCenterPins = false;
            // These are saved after base.Draw, so any change base.Draw makes to these values is
            // what AfterDrawAll restores.
            OldVerticalPadding = settings.DisplayPropertyInfo.VerticalPadding;
            OldHideInputConnector = settings.DisplayPropertyInfo.HideInputConnector;
            OldHideOutputConnector = settings.DisplayPropertyInfo.HideOutputConnector;
            /* IMPORTANT: Increase the padding to provide for the kite tail. 
             * However, the relot() tag will be off by 2 DU in x-axis. So the user must
             * calculate accordingly */
            settings.DisplayPropertyInfo.VerticalPadding += ((ExProps)this.ExtendedProperties).AdditionalPadding;

            double x = settings.OriginX;
            double y = settings.OriginY;
            double width = settings.Width;
            double height = settings.Height;



            // radius is half the raised padding after scaling; with a starting padding of 0 and
            // the default 200, the 2 DU noted above gives a radius of 1.
            double radius = MathEx.DivideByOneHundred(settings.DisplayPropertyInfo.VerticalPadding) / 2;

            vdPolyline poly = new vdPolyline();
            poly.SetUnRegisterDocument(this.TheDocument);
            poly.setDocumentDefaults();

            // The loop runs along the top edge, drops by radius on the right, returns left and
            // climbs back. That gives a band of height radius inside the top of the body area, and
            // since no bulges are set, its corners stay square.
            Vertexes v = new Vertexes();
            v.Add(new gPoint(x, y + height));
            v.Add(new gPoint(x + width, y + height));
            v.Add(new gPoint(x + width, (y + height - radius)));
            v.Add(new gPoint((x), (y + height - radius)));
            v.Add(new gPoint((x), y + height));

            poly.VertexList = v;
            poly.PenWidth = MathEx.DivideByOneHundred(settings.DisplayPropertyInfo.BodyPenWidth);
            poly.PenColor = settings.DisplayPropertyInfo.BodyColor;
            poly.Layer = settings.Layer;
            poly.Update();
            poly.Invalidate();
            poly.PenWidth = MathEx.DivideByOneHundred(settings.DisplayPropertyInfo.BodyPenWidth);
            settings.Block.Entities.AddItem(poly);
            poly = null;


            poly = new vdPolyline();
            poly.SetUnRegisterDocument(this.TheDocument);
            poly.setDocumentDefaults();

            // The tail is inset by radius at the bottom and stops at the lower edge of the band,
            // so it spans height minus twice radius; with height 5 and radius 1 it runs from y + 1
            // to y + 4.
            v = new Vertexes();
            v.Add(new gPoint(x + width / 2, y + radius));
            v.Add(new gPoint(x + width / 2, (y + height - radius)));
            poly.VertexList = v;
            // Unlike the band, the tail takes its pen width and colour from ExProps rather than
            // DisplayPropertyInfo, and no layer is assigned here.
            poly.PenWidth = MathEx.DivideByOneHundred(((ExProps)this.ExtendedProperties).PenWidth);
            poly.PenColor = ((ExProps)this.ExtendedProperties).PenColor;

            settings.Block.Entities.AddItem(poly);
            settings.Block.Origin = v[v.Count - 1]; /* Origin is end point of the tail */
            settings.InputIntersectingBody = poly; /* What's special about these 2 tags? They will be used to calculate the Wrap-Length */
            settings.OutputIntersectingBody = poly; /* They must be set properly */

        }
        /// <summary>
        /// Undoes the padding increase from Draw before the base class finishes the pass, so later
        /// extensions see the padding as it was before Draw.
        /// </summary>
        public override void AfterDrawAll(BodyProviderConfig settings)
        {
            /* IMPORTANT: Restore before any extension gets in trouble */
            settings.DisplayPropertyInfo.VerticalPadding = OldVerticalPadding;
            settings.DisplayPropertyInfo.HideInputConnector = OldHideInputConnector;
            settings.DisplayPropertyInfo.HideOutputConnector = OldHideOutputConnector;
            base.AfterDrawAll(settings);
        }
    }
}
