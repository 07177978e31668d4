/*
 * Builds a physical rope between two points and draws it as a smooth mesh strip. Start makes a
 * chain of rigidbodies linked by distance joints, then builds a mesh whose vertices follow a
 * spline through the chain. Update re-samples the spline each frame so the strip follows the
 * moving bodies. If body is unassigned, Start logs and stops, leaving the mesh null so Update does
 * nothing.
 */
using com.beltelor.CalroRa.Android;
using com.beltelor.CalroRa.Logger;
using UnityEngine;

namespace Assets.Code.Utils
{
    [RequireComponent(typeof(MeshFilter))]
    public class RopeGenerator : MonoBehaviour
    {
        /// <summary>
        /// Number of rope links: the body template becomes the last link and segments - 1 copies
        /// are made. With 0, no links are made and the strip runs straight between the ends.
        /// </summary>
        public int segments = 0;
        public float distance = 5f;
        public Transform startPoint;
        public Transform endPoint;
        public Rigidbody2D body;
        public int subSegments = 5;
        public float width = 1f;

        Transform[] transforms;
        MeshFilter mf;

        int linePoints;

        Vector3[] vertices;
        Mesh m;
        int totalSegments;

        void Start()
        {
            if (body == null)
            {
                if(Log.isInfo) Log.info("Body not assigned to bridge: " + this.name);
                return;
            }

            mf = GetComponent<MeshFilter>();
            // generateBodys must run first, because createMesh sizes the mesh from the transforms
            // array it fills.
            generateBodys();
            
            createMesh();
            
        }

        void createMesh() {
            m = new Mesh();
            linePoints = transforms.Length;

            // One sample per sub step of each span, plus the final end point. For example, 5
            // points and 5 sub steps give 21 samples, 42 vertices and 40 triangles.
            totalSegments = (linePoints - 1) * subSegments + 1;
            int vertexCount = totalSegments * 2;
            int triangleCount = vertexCount - 2;

            // Allocate geometry memory
            vertices = new Vector3[vertexCount];
            int[] triangles = new int[triangleCount * 3];

            // Generate the geometry
            fillVertices(vertices);

            fillTriangles(triangles);

            // Vertices are assigned before triangles, since Unity rejects triangle indices beyond
            // the current vertex count.
            m.vertices = vertices;
            m.triangles = triangles;
            mf.sharedMesh = m;
        }

        void fillTriangles(int[] triangles) {
            int idx = 0;

            // Each step joins sample i-1 (vertices vi-4, vi-3) with sample i (vi-2, vi-1) as a
            // quad of two triangles; for i = 1 these are 0,2,1 and 3,1,2.
            for (int i = 1; i < totalSegments; ++i) {
                int vi = (i + 1) * 2;

                triangles[idx++] = vi - 4;
                triangles[idx++] = vi - 2;
                triangles[idx++] = vi - 3;

                triangles[idx++] = vi - 1;
                triangles[idx++] = vi - 3;
                triangles[idx++] = vi - 2;
            }
        }

        Vector2 getPoint(int i) {
            int count = transforms.Length;
            // Sample i lies in span i / subSegments at fraction (i % subSegments) / subSegments,
            // so with 5 sub steps, i = 7 is 0.4 of the way from point 1 to point 2. For i = -1, C#
            // truncation gives span 0 with a negative fraction, so the curve is evaluated just
            // before the start.
            float p = (float) (i % subSegments) / subSegments;
            i = i / subSegments;
            Vector2 p0 = getVect2(Mathf.Clamp(i - 1, 0, count - 1));
            Vector2 p1 = getVect2(i);
            Vector2 p2 = getVect2(Mathf.Clamp(i + 1, 0, count - 1));
            Vector2 p3 = getVect2(Mathf.Clamp(i + 2, 0, count - 1));
            return new Vector2(
                Hermite(p0.x, p1.x, p2.x, p3.x, p, 0f, 0f),
                Hermite(p0.y, p1.y, p2.y, p3.y, p, 0f, 0f)
            );
        }

        Vector2 getVect2(int i)
        {
            return transforms[i].localPosition;
        }

        void fillVertices(Vector3[] vertices) {
            float hw = width / 2;

            for (int i = 0; i < totalSegments; ++i) {
                Vector2 p1 = getPoint(i);
                Vector2 p2 = getPoint(i + 1);
                Vector2 p0 = getPoint(i - 1);

                // Only the previous sample sets the direction: the two vertices sit half the width
                // to either side, perpendicular to the segment from the previous sample.
                findCornersSimple(p0, p1, p2, -hw, ref vertices[i * 2], ref vertices[i * 2 + 1]);
            }
        }

        const float LINES_PARALLEL_EPS = 0.05f;

        static float crossProduct(Vector2 v, Vector2 w) {
            return v.x * w.y - v.y * w.x;
        }


