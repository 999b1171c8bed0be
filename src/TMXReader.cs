using UnityEngine;
using System.Xml;

/// <summary>
/// Reads the layers of Tiled TMX maps (CSV data) from Resources.
/// </summary>
public static class TMXReader {
	// Layer names.
	public const string FLOOR = "floor";
	public const string DETAILS = "details";
	public const string ENEMIES = "enemies";

	// Floor layer: 0 is plain floor.
	public const int bloqueVacio = 1;
	public const int bloqueColumna = 2;
	public const int bloqueEspecial = 3;
	// Details layer: the value is also the index of the detail's prefab.
	public const int detalleRocas = 1;
	// Enemies layer.
	public const int enemigoBase = 1;
	public const int enemigoArquero = 2;
	public const int enemigoCobarde = 3;

	/// <summary>
	/// The layer as int[row, column]; a layer the map lacks reads as zeros.
	/// </summary>
	public static int[,] getMap(string resource, string layer)
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(Resources.Load<TextAsset>(resource).text);
		XmlElement map = doc.DocumentElement;
		int width = int.Parse(map.GetAttribute("width"));
		int[,] datos = MapUtils.createEmptyMatrix(int.Parse(map.GetAttribute("height")), width, 0);
		foreach(XmlElement capa in map.GetElementsByTagName("layer"))
		{
			if(capa.GetAttribute("name") == layer)
			{
				string[] valores = capa["data"].InnerText.Trim().Split(',');
				for(int i=0; i < valores.Length; i++)
				{
					datos[i / width, i % width] = int.Parse(valores[i]);
				}
			}
		}
		return datos;
	}
}
