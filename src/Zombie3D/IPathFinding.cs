using System.Collections.Generic;
using UnityEngine;

namespace Zombie3D
{
 
	/// <summary>
	/// A star path finding algrithm Interface.
	/// </summary>
	public interface IPathFinding 
	{
		/// <summary>
		/// Finds the path, caching until path is completely walked.
		/// </summary>
		Stack<Transform> FindPath(Vector3 enemyPos, Vector3 playerPos);

		/// <summary>
		/// Takes the same enemy and player positions as FindPath.
		/// </summary>
		Transform GetNextWayPoint(Vector3 enemyPos, Vector3 playerPos);

		void ClearPath();

        bool HavePath();
        void PopNode();
	}
}
