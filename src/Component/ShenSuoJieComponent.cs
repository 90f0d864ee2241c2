/*
 * Builds an expansion joint along x: a body cylinder with an end plate at each end, sized from a
 * GuanDaoFactroy.ZhaFaParFactroy lookup. Diameters over 100 also get bellows made of paired half
 * rings. The pressure rating is fixed at 1.6. The parts are combined and the children destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Bim.Component
{
    public class ShenSuoJieComponent : BaseMultiComponent
    {
        public float diameter = 600;
        public float length = 0.5f;
        public Material mat;
        private float PN = 1.6f;
        private float diamter_jieKou;
        private float thickness_jieKou;
        private GuanDaoFactroy guanDaoFactory = new GuanDaoFactroy();
        private List<GuanDaoFactroy.GuanDaoPar> parmeter;
        /// <summary>
        /// Returns 0 when the computed index is outside the list, so a missing name leaves that
        /// dimension zero.
        /// </summary>
        float GetValue(List<GuanDaoFactroy.GuanDaoPar> parmeter, string name)
        {
            int index = parmeter.IndexOf(parmeter.Find(a => a.Name == name));
            if (index < 0 || index >= parmeter.Count) return 0;
            return parmeter[index].Value;
        }
        void GetValue(List<GuanDaoFactroy.GuanDaoPar> parmeter)
        {
            thickness_jieKou = GetValue(parmeter, "thickness_jieKou");
            diamter_jieKou = GetValue(parmeter, "DN_edge");
        }
        public override void Generate(Vector3 position)
        {
            this.ComponentType = ComponentType.StandardComponent;

            Init();
            parmeter = new List<GuanDaoFactroy.GuanDaoPar>();
            parmeter = guanDaoFactory.ZhaFaParFactroy((int)diameter, PN);
            GetValue(parmeter);

            for (int i = 0; i < 3; i++)
            {
                YuanZhuComponent yuanzhu = new GameObject().AddComponent<YuanZhuComponent>();
                yuanzhu.transform.SetParent(this.transform);
                yuanzhu.material = this.mat;
                if (i == 0)
                {
                    // The body is length long, with a radius of half the millimetre diameter, e.g.
                    // 600 gives 0.3.
                    yuanzhu.high = this.length;
                    yuanzhu.radius = yuanzhu.radius1 = diameter / 2000f;

                    yuanzhu.Generate(new Vector3(length / 2, 0, 0));
                }
                else
                {
                    // Short joints, under 0.15, get six-sided plates whose diameter becomes 1.5
                    // times the body diameter instead of the looked-up one. The change stays in
                    // the field, so it also sizes the rings below.
                    if (length < 0.15f)
                    {
                        yuanzhu.number_pot = 6;
                        this.diamter_jieKou = diameter * 1.5f;
                    }
                    yuanzhu.high = thickness_jieKou / 1000f;
                    yuanzhu.radius = yuanzhu.radius1 = diamter_jieKou / 2000f;

                    // Both plates are first generated at -length/2; the second is then generated
                    // again at length/2 plus one plate thickness.
                    yuanzhu.Generate(new Vector3(-1 * length / 2, 0, 0));
                    if (i == 2)
                        yuanzhu.Generate(new Vector3(length / 2 + thickness_jieKou / 1000f, 0, 0));
                }
                // Every part, body and plates alike, is then turned 90 degrees about z.
                yuanzhu.transform.localRotation = Quaternion.Euler(0, 0, 90);
            }

            if (this.diameter > 100)
            {
                // The ring tube radius is a third of the radial overhang of the plate past the
                // body, e.g. a plate of 780 on a body of 600 gives 180/2000/3 = 0.03.
                float val = (diamter_jieKou - diameter) / 2000f / 3;
                for (int i = 0; i < 6 * 2; i++)
                {
                    ShiXinBanYuanHuanComponent shixinHuan = new GameObject().AddComponent<ShiXinBanYuanHuanComponent>();
                    shixinHuan.transform.SetParent(this.transform);
                    shixinHuan.material = this.mat;
                    shixinHuan.high = shixinHuan.length = 0;
                    shixinHuan.radius_huan = diameter / 2000f;
                    shixinHuan.radius_gangJing = val;
                    shixinHuan.angle = 180;
                    float valZhu = length / 6;
                    // i/2 pairs the twelve half rings into six positions, spaced length/6 apart
                    // from just inside the first plate. The even member of each pair is mirrored
                    // by a negative y scale, so the two halves form a full ring.
                    shixinHuan.Generate(new Vector3(-length / 2f + this.thickness_jieKou / 1000f + valZhu * (i / 2), 0, 0));
                    shixinHuan.transform.localRotation = Quaternion.Euler(0, 90, 0);
                    shixinHuan.transform.localScale = new Vector3(1f, 1f, 0.8f);
                    if (i % 2 == 0)
                    {
                        shixinHuan.transform.localScale = new Vector3(1f, -1f, 0.8f);
                    }
                }
            }


            this.DoCombine();
            this.transform.localPosition = position;
            foreach (Transform item in this.transform)
            {
                GameObject.Destroy(item.gameObject);
            }
        }
    }
}
