/*
 * Sets up the services the rest of the scene reads from CommonUtils, then starts one display
 * coroutine chosen from the page's query string. Awake runs before any Start, so the screen
 * controller exists when canvases register. Start creates the other services and the arrow end
 * caps before any model is built, so lines drawn later can use those caps.
 */
using System;
using Bim.Terrain;
using UnityEngine;
using Vectrosity;

namespace Bim
{
    /// <summary>
    /// Start of the main scene ("Uitest"): sets up the shared services, then shows the model the
    /// page address names, e.g. "...?id=build-jianchj&amp;type=BUILD" or "...?id=shape-juxq&amp;type=SHAPE".
    /// </summary>
    public class Bootstrap : MonoBehaviour
    {
        public BuildAssistant buildAssistantPrefabs;
        public LineAssistant lineAssistantPrefabs;

        void Awake()
        {
            // The loader scene's controller dies with it; the canvases of this scene register on
            // enable, so the controller must exist before any Start.
            if (CommonUtils.dynamicScreen == null)
                CommonUtils.dynamicScreen = DynamicScreenControler.GetInstance();
        }

        void Start()
        {
            CommonUtils.webMessage = WebGLMessage.GetInstance();
            CommonUtils.terrainControl = TerrainControl.GetInstance();
            CommonUtils.terrainControl.SetEnable(true);
            CommonUtils.buildMesh = BuildInMesh.GetInstance();
            CommonUtils.booleanControl = BooleanControl.GetInstance();
            CommonUtils.volumeCompute = VolumeCompute.GetInstance();

            Texture2D linePic = AssetLoader.Load("Images/arrowMiddle") as Texture2D;
            Texture2D arrowPic = AssetLoader.Load("Images/arrowStart") as Texture2D;
            // "Arrow" puts the arrow cap at both ends of a line and "ArrowRatio" only at its
            // front; both draw the line body with the middle texture.
            VectorLine.SetEndCap("Arrow", EndCap.Mirror, -4, -4, 4, 4, new[] { linePic, arrowPic });
            VectorLine.SetEndCap("ArrowRatio", EndCap.Front, -4, -4, 4, 4, new[] { linePic, arrowPic });

            string id = GetUrlParameter("id");
            if (string.IsNullOrEmpty(id))
            {
                Debug.Log("页面地址没有模型id");
                return;
            }
            // Any other type, a missing one included, shows a single BUILD model.
            if (GetUrlParameter("type") == "SHAPE")
            {
                LineGroupAssistant lineGroup = gameObject.AddComponent<LineGroupAssistant>();
                StartCoroutine(lineGroup.Display(buildAssistantPrefabs, lineAssistantPrefabs, id, true));
            }
            else
            {
                BuildAssistant buildAssistant = Instantiate(buildAssistantPrefabs);
                StartCoroutine(buildAssistant.Display(0, id, ModelType.BUILD, 0));
            }
        }

        static string GetUrlParameter(string name)
        {
            // Without an address there is no '?', so every parameter reads as null.
            string url = Application.absoluteURL ?? "";
            int start = url.IndexOf('?');
            if (start < 0)
            {
                return null;
            }
            foreach (string pair in url.Substring(start + 1).Split('&'))
            {
                // Splitting at most once keeps '=' inside values, so "id=a=b" gives "a=b". The
                // first pair with the name wins, and a pair without '=' is skipped.
                string[] kv = pair.Split(new[] { '=' }, 2);
                if (kv.Length == 2 && kv[0] == name)
                {
                    return Uri.UnescapeDataString(kv[1]);
                }
            }
            return null;
        }
    }
}
