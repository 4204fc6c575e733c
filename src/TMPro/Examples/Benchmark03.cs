/*
 * Spawns NumberOfNPC yellow "@" labels at the world origin on start, either as TextMesh Pro
 * objects or as legacy TextMesh objects, so the two text systems can be compared under the same
 * load.
 */
using UnityEngine;
using TMPro;


namespace TMPro.Examples
{
    public class Benchmark03 : MonoBehaviour
    {

        public int SpawnType = 0;
        public int NumberOfNPC = 12;
        public Font TheFont;


        void Awake()
        {                        
        }


        // Use this for initialization
        void Start()
        {
           
            for (int i = 0; i < NumberOfNPC; i++)
            {

                // A SpawnType of 0 selects TextMesh Pro; every other value takes the legacy
                // branch.
                if (SpawnType == 0)
                {
                    // TextMesh Pro
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);
                    TextMeshPro textMeshPro = go.AddComponent<TextMeshPro>();
                    textMeshPro.alignment = TextAlignmentOptions.Center;
                    textMeshPro.fontSize = 96;
                    textMeshPro.text = "@";
                    textMeshPro.color = new Color32(255, 255, 0, 255);
                }
                else
                {
                    // Legacy Text                   
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);
                    TextMesh textMesh = go.AddComponent<TextMesh>();
                    // The legacy branch needs TheFont assigned; its material goes on the renderer
                    // that comes with the TextMesh so the font's glyphs draw.
                    go.GetComponent<Renderer>().sharedMaterial = TheFont.material;
                    textMesh.font = TheFont;
                    textMesh.anchor = TextAnchor.MiddleCenter;
                    textMesh.fontSize = 96;
                    textMesh.color = new Color32(255, 255, 0, 255);
                    textMesh.text = "@";
                }

            }

        }  

    }
}
