/*
 * Checks the project's helpers through their own calls: JSON field reading, material lookup after
 * the Loader scene starts, rounding of a corner between two legs, and conversion from longitude
 * and latitude to scene metres. SetDoublePotPosition sets the origin that later
 * LatLngConvertToTransform calls measure from.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Xunit;

namespace Bim.Tests
{
    /// <summary>
    /// The rules the missing project classes carry, through the project's own code.
    /// </summary>
    public class RulesTests
    {
        [Fact]
        public void JsonHelperGivesNullForAMissingKeyOrANullValueAndTextForOthers()
        {
            // The object holds a number, a non-ASCII string, an explicit null and a boolean, so
            // each value kind is read once.
            JsonData jd = JsonMapper.ToObject("{\"lng\":113.3,\"name\":\"井\",\"buildId\":null,\"on\":true}");
            Assert.Null(JsonHelper.GetValue(jd, "lat"));
            Assert.Null(JsonHelper.GetValueString(jd, "lat"));
            // A key whose value is JSON null reads the same as a missing key.
            Assert.Null(JsonHelper.GetValueString(jd, "buildId"));
            Assert.Equal("113.3", JsonHelper.GetValueString(jd, "lng"));
            Assert.Equal("井", JsonHelper.GetValueString(jd, "name"));
            Assert.Equal("true", JsonHelper.GetValueString(jd, "on"));
        }

        [Fact]
        public void MaterialsStandardFactoryFillsAKnownItemAndLeavesAnUnknownOneEmpty()
        {
            // Loads the Loader scene with the program state reset before the factory singleton is
            // fetched.
            TestHost.Start(Host.Scenes.Loader);
            MaterialsStandardFactory factory = MaterialsStandardFactory.GetInstance();
            MatInfo known = factory.GetComponentMats("活接", "PPR", "50");
            // The size argument "50" shows up as "DN50" in the detail text.
            Assert.Equal("活接 PPR DN50", known.detail);
            Assert.Equal("", known.code);
            // An unknown component gives empty strings, not null.
            MatInfo unknown = factory.GetComponentMats("不存在的构件", "钢");
            Assert.Equal("", unknown.detail);
            Assert.Equal("", unknown.code);
        }

        [Fact]
        public void CornerOfARightAngleIsTangentAtTheRadius()
        {
            // The legs meet at the origin at a right angle, and the radius is 2. Each tangent
            // point lies 2 units back along its leg, and the centre is at (-2,0,2).
            CornerBase corner = CommonUtils.GetCircleCornerParameter(new Vector3(-10, 0, 0), Vector3.zero, new Vector3(0, 0, 10), 2);
            Assert.True(corner.PositionStart == new Vector3(-2, 0, 0));
            Assert.True(corner.PositionEnd == new Vector3(0, 0, 2));
            Assert.True(corner.PosPot == new Vector3(-2, 0, 2));
            List<Vector3> arc = CommonUtils.GetCornerPot(corner);
            Assert.Equal(10, arc.Count);
            // Starts at 1, so the first arc point is not checked against the radius.
            for (int i = 1; i < arc.Count; i++)
            {
                Assert.Equal(2f, Vector3.Distance(arc[i], corner.PosPot), 3);
            }
            // Legs that are nearly straight give no corner at all.
            Assert.Null(CommonUtils.GetCircleCornerParameter(new Vector3(-10, 0, 0), Vector3.zero, new Vector3(10, 0, 0.5f), 2));
        }

        [Fact]
        public void LatLngMapsToMetresAroundTheOrigin()
        {
            CommonUtils.SetDoublePotPosition(113.3, 23.1);
            // The origin maps to x = z = 0, and the height passes through as y.
            Vector3 origin = CommonUtils.LatLngConvertToTransform(113.3, 50, 23.1);
            Assert.Equal(0f, origin.x, 3);
            Assert.Equal(50f, origin.y, 3);
            Assert.Equal(0f, origin.z, 3);
            // 0.001 degrees east at latitude 23.1 is about 102 m; 0.001 degrees north about 111 m.
            Vector3 east = CommonUtils.LatLngConvertToTransform(113.301, 0, 23.1);
            Vector3 north = CommonUtils.LatLngConvertToTransform(113.3, 0, 23.101);
            Assert.InRange(east.x, 101f, 103f);
            Assert.Equal(0f, east.z, 3);
            Assert.InRange(north.z, 110.5f, 111.5f);
            // The records give the coordinates as text; they convert the same.
            Assert.Equal(east.x, CommonUtils.LatLngConvertToTransform("113.301", "0", "23.1").x, 2);
            Assert.Equal(0.375f, CommonUtils.ProgressFunc(0.5f, 2, 4));
        }
    }
}
