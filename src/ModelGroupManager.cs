/*
 * Builds a hub group from the prefab at start, saves its count and seven dimensions in
 * lstparameter, and on each frame points the main camera's ModelCamera at the group's
 * xiaoLiChiModel. When flag is set, the group is destroyed, and the following frame rebuilds it
 * from the saved values.
 */
using ModelGroup;
using System.Collections.Generic;
using UnityEngine;

namespace Bim
{
    public class ModelGroupManager : MonoBehaviour
    {
        public HubGroup hubGroupPrefabs; //挂载的prefav
        public HubGroup hubGroup; //创建出来的hubGroup
        public List<float> lstparameter = new List<float>();
        public bool flag;
        void Start()
        {
            CommonUtils.buildMesh = BuildInMesh.GetInstance();
            hubGroup = Instantiate(hubGroupPrefabs);
            hubGroup.Generate(Vector3.zero);


            // The order of these adds defines the indices Update reads back (0 count, 1–7
            // dimensions), so both places must change together. Each dimension is stored times
            // 1000, e.g. 2.5 becomes 2500, and Update divides it back.
            lstparameter.Add(
             hubGroup.total_zhaKong);
            lstparameter.Add(
            (hubGroup.width_kong * 1000));
            lstparameter.Add(
               (hubGroup.width_shuiZha * 1000));
            lstparameter.Add(
                (hubGroup.high_shuiZha * 1000));
            lstparameter.Add(
                (hubGroup.length_puGai * 1000));
            lstparameter.Add(
                (hubGroup.depth_xiaoLiChi * 1000));
            lstparameter.Add(
                    (hubGroup.length_xiaoLiChi * 1000));
            lstparameter.Add(
                    (hubGroup.length_haiMan * 1000));


        }



        public void Update()
        {
            // 获取主摄像头脚本组件
            ModelCamera mainCam = Camera.main.GetComponent<ModelCamera>();

            // 确保主摄像头上有ModelCamera组件
            if (mainCam == null)
            {
                Debug.Log("主摄像头未找到");
                // Returning here skips both the rebuild and the flag handling, so a set flag waits
                // until the component appears.
                return;
            }
            // Unity reports a destroyed object as null, so this also runs the frame after flag
            // destroys the group. It rebuilds the group with the values saved in Start rather than
            // any later edits.
            if (hubGroup == null)
            {
                hubGroup = Instantiate(hubGroupPrefabs);
                // The cast truncates the stored count, so 3.7 would become 3.
                hubGroup.total_zhaKong = (int)lstparameter[0];
                hubGroup.width_kong = lstparameter[1] / 1000;
                hubGroup.width_shuiZha = lstparameter[2] / 1000;
                hubGroup.high_shuiZha = lstparameter[3] / 1000;
                hubGroup.length_puGai = lstparameter[4] / 1000;
                hubGroup.depth_xiaoLiChi = lstparameter[5] / 1000;
                hubGroup.length_xiaoLiChi = lstparameter[6] / 1000;
                hubGroup.length_haiMan = lstparameter[7] / 1000;
                hubGroup.Generate(Vector3.zero);
            }
            // Reassigned every frame so the camera follows a rebuilt group's model.
            mainCam.model = hubGroup.xiaoLiChiModel.gameObject.transform;
            if (flag)
            {
                if (hubGroup != null)
                {
                    // The camera keeps the old model until the next frame's rebuild reassigns it.
                    Destroy(hubGroup.gameObject);
                }
                flag = false;
            }

        }
    }
}
