using System;using System.Collections;using System.Collections.Generic;using Bim.Model;using Bim.Terrain;using UnityEngine;namespace Bim{/// <summary>
/// 负责模型摄像机旋转移动
/// </summary>
[RequireComponent(typeof(HighlightingEffect))]public class ModelCamera:MonoBehaviour{
    /// <summary>
    ///  3D模型视图
    /// </summary>
    public const string VIEW_3D="View3D";
/// <summary>
    /// 线性工程 正视图
    /// </summary>
    public const string VIEW_FRONT="ViewFront";
/// <summary>
    /// 线性工程 侧视图
    /// </summary>
    public const string VIEW_SIDE="ViewSide";
/// <summary>
    /// 线性工程 顶部视图
    /// </summary>
    public const string VIEW_TOP="ViewTop";[ViewType][SerializeField]
    protected string m_ViewType=VIEW_3D;public string ViewType{get{return m_ViewType;}set{m_ViewType=value;}}
    public Transform model;private BaseModel bModel;protected Camera m_Camera;private Param m_Param;public List<Param> m_ParamList=new List<Param>();[NonSerialized]
    public float m_Yaw=-180f;[NonSerialized]
    public float m_Pitch=30;[NonSerialized]
    public float m_Distance=100f;[NonSerialized]
    public float m_DistanceNew=70f;[NonSerialized]
    public float m_MaxDistance=100f;[NonSerialized]
    public float m_MinDistance=2f;protected bool m_IsDrag=true;protected float lastTouchDistance;
    /// <summary>
    /// 平台类型
    /// </summary>
    public enum PlatformType{PC=0,Mobile=1}public PlatformType m_PlatformType;private Vector3 m_TargetPosMin,m_TargetPosMax;
    /// <summary>
    /// 当前视点 位置
    /// </summary>
    [NonSerialized]
    public Vector3 m_TargetPos;
    /// <summary>
    /// 目标视点 位置
    /// </summary>
    [NonSerialized]
    public Vector3 m_TargetNewPos;
    /// <summary>
    /// 当前视点偏移
    /// </summary>
    [NonSerialized]
    public Vector3 m_TargetOffset;
    /// <summary>
    /// 目标视点偏移
    /// </summary>
    [NonSerialized]
    public Vector3 m_TargetNewOffset;public int initFlag=0;void Awake(){m_Camera=GetComponent<Camera>();}void Update(){if(model!=null&&initFlag>0){
            ResetCamera();initFlag--;}
        if(Input.GetKeyDown(KeyCode.Space)){ResetCamera();}if(CommonUtils.displayStatysEnum!=DisplayStatusEnum.MODEL&&m_ViewType!=VIEW_3D){SwitchCamera(VIEW_3D);}CommonUtils.forceDisplayLine=!IsFreeMode();
        }private bool IsFreeMode(){if(m_Param==null){return false;}if(m_Param.m_ViewType==VIEW_3D){return true;}return false;}/// <summary>
    /// 重置相机
    /// </summary>
    public void ResetCamera(){if(CommonUtils.UiDisplayModel!=null&&model!=CommonUtils.UiDisplayModel.transform){model=CommonUtils.UiDisplayModel.transform;}Param o=FindViewParam(m_ViewType);if(o==null){if(m_Param!=null){o=m_Param;}else if(m_ParamList.Count>0){o=m_ParamList[0];}}if(o!=null){m_ViewType=o.m_ViewType;o.Apply(this);m_Param=o;}if(model!=null){bModel=model.GetComponent<BaseModel>();if(bModel!=null){if(bModel.ModelType==ModelType.LINEARITY){InitCameraViewOther(bModel);}else{InitCameraView(bModel);}}}}private void InitCameraView(BaseModel model){var min=Vector3.zero;var max=Vector3.zero;
        model.GetModelBounds(out min,out max);var rotation=Quaternion.Euler(m_Pitch,m_Yaw,0);if(transform.parent!=null){rotation=transform.parent.rotation*rotation;}var vRight=Vector3.Normalize(rotation*Vector3.right);var vFoward=Vector3.Normalize(rotation*Vector3.forward);var vUp=Vector3.Normalize(rotation*Vector3.up);var points=model.GetModelProjectBounds(vUp,vRight,vFoward,min,max);var center=(min+max)*0.5f;var zFar=points[4].x;var zDump=1.0f;
        var zSize=Vector3.Distance(points[0],points[1]);var onSize=Vector3.Distance(points[0],points[2]);var other=Mathf.Max(zSize,onSize)+zDump;var halfFov=m_Camera.fieldOfView*0.5f;m_DistanceNew=other/Mathf.Tan(Mathf.Deg2Rad*halfFov)+zFar*0.5f;m_TargetNewPos=center;m_TargetNewOffset=Vector3.zero;m_MinDistance=-2.55f;m_MaxDistance=m_DistanceNew*1.5f;m_DistanceNew=Mathf.Clamp(m_DistanceNew,m_MinDistance,m_MaxDistance);m_TargetPosMin=min;m_TargetPosMax=max;}private void InitCameraViewOther(BaseModel model){var min=Vector3.zero;var max=Vector3.zero;model.GetModelBounds(out min,out max);Vector3 pos;
        if(model.lstPositions.Count>1){var rotation=Quaternion.Euler(m_Pitch,m_Yaw,0);if(transform.parent!=null){rotation=transform.parent.rotation*rotation;}var vRight=Vector3.Normalize(rotation*Vector3.right);var vFoward=Vector3.Normalize(rotation*Vector3.forward);var vUp=Vector3.Normalize(rotation*Vector3.up);Vector3 v1=vRight;Vector3 v2=Vector3.Normalize(model.lstPositions[1]-model.lstPositions[0]);v1.y=0f;v2.y=0f;v2=Quaternion.AngleAxis(45.0f,Vector3.up)*v2;rotation=Quaternion.FromToRotation(v1,v2)*rotation;if(transform.parent!=null){rotation=Quaternion.Inverse(transform.parent.rotation)*rotation;}m_Pitch=rotation.eulerAngles.x;m_Yaw=rotation.eulerAngles.y;
        }m_MinDistance=-2.55f;m_MaxDistance=255f;m_DistanceNew=40f;pos=model.transform.position;
        m_TargetNewPos=pos;m_TargetNewOffset=Vector3.zero;m_TargetPosMin=min;m_TargetPosMax=max;}/// <summary>
    /// 切换相机视图
    /// </summary>
    /// <param name="type"></param>
    public void SwitchCamera(string type){m_ViewType=type;ResetCamera();}private Param FindViewParam(string type){Param param=null;foreach(var o in m_ParamList){if(o.m_ViewType==type){param=o;break;}}return param;}public void LateUpdate(){if(m_Param==null){return;}if(IsMobilePlatform){LateUpdate_Mobile();}else{LateUpdate_PC();}}public void LateUpdate_PC(){m_PlatformType=PlatformType.PC;if(Input.GetMouseButton(0)){if(Input.GetMouseButtonDown(0)){
                }else{float mouseX=Input.GetAxis("Mouse X");float mouseY=Input.GetAxis("Mouse Y");m_IsDrag=!CommonUtils.mouseIsEnterUI;var valid=true;if(m_IsDrag&&valid){Vector3 dir=new Vector3((-mouseX),(-mouseY));dir.x=dir.x/Screen.width;dir.y=dir.y/Screen.height;dir*=20000.0f*Time.deltaTime*GetDragSpeed();var right=transform.right;var up=transform.up;var v=right*dir.x+up*dir.y;v=m_TargetNewPos+v;if(bModel!=null&&bModel.ModelType==ModelType.LINEARITY){v.y=Mathf.Clamp(v.y,m_TargetPosMin.y,m_TargetPosMax.y);}else{v.x=Mathf.Clamp(v.x,m_TargetPosMin.x,m_TargetPosMax.x);v.y=Mathf.Clamp(v.y,m_TargetPosMin.y,m_TargetPosMax.y);v.z=Mathf.Clamp(v.z,m_TargetPosMin.z,m_TargetPosMax.z);}m_TargetNewPos=v;}}}else if(Input.GetMouseButton(1)){if(Input.GetMouseButtonDown(1)){m_IsDrag=!CommonUtils.mouseIsEnterUI;
                }else if(m_IsDrag){float rotSpeed=GetRotSpeed();float mouseX=Input.GetAxis("Mouse X");float mouseY=Input.GetAxis("Mouse Y");var valid=true;float absMosueX=Mathf.Abs(mouseX);float absMosueY=Mathf.Abs(mouseY);if(absMosueX>2.5f||absMosueY>2.5f){valid=false;}mouseX*=rotSpeed;mouseY*=rotSpeed;if(valid){
                        m_Yaw=Mathf.Repeat(m_Yaw+180,360)-180;m_Yaw+=mouseX;m_Pitch-=mouseY;m_Pitch=ClampAngle(m_Pitch,m_Param.m_PitchMin,m_Param.m_PitchMax);m_Yaw=ClampAngle(m_Yaw,m_Param.m_YawMin,m_Param.m_YawMax);}}}var rotation=Quaternion.Euler(m_Pitch,m_Yaw,0);if(transform.parent!=null){rotation=transform.parent.rotation*rotation;}transform.rotation=rotation;transform.position=m_TargetPos+transform.rotation*(-Vector3.forward*m_Distance);transform.position+=transform.right*m_TargetOffset.x+transform.up*m_TargetOffset.y;
        if(!CommonUtils.mouseIsEnterUI){m_DistanceNew-=Input.GetAxis("Mouse ScrollWheel")*GetZoomSpeed();m_DistanceNew=Mathf.Clamp(m_DistanceNew,m_MinDistance,m_MaxDistance);}
        m_Distance=m_DistanceNew;if(m_Camera.orthographic){m_Camera.orthographicSize=Mathf.Lerp(m_Camera.orthographicSize,m_Distance,Time.deltaTime*m_Param.m_ZoomLerp);}if(m_TargetNewPos!=m_TargetPos&&Vector3.Distance(m_TargetPos,m_TargetNewPos)>0.05f){m_TargetPos=Vector3.Lerp(m_TargetPos,m_TargetNewPos,Time.deltaTime*10f);}if(m_TargetOffset!=m_TargetNewOffset&&Vector3.Distance(m_TargetOffset,m_TargetNewOffset)>0.05f){m_TargetOffset=Vector3.Lerp(m_TargetOffset,m_TargetNewOffset,Time.deltaTime*10f);}
        if(bModel!=null&&bModel.ModelType==ModelType.LINEARITY){//防止视角低于Terrain
            float maxDistance=2000f;float chche=0.5f;float hCenter=150f;//视角的高度偏移
            RaycastHit hit;if(Physics.Raycast(new Ray(transform.position+Vector3.up*maxDistance*0.5f,-Vector3.up),out hit,maxDistance,1<<TerrainConfig.layer)){Vector3 offsetPos=transform.position;if(offsetPos.y-chche<hit.point.y){offsetPos.y=hit.point.y+chche;var forward=m_TargetPos-offsetPos;if(transform.parent!=null){forward=Quaternion.Inverse(transform.parent.rotation)*forward;}forward=Vector3.Normalize(forward);Vector3 v11=forward;Vector3 v22=Vector3.Normalize(new Vector3(m_TargetPos.x,0f,m_TargetPos.z)-
new Vector3(offsetPos.x,0f,offsetPos.z));if(v11!=Vector3.zero&&v22!=Vector3.zero){float p0c0p2=Vector3.Angle(transform.right,Vector3.Normalize(Vector3.Cross(v11,v22)));m_Pitch=(p0c0p2==0f?-1:1)*Vector3.Angle(v11,v22);}
                Vector3 p1c1=v22;Vector3 p2c2=Vector3.forward;if(p1c1!=Vector3.zero&&p2c2!=Vector3.zero){float p0c0=Vector3.Cross(p1c1,p2c2).y;
                        m_Yaw=(p0c0>0f?-1:1)*Vector3.Angle(p1c1,p2c2);}var rot2=Quaternion.Euler(m_Pitch,m_Yaw,0);if(transform.parent!=null){rot2=transform.parent.rotation*rot2;}transform.rotation=rot2;}float hCenterTarget=Mathf.Abs((hit.point.y+hCenter)-m_TargetPos.y);float targetToHitDistanceXZ=Vector3.Distance(new Vector3(hit.point.x,0,hit.point.z),new Vector3(m_TargetPos.x,0,m_TargetPos.z));float targetToHit=Mathf.Sqrt(hCenterTarget*hCenterTarget+targetToHitDistanceXZ*targetToHitDistanceXZ);if(m_MaxDistance<targetToHit){m_MaxDistance=targetToHit;}
                    transform.position=offsetPos;}}}public void LateUpdate_Mobile(){m_PlatformType=PlatformType.Mobile;if(Input.touchCount==1){Touch touch=Input.GetTouch(0);if(touch.phase==TouchPhase.Began){m_IsDrag=!CommonUtils.mouseIsEnterUI;}else if(touch.phase==TouchPhase.Moved&&m_IsDrag){float rotSpeed=GetRotSpeed();var mouseX=30f*touch.deltaPosition.x/Screen.width;var mouseY=30f*touch.deltaPosition.y/Screen.height;var valid=true;float absMosueX=Mathf.Abs(mouseX);float absMosueY=Mathf.Abs(mouseY);if(absMosueX>2.5f||absMosueY>2.5f){valid=false;}mouseX*=rotSpeed;mouseY*=rotSpeed;
                    if(valid){m_Yaw=Mathf.Repeat(m_Yaw+180,360)-180;m_Yaw+=mouseX;m_Pitch-=mouseY;m_Pitch=ClampAngle(m_Pitch,m_Param.m_PitchMin,m_Param.m_PitchMax);m_Yaw=ClampAngle(m_Yaw,m_Param.m_YawMin,m_Param.m_YawMax);}}}var rotation=Quaternion.Euler(m_Pitch,m_Yaw,0);if(transform.parent!=null){rotation=transform.parent.rotation*rotation;}transform.rotation=Quaternion.Slerp(transform.rotation,rotation,Time.deltaTime*m_Param.m_RotLerp);transform.position=m_TargetPos+transform.rotation*(-Vector3.forward*m_Distance);transform.position+=transform.right*m_TargetOffset.x+transform.up*m_TargetOffset.y;//双指缩放
        if(Input.touchCount>=2&&(!CommonUtils.mouseIsEnterUI)){Touch touch0=Input.GetTouch(0);Touch touch1=Input.GetTouch(1);var touchDistance=Vector2.Distance(touch0.position,touch1.position);if(touch0.phase==TouchPhase.Began||touch1.phase==TouchPhase.Began){lastTouchDistance=touchDistance;}else if(touch0.phase==TouchPhase.Moved||touch1.phase==TouchPhase.Moved){
                    float value=(2.5f*(touchDistance-lastTouchDistance))/(Vector2.Distance(Vector2.zero,new Vector2(Screen.width,Screen.height)));m_DistanceNew-=value*GetZoomSpeed();lastTouchDistance=touchDistance;
                    m_DistanceNew=Mathf.Clamp(m_DistanceNew,m_MinDistance,m_MaxDistance);}}m_Distance=m_DistanceNew;if(m_Camera.orthographic){m_Camera.orthographicSize=Mathf.Lerp(m_Camera.orthographicSize,m_Distance,Time.deltaTime*m_Param.m_ZoomLerp);}if(m_TargetNewPos!=m_TargetPos&&Vector3.Distance(m_TargetPos,m_TargetNewPos)>0.05f){m_TargetPos=Vector3.Lerp(m_TargetPos,m_TargetNewPos,Time.deltaTime*10f);}if(m_TargetOffset!=m_TargetNewOffset&&Vector3.Distance(m_TargetOffset,m_TargetNewOffset)>0.05f){m_TargetOffset=Vector3.Lerp(m_TargetOffset,m_TargetNewOffset,Time.deltaTime*10f);}}private bool IsMobilePlatform{get{
#if UNITY_STANDALONE
                return false;
#else
            return true;
#endif
        }}protected float GetZoomSpeed(){if(m_Param.m_ZoomSpeed!=0f){return Mathf.Max(1f,m_Distance/4.0f);}return 0f;}protected float GetDragSpeed(){if(m_Param.m_DragSpeed!=0f){return Mathf.Max(1f,m_Distance/5.0f);}return 0f;}protected float GetRotSpeed(){return m_Param.m_RotSpeed;}/// <summary>
    /// Gets the size of the distance.
    /// </summary>
    /// <returns>The distance.</returns>
    public float GetDistance(){return m_Distance;}private static float ClampAngle(float angle,float min,float max){if(angle<-360){angle+=360;}if(angle>360){angle-=360;}return Mathf.Clamp(angle,min,max);}[Serializable]
    public class ParamDefault{public float m_Yaw=-180f;public float m_Pitch=30f;}[Serializable]
    public class Param:ISerializationCallbackReceiver{public virtual void Apply(ModelCamera ec){
            ec.m_Camera.orthographic=m_IsOrthographic;
            ec.m_Yaw=m_Default.m_Yaw;ec.m_Pitch=m_Default.m_Pitch;}[HideInInspector]
        public string m_Name;public string m_ViewType="";public bool m_IsOrthographic=false;public int m_YawMin=-360;public int m_YawMax=360;public int m_PitchMin=10;public int m_PitchMax=89;public float m_RotSpeed=15;public float m_RotLerp=1;public float m_DragSpeed=1;public float m_DragLerp=1;public float m_ZoomSpeed=1;public float m_ZoomLerp=1;public ParamDefault m_Default=new ParamDefault();public void OnAfterDeserialize(){}public void OnBeforeSerialize(){m_Name=m_ViewType.ToString();}}public class ViewTypeAttribute:PropertyAttribute{public ViewTypeAttribute(){}}}}
