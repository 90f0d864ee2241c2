/*
 * Start registers two arrow end caps for Vectrosity lines, creates the mesh and material factories
 * in CommonUtils, then runs Generate. Generate instantiates the prefab once, strips child
 * BaseObjects, waits, builds the model, its cost and CAD data, and binds the main ModelCamera to
 * it. Space reruns Generate.
 */
using UnityEngine;
using System.Collections;
using Vectrosity;

namespace Bim
{
    //游戏管理器

    //挂载对象：空物体
    public class GameManager : MonoBehaviour
    {
        public BaseObject objectPrefabs;

        BaseObject objectInstance;

        Texture2D linePic, arrowPic;
        // Use this for initialization
        void Start()
        {
            linePic = AssetLoader.Load("Images/arrowMiddle") as Texture2D;
            arrowPic = AssetLoader.Load("Images/arrowStart") as Texture2D;


            VectorLine.SetEndCap("Arrow", EndCap.Mirror, -4, -4, 4, 4, new[] { linePic, arrowPic });
            VectorLine.SetEndCap("ArrowRatio", EndCap.Front, -4, -4, 4, 4, new[] { linePic, arrowPic });

            CommonUtils.buildMesh = BuildInMesh.GetInstance();
            CommonUtils.materialsStandardFactory = MaterialsStandardFactory.GetInstance();

            StartCoroutine(Generate());
        }

        IEnumerator Generate()
        {
            if (objectInstance == null)
            {
                objectInstance = Instantiate(objectPrefabs);
            }
            // GetComponentsInChildren lists the instance's own component first, so starting at 1
            // destroys every child BaseObject and keeps the root.
            BaseObject[] nodeList = objectInstance.GetComponentsInChildren<BaseObject>();
            if (nodeList.Length > 1)
            {
                for (int i = 1; i < nodeList.Length; ++i)
                {
                    Destroy(nodeList[i].gameObject);
                }
            }
            // Destroy takes effect at the end of the frame, so after the wait the removed children
            // are gone before rebuilding.
            yield return new WaitForSeconds(0.5f);
            objectInstance.Generate(new Vector3(0, 0, 0));
            objectInstance.GenerateCost();
            objectInstance.GenerateCad();
            ModelCamera mainCamera = Camera.main.GetComponent<ModelCamera>();
            // Without a ModelCamera, generation has still completed; only the camera binding is
            // skipped.
            if (mainCamera == null)
            {
                Debug.Log("主摄像头未找到");
                yield break;
            }
            mainCamera.model = objectInstance.transform;
        }

        // Update is called once per frame
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                StartCoroutine(Generate());
            }
        }
    }
}
