/*
 * Draws a line between two given points and fixed triangle, square and cube shapes, each within
 * ±0.5 of the origin, using the fixed-function Direct3D pipeline on the shared Engine.DeviceD3D
 * device. Callers set the static World matrix and optional Texture first. Each draw method then
 * builds its vertices on the CPU, copies them into a new managed-pool vertex buffer, binds the
 * world transform, stream, vertex format and texture, and issues one DrawPrimitives call. Culling
 * and lighting are turned off for the draw, then set to counter-clockwise culling and lighting on,
 * and the buffer is disposed before the method returns.
 */
using Microsoft.DirectX.Direct3D;

namespace Tron
{
    public class Primitives
    {
        /// <summary>
        /// One vertex as stored in the buffers below: a position, a packed diffuse colour and one
        /// 2D texture coordinate, with no normal. The field order must stay position, colour,
        /// texture coordinate, because Direct3D reads an FVF vertex in that order; reordering
        /// fields would make the device misread every vertex.
        /// </summary>
        struct PrimitiveVertex
        {
            public Microsoft.DirectX.Vector3 Position;
            /// <summary>
            /// Packed 32-bit ARGB colour. Every shape writes Color.FromArgb(255, 255, 255,
            /// 255).ToArgb(), which packs the bytes as 0xFFFFFFFF, so this int holds -1 for opaque
            /// white.
            /// </summary>
            public int Color;
            public Microsoft.DirectX.Vector2 TexCoords;
            /// <summary>
            /// Vertex format flags that describe PrimitiveVertex to the device. They are passed
            /// both when each vertex buffer is created and as the device VertexFormat before
            /// drawing, so both places must change together with the struct.
            /// </summary>
            public static readonly Microsoft.DirectX.Direct3D.VertexFormats FVF =
                Microsoft.DirectX.Direct3D.VertexFormats.Position
                | Microsoft.DirectX.Direct3D.VertexFormats.Diffuse
                | Microsoft.DirectX.Direct3D.VertexFormats.Texture1;
        }

        /// <summary>
        /// Holds the vertex buffer of the draw in progress. Each draw method replaces it with a new
        /// buffer and disposes that buffer before returning, so between calls it refers to an
        /// already disposed buffer and holds no geometry.
        /// </summary>
        private static VertexBuffer m_VB = null;
        private static Texture m_Texture = null;
        /// <summary>
        /// World transform applied to every shape. It starts as identity, so until a caller assigns
        /// World, shapes are drawn with their literal ±0.5 coordinates at the world origin.
        /// </summary>
        private static Microsoft.DirectX.Matrix m_World = Microsoft.DirectX.Matrix.Identity;

        /// <summary>
        /// The value assigned here stays in effect for every later draw call of any shape until it
        /// is assigned again, because it is static and is read fresh at each draw.
        /// </summary>
        public static Microsoft.DirectX.Matrix World
        {
            get { return m_World; }
            set { m_World = value; }
        }

        /// <summary>
        /// Texture bound to stage 0 for the following draws. Setting it to null does not unbind
        /// anything: the draw methods then skip SetTexture, so whatever texture the device already
        /// had on stage 0 stays in use.
        /// </summary>
        public static Microsoft.DirectX.Direct3D.Texture Texture
        {
            get { return m_Texture; }
            set { m_Texture = value; }
        }

