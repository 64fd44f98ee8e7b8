using UnityEngine;
using System.IO;

public class SplatTest : MonoBehaviour
{
	void Start ()
    {
        
    }
	void Update ()
    {
	
	}
    /// <summary>
    /// Writes one PNG per terrain layer into the working directory, named by layer index, e.g.
    /// splatmap_0.png.
    /// </summary>
    void Awake()
    {
        try
        {
            Terrain terr = FindObjectOfType<Terrain>();
            SplatPrototype[] splatprots = terr.terrainData.splatPrototypes;
            for (int ii = 0; ii < splatprots.Length; ii++)
            {
                Texture2D texture = splatprots[ii].normalMap;
                // A layer without a normal map has nothing to write.
                if (texture == null)
                    continue;
                // Encoded before the file is opened, so a failed encoding leaves no file open.
                byte[] bytes = texture.EncodeToPNG();
                BinaryWriter binWriter = new BinaryWriter(File.Open( "splatmap_" + ii +".png", FileMode.Create));
                binWriter.Write(bytes);
                binWriter.Close();
            }
        }
        catch (IOException)
        {
            Debug.Log("Save Error");

        }
    }


}
