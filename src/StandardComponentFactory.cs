/*
 * Holds one prefab reference for each standard pipe and fitting component type, set as public
 * Unity-serialized fields; the class declares no methods of its own.
 */
using Bim.Component;
using ModelGroup;
using UnityEngine;

namespace Bim
{
    /// <summary>
    /// 标准组件工厂
    /// </summary>
    public class StandardComponentFactory : MonoBehaviour
    {
        /// <summary>
        /// Each field holds a component prefab reference, so an unassigned field stays null until
        /// it is set in the Unity inspector or from code.
        /// </summary>
        public ShuiGuanComponent shuiGuanPrefabs;

        public GangTiComponent gangTiPrefabs;

        public TaBuComponent taBuPrefabs;

        public ShenGuanComponent shenGuanPrefabd;

        public WanTouComponent wanTouPrefabs;

        public LaBaKouComponent laBaKouPrefabs;

        public ZhaFaQiShiComponent zhaFaQiShiPrefabs;

        public ZhaFaJieZhiComponent ZhaFaJieZhiPrefabs;

        public TongFengGuanComponent tongFengGuanPrefabs;

        public TongFengMaoComponent tongFengMaoPrefabs;

        public FangShuiTaoGuanComponent fangShuiTaoGuanPrefabs;

        public DieFaComponent dieFaPrefabs;

        public SanTongComponent sanTongPrefabs;

        public SiTongComponent siTongPrefabs;

        public ShuiBiaoComponent shuiBiaoPrefabs;
    }
}