        public static void DrawLine(Microsoft.DirectX.Vector3 pos1, Microsoft.DirectX.Vector3 pos2)
        {
            PrimitiveVertex[] vertex = new PrimitiveVertex[2];
            // A fresh two-vertex buffer is created on every call. Managed pool keeps a copy that
            // the runtime can restore, and WriteOnly matches the fact that this code only writes
            // the buffer and never reads it back.
            m_VB = new VertexBuffer(typeof(PrimitiveVertex), 2, Engine.DeviceD3D, Microsoft.DirectX.Direct3D.Usage.WriteOnly, PrimitiveVertex.FVF, Pool.Managed);
            vertex[0].Position = pos1;
            vertex[0].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            // The two ends get texture coordinates (0.5, 0) and (0, 1), the same as the first two
            // corners of the triangle below, so a textured line samples along that diagonal of the
            // image.
            vertex[0].TexCoords = new Microsoft.DirectX.Vector2(0.5f, 0.0f);
            vertex[1].Position = pos2;
            vertex[1].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[1].TexCoords = new Microsoft.DirectX.Vector2(0.0f, 1.0f);
            // The vertex data is written and the buffer unlocked before it is bound as stream 0
            // further down, so the draw reads the finished vertices.
            m_VB.Lock(0, 0, 0);
            m_VB.SetData(vertex, 0, LockFlags.None);
            m_VB.Unlock();
            // Culling is disabled so the shape shows from both sides whatever its winding.
            // Lighting is disabled because the vertex has no normal, so the white diffuse colour
            // is used as it stands instead of being lit.
            Engine.DeviceD3D.RenderState.CullMode = Cull.None;
            Engine.DeviceD3D.RenderState.Lighting = false;
            // The shape coordinates pass through this matrix. For example, with World set to a
            // scaling of 4 on x, the square from DrawRectangle spans x from -2 to 2 instead of
            // -0.5 to 0.5.
            Engine.DeviceD3D.Transform.World = m_World;
            Engine.DeviceD3D.SetStreamSource(0, m_VB, 0);
            Engine.DeviceD3D.VertexFormat = PrimitiveVertex.FVF;
            // With no texture set, stage 0 keeps whatever texture an earlier draw left bound.
            if (m_Texture != null)
            {
                Engine.DeviceD3D.SetTexture(0, m_Texture);
            }
            // Start vertex 0 and one primitive: a line list uses two vertices per line, so a count
            // of 1 consumes exactly the two vertices in the buffer.
            Engine.DeviceD3D.DrawPrimitives(Microsoft.DirectX.Direct3D.PrimitiveType.LineList, 0, 1);
            // These two states are set to counter-clockwise culling and lighting on after every
            // draw, not to the values they had before the call, so code that draws afterwards sees
            // those settings.
            Engine.DeviceD3D.RenderState.CullMode = Cull.CounterClockwise;
            Engine.DeviceD3D.RenderState.Lighting = true;
            // The buffer exists only for this one call and is released here, so each call pays for
            // a full allocate, fill and free.
            m_VB.Dispose();
        }

        public static void DrawTriangle()
        {
            PrimitiveVertex[] vertex = new PrimitiveVertex[3];
            m_VB = new VertexBuffer(typeof(PrimitiveVertex), 3, Engine.DeviceD3D, Microsoft.DirectX.Direct3D.Usage.WriteOnly, PrimitiveVertex.FVF, Pool.Managed);
            // A triangle in the z = 0 plane with its apex at (0, 0.5) and base from (-0.5, -0.5)
            // to (0.5, -0.5). Texture coordinates map the apex to the top centre of the image
            // (0.5, 0) and the base corners to the bottom corners (0, 1) and (1, 1).
            vertex[0].Position = new Microsoft.DirectX.Vector3(0.0f, 0.5f, 0.0f);
            vertex[0].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[0].TexCoords = new Microsoft.DirectX.Vector2(0.5f, 0.0f);
            vertex[1].Position = new Microsoft.DirectX.Vector3(-0.5f, -0.5f, 0.0f);
            vertex[1].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[1].TexCoords = new Microsoft.DirectX.Vector2(0.0f, 1.0f);
            vertex[2].Position = new Microsoft.DirectX.Vector3(0.5f, -0.5f, 0.0f);
            vertex[2].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[2].TexCoords = new Microsoft.DirectX.Vector2(1.0f, 1.0f);
            m_VB.Lock(0, 0, 0);
            m_VB.SetData(vertex, 0, LockFlags.None);
            m_VB.Unlock();
            Engine.DeviceD3D.RenderState.CullMode = Cull.None;
            Engine.DeviceD3D.RenderState.Lighting = false;
            Engine.DeviceD3D.Transform.World = m_World;
            Engine.DeviceD3D.SetStreamSource(0, m_VB, 0);
            Engine.DeviceD3D.VertexFormat = PrimitiveVertex.FVF;
            if (m_Texture != null)
            {
                Engine.DeviceD3D.SetTexture(0, m_Texture);
            }
            // One triangle from a triangle list consumes three vertices, matching the three
            // written above.
            Engine.DeviceD3D.DrawPrimitives(Microsoft.DirectX.Direct3D.PrimitiveType.TriangleList, 0, 1);
            Engine.DeviceD3D.RenderState.CullMode = Cull.CounterClockwise;
            Engine.DeviceD3D.RenderState.Lighting = true;
            m_VB.Dispose();
        }

