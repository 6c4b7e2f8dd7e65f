/*
 * Static queries over the active A* grids. They map world positions to grid nodes, test whether a
 * node is walkable, check whether two points lie in the same connected area, and search for a
 * nearby walkable spot. Failures come back as sentinel values rather than null: grid lookups are
 * compared with invalidGridPosition, and position searches return invalidPosition, so callers must
 * compare results against these fields.
 */
using UnityEngine;
using Astar;
using AstarClasses;
using Ixlerix;

namespace Ixlerix
{
    public class Pathfinding {

        /// <summary>
        /// The code treats a ToLocal result equal to this value as lying outside every grid.
        /// </summary>
        public static AstarClasses.Int3 invalidGridPosition = new AstarClasses.Int3(-1, -1, -1);
        /// <summary>
        /// Returned by the position searches when nothing walkable is found. It is an ordinary
        /// Vector3, so callers must check for it explicitly.
        /// </summary>
        public static Vector3 invalidPosition = new Vector3(9999, 9999, 9999);

        public static void RecalculatePathfinding()
        {
            // For each grid, the rect holds 0 and width at indices 0 and 2, and 0 and depth at
            // indices 1 and 3, covering the grid's full width and depth.
            for (int i = 0; i < AstarPath.active.grids.Length; i++)
            {
                int[] rect = new int[4];
                rect[0] = 0;
                rect[2] = AstarPath.active.grids[i].width;
                rect[1] = 0;
                rect[3] = AstarPath.active.grids[i].depth;
                AstarPath.active.RecalculateArea(rect, i);
            }
            Debug.Log("Pathfinding recalulated");
        }

        public static float GetGridNodeSize()
        {
            // Reads the node size of the first grid only.
            return AstarPath.active.grids[0].nodeSize;
        }

        public static Vector3 FindWalkablePositionInRadiusOfLocation(Vector3 position, float radius, Vector3 fromLocation, int tests)
        {
            // Tries `tests` points on a horizontal circle of the given radius around position. It
            // starts in the direction of fromLocation and steps by 360 / tests degrees about the y
            // axis; with tests 4 it checks toward fromLocation, then at 90, 180 and 270 degrees.
            // The first walkable point is returned. With tests 0 the loop never runs and
            // invalidPosition is returned.
            float angle = 360f / tests;
            Vector3 direction = fromLocation - position;
            // Flattened so the circle stays horizontal. If fromLocation is straight above
            // position, the direction normalizes to zero and every test point is position itself.
            direction.y = 0;
            direction.Normalize();
            direction *= radius;
            for (int i = 0; i < tests; i++)
            {
                Vector3 p = position + Quaternion.Euler(0, angle * i, 0) * direction;
                if (IsPositionWalkable(p))
                {
                    return p;
                }
            }
            return invalidPosition;
        }

        public static Vector3 FindWalkablePosition(Vector3 nearPosition)
        {
            // Returns nearPosition unchanged when its own node is walkable. Otherwise it returns
            // the position of the node found by GetNearest, and invalidPosition when none is
            // found.
            Int3 origin = AstarPath.ToLocal(nearPosition);
            if (origin == invalidGridPosition)
            {
                Debug.Log("FindWalkablePosition: original node is not in grid, error");
                return invalidPosition;
            }
            Node close = AstarPath.GetNode(origin);
            if (close == null)
            {
                Debug.Log("FindWalkablePosition: original node is not in grid, error");
                return invalidPosition;
            }
            if (close.walkable)
            {
                Debug.Log("FindWalkablePosition: original node is walkable, no problems");
                return nearPosition;
            }
            Node n = AstarPath.GetNearest(close, true, -1, 200);
            // The result is checked for both null and walkability before its position is used.
            if (n == null || !n.walkable)
            {
                Debug.Log("FindWalkablePosition: no nearby free node, error");
                return invalidPosition;
            }
            Debug.Log("FindWalkablePosition: free node found = " + n.vectorPos);
            return n.vectorPos;
        }

        /// <summary>
        /// True only when both points map to grid nodes and the destination ends up walkable and in
        /// the origin node's area. A blocked destination is first swapped for the node GetNearest
        /// returns for the origin's area. The origin node itself is never checked for walkability.
        /// </summary>
        public static bool CanWalkTo(Vector3 origin, Vector3 dest)
        {
            Int3 from = AstarPath.ToLocal(origin);
            Int3 to = AstarPath.ToLocal(dest);
            if (from == invalidGridPosition || to == invalidGridPosition)
            {
                return false;
            }
            Node from_node = AstarPath.GetNode(from);
            Node to_node = AstarPath.GetNode(to);
            if (from_node == null || to_node == null)
            {
                return false;
            }
            if (!to_node.walkable)
            {
                to_node = AstarPath.GetNearest(to_node, true, from_node.area, 2);
            }
            if (to_node == null)
            {
                return false;
            }
            if (!to_node.walkable)
            {
                return false;
            }
            // Nodes in the same area are treated as reachable from each other; a different area
            // means no walk is possible.
            if (to_node.area != from_node.area)
            {
                return false;
            }
            return true;
        }

        public static bool IsPositionWalkable(Vector3 position)
        {
            // Positions outside the grid count as not walkable.
            Int3 to = AstarPath.ToLocal(position);
            if (to == invalidGridPosition)
            {
                return false;
            }
            Node n = AstarPath.GetNode(to);
            if (n == null)
            {
                return false;
            }
            return n.walkable;
        }
    }

}
