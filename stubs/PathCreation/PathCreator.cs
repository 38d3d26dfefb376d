// Stand-in for the PathCreator package (PathCreation.PathCreator, VertexPath): a path through world points, measured along its length.
using UnityEngine;

namespace PathCreation
{
    public enum EndOfPathInstruction { Loop, Stop }

    public class PathCreator : MonoBehaviour
    {
        public VertexPath path;
    }

    public class VertexPath
    {
        private readonly Vector3[] _points;
        public readonly float length;

        // Stand-in API: the package builds its path from a Bezier path drawn in the editor.
        public VertexPath(params Vector3[] points)
        {
            _points = points;
            for (int i = 1; i < points.Length; i++) length += Vector3.Distance(points[i - 1], points[i]);
        }

        private int Segment(ref float distance, EndOfPathInstruction end)
        {
            if (end == EndOfPathInstruction.Loop) distance = length > 0 ? (distance % length + length) % length : 0;
            else distance = Mathf.Clamp(distance, 0, length);
            int i = 1;
            for (; i < _points.Length - 1; i++)
            {
                float d = Vector3.Distance(_points[i - 1], _points[i]);
                if (distance <= d) break;
                distance -= d;
            }
            return i;
        }

        public Vector3 GetPointAtDistance(float distance, EndOfPathInstruction end = EndOfPathInstruction.Loop)
        {
            int i = Segment(ref distance, end);
            float d = Vector3.Distance(_points[i - 1], _points[i]);
            return d > 0 ? Vector3.Lerp(_points[i - 1], _points[i], distance / d) : _points[i];
        }

        public Quaternion GetRotationAtDistance(float distance, EndOfPathInstruction end = EndOfPathInstruction.Loop)
        {
            int i = Segment(ref distance, end);
            // The rotation faces along the whole segment and jumps at each vertex, whereas the
            // package's VertexPath blends tangents and normals between vertices.
            return Quaternion.LookRotation(_points[i] - _points[i - 1]);
        }
    }
}