        public static void DrawRectangle()
        {
            PrimitiveVertex[] vertex = new PrimitiveVertex[6];
            m_VB = new VertexBuffer(typeof(PrimitiveVertex), 6, Engine.DeviceD3D, Microsoft.DirectX.Direct3D.Usage.WriteOnly, PrimitiveVertex.FVF, Pool.Managed);
            // A unit square in the z = 0 plane as two independent triangles: top-left,
            // bottom-left, bottom-right, then top-left, bottom-right, top-right. They share the
            // diagonal from (-0.5, 0.5) to (0.5, -0.5), which is why those two corners appear
            // twice. Texture v grows downward, so the top-left corner takes (0, 0) and the
            // bottom-right corner takes (1, 1).
            vertex[0].Position = new Microsoft.DirectX.Vector3(-0.5f, 0.5f, 0.0f);
            vertex[0].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[0].TexCoords = new Microsoft.DirectX.Vector2(0.0f, 0.0f);
            vertex[1].Position = new Microsoft.DirectX.Vector3(-0.5f, -0.5f, 0.0f);
            vertex[1].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[1].TexCoords = new Microsoft.DirectX.Vector2(0.0f, 1.0f);
            vertex[2].Position = new Microsoft.DirectX.Vector3(0.5f, -0.5f, 0.0f);
            vertex[2].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[2].TexCoords = new Microsoft.DirectX.Vector2(1.0f, 1.0f);
            vertex[3].Position = new Microsoft.DirectX.Vector3(-0.5f, 0.5f, 0.0f);
            vertex[3].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[3].TexCoords = new Microsoft.DirectX.Vector2(0.0f, 0.0f);
            vertex[4].Position = new Microsoft.DirectX.Vector3(0.5f, -0.5f, 0.0f);
            vertex[4].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[4].TexCoords = new Microsoft.DirectX.Vector2(1.0f, 1.0f);
            vertex[5].Position = new Microsoft.DirectX.Vector3(0.5f, 0.5f, 0.0f);
            vertex[5].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[5].TexCoords = new Microsoft.DirectX.Vector2(1.0f, 0.0f);
            m_VB.Lock(0, 0, 0);
            m_VB.SetData(vertex, 0, LockFlags.None);
            m_VB.Unlock();
            Engine.DeviceD3D.RenderState.CullMode = Cull.None;
            Engine.DeviceD3D.RenderState.Lighting = false;
            Engine.DeviceD3D.Transform.World = m_World;
            Engine.DeviceD3D.SetStreamSource(0, m_VB, 0);
            Engine.DeviceD3D.VertexFormat = PrimitiveVertex.FVF;
            if (m_Texture != null)
            {
                Engine.DeviceD3D.SetTexture(0, m_Texture);
            }
            // Two primitives in a triangle list use 2 × 3 = 6 vertices, matching the array and
            // buffer size.
            Engine.DeviceD3D.DrawPrimitives(Microsoft.DirectX.Direct3D.PrimitiveType.TriangleList, 0, 2);
            Engine.DeviceD3D.RenderState.CullMode = Cull.CounterClockwise;
            Engine.DeviceD3D.RenderState.Lighting = true;
            m_VB.Dispose();
        }

