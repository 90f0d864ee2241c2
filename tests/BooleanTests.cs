using System.Collections.Generic;
using System.Linq;
using Bim.Model;
using UnityEngine;
using Xunit;

namespace Bim.Tests
{
    /// <summary>
    /// Boolean and volume work: the host's Boolean scene (two unit cubes overlapping by
    /// half: Cube0 at the origin, Cube1 at x 0.5), and a SHAPE project's combine and volume steps
    /// from the program's start.
    /// </summary>
    public class BooleanTests
    {
        static Mesh Result(BooleanTarget target)
        {
            return target.GetComponent<MeshFilter>().sharedMesh;
        }

        static float VolumeOf(Mesh mesh)
        {
            return Volume.GetInstance().VolumeOfMesh(mesh);
        }

        static void Press(KeyCode key)
        {
            Engine.PressKey(key);
            Engine.RunFrame();
            Engine.ReleaseKey(key);
            Engine.RunFrame();
        }

        static BooleanTarget StartScene()
        {
            TestHost.Start(Host.Scenes.Boolean);
            Engine.RunFrame();
            return GameObject.Find("BooleanTarget").GetComponent<BooleanTarget>();
        }

        [Fact]
        public void KeyHRunsTheChosenOperationOnTheTwoCubes()
        {
            BooleanTarget target = StartScene();

            Press(KeyCode.H);
            Assert.Equal(1.5f, VolumeOf(Result(target)), 3);
            Assert.Equal(-0.5f, Result(target).bounds.min.x, 3);
            Assert.Equal(1f, Result(target).bounds.max.x, 3);
            // Both cubes' materials, one submesh each.
            Assert.Equal(2, Result(target).subMeshCount);
            Assert.Equal(2, target.GetComponent<MeshRenderer>().sharedMaterials.Length);
            Assert.Same(Result(target), target.GetComponent<MeshCollider>().sharedMesh);

            target.type = BooleanType.Subtract;
            Press(KeyCode.H);
            Assert.Equal(0.5f, VolumeOf(Result(target)), 3);
            Assert.Equal(-0.5f, Result(target).bounds.min.x, 3);
            Assert.Equal(0f, Result(target).bounds.max.x, 3);

            target.type = BooleanType.Intersection;
            Press(KeyCode.H);
            Assert.Equal(0.5f, VolumeOf(Result(target)), 3);
            Assert.Equal(0f, Result(target).bounds.min.x, 3);
            Assert.Equal(0.5f, Result(target).bounds.max.x, 3);
        }

        [Fact]
        public void KeyGCutsTheSecondCubeOutOfTheFirstKeepingTheFirstCubesMaterial()
        {
            BooleanTarget target = StartScene();

            Press(KeyCode.G);

            Assert.Equal(0.5f, VolumeOf(Result(target)), 3);
            Assert.Equal(0f, Result(target).bounds.max.x, 3);
            Assert.Equal(1, Result(target).subMeshCount);
            Assert.Equal(new[] { target.obj0.GetComponent<MeshRenderer>().sharedMaterial }, target.GetComponent<MeshRenderer>().sharedMaterials);
        }

        [Fact]
        public void KeyGKeepsTheMaterialOfTheSubmeshThatIsLeft()
        {
            BooleanTarget target = StartScene();
            // obj0 = the two cubes of BooleanCube; obj1 swallows the upper cube (submesh 0), so only
            // the lower cube's submesh is left.
            BooleanCube twoCubes = GameObject.Find("BooleanCube").GetComponent<BooleanCube>();
            target.obj0 = twoCubes.transform;
            target.obj1.position = new Vector3(0, 0.6f, 0);
            target.obj1.localScale = new Vector3(2, 1.2f, 2);
            Press(KeyCode.G);

            Assert.Equal(1, Result(target).subMeshCount);
            Assert.Equal(new[] { twoCubes.m1 }, target.GetComponent<MeshRenderer>().sharedMaterials);
        }

        [Fact]
        public void BooleanConvexTurnsItsCubeIntoAnOutwardHullAndDropsPointsOnTheHullsFaces()
        {
            StartScene();
            Mesh hull = GameObject.Find("BooleanConvex").GetComponent<MeshFilter>().sharedMesh;
            Assert.Equal(12, hull.triangles.Length / 3);
            Assert.Equal(1f, VolumeOf(hull), 4);
            AssertOutward(hull);

            // The two cubes of BooleanCube (a 0.1 gap between them): their inner corners lie on
            // the hull's faces, so the hull is one box 2.1 high.
            Mesh twoCubes = GameObject.Find("BooleanCube").GetComponent<MeshFilter>().sharedMesh;
            Assert.Equal(2, twoCubes.subMeshCount);
            Assert.Equal(2f, VolumeOf(twoCubes), 4);
            Mesh box = BooleanConvex.Convex(twoCubes);
            Assert.Equal(12, box.triangles.Length / 3);
            Assert.Equal(2.1f, VolumeOf(box), 4);
            AssertOutward(box);
        }

