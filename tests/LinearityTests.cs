using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Bim.Component;
using Bim.Model;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Bim.Tests
{
    public class LinearityTests
    {
        readonly ITestOutputHelper output;
        public LinearityTests(ITestOutputHelper output) { this.output = output; }

        [Fact]
        public void Probe3()
        {
            TestHost.Start(Host.Scenes.Loader, "http://127.0.0.1/index.html?id=shape-yuanxing&type=SHAPE");
            int f = 0; var sw = Stopwatch.StartNew();
            TestHost.RunUntil(() => { System.IO.File.AppendAllText("/tmp/ra-probe.log", "\nframe " + (f++) + " " + sw.ElapsedMilliseconds + " models=" + UnityEngine.Object.FindObjectsOfType<BaseModel>().Length + " mem=" + GC.GetTotalMemory(false) / 1000000); return false; }, 400);
        }

        [Fact]
        public void Probe2()
        {
            TestHost.Start(Host.Scenes.Loader, "http://127.0.0.1/index.html?id=shape-yuanxing&type=SHAPE");
            TestHost.RunUntil(() => { if (CommonUtils.booleanControl != null) CommonUtils.booleanControl.gameObject.SetActive(false); var l = UnityEngine.Object.FindObjectsOfType<LineAssistant>(); var b = UnityEngine.Object.FindObjectsOfType<BuildAssistant>(); return l.Length == 1 && UnityEngine.Object.FindObjectsOfType<LinearityGuanDaoModel>().Any(x => x.quDao != null) && UnityEngine.Object.FindObjectsOfType<Bim.Model.JianChaJingModel>().Length > 0 && UnityEngine.Object.FindObjectsOfType<Bim.Model.FangKongJingModel>().Length > 0; }, 3000);
            TestHost.RunUntil(() => false, 50);
            var hullM = typeof(BooleanControl).GetMethod("StructureHull", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            var sw = Stopwatch.StartNew();
            var models = new List<BaseModel>(); models.AddRange(UnityEngine.Object.FindObjectsOfType<Bim.Model.JianChaJingModel>()); models.AddRange(UnityEngine.Object.FindObjectsOfType<Bim.Model.FangKongJingModel>());
            var hulls = new List<Mesh>();
            foreach (var m in models) { var h = (Mesh)hullM.Invoke(null, new object[] { m }); hulls.Add(h); System.IO.File.AppendAllText("/tmp/ra-probe.log", "\nhull " + m.name + " " + sw.ElapsedMilliseconds + " v=" + h.vertexCount + " b=" + h.bounds); }
            var pipe = UnityEngine.Object.FindObjectsOfType<LinearityGuanDaoModel>()[0];
            foreach (var filter in pipe.GetComponentsInChildren<MeshFilter>())
            {
                if (filter.sharedMesh == null) continue;
                System.IO.File.AppendAllText("/tmp/ra-probe.log", "\nfilter " + filter.name + " tri=" + filter.sharedMesh.triangles.Length / 3 + " b=" + filter.sharedMesh.bounds + " pos=" + filter.transform.position);
                var route = BSP.fromMesh(filter.sharedMesh, Matrix4x4.identity, 0, (i) => { return i; });
                foreach (var hull in hulls)
                {
                    route.Subtract(BSP.fromMesh(hull, filter.transform.worldToLocalMatrix, 1, (i) => { return 0; }));
                    System.IO.File.AppendAllText("/tmp/ra-probe.log", "\nsub " + sw.ElapsedMilliseconds + " polys=" + route.Polygons.Count());
                }
            }
        }

        [Fact]
        public void Probe()
        {
            TestHost.Start(Host.Scenes.Game);
            TestHost.RunUntil(() => CommonUtils.buildMesh != null, 100);
            var pts = new List<Vector3> { new Vector3(0, 0, 0), new Vector3(61, 0.14f, 22), new Vector3(122, 0.24f, 0), new Vector3(184, 0.39f, 33) };
            var c = new GameObject("pipe").AddComponent<GuanDaoLinearityComponent>();
            c.lstThreePositions = CommonUtils.OffsetLstV3Position(pts, true);
            c.diameter = 1000; c.thickness = 0.02f; c.radiusCorner = 5;
            c.Generate(Vector3.zero);
            var mesh = c.meshFilter.sharedMesh;
            var v = mesh.vertices; var t = mesh.triangles;
            int degen = 0;
            for (int i = 0; i < t.Length; i += 3)
                if (Vector3.Cross(v[t[i + 1]] - v[t[i]], v[t[i + 2]] - v[t[i]]).magnitude < 1e-6f) degen++;
            System.IO.File.AppendAllText("/tmp/ra-probe.log", "\n" + "v=" + v.Length + " tri=" + t.Length / 3 + " degen=" + degen + " bounds=" + mesh.bounds + " sub=" + mesh.subMeshCount);
            var cube = GameObject.CreatePrimitive(PrimitiveType.Cube).GetComponent<MeshFilter>().sharedMesh;
            var sw = Stopwatch.StartNew();
            var route = BSP.fromMesh(mesh, Matrix4x4.identity, 0, i => i);
            System.IO.File.AppendAllText("/tmp/ra-probe.log", "\n" + "build " + sw.ElapsedMilliseconds + " polys=" + route.Polygons.Count());
            route.Subtract(BSP.fromMesh(cube, Matrix4x4.TRS(new Vector3(61, 0, 22), Quaternion.identity, new Vector3(2, 3, 2)), 1, i => 0));
            System.IO.File.AppendAllText("/tmp/ra-probe.log", "\n" + "sub " + sw.ElapsedMilliseconds + " polys=" + route.Polygons.Count());
        }
    }
}
