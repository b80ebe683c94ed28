// Stand-in: Microsoft.VisualBasic.PowerPacks (ShapeContainer, RectangleShape).
// Nenhum registro de pacotes serve o PowerPacks; aqui ficam só os membros que o
// designer e o código do programa usam, desenhando o contorno dos retângulos.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.VisualBasic.PowerPacks
{
    public class ShapeContainer : UserControl
    {
        public ShapeCollection Shapes { get; private set; }

        public ShapeContainer()
        {
            Shapes = new ShapeCollection(this);
        }

        // desenha no controle pai e fica sem tamanho: o Mono não recorta irmãos sobrepostos,
        // e um contêiner por cima esconderia os controles
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, 0, 0, specified);
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (Parent != null)
                Parent.Paint += Desenha;
        }

        private void Desenha(object sender, PaintEventArgs e)
        {
            foreach (RectangleShape shape in Shapes)
                if (shape.Visible)
                    using (Pen pen = new Pen(shape.BorderColor))
                        e.Graphics.DrawRectangle(pen, new Rectangle(shape.Location, shape.Size));
        }
    }

    public class ShapeCollection : List<RectangleShape>
    {
        private readonly ShapeContainer owner;

        public ShapeCollection(ShapeContainer owner)
        {
            this.owner = owner;
        }

        public new void AddRange(IEnumerable<RectangleShape> shapes)
        {
            foreach (RectangleShape shape in shapes)
            {
                shape.Parent = owner;
                Add(shape);
            }
        }
    }

    public class RectangleShape
    {
        private bool visible = true;

        public string Name { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Color BorderColor { get; set; } = Color.Black;
        public ShapeContainer Parent { get; set; }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (Parent != null && Parent.Parent != null)
                    Parent.Parent.Invalidate();
            }
        }
    }
}
