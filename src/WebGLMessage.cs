/*
 * Links Unity with the hosting web page. Outgoing messages are JSON strings passed to the page's
 * SendWebMessage JavaScript function, and incoming text arrives at OnWebMessage, which only logs
 * it.
 */
using UnityEngine;
using Bim.Model;
using Bim.Component;

namespace Bim {
    //与html前端进行通信
    public class WebGLMessage : MonoBehaviour {

        static void SendWebMessage(string msg) {
            Application.ExternalCall("SendWebMessage", msg);
        }

        static void SetFullScreen(bool b) {
            Screen.fullScreen = b;
        }

        public void OnWebMessage(string msg) {
            UnityEngine.Debug.Log("web消息: "+msg);
        }
        
        //点击模型的时候发送给前端
        public void SendBimSelectModel(BaseModel model) {
            // Sends a JSON object with the model's id, name and ModelType as text.
            LitJson.JsonData jd = new LitJson.JsonData();
            jd["id"] = model.id;
            jd["name"] = model.modelName;
            jd["type"] = model.ModelType.ToString();
            SendWebMessage(jd.ToJson());
        }

        /// <summary>
        /// Serializes the whole JsonData to one JSON string and forwards it through SendWebMessage.
        /// </summary>
        public void SendBimVolume(LitJson.JsonData jd) {
            SendWebMessage(jd.ToJson());
        }

        //设置全屏
        public void SetWebFullScreen(bool b) {
            SetFullScreen(b);
        }
        
        //创建一个对象
        public static WebGLMessage GetInstance() {
            // Each call creates another GameObject named WebGLMessage with its own component; none
            // is reused.
            var obj   = new GameObject();
            obj.name = "WebGLMessage";
            var bimmsg = obj.AddComponent<WebGLMessage>();
            return bimmsg;
        }
    }
}
