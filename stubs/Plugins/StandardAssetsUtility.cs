// Stand-in for the Standard Assets utility script FollowTarget (UnityStandardAssets.Utility).
using UnityEngine;

namespace UnityStandardAssets.Utility
{
	public class FollowTarget : MonoBehaviour
	{
		public Transform target;
		public Vector3 offset;

		void LateUpdate()
		{
			transform.position = target.position + offset;
		}
	}
}
