// Stand-in for the grid pathfinding that src/Ixlerix/Pathfinding.cs calls: a grid of nodes over the
// ground, a node unwalkable where a solid collider covers its centre (half a node above the ground),
// and areas as the connected groups of walkable nodes. No paths are searched.
using System.Collections.Generic;
using AstarClasses;
using UnityEngine;

namespace AstarClasses {
    public struct Int3 {
        public int x, y, z;
        public Int3(int x, int y, int z) { this.x = x; this.y = y; this.z = z; }
        public static bool operator ==(Int3 a, Int3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Int3 a, Int3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Int3 && this == (Int3)o; }
        public override int GetHashCode() { return x * 73856093 ^ y * 19349663 ^ z * 83492791; }
    }

    public class Node {
        public Int3 pos;
        public bool walkable;
        public int area;
        public Vector3 vectorPos;
    }

    /// <summary>width by depth nodes of nodeSize, from offset (its corner on the ground) along x and z.</summary>
    public class Grid {
        public int width, depth;
        public float nodeSize = 1;
        public Vector3 offset;
        public Node[,] nodes;
    }
}

namespace Astar {
    public class AstarPath : MonoBehaviour {
        public static AstarPath active;
        public Grid[] grids = new Grid[0];

        void Awake() { active = this; }

        void Start() {
            for (int i = 0; i < grids.Length; i++) RecalculateArea(new int[] { 0, 0, grids[i].width, grids[i].depth }, i);
        }

        /// <summary>Rescans the nodes from rect[0],rect[1] up to rect[2],rect[3], then the grid's areas.</summary>
        public void RecalculateArea(int[] rect, int grid) {
            Grid g = grids[grid];
            if (g.nodes == null) g.nodes = new Node[g.width, g.depth];
            for (int x = System.Math.Max(rect[0], 0); x < System.Math.Min(rect[2], g.width); x++)
                for (int z = System.Math.Max(rect[1], 0); z < System.Math.Min(rect[3], g.depth); z++) {
                    Vector3 p = g.offset + new Vector3((x + 0.5f) * g.nodeSize, 0, (z + 0.5f) * g.nodeSize);
                    g.nodes[x, z] = new Node { pos = new Int3(x, grid, z), vectorPos = p,
                                               walkable = !Physics.Covered(p + Vector3.up * g.nodeSize / 2) };
                }
            int area = 0;
            foreach (Node n in g.nodes) n.area = 0;
            foreach (Node n in g.nodes) {
                if (!n.walkable || n.area != 0) continue;
                area++;
                Queue<Node> open = new Queue<Node>();
                n.area = area;
                open.Enqueue(n);
                while (open.Count > 0) {
                    Node c = open.Dequeue();
                    foreach (Node nb in Neighbours(g, c.pos.x, c.pos.z, 1))
                        if (nb.walkable && nb.area == 0) { nb.area = area; open.Enqueue(nb); }
                }
            }
        }

        /// <summary>The nodes on the square ring at distance r around x,z.</summary>
        static IEnumerable<Node> Neighbours(Grid g, int x, int z, int r) {
            for (int i = x - r; i <= x + r; i++)
                for (int j = z - r; j <= z + r; j++)
                    if ((System.Math.Abs(i - x) == r || System.Math.Abs(j - z) == r) && i >= 0 && j >= 0 && i < g.width && j < g.depth)
                        yield return g.nodes[i, j];
        }

        /// <summary>The node under a point as (x, grid, z), or (-1,-1,-1) off every grid.</summary>
        public static Int3 ToLocal(Vector3 p) {
            for (int i = 0; i < active.grids.Length; i++) {
                Grid g = active.grids[i];
                int x = (int)System.Math.Floor((p.x - g.offset.x) / g.nodeSize), z = (int)System.Math.Floor((p.z - g.offset.z) / g.nodeSize);
                if (x >= 0 && z >= 0 && x < g.width && z < g.depth) return new Int3(x, i, z);
            }
            return new Int3(-1, -1, -1);
        }

        public static Node GetNode(Int3 p) {
            if (p.y < 0 || p.y >= active.grids.Length || active.grids[p.y].nodes == null) return null;
            return active.grids[p.y].nodes[p.x, p.z];
        }

        /// <summary>The first node, ring by ring up to maxDistance nodes away, that is walkable as asked and in the area (any area for -1).</summary>
        public static Node GetNearest(Node node, bool walkable, int area, int maxDistance) {
            Grid g = active.grids[node.pos.y];
            for (int r = 0; r <= maxDistance; r++)
                foreach (Node n in Neighbours(g, node.pos.x, node.pos.z, r))
                    if (n.walkable == walkable && (area == -1 || n.area == area)) return n;
            return null;
        }
    }
}