        static float Hermite(float v1, float v2, float v3, float v4, float aPercentage, float aTension, float aBias) {
            float percentage_square = aPercentage * aPercentage;
            float percentage_cube = percentage_square * aPercentage;
            float m0 = (v2 - v1) * (1 + aBias) * (1 - aTension) / 2 + (v3 - v2) * (1 - aBias) * (1 - aTension) / 2;
            float m1 = (v3 - v2) * (1 + aBias) * (1 - aTension) / 2 + (v4 - v3) * (1 - aBias) * (1 - aTension) / 2;
            // a to d are the cubic Hermite basis weights, so fraction 0 returns v2 and fraction 1
            // returns v3.
            float a = 2 * percentage_cube - 3 * percentage_square + 1;
            float b = percentage_cube - 2 * percentage_square + aPercentage;
            float c = percentage_cube - percentage_square;
            float d = -2 * percentage_cube + 3 * percentage_square;
            return (a * v2 + b * m0 + c * m1 + d * v3);
        }

        static void findCorners(
            Vector2 prev, Vector2 cur, Vector2 next, float dist,
            ref Vector3 res1, ref Vector3 res2
        ) {
            Vector2 prevCur = prev - cur;
            float magPrevCur = prevCur.magnitude;
            Vector2 prevOffset = (new Vector2(-prevCur.y, prevCur.x)) * (dist / magPrevCur);

            Vector2 curNext = cur - next;
            float magCurNext = curNext.magnitude;
            Vector2 nextOffset = (new Vector2(-curNext.y, curNext.x)) * (dist / magCurNext);

            float cross = crossProduct(curNext, prevCur);
            if ((Mathf.Abs(cross)) / (magCurNext * magPrevCur) < LINES_PARALLEL_EPS) {
                res1 = cur + nextOffset;
                res2 = cur - nextOffset;
            } else {
                float mu = (crossProduct(prevOffset - nextOffset, prevCur)) / cross;

                Vector2 mitreOffset = nextOffset + curNext * mu;

                res1 = cur + mitreOffset;
                res2 = cur - mitreOffset;
            }
        }

        static void findCornersSimple(
            Vector2 prev, Vector2 cur, Vector2 next, float dist,
            ref Vector3 res1, ref Vector3 res2
        ) {
            Vector2 prevCur = prev - cur;
            // normalized turns a near-zero vector into zero, so if prev equals cur, both vertices
            // collapse onto cur.
            Vector2 offset = (new Vector2(-prevCur.y, prevCur.x)).normalized * dist;

            res1 = cur + offset;
            res2 = cur - offset;
        }

        void generateBodys() {
            transforms = new Transform[segments + 2];
            transforms[0] = startPoint;
            transforms[segments + 1] = endPoint;


            Rigidbody2D spRB = startPoint.GetComponent<Rigidbody2D>();
            Rigidbody2D epRB = endPoint.GetComponent<Rigidbody2D>();

            if (spRB != null) {
                transforms[0] = spRB.transform;
            }

            if (epRB != null) {
                transforms[segments + 1] = epRB.transform;
            }

            Rigidbody2D previous = null;

            for (int i = 1; i <= segments; ++i) {
                Rigidbody2D go = body;

                if (i != segments) {
                    // Every link but the last is a copy, so the template object itself is reused
                    // as the final link.
                    go = Instantiate(body);
                }

                transforms[i] = go.transform;

                if (i == 1) {
                    //generate first joint
                    DistanceJoint2D d = createJoint(go);
                    // With no connected body the anchor is a world position, so the first link
                    // hangs from the start point's current place; a start rigidbody replaces it.
                    d.connectedAnchor = startPoint.position;
                    if (spRB != null) {
                        d.connectedBody = spRB;
                        d.connectedAnchor = spRB.transform.position - startPoint.position;
                    } 
                } else {
                    DistanceJoint2D d = createJoint(go);
                    d.connectedBody = previous;
                }

                // This is not an else, so with one segment the single link gets joints to both
                // ends.
                if (i == segments) {
                    //generate last joint
                    DistanceJoint2D d = createJoint(go);
                    d.connectedAnchor = endPoint.position;
                    if (epRB != null) {
                        d.connectedBody = epRB;
                        d.connectedAnchor = epRB.transform.position - endPoint.position;
                    }
                }

                // Passing true keeps the world position the copy was made at, so copies start at
                // the template's local pose under the same parent.
                go.transform.SetParent(body.transform.parent, true);
                previous = go;
            }
        }

        DistanceJoint2D createJoint(Rigidbody2D body) {
            DistanceJoint2D d = body.gameObject.AddComponent<DistanceJoint2D>();
            // Turning off auto-configure keeps the anchors set above and the fixed distance,
            // instead of values Unity would compute.
            d.autoConfigureConnectedAnchor = false;
            d.autoConfigureDistance = false;
            d.distance = distance;
            // maxDistanceOnly lets links move closer but never farther than distance apart, so the
            // rope can slacken.
            d.maxDistanceOnly = true;
            return d;
        }

        void Update() {
            if (m == null) return;
            fillVertices(vertices);
            m.vertices = vertices;
            // Bounds are recomputed because the strip moves each frame, and stale bounds could
            // cull it.
            m.RecalculateBounds();
        }
    }
}