        public static void DrawCube()
        {
            // 36 vertices = 6 faces × 2 triangles × 3 vertices; nothing is indexed or shared, so
            // each face repeats its diagonal corners as the square does.
            PrimitiveVertex[] vertex = new PrimitiveVertex[36];
            m_VB = new VertexBuffer(typeof(PrimitiveVertex), 36, Engine.DeviceD3D, Microsoft.DirectX.Direct3D.Usage.WriteOnly, PrimitiveVertex.FVF, Pool.Managed);

            // Face at z = +0.5, laid out and textured like the square: u follows x from 0 to 1 and
            // v runs from 0 at the top to 1 at the bottom.
            vertex[0].Position = new Microsoft.DirectX.Vector3(-0.5f, 0.5f, 0.5f);
            vertex[0].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[0].TexCoords = new Microsoft.DirectX.Vector2(0.0f, 0.0f);
            vertex[1].Position = new Microsoft.DirectX.Vector3(-0.5f, -0.5f, 0.5f);
            vertex[1].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[1].TexCoords = new Microsoft.DirectX.Vector2(0.0f, 1.0f);
            vertex[2].Position = new Microsoft.DirectX.Vector3(0.5f, -0.5f, 0.5f);
            vertex[2].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[2].TexCoords = new Microsoft.DirectX.Vector2(1.0f, 1.0f);
            vertex[3].Position = new Microsoft.DirectX.Vector3(-0.5f, 0.5f, 0.5f);
            vertex[3].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[3].TexCoords = new Microsoft.DirectX.Vector2(0.0f, 0.0f);
            vertex[4].Position = new Microsoft.DirectX.Vector3(0.5f, -0.5f, 0.5f);
            vertex[4].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[4].TexCoords = new Microsoft.DirectX.Vector2(1.0f, 1.0f);
            vertex[5].Position = new Microsoft.DirectX.Vector3(0.5f, 0.5f, 0.5f);
            vertex[5].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[5].TexCoords = new Microsoft.DirectX.Vector2(1.0f, 0.0f);

            // Face at z = -0.5 with the same positions in x and y as the z = +0.5 face, but u is
            // mirrored: x = -0.5 maps to u = 1 and x = 0.5 maps to u = 0.
            vertex[6].Position = new Microsoft.DirectX.Vector3(-0.5f, 0.5f, -0.5f);
            vertex[6].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[6].TexCoords = new Microsoft.DirectX.Vector2(1.0f, 0.0f);
            vertex[7].Position = new Microsoft.DirectX.Vector3(-0.5f, -0.5f, -0.5f);
            vertex[7].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[7].TexCoords = new Microsoft.DirectX.Vector2(1.0f, 1.0f);
            vertex[8].Position = new Microsoft.DirectX.Vector3(0.5f, -0.5f, -0.5f);
            vertex[8].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[8].TexCoords = new Microsoft.DirectX.Vector2(0.0f, 1.0f);
            vertex[9].Position = new Microsoft.DirectX.Vector3(-0.5f, 0.5f, -0.5f);
            vertex[9].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[9].TexCoords = new Microsoft.DirectX.Vector2(1.0f, 0.0f);
            vertex[10].Position = new Microsoft.DirectX.Vector3(0.5f, -0.5f, -0.5f);
            vertex[10].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[10].TexCoords = new Microsoft.DirectX.Vector2(0.0f, 1.0f);
            vertex[11].Position = new Microsoft.DirectX.Vector3(0.5f, 0.5f, -0.5f);
            vertex[11].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[11].TexCoords = new Microsoft.DirectX.Vector2(0.0f, 0.0f);

            // Top face at y = +0.5. u follows x, and v is 0 along the z = -0.5 edge and 1 along
            // the z = +0.5 edge.
            vertex[12].Position = new Microsoft.DirectX.Vector3(-0.5f, 0.5f, 0.5f);
            vertex[12].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[12].TexCoords = new Microsoft.DirectX.Vector2(0.0f, 1.0f);
            vertex[13].Position = new Microsoft.DirectX.Vector3(-0.5f, 0.5f, -0.5f);
            vertex[13].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[13].TexCoords = new Microsoft.DirectX.Vector2(0.0f, 0.0f);
            vertex[14].Position = new Microsoft.DirectX.Vector3(0.5f, 0.5f, -0.5f);
            vertex[14].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[14].TexCoords = new Microsoft.DirectX.Vector2(1.0f, 0.0f);
            vertex[15].Position = new Microsoft.DirectX.Vector3(-0.5f, 0.5f, 0.5f);
            vertex[15].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[15].TexCoords = new Microsoft.DirectX.Vector2(0.0f, 1.0f);
            vertex[16].Position = new Microsoft.DirectX.Vector3(0.5f, 0.5f, -0.5f);
            vertex[16].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[16].TexCoords = new Microsoft.DirectX.Vector2(1.0f, 0.0f);
            vertex[17].Position = new Microsoft.DirectX.Vector3(0.5f, 0.5f, 0.5f);
            vertex[17].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[17].TexCoords = new Microsoft.DirectX.Vector2(1.0f, 1.0f);

            // Bottom face at y = -0.5. u follows x as on the top face, but v is flipped: 0 along
            // the z = +0.5 edge and 1 along the z = -0.5 edge.
            vertex[18].Position = new Microsoft.DirectX.Vector3(-0.5f, -0.5f, 0.5f);
            vertex[18].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[18].TexCoords = new Microsoft.DirectX.Vector2(0.0f, 0.0f);
            vertex[19].Position = new Microsoft.DirectX.Vector3(-0.5f, -0.5f, -0.5f);
            vertex[19].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[19].TexCoords = new Microsoft.DirectX.Vector2(0.0f, 1.0f);
            vertex[20].Position = new Microsoft.DirectX.Vector3(0.5f, -0.5f, -0.5f);
            vertex[20].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[20].TexCoords = new Microsoft.DirectX.Vector2(1.0f, 1.0f);
            vertex[21].Position = new Microsoft.DirectX.Vector3(-0.5f, -0.5f, 0.5f);
            vertex[21].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[21].TexCoords = new Microsoft.DirectX.Vector2(0.0f, 0.0f);
            vertex[22].Position = new Microsoft.DirectX.Vector3(0.5f, -0.5f, -0.5f);
            vertex[22].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[22].TexCoords = new Microsoft.DirectX.Vector2(1.0f, 1.0f);
            vertex[23].Position = new Microsoft.DirectX.Vector3(0.5f, -0.5f, 0.5f);
            vertex[23].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[23].TexCoords = new Microsoft.DirectX.Vector2(1.0f, 0.0f);

            // Face at x = -0.5. u runs from 0 at z = -0.5 to 1 at z = +0.5, and v runs from 0 at
            // the top edge to 1 at the bottom edge.
            vertex[24].Position = new Microsoft.DirectX.Vector3(-0.5f, -0.5f, 0.5f);
            vertex[24].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[24].TexCoords = new Microsoft.DirectX.Vector2(1.0f, 1.0f);
            vertex[25].Position = new Microsoft.DirectX.Vector3(-0.5f, -0.5f, -0.5f);
            vertex[25].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[25].TexCoords = new Microsoft.DirectX.Vector2(0.0f, 1.0f);
            vertex[26].Position = new Microsoft.DirectX.Vector3(-0.5f, 0.5f, -0.5f);
            vertex[26].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[26].TexCoords = new Microsoft.DirectX.Vector2(0.0f, 0.0f);
            vertex[27].Position = new Microsoft.DirectX.Vector3(-0.5f, -0.5f, 0.5f);
            vertex[27].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[27].TexCoords = new Microsoft.DirectX.Vector2(1.0f, 1.0f);
            vertex[28].Position = new Microsoft.DirectX.Vector3(-0.5f, 0.5f, -0.5f);
            vertex[28].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[28].TexCoords = new Microsoft.DirectX.Vector2(0.0f, 0.0f);
            vertex[29].Position = new Microsoft.DirectX.Vector3(-0.5f, 0.5f, 0.5f);
            vertex[29].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[29].TexCoords = new Microsoft.DirectX.Vector2(1.0f, 0.0f);

            // Face at x = +0.5, mirrored from the x = -0.5 face: u is 1 at z = -0.5 and 0 at z =
            // +0.5, with v again 0 at the top.
            vertex[30].Position = new Microsoft.DirectX.Vector3(0.5f, -0.5f, 0.5f);
            vertex[30].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[30].TexCoords = new Microsoft.DirectX.Vector2(0.0f, 1.0f);
            vertex[31].Position = new Microsoft.DirectX.Vector3(0.5f, -0.5f, -0.5f);
            vertex[31].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[31].TexCoords = new Microsoft.DirectX.Vector2(1.0f, 1.0f);
            vertex[32].Position = new Microsoft.DirectX.Vector3(0.5f, 0.5f, -0.5f);
            vertex[32].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[32].TexCoords = new Microsoft.DirectX.Vector2(1.0f, 0.0f);
            vertex[33].Position = new Microsoft.DirectX.Vector3(0.5f, -0.5f, 0.5f);
            vertex[33].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[33].TexCoords = new Microsoft.DirectX.Vector2(0.0f, 1.0f);
            vertex[34].Position = new Microsoft.DirectX.Vector3(0.5f, 0.5f, -0.5f);
            vertex[34].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[34].TexCoords = new Microsoft.DirectX.Vector2(1.0f, 0.0f);
            vertex[35].Position = new Microsoft.DirectX.Vector3(0.5f, 0.5f, 0.5f);
            vertex[35].Color = System.Drawing.Color.FromArgb(255, 255, 255, 255).ToArgb();
            vertex[35].TexCoords = new Microsoft.DirectX.Vector2(0.0f, 0.0f);

            m_VB.Lock(0, 0, 0);
            m_VB.SetData(vertex, 0, LockFlags.None);
            m_VB.Unlock();
            Engine.DeviceD3D.RenderState.CullMode = Cull.None;
            Engine.DeviceD3D.RenderState.Lighting = false;
            Engine.DeviceD3D.Transform.World = m_World;
            Engine.DeviceD3D.SetStreamSource(0, m_VB, 0);
            Engine.DeviceD3D.VertexFormat = PrimitiveVertex.FVF;
            if (m_Texture != null)
            {
                Engine.DeviceD3D.SetTexture(0, m_Texture);
            }
            // Twelve triangles consume all 36 vertices, two per face. Culling is off during the
            // draw, so the mixed winding order across faces does not hide any face.
            Engine.DeviceD3D.DrawPrimitives(Microsoft.DirectX.Direct3D.PrimitiveType.TriangleList, 0, 12);
            Engine.DeviceD3D.RenderState.CullMode = Cull.CounterClockwise;
            Engine.DeviceD3D.RenderState.Lighting = true;
            m_VB.Dispose();
        }
    }
}
