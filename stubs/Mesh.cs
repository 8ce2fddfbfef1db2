// Stand-in for Managed DirectX 1.1 (Microsoft.DirectX.Direct3D), which needs Windows and no registry
// serves: vertex and index buffers that hold their data, and meshes read from text .x files
// (xof 0303txt) with vertices of Position|Normal|Texture1 (32 bytes). DrawSubset draws nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.DirectX.Direct3D
{
	public enum MeshFlags { Managed }

	public class VertexBuffer : IDisposable
	{
		internal readonly byte[] Data;

		internal VertexBuffer(int bytes) { Data = new byte[bytes]; }

		/// <summary>
		/// Device, usage, vertex format and pool are ignored in this stub, and the buffer is just a
		/// managed byte array of numVerts times the struct's size, whereas Direct3D creates the
		/// buffer for that device in the given pool.
		/// </summary>
		public VertexBuffer(Type typeVertexType, int numVerts, Device device, Usage usage, VertexFormats vertexFormat, Pool pool)
			: this(numVerts * Marshal.SizeOf(typeVertexType)) { }

		internal static int Stride(VertexFormats format)
		{
			int stride = 0;
			if ((format & VertexFormats.Position) != 0) stride += 12;
			if ((format & VertexFormats.Transformed) != 0) stride += 16;
			if ((format & VertexFormats.Normal) != 0) stride += 12;
			if ((format & VertexFormats.Diffuse) != 0) stride += 4;
			if ((format & VertexFormats.Texture1) != 0) stride += 8;
			return stride;
		}

		public GraphicsStream Lock(int offsetToLock, int sizeToLock, LockFlags flags)
		{
			return new GraphicsStream(Data, offsetToLock, sizeToLock == 0 ? Data.Length - offsetToLock : sizeToLock);
		}

		// A new array of that type, copied out of the buffer.
		public Array Lock(int offsetToLock, Type typeLock, LockFlags flags, params int[] ranks)
		{
			Array result = Array.CreateInstance(typeLock, ranks[0]);
			GCHandle handle = GCHandle.Alloc(result, GCHandleType.Pinned);
			try
			{
				int size = System.Math.Min(ranks[0] * Marshal.SizeOf(typeLock), Data.Length - offsetToLock);
				Marshal.Copy(Data, offsetToLock, handle.AddrOfPinnedObject(), size);
			}
			finally { handle.Free(); }
			return result;
		}

		// Copies the structs of the array in.
		public void SetData(object stream, int offsetToLock, LockFlags flags)
		{
			Array array = (Array)stream;
			GCHandle handle = GCHandle.Alloc(array, GCHandleType.Pinned);
			try
			{
				int size = System.Math.Min(array.Length * Marshal.SizeOf(array.GetType().GetElementType()), Data.Length - offsetToLock);
				Marshal.Copy(handle.AddrOfPinnedObject(), Data, offsetToLock, size);
			}
			finally { handle.Free(); }
		}

		public void Unlock() { }
		// A mesh keeps using its buffer after a caller disposes it, so nothing is freed here.
		public void Dispose() { }
	}

	public class IndexBuffer
	{
		readonly Array m_Indices;

		public IndexBuffer(Type typeIndexType, int numberIndices, Device device, Usage usage, Pool pool)
		{
			m_Indices = Array.CreateInstance(typeIndexType, numberIndices);
		}

		public void SetData(object stream, int offsetToLock, LockFlags flags)
		{
			Array.Copy((Array)stream, 0, m_Indices, offsetToLock, ((Array)stream).Length);
		}
	}

	public class Mesh
	{
		const int Stride = 32;
		readonly VertexBuffer m_VertexBuffer;
		readonly int[] m_Triangles;

		Mesh(int numberVertices, int[] triangles)
		{
			m_VertexBuffer = new VertexBuffer(numberVertices * Stride);
			m_Triangles = triangles;
		}

		public int NumberVertices { get { return m_VertexBuffer.Data.Length / Stride; } }
		/// <summary>
		/// This stub always reports Position | Normal | Texture1, even for a file without normals
		/// or texture coordinates, whereas a D3DX mesh reports the vertex format its data was
		/// loaded with.
		/// </summary>
		public VertexFormats VertexFormat { get { return VertexFormats.Position | VertexFormats.Normal | VertexFormats.Texture1; } }
		public VertexBuffer VertexBuffer { get { return m_VertexBuffer; } }

		public void SetVertexBufferData(object data, LockFlags flags) { m_VertexBuffer.SetData(data, 0, flags); }
		public void DrawSubset(int attributeID) { }

		Vector3 Read(int vertex, int offset)
		{
			byte[] d = m_VertexBuffer.Data;
			int i = vertex * Stride + offset;
			return new Vector3(BitConverter.ToSingle(d, i), BitConverter.ToSingle(d, i + 4), BitConverter.ToSingle(d, i + 8));
		}

		void Write(int vertex, int offset, params float[] values)
		{
			for (int k = 0; k < values.Length; k++)
				Buffer.BlockCopy(BitConverter.GetBytes(values[k]), 0, m_VertexBuffer.Data, vertex * Stride + offset + 4 * k, 4);
		}

		// Face normals summed per vertex, then normalised.
		public void ComputeNormals()
		{
			Vector3[] sums = new Vector3[NumberVertices];
			for (int t = 0; t + 2 < m_Triangles.Length; t += 3)
			{
				Vector3 p0 = Read(m_Triangles[t], 0), p1 = Read(m_Triangles[t + 1], 0), p2 = Read(m_Triangles[t + 2], 0);
				Vector3 normal = Vector3.Cross(p1 - p0, p2 - p0);
				for (int k = 0; k < 3; k++)
					sums[m_Triangles[t + k]] += normal;
			}
			for (int v = 0; v < sums.Length; v++)
			{
				Vector3 n = Vector3.Normalize(sums[v]);
				Write(v, 12, n.X, n.Y, n.Z);
			}
		}

		public static Mesh FromFile(string filename, MeshFlags options, Device device, out ExtendedMaterial[] materials)
		{
			string text = File.ReadAllText(filename);
			// This stub reads only the text form of .x and throws InvalidDataException for binary
			// and compressed .x files, which D3DX also loads.
			if (!text.StartsWith("xof ") || text.Substring(8, 4) != "txt ")
				throw new InvalidDataException("Not a text .x file: " + filename);
			XNode root = XNode.Parse(text.Substring(16));
			XNode node = root.Find("Mesh");
			if (node == null)
				throw new InvalidDataException("No Mesh in " + filename);

			int p = 0;
			int vertexCount = node.Int(ref p);
			float[] positions = node.Floats(ref p, vertexCount * 3);
			List<int> triangles = new List<int>();
			List<int[]> faces = node.Faces(ref p);
			foreach (int[] face in faces)
				for (int k = 1; k + 1 < face.Length; k++)
					triangles.AddRange(new int[] { face[0], face[k], face[k + 1] });

			Mesh mesh = new Mesh(vertexCount, triangles.ToArray());
			for (int v = 0; v < vertexCount; v++)
				mesh.Write(v, 0, positions[v * 3], positions[v * 3 + 1], positions[v * 3 + 2]);

			XNode normals = node.Child("MeshNormals");
			if (normals != null)
			{
				int q = 0;
				float[] n = normals.Floats(ref q, normals.Int(ref q) * 3);
				List<int[]> normalFaces = normals.Faces(ref q);
				for (int f = 0; f < faces.Count && f < normalFaces.Count; f++)
					for (int k = 0; k < faces[f].Length; k++)
					{
						int i = normalFaces[f][k];
						mesh.Write(faces[f][k], 12, n[i * 3], n[i * 3 + 1], n[i * 3 + 2]);
					}
			}

			XNode coords = node.Child("MeshTextureCoords");
			if (coords != null)
			{
				int q = 0;
				float[] uv = coords.Floats(ref q, coords.Int(ref q) * 2);
				for (int v = 0; v * 2 + 1 < uv.Length && v < vertexCount; v++)
					mesh.Write(v, 24, uv[v * 2], uv[v * 2 + 1]);
			}

			List<ExtendedMaterial> list = new List<ExtendedMaterial>();
			XNode materialList = node.Child("MeshMaterialList");
			if (materialList != null)
				foreach (XNode child in materialList.Children)
				{
					XNode material = child.Type == "" ? root.Named(child.Name) : child;
					if (material != null && material.Type == "Material")
						list.Add(material.ToMaterial());
				}
			materials = list.ToArray();
			return mesh;
		}
	}

	// A block of a text .x file: its type, optional name, data tokens and child blocks. A reference
	// to another block ({ Name }) is a child with an empty type.
	class XNode
	{
		public string Type = "", Name = "";
		public readonly List<string> Data = new List<string>();
		public readonly List<XNode> Children = new List<XNode>();

		public static XNode Parse(string text)
		{
			List<string> tokens = Tokenize(text);
			int p = 0;
			XNode root = new XNode();
			root.ReadBody(tokens, ref p);
			return root;
		}

		static List<string> Tokenize(string text)
		{
			List<string> tokens = new List<string>();
			int i = 0;
			while (i < text.Length)
			{
				char c = text[i];
				if (char.IsWhiteSpace(c) || c == ',' || c == ';')
					i++;
				else if (c == '#' || (c == '/' && i + 1 < text.Length && text[i + 1] == '/'))
					while (i < text.Length && text[i] != '\n') i++;
				else if (c == '<')
					i = text.IndexOf('>', i) + 1;
				else if (c == '{' || c == '}')
				{
					tokens.Add(c.ToString());
					i++;
				}
				else if (c == '"')
				{
					int end = text.IndexOf('"', i + 1);
					tokens.Add(text.Substring(i, end - i + 1));
					i = end + 1;
				}
				else
				{
					int start = i;
					while (i < text.Length && !char.IsWhiteSpace(text[i]) && ",;{}\"".IndexOf(text[i]) < 0) i++;
					tokens.Add(text.Substring(start, i - start));
				}
			}
			return tokens;
		}

		void ReadBody(List<string> t, ref int p)
		{
			while (p < t.Count && t[p] != "}")
			{
				bool word = char.IsLetter(t[p][0]) || t[p][0] == '_';
				if (t[p] == "{")
				{
					Children.Add(new XNode { Name = t[p + 1] });
					p += 3;
				}
				else if (word && p + 1 < t.Count && (t[p + 1] == "{" || (p + 2 < t.Count && t[p + 2] == "{")))
				{
					XNode child = new XNode { Type = t[p++] };
					if (t[p] != "{")
						child.Name = t[p++];
					p++;
					child.ReadBody(t, ref p);
					p++;
					Children.Add(child);
				}
				else
					Data.Add(t[p++]);
			}
		}

		public XNode Child(string type) { return Children.Find(c => c.Type == type); }

		public XNode Find(string type)
		{
			foreach (XNode child in Children)
			{
				XNode found = child.Type == type ? child : child.Find(type);
				if (found != null)
					return found;
			}
			return null;
		}

		public XNode Named(string name)
		{
			foreach (XNode child in Children)
			{
				XNode found = child.Type != "" && child.Name == name ? child : child.Named(name);
				if (found != null)
					return found;
			}
			return null;
		}

		public int Int(ref int p) { return int.Parse(Data[p++], CultureInfo.InvariantCulture); }

		public float[] Floats(ref int p, int count)
		{
			float[] values = new float[count];
			for (int i = 0; i < count; i++)
				values[i] = float.Parse(Data[p++], CultureInfo.InvariantCulture);
			return values;
		}

		public List<int[]> Faces(ref int p)
		{
			int count = Int(ref p);
			List<int[]> faces = new List<int[]>();
			for (int f = 0; f < count; f++)
			{
				int[] face = new int[Int(ref p)];
				for (int k = 0; k < face.Length; k++)
					face[k] = Int(ref p);
				faces.Add(face);
			}
			return faces;
		}

		static Color ToColor(float[] v, float alpha)
		{
			Func<float, int> b = x => (int)(System.Math.Max(0, System.Math.Min(1, x)) * 255);
			return Color.FromArgb(b(alpha), b(v[0]), b(v[1]), b(v[2]));
		}

		// Face colour (RGBA), power, specular (RGB), emissive (RGB) and an optional TextureFilename.
		public ExtendedMaterial ToMaterial()
		{
			int p = 0;
			float[] face = Floats(ref p, 4);
			// The specular power is read and discarded here, so the material keeps its default
			// sharpness, whereas D3DX sets the material's power from this value.
			Floats(ref p, 1);
			ExtendedMaterial result = new ExtendedMaterial();
			result.Material3D.Diffuse = ToColor(face, face[3]);
			result.Material3D.Specular = ToColor(Floats(ref p, 3), 1);
			result.Material3D.Emissive = ToColor(Floats(ref p, 3), 1);
			XNode texture = Child("TextureFilename");
			if (texture != null && texture.Data.Count > 0)
				result.TextureFilename = texture.Data[0].Trim('"');
			return result;
		}
	}
}