        static void AssertOutward(Mesh mesh)
        {
            Vector3 centre = mesh.bounds.center;
            int[] t = mesh.triangles;
            Vector3[] v = mesh.vertices;
            for (int i = 0; i < t.Length; i += 3)
            {
                Vector3 normal = Vector3.Cross(v[t[i + 1]] - v[t[i]], v[t[i + 2]] - v[t[i]]);
                Assert.True(Vector3.Dot(normal, v[t[i]] - centre) > 0, "face " + i / 3 + " faces inward");
            }
        }

        [Fact]
        public void BooleanVolumeLogsTheSumOfItsPartsVolumes()
        {
            string output = TestHost.Capture(() => StartScene());
            Assert.Contains("2", output.Split('\n').Select(l => l.Trim()));
        }

        [Fact]
        public void SplitPiecesKeepTheirMaterialAndAMirroredInputStaysASolid()
        {
            BooleanTarget target = StartScene();
            // obj0 = the two cubes of BooleanCube (submesh 0 above y 0, submesh 1 below), obj1 a
            // box 3 high at x 0.5 that cuts through both: every face it crosses is split.
            target.obj0 = GameObject.Find("BooleanCube").transform;
            target.obj1.localScale = new Vector3(1, 3, 1);
            Press(KeyCode.H);

            Mesh union = Result(target);
            Assert.Equal(2 + 3 - 2 * 0.5f, VolumeOf(union), 3);
            Assert.Equal(3, union.subMeshCount);
            Vector3[] v = union.vertices;
            Assert.All(union.GetTriangles(0), i => Assert.True(v[i].y > 0.04f));
            Assert.All(union.GetTriangles(1), i => Assert.True(v[i].y < -0.04f));
            Assert.All(union.GetTriangles(2), i => Assert.True(v[i].x >= -0.001f));

            // A mirroring transform turns the winding over; the cube must still be a solid.
            target.obj0 = GameObject.Find("Cube0").transform;
            target.obj1.localScale = new Vector3(-1, 1, 1);
            Press(KeyCode.H);
            Assert.Equal(1.5f, VolumeOf(Result(target)), 3);
        }

        [Fact]
        public void ShapeProjectFromTheStartCutsItsRouteAtTheStructuresAndSendsTheVolumes()
        {
            System.IO.StringWriter output = new System.IO.StringWriter();
            System.IO.TextWriter old = System.Console.Out;
            System.Console.SetOut(output);
            try
            {
                TestHost.Start(Host.Scenes.Loader, "http://127.0.0.1/index.html?id=shape-yuanxing&type=SHAPE");
                Assert.True(TestHost.RunUntil(() => output.ToString().Contains("SendWebMessage(\"[{"), 1500));
            }
            finally
            {
                System.Console.SetOut(old);
            }

            // The volumes of the two structures and the route, in the order they were handed over.
            string message = output.ToString().Split('\n').Select(l => l.Trim()).First(l => l.StartsWith("[page] SendWebMessage(\"[{"));
            string argument = (string)LitJson.JsonMapper.ToObject("[" + message.Substring(22, message.Length - 23) + "]")[0];
            LitJson.JsonData volumes = LitJson.JsonMapper.ToObject(argument);
            Assert.Equal(new[] { "build-jianchj", "build-fangkj", "shape-yuanxing" }, Enumerable.Range(0, volumes.Count).Select(i => (string)volumes[i]["id"]));
            Assert.All(Enumerable.Range(0, volumes.Count), i => Assert.True(double.Parse(volumes[i]["volume"].ToString()) > 0));

            // No corner of the route is left inside a structure's hull (the solid cut away).
            BaseModel[] models = Object.FindObjectsOfType<BaseModel>();
            BaseModel route = models.Single(m => m.id == "shape-yuanxing");
            List<Vector3> routePoints = new List<Vector3>();
            foreach (MeshFilter filter in route.GetComponentsInChildren<MeshFilter>())
            {
                if (filter.sharedMesh != null)
                    routePoints.AddRange(filter.sharedMesh.vertices.Select(p => filter.transform.TransformPoint(p)));
            }
            Assert.NotEmpty(routePoints);
            foreach (BaseModel structure in models.Where(m => m.id != "shape-yuanxing"))
            {
                List<Vector3> cloud = new List<Vector3>();
                foreach (MeshFilter filter in structure.GetComponentsInChildren<MeshFilter>())
                {
                    if (filter.sharedMesh != null)
                        cloud.AddRange(filter.sharedMesh.vertices.Select(p => filter.transform.TransformPoint(p)));
                }
                Mesh hull = new Mesh();
                hull.vertices = cloud.ToArray();
                hull = BooleanConvex.Convex(hull);
                int[] t = hull.triangles;
                Vector3[] v = hull.vertices;
                Assert.DoesNotContain(routePoints, p =>
                {
                    for (int i = 0; i < t.Length; i += 3)
                    {
                        Vector3 n = Vector3.Cross(v[t[i + 1]] - v[t[i]], v[t[i + 2]] - v[t[i]]).normalized;
                        if (Vector3.Dot(n, p - v[t[i]]) > -0.01f)
                            return false;
                    }
                    return true;
                });
            }
        }
    }
}
