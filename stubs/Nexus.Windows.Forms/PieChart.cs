// Stand-in for the Nexus.Windows.Forms pie-chart control (PieChart, PieChartItem), written from what
// 002's FormMain uses: a tilted, custom-drawn pie with a 3D edge, slice texts and clickable slices.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace Nexus.Windows.Forms
{
    public delegate void PieChartItemEventHandler(object sender, PieChart.PieChartItemEventArgs e);

    public class PieChartItem
    {
        private float offset;
        internal PieChart Owner;

        public PieChartItem(double weight, Color color) : this(weight, color, null, null) { }

        public PieChartItem(double weight, Color color, string text, string toolTipText)
        {
            Weight = weight; Color = color; Text = text; ToolTipText = toolTipText;
        }

        internal double Weight { get; private set; }
        internal Color Color { get; private set; }
        internal string Text { get; private set; }
        internal string ToolTipText { get; private set; }
        public object Tag { get; set; }

        /// <summary>How far the slice is pushed out of the pie, in pixels of the pie's plane.</summary>
        public float Offset
        {
            get { return offset; }
            set { offset = value; if (Owner != null) Owner.Invalidate(); }
        }
    }

    public class PieChart : Control
    {
        public enum TextDisplayTypes { Allways, Mouse }

        public class PieChartItemEventArgs : EventArgs
        {
            internal PieChartItemEventArgs(PieChartItem item) { Item = item; }
            public PieChartItem Item { get; private set; }
        }

        public class PieChartItemStyle
        {
            /// <summary>Opacity of the slice surfaces, 0 (clear) to 1 (solid).</summary>
            public float SurfaceAlphaTransparency { get; set; } = 1f;
            /// <summary>Brightness of edges and outlines relative to the slice colour.</summary>
            public float EdgeBrightnessFactor { get; set; } = 0.7f;
        }

        public class ItemCollection : Collection<PieChartItem>
        {
            private readonly PieChart owner;
            internal ItemCollection(PieChart owner) { this.owner = owner; }
            protected override void InsertItem(int index, PieChartItem item) { item.Owner = owner; base.InsertItem(index, item); owner.Invalidate(); }
            protected override void ClearItems() { base.ClearItems(); owner.Invalidate(); }
        }

        private class Slice { public PieChartItem Item; public GraphicsPath Top = new GraphicsPath(), Wall = new GraphicsPath(), Sides = new GraphicsPath(); public PointF Label; public double Depth;
            public void Dispose() { Top.Dispose(); Wall.Dispose(); Sides.Dispose(); } }

        private float inclination = (float)(Math.PI / 6), rotation, thickness = 10f, radius = 100f;
        private bool autoSizePie;
        private TextDisplayTypes textDisplayMode;
        private PieChartItem hover;
        private readonly ToolTip toolTip = new ToolTip();

        public event PieChartItemEventHandler ItemClicked;

        public PieChart()
        {
            Items = new ItemCollection(this);
            ItemStyle = new PieChartItemStyle();
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public ItemCollection Items { get; private set; }
        public PieChartItemStyle ItemStyle { get; private set; }
        /// <summary>Angle between the line of sight and the pie's plane, in radians.</summary>
        public float Inclination { get { return inclination; } set { Set(ref inclination, value); } }
        /// <summary>Angle where the first slice starts, clockwise, in radians.</summary>
        public float Rotation { get { return rotation; } set { Set(ref rotation, value); } }
        public float Thickness { get { return thickness; } set { Set(ref thickness, value); } }
        public float Radius { get { return radius; } set { Set(ref radius, value); } }
        /// <summary>When set, the radius fits the pie into the client area less Padding.</summary>
        public bool AutoSizePie { get { return autoSizePie; } set { Set(ref autoSizePie, value); } }
        public TextDisplayTypes TextDisplayMode { get { return textDisplayMode; } set { Set(ref textDisplayMode, value); } }

        private void Set<T>(ref T field, T value) { field = value; Invalidate(); }

        /// <summary>Projects each slice of the tilted pie onto the control.</summary>
        private List<Slice> Layout()
        {
            var slices = new List<Slice>();
            double total = Items.Where(i => i.Weight > 0).Sum(i => i.Weight);
            float sin = (float)Math.Sin(inclination), h = thickness * (float)Math.Cos(inclination);
            Rectangle area = new Rectangle(Padding.Left, Padding.Top, ClientSize.Width - Padding.Horizontal, ClientSize.Height - Padding.Vertical);
            float off = Items.Select(i => i.Offset).DefaultIfEmpty(0f).Max();
            float r = autoSizePie ? Math.Min(area.Width / 2f, (area.Height - h) / (2 * sin)) - off : radius;
            if (total <= 0 || r <= 0) return slices;
            PointF c = new PointF(area.X + area.Width / 2f, area.Y + (area.Height - h) / 2f);
            double a = rotation;
            foreach (PieChartItem item in Items.Where(i => i.Weight > 0))
            {
                double sweep = 2 * Math.PI * item.Weight / total, mid = a + sweep / 2;
                PointF o = new PointF(c.X + item.Offset * (float)Math.Cos(mid), c.Y + item.Offset * sin * (float)Math.Sin(mid));
                Func<double, float, float, PointF> at = (t, rr, dy) => new PointF(o.X + rr * (float)Math.Cos(t), o.Y + rr * sin * (float)Math.Sin(t) + dy);
                int n = Math.Max(2, (int)(sweep * 40));
                double[] arc = Enumerable.Range(0, n + 1).Select(k => a + sweep * k / n).ToArray();
                var s = new Slice { Item = item, Depth = Math.Sin(mid), Label = at(mid, r * 0.6f, 0) };
                s.Top.AddPolygon(new[] { o }.Concat(arc.Select(t => at(t, r, 0))).ToArray());
                // The edge shows where the rim faces the viewer (sine >= 0), in one strip per run.
                var run = new List<PointF>();
                for (int k = 0; k <= n + 1; k++)
                {
                    if (k <= n && Math.Sin(arc[k]) >= 0) { run.Add(at(arc[k], r, 0)); continue; }
                    if (run.Count > 1) s.Wall.AddPolygon(run.Concat(run.Select(p => new PointF(p.X, p.Y + h)).Reverse()).ToArray());
                    run.Clear();
                }
                if (item.Offset > 0) // the cut faces, seen only when the slice is pushed out
                    foreach (double t in new[] { a, a + sweep })
                        s.Sides.AddPolygon(new[] { o, at(t, r, 0), at(t, r, h), new PointF(o.X, o.Y + h) });
                slices.Add(s);
                a += sweep;
            }
            return slices;
        }

        private static Color Scale(Color c, float f, int alpha)
        {
            Func<int, int> k = v => Math.Max(0, Math.Min(255, (int)(v * f)));
            return Color.FromArgb(alpha, k(c.R), k(c.G), k(c.B));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            int alpha = Math.Max(0, Math.Min(255, (int)(ItemStyle.SurfaceAlphaTransparency * 255)));
            float edge = ItemStyle.EdgeBrightnessFactor;
            List<Slice> slices = Layout();
            foreach (Slice s in slices.OrderBy(x => x.Depth))
                using (var b = new SolidBrush(Scale(s.Item.Color, edge, alpha)))
                using (var p = new Pen(Scale(s.Item.Color, edge, 255)))
                {
                    g.FillPath(b, s.Sides); g.DrawPath(p, s.Sides);
                    g.FillPath(b, s.Wall); g.DrawPath(p, s.Wall);
                }
            foreach (Slice s in slices)
                using (var b = new SolidBrush(Color.FromArgb(alpha, s.Item.Color)))
                using (var p = new Pen(Scale(s.Item.Color, edge, 255)))
                {
                    g.FillPath(b, s.Top); g.DrawPath(p, s.Top);
                }
            using (var f = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            using (var b = new SolidBrush(ForeColor))
                foreach (Slice s in slices)
                    if (!string.IsNullOrEmpty(s.Item.Text) && (textDisplayMode == TextDisplayTypes.Allways || s.Item == hover))
                        g.DrawString(s.Item.Text, Font, b, s.Label, f);
            slices.ForEach(s => s.Dispose());
        }

        /// <summary>The slice under a point: the surfaces lie over the edges, front edges over back ones.</summary>
        private PieChartItem ItemAt(Point pt)
        {
            List<Slice> slices = Layout();
            Slice hit = slices.FirstOrDefault(s => s.Top.IsVisible(pt))
                ?? slices.OrderByDescending(s => s.Depth).FirstOrDefault(s => s.Wall.IsVisible(pt) || s.Sides.IsVisible(pt));
            slices.ForEach(s => s.Dispose());
            return hit == null ? null : hit.Item;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            PieChartItem item = ItemAt(e.Location);
            if (item == hover) return;
            hover = item;
            if (item == null || string.IsNullOrEmpty(item.ToolTipText)) toolTip.Hide(this);
            else toolTip.Show(item.ToolTipText, this, e.X + 12, e.Y + 18);
            if (textDisplayMode == TextDisplayTypes.Mouse) Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hover = null;
            toolTip.Hide(this);
            if (textDisplayMode == TextDisplayTypes.Mouse) Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            PieChartItem item = ItemAt(e.Location);
            if (item != null && ItemClicked != null) ItemClicked(this, new PieChartItemEventArgs(item));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
