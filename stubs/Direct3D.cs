// Stand-in for Managed DirectX 1.1 (Microsoft.DirectX.Direct3D), which needs Windows and no registry
// serves. The renderer is not rebuilt: drawing calls keep no pixels and draw nothing. The device
// holds what is set, Clear fills the current render target's bitmap, and textures, surfaces and
// their files, effects' pass counts and the bounding sphere do their real work.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
	public enum DeviceType { Hardware }
	public enum CreateFlags { HardwareVertexProcessing }
	public enum SwapEffect { Copy }
	public enum DepthFormat { D16 }
	public enum Format { Unknown, X8R8G8B8 }
	public enum Pool { Default, Managed }
	public enum Usage { None, WriteOnly, RenderTarget }
	public enum SpriteFlags { None }
	public enum Filter { None }
	public enum ImageFileFormat { Jpg }
	public enum BackBufferType { Mono }
	public enum SamplerStageStates { MinFilter, MagFilter, MipFilter, MaxAnisotropy }
	public enum TextureStageStates { TexCoordIndex, TextureTransformFlags }
	[Flags] public enum ClearFlags { Target = 1, ZBuffer = 2 }
	public enum Blend { SourceColor, BlendFactor }
	public enum LightType { Point = 1, Spot, Directional }
	public enum LockFlags { None, DoNotWait }
	public enum PrimitiveType { LineList, TriangleList }
	public enum Cull { None, CounterClockwise }
	public enum ColorSource { Material }
	public enum ShadeMode { Flat, Phong }
	public enum ShaderFlags { NoPreShader }
	[Flags] public enum DrawTextFormat { Left = 0, NoClip = 1 }
	// Transformed marks pre-transformed (screen space) vertices, as CustomVertex uses them.
	[Flags] public enum VertexFormats { Position = 1, Normal = 2, Diffuse = 4, Texture1 = 8, Transformed = 16 }

	public class PresentParameters
	{
		public bool Windowed;
		public Control DeviceWindow;
		public SwapEffect SwapEffect;
		public int BackBufferCount;
		public int BackBufferWidth;
		public int BackBufferHeight;
		public Format BackBufferFormat;
		public bool EnableAutoDepthStencil;
		public DepthFormat AutoDepthStencilFormat;
	}

	public struct DisplayMode { public Format Format; }

	public class AdapterInformation
	{
		public int Adapter;
		public DisplayMode CurrentDisplayMode;
	}

	public static class Manager
	{
		public static readonly AdapterInformation[] Adapters =
			{ new AdapterInformation { Adapter = 0, CurrentDisplayMode = new DisplayMode { Format = Format.X8R8G8B8 } } };
	}

	public struct Caps { public int MaxAnisotropy; }

	public class Transforms
	{
		public Matrix World;
		public Matrix View;
		public Matrix Projection;
	}

	public class RenderStates
	{
		public bool Lighting;
		public bool AlphaBlendEnable;
		public bool ZBufferEnable;
		public bool ZBufferWriteEnable;
		public Blend SourceBlend;
		public Blend DestinationBlend;
		public Color BlendFactor;
		public Cull CullMode;
		public ColorSource DiffuseMaterialSource;
		public bool NormalizeNormals;
		public ShadeMode ShadeMode;
	}

	public struct Material
	{
		public Color Diffuse;
		public Color Ambient;
		public Color Specular;
		public Color Emissive;
	}

	public struct ExtendedMaterial
	{
		public Material Material3D;
		public string TextureFilename;
	}

	public class Light
	{
		public LightType Type;
		public Color Diffuse;
		public Color Ambient;
		public Color Specular;
		public Vector3 Position;
		public Vector3 Direction;
		public float Range;
		public float Attenuation0;
		public float Attenuation1;
		public float Attenuation2;
		public float Falloff;
		public float InnerConeAngle;
		public float OuterConeAngle;
		public bool Enabled;

		public void FromLight(Light light)
		{
			Type = light.Type; Diffuse = light.Diffuse; Ambient = light.Ambient; Specular = light.Specular;
			Position = light.Position; Direction = light.Direction; Range = light.Range;
			Attenuation0 = light.Attenuation0; Attenuation1 = light.Attenuation1; Attenuation2 = light.Attenuation2;
			Falloff = light.Falloff; InnerConeAngle = light.InnerConeAngle; OuterConeAngle = light.OuterConeAngle;
		}

		public void Update() { }
	}

	public class LightsCollection
	{
		readonly List<Light> m_Lights = new List<Light>();

		public Light this[int index]
		{
			get
			{
				while (m_Lights.Count <= index)
					m_Lights.Add(new Light());
				return m_Lights[index];
			}
		}
	}

	public class Device
	{
		readonly Surface m_BackBuffer;
		internal Surface RenderTarget;

		public readonly Transforms Transform = new Transforms();
		public readonly RenderStates RenderState = new RenderStates();
		public readonly LightsCollection Lights = new LightsCollection();
		public Caps DeviceCaps;
		public Material Material;
		public VertexFormats VertexFormat;
		public IndexBuffer Indices;

		public Device(int adapter, DeviceType deviceType, Control renderWindow, CreateFlags behaviorFlags, PresentParameters presentationParameters)
		{
			m_BackBuffer = new Surface(new Bitmap(presentationParameters.BackBufferWidth, presentationParameters.BackBufferHeight));
			RenderTarget = m_BackBuffer;
		}

		public Surface GetBackBuffer(int swapChain, int backBuffer, BackBufferType type) { return m_BackBuffer; }
		internal void ResetRenderTarget() { RenderTarget = m_BackBuffer; }

		public void Clear(ClearFlags flags, Color color, float zdepth, int stencil)
		{
			if ((flags & ClearFlags.Target) != 0)
				using (Graphics g = Graphics.FromImage(RenderTarget.Bitmap))
					g.Clear(color);
		}

		public void SetTexture(int stage, BaseTexture texture) { }
		public void SetStreamSource(int streamNumber, VertexBuffer streamData, int offsetInBytes) { }
		public void SetSamplerState(int stage, SamplerStageStates state, int value) { }
		public void SetTextureStageState(int stage, TextureStageStates state, int value) { }
		public void BeginScene() { }
		public void EndScene() { }
		public void Present() { }
		public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount) { }
		public void DrawIndexedPrimitives(PrimitiveType primitiveType, int baseVertex, int minVertexIndex, int numVertices, int startIndex, int primCount) { }
	}

	public class Surface
	{
		internal readonly Bitmap Bitmap;
		internal Surface(Bitmap bitmap) { Bitmap = bitmap; }
		// The bitmap is shared with the texture or device that owns it; the collector frees it.
		public void Dispose() { }
	}

	public class BaseTexture
	{
		internal Bitmap Bitmap;
		public void Dispose() { }
	}

	public class Texture : BaseTexture
	{
		internal Texture(Bitmap bitmap) { Bitmap = bitmap; }
		public Texture(Device device, Bitmap image, Usage usage, Pool pool) { Bitmap = new Bitmap(image); }
		public Texture(Device device, int width, int height, int numLevels, Usage usage, Format format, Pool pool)
		{
			Bitmap = new Bitmap(width, height);
		}

		public Surface GetSurfaceLevel(int level) { return new Surface(Bitmap); }
	}

	public class CubeTexture : BaseTexture { }

	public static class TextureLoader
	{
		public static Texture FromFile(Device device, string srcFile)
		{
			using (Image image = Image.FromFile(srcFile))
				return new Texture(new Bitmap(image));
		}

		public static Texture FromFile(Device device, string srcFile, int width, int height, int mipLevels, Usage usage,
			Format format, Pool pool, Filter filter, Filter mipFilter, int colorKey)
		{
			Texture texture = FromFile(device, srcFile);
			texture.Bitmap.MakeTransparent(Color.FromArgb(colorKey));
			return texture;
		}

		public static CubeTexture FromCubeFile(Device device, string srcFile)
		{
			if (!File.Exists(srcFile))
				throw new FileNotFoundException("Cube texture not found", srcFile);
			return new CubeTexture();
		}
	}

	public static class SurfaceLoader
	{
		public static void Save(string destFile, ImageFileFormat destFormat, Surface srcSurface)
		{
			srcSurface.Bitmap.Save(destFile, ImageFormat.Jpeg);
		}

		public static GraphicsStream SaveToStream(ImageFileFormat destFormat, Surface srcSurface)
		{
			GraphicsStream stream = new GraphicsStream();
			srcSurface.Bitmap.Save(stream, ImageFormat.Jpeg);
			stream.Position = 0;
			return stream;
		}
	}

	public struct Viewport
	{
		public int Width;
		public int Height;
		public float MaxZ;
	}

	public class RenderToSurface
	{
		readonly Device m_Device;

		public RenderToSurface(Device device, int width, int height, Format format, bool depthStencil, DepthFormat depthStencilFormat)
		{
			m_Device = device;
		}

		public void BeginScene(Surface surface, Viewport viewport) { m_Device.RenderTarget = surface; }
		public void EndScene(Filter mipFilter) { m_Device.ResetRenderTarget(); }
		public void Dispose() { }
	}

	public class Sprite
	{
		public Sprite(Device device) { }
		public void Begin(SpriteFlags flags) { }
		public void Draw(BaseTexture srcTexture, Rectangle srcRectangle, Vector3 center, Vector3 position, Color color) { }
		public void End() { }
	}

	public class Font
	{
		public Font(Device device, System.Drawing.Font font) { }
		public void DrawText(Sprite sprite, string text, Rectangle rect, DrawTextFormat format, Color color) { }
		public void Dispose() { }
	}

	public static class CustomVertex
	{
		public struct TransformedColoredTextured
		{
			public float X, Y, Z, Rhw;
			public int Color;
			public float Tu, Tv;
			public const VertexFormats Format = VertexFormats.Transformed | VertexFormats.Diffuse | VertexFormats.Texture1;
		}
	}

	public static class Geometry
	{
		// Reads the positions with the stride of the format: the centre is their average and the
		// radius the largest distance from it.
		public static float ComputeBoundingSphere(GraphicsStream stream, int numVertices, VertexFormats format, out Vector3 center)
		{
			int stride = VertexBuffer.Stride(format);
			BinaryReader reader = new BinaryReader(stream);
			Vector3[] points = new Vector3[numVertices];
			center = new Vector3();
			for (int i = 0; i < numVertices; i++)
			{
				stream.Position = i * stride;
				points[i] = new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
				center += points[i];
			}
			if (numVertices > 0)
				center *= 1.0f / numVertices;
			float radius = 0;
			foreach (Vector3 p in points)
				radius = System.Math.Max(radius, (float)System.Math.Sqrt(Vector3.Dot(p - center, p - center)));
			return radius;
		}
	}

	public class Effect
	{
		readonly string m_Source;
		public string Technique;

		Effect(string source) { m_Source = source; }

		public static Effect FromFile(Device device, string sourceDataFile, object preprocessorDefines, object includeFile, ShaderFlags flags, object pool)
		{
			return new Effect(File.ReadAllText(sourceDataFile));
		}

		public void SetValue(string parameter, Matrix value) { }
		public void SetValue(string parameter, BaseTexture value) { }

		// The number of pass blocks in the technique named by Technique.
		public int Begin(int flags)
		{
			Match m = Regex.Match(m_Source, @"\btechnique\s+" + Regex.Escape(Technique ?? "") + @"\s*\{");
			if (!m.Success)
				throw new InvalidOperationException("Technique not found: " + Technique);
			int depth = 1, i = m.Index + m.Length;
			for (; i < m_Source.Length && depth > 0; i++)
				depth += m_Source[i] == '{' ? 1 : m_Source[i] == '}' ? -1 : 0;
			return Regex.Matches(m_Source.Substring(m.Index + m.Length, i - m.Index - m.Length), @"\bpass\b").Count;
		}

		public void BeginPass(int pass) { }
		public void EndPass() { }
		public void End() { }
	}
}
