using System;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.AudioVideoPlayback;
using System.Collections;
using System.Drawing.Text;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace Tron
{
	///////////////////////////////////////////////////////////////////////////////////
	///@class	ResMan
	///@brief	Verwaltet alle Ressourcen für die Engine
	///////////////////////////////////////////////////////////////////////////////////
	public class ResMan
	{
		///@brief Hastable mit allen bereits geladenen Modellen(.x)
		public static Hashtable m_Models = new Hashtable();
		///@brief Hashtable mit allen geladenen Texturen 
		public static Hashtable m_Textures = new Hashtable();
		///@brief Hashtable mit allen geladenen CubicTexturen (.dds)
		public static Hashtable m_TexturesCubic = new Hashtable();
		///@brief Hashtable mit allen Texturesequenzen (für Animationen)
		public static Hashtable m_TextureSequences = new Hashtable();
		///@brief Hashtable mit allen Entities
		public static Hashtable m_Entities = new Hashtable();
		///@brief Hashtable mit allen Sounds
		public static Hashtable m_Sounds = new Hashtable();
		///@brief Hashtable mit der verwendenten Musik
		public static Hashtable m_Music = new Hashtable();
		///@brief Hashtable mit allen geladenen Spritesequenzen
		public static Hashtable m_SpriteSequences = new Hashtable();
		///@brief Hashtable mit allen Skyboxen
		public static Hashtable m_SkyBoxes = new Hashtable();

		///////////////////////////////////////////////////////////////////////////////////
		///@fn	void LoadTexture(string name, string file)
		///@brief Lädt eine Textur und fügt diese der Hashtable hinzu 
		///@param name Name der Textur
		///@param file Pfad zu der Textur
		///////////////////////////////////////////////////////////////////////////////////
		public static void LoadTexture( string name, string file)
		{
			Texture tex = null;
			using(Bitmap bitmap = new Bitmap(file))
				tex = new Texture(Engine.DeviceD3D, bitmap, Usage.None, Pool.Managed);
			
			if(!m_Textures.ContainsKey(name))
			{
				m_Textures.Add(name, tex);
			}
			else
				tex.Dispose();
		}

		///////////////////////////////////////////////////////////////////////////////////
		///@fn	void LoadTextureCubic(string name, string file)
		///@brief Lädt eine CubicTextur und fügt diese der Hashtable hinzu 
		///@param name Name der Textur
		///@param file Pfad zu der Textur
		///////////////////////////////////////////////////////////////////////////////////
		public static void LoadTextureCubic( string name, string file)
		{
			CubeTexture tex = TextureLoader.FromCubeFile(Engine.DeviceD3D, file);

			if(!m_TexturesCubic.ContainsKey(name))
			{
				m_TexturesCubic.Add(name, tex);
			}
			else
				tex.Dispose();
		}

		///////////////////////////////////////////////////////////////////////////////////
		///@fn	void LoadTextureAlpha(string name, string file, Color alphaColor)
		///@brief Lädt eine Textur, übergenbener Farbe wird als Alpha behandelt,
		///und fügt diese der Hashtable hinzu 
		///@param name Name der Textur
		///@param file Pfad zu der Textur
		///@param color Farbe, die als Alpha behandelt wird
		///////////////////////////////////////////////////////////////////////////////////
		public static void LoadTextureAlpha(string name, string file, Color alphaColor)
		{
			Texture tex = TextureLoader.FromFile(Engine.DeviceD3D, file, 0, 0, 0, Usage.None, Format.Unknown, Pool.Managed, Filter.None, Filter.None, alphaColor.ToArgb());
			
			if(!m_Textures.ContainsKey(name))
			{
				m_Textures.Add(name, tex);
			}
			else
				tex.Dispose();
		}

		///////////////////////////////////////////////////////////////////////////////////
		///@fn	Texture GetTexture(string name)
		///@brief gibt eine Textur zurück
		///@param name Name der Textur
		///////////////////////////////////////////////////////////////////////////////////
		public static Texture GetTexture(string name)
		{
			return (Texture)m_Textures[name];
		}

		///////////////////////////////////////////////////////////////////////////////////
		///@fn	CubeTexture GetTextureCubic(string name)
		///@brief gibt eine CubicTextur zurück
		///@param name Name der Textur
		///////////////////////////////////////////////////////////////////////////////////
		public static CubeTexture GetTextureCubic(string name)
		{
			return (CubeTexture)m_TexturesCubic[name];
		}

		///////////////////////////////////////////////////////////////////////////////////
		///@fn	void LoadTextureSequence(string name, string path)
		///@brief lädt eine Textursequenz und fügt sie der Hashtable hinzu
		///@param name Name der Sequenz
		///@param path Pfad zu den Bildern der Sequenz
		///////////////////////////////////////////////////////////////////////////////////
		public static void LoadTextureSequence(string name, string path)
		{
			ArrayList sequence = new ArrayList();
			Texture tex = null;

			if(Directory.Exists(path))
			{
				string[] fileNames = Directory.GetFiles(path);
				Array.Sort(fileNames, StringComparer.OrdinalIgnoreCase);
				
				foreach(string file in fileNames)
				{
					string extensionTest = file.ToUpper();

					//
					// Ist es ein unterstütztes Grafikformat?
					//
					if( Path.GetExtension(extensionTest).EndsWith("BMP") ||
						Path.GetExtension(extensionTest).EndsWith("JPG") ||
						Path.GetExtension(extensionTest).EndsWith("TGA") ||
						Path.GetExtension(extensionTest).EndsWith("PNG") ||
						Path.GetExtension(extensionTest).EndsWith("PPM") ||
						Path.GetExtension(extensionTest).EndsWith("PFM") ||
						Path.GetExtension(extensionTest).EndsWith("HDR") ||
						Path.GetExtension(extensionTest).EndsWith("DIB") ||
						Path.GetExtension(extensionTest).EndsWith("DDS"))
					{
						tex = TextureLoader.FromFile(Engine.DeviceD3D, file, 0, 0, 0, Usage.None, Format.Unknown, Pool.Managed, Filter.None, Filter.None, Color.Black.ToArgb());
						sequence.Add(tex);
					}
				}
				
				if(!m_TextureSequences.ContainsKey(name))
				{
					m_TextureSequences.Add(name, sequence);
				}
			}
			else
			{
				throw new System.Exception("Path for TextureSequence does not exist!");
			}

		}

		///////////////////////////////////////////////////////////////////////////////////
		///@fn	Model LoadModelFromX(string name, string file)
		///@brief lädt ein Modell aus einer .x Datei und fügt es der Hashtable hinzu
		///@param name Name des Modells
		///@param file Pfad des Modells
		///////////////////////////////////////////////////////////////////////////////////
		public static Model LoadModelFromX(string name, string file)
		{
			Model model = new Model();
			ExtendedMaterial[] mtrlBuffer;

			try
			{
				//Laden des Meshes aus datei
				model.Mesh = Mesh.FromFile(file, MeshFlags.Managed, Engine.DeviceD3D, out mtrlBuffer);
				
				//Wenn Materials im buffer
				if( (mtrlBuffer != null) && (mtrlBuffer.Length > 0) )
				{
					//Allokieren
					model.Materials = new Material[mtrlBuffer.Length];
					model.Textures  = new Texture [mtrlBuffer.Length];

					//In den buffer laden
					for (int i = 0; i < mtrlBuffer.Length; i++)
					{
						//Daten des Materials
						model.Materials[i]          = mtrlBuffer[i].Material3D;

						if ( (mtrlBuffer[i].TextureFilename != null) && 
							 (mtrlBuffer[i].TextureFilename != string.Empty) )
						{
							model.Textures[i] = TextureLoader.FromFile(Engine.DeviceD3D, mtrlBuffer[i].TextureFilename);
						}
					}
				}

				//Bounding Sphere bzw Radius des Meshes
				model.CalculateBoundingSphere();
				//Normalen berechnen
				model.Mesh.ComputeNormals();

				//Ins Hashtable, wenn noch nicht vorhanden
				if(!m_Models.ContainsKey(name))
				{
					m_Models.Add(name, model);
				}

				return model;
			}
			catch(System.Exception e)
			{
				Exception exception = new Exception(e);
				exception.ShowDialog();
				return null;			   
			}		
		}

		///////////////////////////////////////////////////////////////////////////////////
		///@fn	Model GetModel(string name)
		///@brief gibt ein Modell zurück
		///@param name Name des Models
		///////////////////////////////////////////////////////////////////////////////////
		public static Model GetModel(string name)
		{
			return (Model)m_Models[name];
		}

		///////////////////////////////////////////////////////////////////////////////////
		///@fn	ArrayList GetTextureSequence(string name)
		///@brief gibt eine Textursequenz zurück
		///@param name Name der gesuchten Sequenz
		///////////////////////////////////////////////////////////////////////////////////
		public static ArrayList GetTextureSequence(string name)
		{
			return (ArrayList)m_TextureSequences[name];
		}

		///////////////////////////////////////////////////////////////////////////////////
		///@fn Music	LoadMusic(string name, string path)
		///@brief Lädt die verwendete Musik 
		///@param name Name der verwendeten Musik
		///@param path Pfad der verwendeten Musik
		///////////////////////////////////////////////////////////////////////////////////
		public static Music LoadMusic(string name, string path)
		{
			Music pMusic = new Music(new Audio(path, false));
			if(!m_Music.ContainsKey(name)) m_Music.Add(name, pMusic);

			return pMusic;
		}

		///////////////////////////////////////////////////////////////////////////////////
		///@fn	Music GetMusic(string name)
		///@brief Gibt die Musik mit dem angegebenen Namen zurück, wenn sie geladen wurde
		///@param name Name der gesuchten Musik
		///////////////////////////////////////////////////////////////////////////////////
		public static Music GetMusic(string name)
		{
			return (Music)m_Music[name];
		}
	}
}
